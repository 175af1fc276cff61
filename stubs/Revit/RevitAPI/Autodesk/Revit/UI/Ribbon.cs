// Stands in for Autodesk Revit's API (RevitAPIUI.dll): see README.md. The ribbon classes keep what they are given.
using System.Collections.Generic;
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public class RibbonPanel
    {
        public RibbonItem AddItem(RibbonItemData itemData)
        {
            return itemData.CreateItem();
        }

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2, RibbonItemData item3)
        {
            return new List<RibbonItem> { AddItem(item1), AddItem(item2), AddItem(item3) };
        }

        /// <summary>
        /// Does nothing in this stub, while Revit draws a separator on the panel.
        /// </summary>
        public void AddSeparator()
        {
        }
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name, string text) { }

        public string ToolTip { get; set; }

        internal abstract RibbonItem CreateItem();
    }

    public abstract class ButtonData : RibbonItemData
    {
        protected ButtonData(string name, string text) : base(name, text) { }

        public ImageSource LargeImage { get; set; }
    }

    public class PushButtonData : ButtonData
    {
        /// <summary>
        /// The name, text, assembly and class are dropped here, while Revit keeps them on the
        /// button data.
        /// </summary>
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text) { }

        internal override RibbonItem CreateItem() => new PushButton(this);
    }

    public class PulldownButtonData : ButtonData
    {
        public PulldownButtonData(string name, string text) : base(name, text) { }

        internal override RibbonItem CreateItem() => new PulldownButton(this);
    }

    public class SplitButtonData : PulldownButtonData
    {
        public SplitButtonData(string name, string text) : base(name, text) { }

        internal override RibbonItem CreateItem() => new SplitButton(this);
    }

    public abstract class RibbonItem
    {
        internal RibbonItem(RibbonItemData data)
        {
            ToolTip = data.ToolTip;
        }

        public string ToolTip { get; set; }
    }

    public abstract class RibbonButton : RibbonItem
    {
        internal RibbonButton(ButtonData data) : base(data)
        {
            LargeImage = data.LargeImage;
        }

        public ImageSource Image { get; set; }

        public ImageSource LargeImage { get; set; }
    }

    public class PushButton : RibbonButton
    {
        internal PushButton(PushButtonData data) : base(data) { }
    }

    public class PulldownButton : RibbonButton
    {
        internal PulldownButton(PulldownButtonData data) : base(data) { }

        /// <summary>
        /// The new button is not kept by this pulldown, while Revit adds it to the pulldown's list.
        /// </summary>
        public PushButton AddPushButton(PushButtonData buttonData)
        {
            return new PushButton(buttonData);
        }
    }

    public class SplitButton : PulldownButton
    {
        internal SplitButton(SplitButtonData data) : base(data) { }
    }
}
