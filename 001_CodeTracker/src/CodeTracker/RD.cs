namespace CodeTracker
{
    /// <summary>The ids of the short strings that RD holds.</summary>
    public enum RenumST
    {
        StringL8 = 0,
    }

    /// <summary>Short fixed strings of the classification rules.</summary>
    public static class RD
    {
        /// <summary>Returns the string with the given id.</summary>
        public static string GetString(RenumST id)
        {
            switch (id)
            {
                // the character between the numbers of a dimension, as in 600X600
                case RenumST.StringL8: return "X";
                default: return string.Empty;
            }
        }
    }
}
