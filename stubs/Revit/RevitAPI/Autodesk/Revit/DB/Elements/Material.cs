// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    public class Material : Element
    {
        internal Material() { }

        public Color Color { get; set; } = new Color(127, 127, 127);

        /// <summary>
        /// Any int is stored here, with no open-transaction check; Revit accepts only 0 to 100, and
        /// only inside a transaction.
        /// </summary>
        public int Transparency { get; set; }

        public ElementId SurfaceForegroundPatternId { get; set; } = ElementId.InvalidElementId;

        public bool UseRenderAppearanceForShading { get; set; }

        public static bool IsNameUnique(Document document, string name)
        {
            foreach (Element e in document.AllElements())
                if (e is Material && e.Name == name) return false;
            return true;
        }

        public static ElementId Create(Document document, string name)
        {
            document.EnsureModifiable();
            if (!IsNameUnique(document, name)) throw new Autodesk.Revit.Exceptions.ArgumentException("The material name is in use.");
            var material = document.AddElement(new Material());
            material.SetNameInternal(name);
            material.CategoryId = new ElementId(BuiltInCategory.OST_Materials);
            return material.Id;
        }
    }

    public class GraphicsStyle : Element
    {
        internal GraphicsStyle() { }
    }
}
