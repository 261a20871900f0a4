namespace PrileRex.Tools.Ui
{
    /// <summary>
    /// Combo box item: a value and its display text.
    /// </summary>
    public class PairRecord
    {
        public PairRecord(object value, string display)
        {
            Value = value;
            Display = display;
        }

        public object Value { get; private set; }

        public string Display { get; private set; }
    }
}
