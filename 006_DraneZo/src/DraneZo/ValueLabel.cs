/*
 * Holds a uint label value and presents it as text: GetLabelText gives its decimal form, GetSheets
 * gives one name-value pair with a looked-up name and that decimal string, and GetRules gives an
 * empty array.
 */
namespace DraneZo
{
    internal sealed class ValueLabel : IStyleCatalog, IValueHolder
    {
        internal ValueLabel(uint id)
        {
            value = id;
        }

        public uint GetValue()
        {
            return value;
        }

        public void SetValue(uint id)
        {
            value = id;
        }

        public NameValuePair2[] GetSheets()
        {
            return new NameValuePair2[] { new NameValuePair2(StringTable5.Lookup(-844727135), value.ToString()) };
        }

        public ChildNode2[] GetRules()
        {
            return new ChildNode2[] { };
        }

        public string GetLabelText()
        {
            return value.ToString();
        }

        #region Fields

        private uint value;

        #endregion
    }
}
