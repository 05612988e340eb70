    /// <summary>
    /// Holds one long number and one text string, each read and written through its own getter and
    /// setter without checks; they start as 0 and null.
    /// </summary>
    internal sealed class ValueHolder
    {
        private long number;

        private string text;

        public ValueHolder() : base()
        {
        }

        public long GetNumber()
        {
            return number;
        }

        public void SetNumber(long value)
        {
            number = value;
        }

        public string GetText()
        {
            return text;
        }

        public void SetText(string value)
        {
            text = value;
        }
    }
