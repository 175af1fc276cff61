namespace CodeTracker
{
    /// <summary>
    /// The category (or parameter filter) a settings set applies to.
    /// SelectionId: a BuiltInCategory value, the id of a ParameterFilterElement, or -1 for the global settings.
    /// </summary>
    public class CategoryItem
    {
        public string Name { get; set; }

        public int SelectionId { get; set; }

        public bool IsCableTrayConduitCategory { get; set; }

        public bool IsCurtainCategory { get; set; }

        public bool IsCustomCircuitCategory { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
