namespace CommonUtils
{
    /// <summary>
    /// Wraps a value so that a grid shows it as one column.
    /// </summary>
    public class ValueHolder<T>
    {
        public ValueHolder(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}
