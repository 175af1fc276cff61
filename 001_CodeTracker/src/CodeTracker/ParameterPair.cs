namespace CodeTracker
{
    /// <summary>A zone parameter and the element parameter its value is copied to.</summary>
    public class ParameterPair
    {
        public ParameterPair(ParameterItem source, ParameterItem target)
        {
            Source = source;
            Target = target;
        }

        public ParameterItem Source { get; set; }

        public ParameterItem Target { get; set; }
    }
}
