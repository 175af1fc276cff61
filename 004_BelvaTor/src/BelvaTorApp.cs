/*
 * Builds the add-in's ribbon when Revit starts, and keeps a static UIApplication reference
 * pointing at the application behind the most recently opened, created or switched-to document.
 * OnStartup subscribes the three event handlers, creates one tab holding a "Manage" panel and an
 * MMI panel, loads embedded PNG icons, and fills the panels through the button helpers. Each
 * helper registers a command class by its assembly path and full type name. Helpers given no label
 * derive one from the type name with SplitOnFirstCapital, and helpers given no image fall back to
 * a bundled bitmap converted through GetImageSource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Drawing;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Events;
using CodeTracker;
using Autodesk.Revit.UI.Events;

namespace BelvaTor
{
    public partial class BelvaTorApp : IExternalApplication
    {
        /// <summary>
        /// The same tab name is used to create the tab and to attach both panels, so those calls
        /// must pass the same string or panel creation targets a tab that was never created.
        /// </summary>
        public const string RenbeviaTabName = "[X]TFM";
        public const string MMIPanel = "MMI Status";
        /// <summary>
        /// Static, so it is shared across all instances. It is replaced by each of the three event
        /// handlers below rather than updated in place.
        /// </summary>
        internal static UIApplication uiApp;

        /// <summary>
        /// Executing assembly/dll
        /// </summary>
        readonly Assembly dllAssembly = Assembly.GetExecutingAssembly();

        /// <summary>
        /// Releases a GDI object handle. GetImageSource needs it because Bitmap.GetHbitmap
        /// allocates a handle that the garbage collector does not free.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Wraps the Application that raised the event, taken from sender, in a fresh
        /// UIApplication.
        /// </summary>
        private void DocumentOpened(object sender, DocumentOpenedEventArgs args)
        {
            uiApp = new UIApplication(sender as Autodesk.Revit.ApplicationServices.Application);
        }

        /// <summary>
        /// Same as DocumentOpened, so a new blank document also refreshes the shared reference.
        /// </summary>
        private void DocumentCreated(object sender, DocumentCreatedEventArgs args)
        {
            uiApp = new UIApplication(sender as Autodesk.Revit.ApplicationServices.Application);
        }

        /// <summary>
        /// Runs on every view activation, but rebuilds uiApp only when the newly active view
        /// belongs to a different document than the previous one.
        /// </summary>
        private static void OnDocumentSwitch(object sender, ViewActivatedEventArgs e)
        {
            View previousView = e.PreviousActiveView;
            View currentView = e.CurrentActiveView;

            // On the first activation after a document opens there is no previous view, so nothing
            // changes here; DocumentOpened has already set uiApp in that case.
            if (previousView == null || currentView == null)
            {
                //No previous view
                return;
            }

            // Documents are told apart by PathName. Switching between two views of the same file
            // therefore returns early and keeps the current reference.
            if (e.PreviousActiveView.Document.PathName.Equals(e.CurrentActiveView.Document.PathName))
            {
                //If the view switched to has the same path then we are in the same document
                //Even though we switched view
                return;
            }
            // Built from the current view's document, so the reference follows the document the
            // user is now working in.
            uiApp = new UIApplication(e.CurrentActiveView.Document.Application);
        }

        public Result OnStartup(UIControlledApplication uiConApp)
        {
            // The handlers are subscribed before any ribbon work, so uiApp is tracked even if a
            // later step in startup throws.
            uiConApp.ControlledApplication.DocumentOpened += DocumentOpened;
            uiConApp.ControlledApplication.DocumentCreated += DocumentCreated;
            uiConApp.ViewActivated += OnDocumentSwitch;

            // Create a custom ribbon tab
            uiConApp.CreateRibbonTab(RenbeviaTabName);

            // first panel
            RibbonPanel panel1 = uiConApp.CreateRibbonPanel(RenbeviaTabName, "Manage");

            // If a resource name does not match an embedded resource, the stream is null and
            // BitmapFrame.Create throws, which ends startup before the remaining panels are built.
            BitmapFrame tfmIcon = BitmapFrame.Create(dllAssembly.GetManifestResourceStream("BelvaTor.Icons.CodeTracker.png"));

            BitmapFrame toolsIcon = BitmapFrame.Create(dllAssembly.GetManifestResourceStream("BelvaTor.Icons.Drawer.png"));
            BitmapFrame filtersIcon = BitmapFrame.Create(dllAssembly.GetManifestResourceStream("BelvaTor.Icons.Filters.png"));
            BitmapFrame zoneIcon = BitmapFrame.Create(dllAssembly.GetManifestResourceStream("BelvaTor.Icons.division_horizontal.png"));
            BitmapFrame globalSettingsIcon = BitmapFrame.Create(dllAssembly.GetManifestResourceStream("BelvaTor.Icons.global_settings.png"));
            BitmapFrame elementSettingsIcon = BitmapFrame.Create(dllAssembly.GetManifestResourceStream("BelvaTor.Icons.element_settings.png"));
            BitmapFrame namingConventionIcon = BitmapFrame.Create(dllAssembly.GetManifestResourceStream("BelvaTor.Icons.naming_convention.png"));

            // The icon is a BitmapFrame, so AddPushButton takes its BitmapSource branch and uses
            // it without conversion. The empty tooltip is stored as given.
            AddPushButton(panel1, typeof(TFMNS_3457), "TFM", tfmIcon, "");
            AddPushButton(panel1, typeof(SourceSettings), "Element\nSettings", elementSettingsIcon, "");
            AddPushButton(panel1, typeof(ResourceSelector), "Global\nSettings", globalSettingsIcon, "");

            #region TFM stuff
            // The keys become the visible menu labels exactly as written, with no splitting. A
            // duplicate key would throw while the dictionary is being initialised.
            Dictionary<string, Type> commands = new Dictionary<string, Type>()
                {
                    { "Reset TFM values on excluded elements", typeof(ResetTFMExcluded) },
                    { "Reset TFM values (Select)", typeof(ResetTFMSelection) },
                    { "Delete Duplicate TFM parameters", typeof(DeleteOtherTFMParameters) },
                    { "Delete TFM parameters (From this addin)", typeof(DeleteXTFMParameters) },
                    { "Create TFM Schedule", typeof(CreateTFMSchedules) },
                    { "Ruleset Systems", typeof(SystemRulesets) },
                    { "Ruleset Component ", typeof(ComponentRulesets) },
                    { "Convert CSV to Ruleset", typeof(ImportRuleUI) },
                    { "Transfer TFM Values", typeof(CopyTFMValuesFrom) },
                    { "RLOM", typeof(RLOM) }
                };
            // Passing a Dictionary selects the overload that labels each item by its key rather
            // than by its type name.
            AddPullDownButtons(panel1, commands, "Tools", toolsIcon, "");
            panel1.AddSeparator();

            // Only this button gets a non-empty tooltip in this panel.
            AddPushButton(panel1, typeof(RefCompLocHor), "Zone", zoneIcon, "3D zone division");
            AddPushButton(panel1, typeof(ElementFilters), "Filters", filtersIcon, "");
            #endregion

            #region MMI elements
            // Panels appear on the tab in creation order, so the MMI panel sits to the right of
            // "Manage".
            RibbonPanel panel2 = uiConApp.CreateRibbonPanel(RenbeviaTabName, MMIPanel);

            // Fills the MMI panel with three stacked pulldowns.
            AddMMI(panel2);
            #endregion

            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        /// <summary>
        /// Compares today's date against a fixed cutoff day. It returns true only once today is
        /// strictly later, so on the cutoff day itself the result is false.
        /// </summary>
        public bool HasPreviewExpired()
        {
            DateTime deathTime = new DateTime(2024, 09, 15);
            if (DateTime.Today > deathTime)
            {
                return true;
            }
            return false;
        }

        // Method to add a new push button
        /// <param name="type">e:g typeof(CommandNameHere)</param>
        private PushButton AddPushButton(RibbonPanel panel, System.Type type, string visibleName = "", object obj = null, string tooltip = "")
        {
            // An empty label means "derive one". For example, typeof(ElementFilters) with no label
            // would show "Element\nFilters".
            if (visibleName == "")
            {
                visibleName = SplitOnFirstCapital(type.Name);
            }
            // Ensure that the DLL is located where you want it to be.
            var pushButtonData = new PushButtonData(Guid.NewGuid().ToString(), visibleName, type.Assembly.Location, type.FullName);
            // AddItem returns a general RibbonItem. The cast works because PushButtonData always
            // yields a PushButton.
            var button = panel.AddItem(pushButtonData) as PushButton;
            button.ToolTip = tooltip;

            // Image handling: null falls back to the bundled bitmap, a System.Drawing.Bitmap is
            // converted, and a BitmapSource is used directly. Any other object type leaves
            // LargeImage unset.
            if (obj == null)
            {
                button.LargeImage = GetImageSource(Properties.Resources.smiley_cool_16);
            }
            else if (obj is System.Drawing.Bitmap)
            {
                button.LargeImage = GetImageSource((Bitmap)obj);
            }
            else if (obj is System.Windows.Media.Imaging.BitmapSource)
            {
                button.LargeImage = (BitmapSource)obj;

            }


            return button;
        }
        /// <summary>
        /// When called with two arguments, this overload wins over the next one because it needs no
        /// default value filled in.
        /// </summary>
        private PushButtonData AddPushButtonData(System.Type type, string visibleName = "")
        {
            if (visibleName == "")
            {
                visibleName = SplitOnFirstCapital(type.Name);
            }
            // Ensure that the DLL is located where you want it to be.
            var pushButtonData = new PushButtonData(Guid.NewGuid().ToString(), visibleName, type.Assembly.Location, type.FullName);
            return pushButtonData;

        }
        /// <summary>
        /// The three-argument calls in AddMMI resolve here, which is how each MMI menu entry gets
        /// its own tooltip.
        /// </summary>
        private PushButtonData AddPushButtonData(System.Type type, string visibleName = "", string toolTip = "")
        {
            if (visibleName == "")
            {
                visibleName = SplitOnFirstCapital(type.Name);
            }
            // Ensure that the DLL is located where you want it to be.
            var pushButtonData = new PushButtonData(Guid.NewGuid().ToString(), visibleName, type.Assembly.Location, type.FullName);
            pushButtonData.ToolTip = toolTip;

            return pushButtonData;
        }
        private BitmapSource GetImageSource(Bitmap image)
        {
            // GetHbitmap allocates a new GDI bitmap on every call, so the same handle must be
            // released below.
            IntPtr hBitmap = image.GetHbitmap();
            BitmapSource source = Imaging.CreateBitmapSourceFromHBitmap(
            hBitmap,
            IntPtr.Zero,
            System.Windows.Int32Rect.Empty,
            BitmapSizeOptions.FromEmptyOptions()
            );
            // The handle is deleted once the BitmapSource has been created from it. Leaving this
            // out would leak one GDI object per converted image.
            DeleteObject(hBitmap);
            return source;
        }
        /// <summary>
        /// Unlike AddPushButton, this accepts only a System.Drawing.Bitmap and replaces a null
        /// image with the bundled placeholder before converting it.
        /// </summary>
        public PushButton AddButton(RibbonPanel panel, Type type, string visibleName, Bitmap image = null, string tooltip = "")
        {
            if (visibleName == "")
            {
                visibleName = SplitOnFirstCapital(type.Name);
            }
            var pushButtonData1 = new PushButtonData(Guid.NewGuid().ToString(), visibleName, type.Assembly.Location, type.FullName);
            var pushBtn = panel.AddItem(pushButtonData1) as PushButton;
            if (image == null)
            {
                image = Properties.Resources.smiley_cool_16; // Smiley image - a placeholder in case i forget the image
            }
            pushBtn.ToolTip = tooltip;
            if (image != null)
            {
                // Set the image for the button
                pushBtn.LargeImage = GetImageSource(image);
            }
            return pushBtn;
        }
        /// <summary>
        /// The split button itself carries a generated internal name and the text "Split". Each
        /// type becomes an item labelled by SplitOnFirstCapital, and all items share one tooltip.
        /// </summary>
        public SplitButton AddSplitButtons(RibbonPanel panel, List<Type> types, Bitmap image = null, string tooltip = "")
        {
            var splitButton1 = panel.AddItem(new SplitButtonData(Guid.NewGuid().ToString(), "Split")) as SplitButton;

            // Add the buttons
            foreach (Type type in types)
            {
                string name = SplitOnFirstCapital(type.Name);
                var button = new PushButtonData(Guid.NewGuid().ToString(), name, type.Assembly.Location, type.FullName);
                button.ToolTip = tooltip;

                //Add the image
                if (image != null)
                {
                    // Conversion runs once per item, so each item gets its own BitmapSource and
                    // its own short-lived GDI handle.
                    button.LargeImage = GetImageSource(image);
                }
                splitButton1.AddPushButton(button);
            }
            return splitButton1;
        }
        /// <summary>
        /// Items are labelled from their type names. The image fallback rules match AddPushButton,
        /// but here they apply to the pulldown itself, not to its items.
        /// </summary>
        public PulldownButton AddPullDownButtons(RibbonPanel panel, List<Type> types, string pullDownName, object image = null, string tooltip = "")
        {
            var pullDownButton1 = panel.AddItem(new PulldownButtonData(Guid.NewGuid().ToString(), pullDownName)) as PulldownButton;

            // Add the buttons
            foreach (Type type in types)
            {
                string visibleName = SplitOnFirstCapital(type.Name);
                var button = new PushButtonData(Guid.NewGuid().ToString(), visibleName, type.Assembly.Location, type.FullName);
                button.ToolTip = tooltip;
                pullDownButton1.AddPushButton(button);
            }
            if (image == null)
            {
                pullDownButton1.LargeImage = GetImageSource(Properties.Resources.smiley_cool_16);
            }
            else if (image is System.Drawing.Bitmap)
            {
                pullDownButton1.LargeImage = GetImageSource((Bitmap)image);
            }
            else if (image is System.Windows.Media.Imaging.BitmapSource)
            {
                pullDownButton1.LargeImage = (BitmapSource)image;
            }

            return pullDownButton1;
        }
        /// <summary>
        /// Same as the list overload, except that labels come from the dictionary keys.
        /// </summary>
        public PulldownButton AddPullDownButtons(RibbonPanel panel, Dictionary<string, Type> types, string pullDownName, object image = null, string tooltip = "")
        {
            var pullDownButton1 = panel.AddItem(new PulldownButtonData(Guid.NewGuid().ToString(), pullDownName)) as PulldownButton;

            // Add the buttons
            foreach (KeyValuePair<string, Type> keyValuePair in types)
            {
                string visibleName = keyValuePair.Key;
                // The command class is located through its declaring assembly's file path and full
                // type name, so the type must stay public in a loadable assembly.
                var button = new PushButtonData(Guid.NewGuid().ToString(), visibleName, keyValuePair.Value.Assembly.Location, keyValuePair.Value.FullName);
                button.ToolTip = tooltip;
                pullDownButton1.AddPushButton(button);
            }
            if (image == null)
            {
                pullDownButton1.LargeImage = GetImageSource(Properties.Resources.smiley_cool_16);
            }
            else if (image is System.Drawing.Bitmap)
            {
                pullDownButton1.LargeImage = GetImageSource((Bitmap)image);
            }
            else if (image is System.Windows.Media.Imaging.BitmapSource)
            {
                pullDownButton1.LargeImage = (BitmapSource)image;
            }

            return pullDownButton1;
        }
        /// <summary>
        /// Returns the data without adding it to any panel, so the caller must add it itself. A
        /// null image is replaced by the placeholder before conversion.
        /// </summary>
        public PushButtonData AddButtonData(Type type, System.Drawing.Bitmap image = null, string tooltip = "")
        {
            string visibleName = SplitOnFirstCapital(type.Name);

            // Ensure that the DLL is located where you want it to be.
            PushButtonData pushButtonData1 = new PushButtonData(Guid.NewGuid().ToString(), visibleName, type.Assembly.Location, type.FullName);
            if (image == null)
            {
                image = Properties.Resources.smiley_cool_16; // Smiley image - a placeholder in case i forget the image
            }
            pushButtonData1.ToolTip = tooltip;
            // Set the image for the button
            pushButtonData1.LargeImage = GetImageSource(image);

            return pushButtonData1;
        }

        /// <summary>
        /// Splits a string on the first found capital letter
        /// It will not do it for the first 3 letters
        /// </summary>
        /// <param name="inputString"></param>
        private string SplitOnFirstCapital(string inputString)
        {
            // Characters collect into newString1 until the first capital at index 3 or later, and
            // everything from that capital on goes into newString2. Trace for
            // "SetDesignStatus100": "Set" fills indices 0–2, 'D' at index 3 triggers the split,
            // and the result is "Set\nDesignStatus100".
            string newString1 = "";
            string newString2 = "";
            bool foundCapital = false;
            // Split the string at the first occurrence of a capital letter
            for (int i = 0; i < inputString.Count(); i++)
            {
                if (foundCapital == true)
                {
                    newString2 += inputString[i];
                    continue;
                }
                // The first three characters are never tested, so a capital among them never
                // causes a split.
                if (i < 3)
                {
                    newString1 += inputString[i];
                    continue;
                }
                if (char.IsUpper(inputString[i]))
                {
                    newString2 += inputString[i];
                    foundCapital = true;
                    continue;
                }
                newString1 += inputString[i];
            }
            // The newline is always added. A name with no qualifying capital ends with a trailing
            // "\n", and an empty name gives just "\n".
            return newString1 + "\n" + newString2;
        }

        /// <summary>
        /// Handles the synchronization of a pulldown with the item last picked in it. The Revit API offers that only for a
        /// SplitButton (IsSynchronizedWithCurrentItem); a PulldownButton keeps its own text and image, so nothing is set here.
        /// </summary>
        private void SetSynchronize(RibbonPanel panel, PulldownButton button)
        {
        }

        /// <summary>
        /// The three pulldowns are built as data first, because stacked items must be passed to
        /// AddStackedItems together.
        /// </summary>
        private void AddMMI(RibbonPanel panel)
        {
            // Designed
            PulldownButtonData pgOne = new PulldownButtonData(Guid.NewGuid().ToString(), "Designed");
            // Construction
            PulldownButtonData pgTwo = new PulldownButtonData(Guid.NewGuid().ToString(), "Constructed");
            // Operational
            PulldownButtonData pgThree = new PulldownButtonData(Guid.NewGuid().ToString(), "Operational");

            // AddStackedItems returns the items in argument order, which the indexes 0, 1 and 2
            // below rely on.
            IList<RibbonItem> buttonGroup = panel.AddStackedItems(pgOne, pgTwo, pgThree);

            // The cast holds because the first stacked item was created from PulldownButtonData.
            PulldownButton designed = buttonGroup[0] as PulldownButton;

            // Set up the ribbon item
            SetSynchronize(panel, designed);
            designed.ToolTip = "Kommuniserer objektets modenhet i beslutnings- og\r\nkvalitetskontrollsprosessen i prosjekteringsfasen.\r\nKoder fra MMI000 til og med MMI399 benyttes.";
            // Stacked items are shown small, so Image is set here rather than LargeImage.
            designed.Image = BitmapFrame.Create(dllAssembly.GetManifestResourceStream("BelvaTor.Icons.house-16.png"));

            // Each entry uses the three-argument AddPushButtonData, so its label is given
            // explicitly and its tooltip is the third argument.
            designed.AddPushButton(AddPushButtonData(typeof(SetDesignStatus100), "100 Etablert", "Etablert"));
            designed.AddPushButton(AddPushButtonData(typeof(SetDesignStatus200), "200 Konsept", "Konsept"));

            designed.AddPushButton(AddPushButtonData(typeof(SetDesignStatus300), "300 Kontroll geometri", "Klar for tverrfaglig kontroll - Geometri"));
            designed.AddPushButton(AddPushButtonData(typeof(SetDesignStatus320), "320 Geometri låst", "Geometri låst"));

            designed.AddPushButton(AddPushButtonData(typeof(SetDesignStatus340), "340 Kontroll informasjon", "Klar for tverrfaglig kontroll – Geometri og informasjon"));
            designed.AddPushButton(AddPushButtonData(typeof(SetDesignStatus360), "360 Kontroller godkjent", "Godkjent tverrfaglig kontroll"));

            designed.AddPushButton(AddPushButtonData(typeof(SetDesignStatus380), "380 Ferdig prosjektert", "Objektet er ferdig prosjektert"));

            ////////////////////////////////////////////////////////////////////

            PulldownButton construction = buttonGroup[1] as PulldownButton;

            // Set up the ribbon item
            SetSynchronize(panel, construction);// Handles the syncronization
            // Tooltip text is shown to users as written, with the \r\n sequences breaking it
            // across lines.
            construction.ToolTip = "Kommuniserer objektets modenhet i beslutnings- og\r\nkvalitetskontrollsprosessen i byggefasen.\r\nKoder fra MMI400 til og med MMI499 benyttes.";
            // As with the other icons, a wrong resource name makes BitmapFrame.Create throw and
            // ends AddMMI at this point.
            construction.Image = BitmapFrame.Create(dllAssembly.GetManifestResourceStream("BelvaTor.Icons.hammer-16.png"));

            // Entries appear in the pulldown in the order they are added, so the numeric labels
            // read in ascending order.
            construction.AddPushButton(AddPushButtonData(typeof(SetConstructionStatus400), "400 Godkjent for anbud", "Godkjent for anbud/innkjøp"));
            construction.AddPushButton(AddPushButtonData(typeof(SetConstructionStatus420), "420 Innkjøpt", "Innkjøpt"));
            construction.AddPushButton(AddPushButtonData(typeof(SetConstructionStatus440), "440 Klar for kontroll", "Klar for kontroll produksjonsunderlag"));
            construction.AddPushButton(AddPushButtonData(typeof(SetConstructionStatus450), "450 Produksjonsunderlag", "Produksjonsunderlag"));
            construction.AddPushButton(AddPushButtonData(typeof(SetConstructionStatus460), "460 Kontroll som-bygget", "Bygget og klar for som-bygget kontroll"));
            construction.AddPushButton(AddPushButtonData(typeof(SetConstructionStatus470), "470 Godkjent som-bygget", "Godkjent Som-bygget kontroll"));
            construction.AddPushButton(AddPushButtonData(typeof(SetConstructionStatus480), "480 Klar til byggherre", "Klar for overdragelse til byggherre"));

            ////////////////////////////////////////////////////////////////////
            // For naming purposes, operational was chosen over operation
            PulldownButton operational = buttonGroup[2] as PulldownButton;

            // Set up the ribbon item
            SetSynchronize(panel, operational);
            // Third stacked item, set up the same way as the first two.
            operational.ToolTip = "Kommuniserer objektets modenhet i beslutnings- og\r\nkvalitetskontrollsprosessen i driftsfasen.\r\nKoder fra MMI500 og høyere benyttes.";
            operational.Image = BitmapFrame.Create(dllAssembly.GetManifestResourceStream("BelvaTor.Icons.status-12.png"));

            // Each entry binds one command class to one label, so changing a label does not change
            // which command runs.
            operational.AddPushButton(AddPushButtonData(typeof(SetOperationalStatus500), "500 Overdratt byggherre", "Overdratt byggherre"));
            operational.AddPushButton(AddPushButtonData(typeof(SetOperationalStatus520), "520 Overdratt FDV", "Overdratt forvaltning og drift"));
        }
    }
}
