/*
 * Small item types for combo boxes: each pairs a stored key with display text, and ToString
 * supplies the text a ComboBox shows. The Equals overrides let an item match a plain string equal
 * to its Value, so lookups by display text find the item.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    internal class ComboItemConnection
    {
        public ConnectionConfig Key;
        public string Value;

        public ComboItemConnection(ConnectionConfig key, string value)
        {
            Key = key;
            Value = value;
        }

        public override string ToString()
        {
            if (Value == null)
                return string.Empty;

            return Value.ToString();
        }

        /// <summary>
        /// Matches a string equal to Value, a ComboItem with the same Value, or otherwise only this
        /// same instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is string)
            {
                return ((string)obj) == Value;
            }
            else
            {
                return (obj is ComboItem)
                    ? (((ComboItem)obj).Value == Value)
                    : ReferenceEquals(obj, this);

            }
        }
    }
    internal class ComboItem
    {
        public string Key;
        public string Value;

        public ComboItem(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public override string ToString()
        {
            if (Value == null)
                return string.Empty;

            return Value.ToString();
        }

        /// <summary>
        /// Unlike ComboItemConnection, any object that is neither a string nor a ComboItem compares
        /// unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is string)
            {
                return ((string)obj) == Value;
            }
            else
            {
                return (obj is ComboItem)
                    ? (((ComboItem)obj).Value == Value)
                    : false;

            }
        }
    }

    public class ComboBoxItem<T>
    {
        public ComboBoxItem(string label, T value)
        {
            this.Value = value;
            this.Label = label;
        }
        public string Label { get; set; }
        public T Value { get; set; }
        /// <summary>
        /// Shows the label, or an empty string when it is null; Value holds the payload.
        /// </summary>
        public override string ToString()
        {
            return Label ?? string.Empty;
        }
    }
}
