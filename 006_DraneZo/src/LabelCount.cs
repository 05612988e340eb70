    /// <summary>
    /// Holds a string label and an integer count. The constructor sets both through the same
    /// setters that callers use later. Neither value is checked, so null or negative values are
    /// kept as given.
    /// </summary>
    internal sealed class LabelCount
    {
        private string hexNumber;
        private int length;

        internal LabelCount(string hex, int len)
        {
            SetLabel(hex);
            SetCount(len);
        }

        public string GetLabel()
        {
            return hexNumber;
        }

        public void SetLabel(string hex)
        {
            hexNumber = hex;
        }

        public int GetCount()
        {
            return length;
        }

        public void SetCount(int len)
        {
            length = len;
        }
    }
