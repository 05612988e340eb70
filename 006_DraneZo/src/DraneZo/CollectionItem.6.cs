/*
 * Turns one item dictionary into a map of typed values, keyed by the dictionary's own keys, which
 * callers query through type-specific TryGet methods. The constructor taking a dictionary calls
 * fill, which skips the "Collection" key. For every other entry, fill either unwraps a nested
 * dictionary holding "V" and an optional "P" prefix or takes the entry directly. AddValue stores
 * numbers as Value<int> or Value<double>, and strings as Value<DateTime> or Value<string>. Entries
 * of other kinds are dropped, so AllNames can hold fewer names than the dictionary has keys.
 */
using System;
using System.Collections.Generic;

namespace DraneZo
{
    public class CollectionItem
    {
        #region fields
        /// <summary>
        /// Stays null when the item is built with the parameterless constructor, which never calls
        /// fill, so such an item is empty.
        /// </summary>
        private readonly IMutableDictionary map;
        /// <summary>
        /// Holds boxed Value&lt;T&gt; objects with at most one per key, and the stored type decides
        /// which TryGet method finds it.
        /// </summary>
        private Dictionary<string, Object> values = new Dictionary<string, object>();
        #endregion
        #region constructors
        internal CollectionItem()
        {
        }

        internal CollectionItem(IMutableDictionary mapElement)
        {
            map = mapElement;
            fill();
        }
        private void fill()
        {
            string key = string.Empty;
            IMutableDictionary valueMap = null;

            foreach (var keyMap in map.GetKeys())
            {
                key = keyMap;
                if (key == "Collection")
                {
                    continue;
                }
                // A selected entry is read as a nested dictionary: its "P" text becomes the prefix
                // and its "V" entry the value. Without "V", the key is not stored at all.
                if (map[key].IsSelected())
                {
                    valueMap = map[key].GetRoot();
                    string prefix = string.Empty;
                    if (valueMap.ContainsKey("P"))
                    {
                        prefix = valueMap["P"].GetFilter().GetValueS();
                    }
                    if (valueMap.ContainsKey("V"))
                    {
                        AddValue(valueMap["V"], key, prefix);
                    }
                }
                else
                {
                    // Any other entry is passed on directly with an empty prefix.
                    AddValue(map[key], key, string.Empty);
                }
            }
        }

        /// <summary>
        /// A node that is neither a number nor a string falls through both checks and adds nothing.
        /// </summary>
        private void AddValue(IPdfNode cosBase, string key, string prefix)
        {
            if (cosBase.IsNumberElement())
            {
                double doubleValue = cosBase.GetOptions().GetValueD();
                // A number is kept as a double only when it has a fractional part. For example,
                // 2.5 % 1 is 0.5, giving Value<double>, while 3.0 % 1 is 0, so the value is
                // re-read with GetValue and stored as Value<int> 3.
                if (!AnnotationFactory.AreEqual(0d, doubleValue % 1d))
                {
                    values[key] = new Value<double>(prefix, doubleValue);
                    return;
                }
                // the value is actually int
                values[key] = new Value<int>(prefix, cosBase.GetOptions().GetValue());
                return;
            }
            if (cosBase.IsStringElement())
            {
                ITextSource pdfDocObject = cosBase.GetFilter();
                DateTime dateTimeValue;
                // Strings are first tried as dates, and the raw text is stored only when
                // DateParser fails. A string that parses as a date is therefore never returned by
                // TryGetTextValue.
                if (DateParser.TryParse(pdfDocObject, out dateTimeValue))
                {
                    values[key] = new Value<DateTime>(prefix, dateTimeValue);
                    return;
                }
                string stringValue = pdfDocObject.GetValueS();
                values[key] = new Value<string>(prefix, stringValue);
            }
        }
        #endregion
        #region public methods

        public bool IsEmpty
        {
            get { return values.Count == 0; }
        }

        public bool HasName(string name)
        {
            return this.values.ContainsKey(name);
        }

        public ICollection<string> AllNames
        {
            get { return this.values.Keys; }
        }

        /// <summary>
        /// Each TryGet method returns false both when the name is missing and when the stored value
        /// has another type. For example, asking for an int on a key stored as Value&lt;double&gt;
        /// fails, and value is then null.
        /// </summary>
        public bool TryGetIntValue(string name, out Value<int> value)
        {
            value = null;
            object valueObject;
            if (this.values.TryGetValue(name, out valueObject))
            {
                value = valueObject as Value<int>;
                if (value != null) return true;
            }
            return false;
        }

        public bool TryGetDoubleValue(string name, out Value<double> value)
        {
            value = null;
            object valueObject;
            if (this.values.TryGetValue(name, out valueObject))
            {
                value = valueObject as Value<double>;
                if (value != null) return true;
            }
            return false;
        }

        public bool TryGetTextValue(string name, out Value<string> value)
        {
            value = null;
            object valueObject;
            if (this.values.TryGetValue(name, out valueObject))
            {
                value = valueObject as Value<string>;
                if (value != null) return true;
            }
            return false;
        }
        public bool TryGetDateTimeValue(string name, out Value<DateTime> value)
        {
            value = null;
            object valueObject;
            if (this.values.TryGetValue(name, out valueObject))
            {
                value = valueObject as Value<DateTime>;
                if (value != null) return true;
            }
            return false;
        }
        #endregion
        #region nested classes

        /// <summary>
        /// Pairs a value with the prefix text read from its entry, or with an empty prefix when
        /// there is none.
        /// </summary>
        public class Value<T>
        {
            private readonly string prefix;
            private readonly T data;
            internal Value()
            {
                this.data = default(T);
                this.prefix = string.Empty;
            }

            internal Value(string prefix, T data)
            {
                this.data = data;
                this.prefix = prefix;
            }
            public string Prefix
            {
                get { return this.prefix; }
            }

            public T Data
            {
                get { return this.data; }
            }
        }
        #endregion
    }
}
