using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Collection of key: value items.
    /// </summary>
    public class CollectionItem
    {
        private readonly IPropertyDictionary _dict;

        private readonly Dictionary<string, object> _map = new Dictionary<string, object>();

        /// <summary>
        /// Leaves _dict null and the map empty, so IsEmpty is true.
        /// </summary>
        internal CollectionItem()
        {
        }

        internal CollectionItem(IPropertyDictionary itemsMap)
        {
            this._dict = itemsMap;
            FillItemsMap();
        }

        private void FillItemsMap()
        {
            string name = null;
            foreach (string s in this._dict.GetKeys())
            {
                // This key is skipped and never becomes an item field.
                if (s == StringTable2.GetString2(2122290902))
                {
                    continue;
                }

                name = s;
                // A dictionary-valued entry holds its value and an optional prefix under their own
                // keys. A plain entry has no prefix.
                if (this._dict[name].IsDictionary())
                {
                    IPropertyDictionary map = this._dict[name].GetDocument();
                    var prefix = string.Empty;
                    if (map.ContainsKey(StringTable2.GetString2(2122285365)))
                    {
                        prefix =
                            map[StringTable2.GetString2(2122285365)].GetPrefix().GetLocalName();
                    }

                    // A dictionary entry without the value key adds nothing for that name.
                    if (map.ContainsKey(StringTable2.GetString2(2122295434)))
                    {
                        ParceValue(map[StringTable2.GetString2(2122295434)], name, prefix);
                    }
                }
                else
                {
                    // A plain value is stored with an empty prefix, not null.
                    ParceValue(this._dict[name], name, string.Empty);
                }
            }
        }

        private void ParceValue(IDomNode value, string name, string prefix)
        {
            // Only numeric and string nodes are stored. Any other node kind is dropped without
            // error.
            if (value.IsOpen())
            {
                double val = value.GetBaseUri().ToDouble();
                // A number with a fractional part is kept as a double, otherwise as an int. For
                // example, 2.5 gives Value<double>(2.5), -2.5 gives Value<double>(-2.5), and 3.0
                // gives Value<int>(3).
                if (!DictionaryHelper.AreEqual(0d, val % 1d))
                {
                    // Assignment by indexer, so a repeated name overwrites the earlier value
                    // instead of throwing.
                    this._map[name] = new Value<double>(prefix, val);
                }
                else
                {
                    // The int is read from the node again with ToInt rather than by casting val.
                    this._map[name] = new Value<int>(prefix, value.GetBaseUri().ToInt());
                }
            }
            else if (value.IsString())
            {
                var val = value.GetPrefix();
                System.DateTime dateTime;
                // Any string that parses as a date becomes a DateTime. Such a field reads back
                // only through TryGetDateTimeValue, never as text.
                if (DateParser.TryParse(val, out dateTime))
                {
                    // Is it Date?
                    this._map[name] = new Value<System.DateTime>(prefix, dateTime);
                }
                else
                {
                    // Is it text ...
                    var val2 = val.GetLocalName();
                    this._map[name] = new Value<string>(prefix, val2);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether Collection Item is Empty.
        /// </summary>
        public bool IsEmpty
        {
            // Also true when every entry was skipped or had no storable value.
            get { return this._map.Count == 0; }
        }

        /// <summary>
        /// Gets a value indicating whether collection item contains field
        /// </summary>
        public bool HasName(string name)
        {
            return this._map.ContainsKey(name);
        }

        /// <summary>
        /// Gets collection item all name.
        /// </summary>
        public System.Collections.Generic.ICollection<string> AllNames
        {
            // Live view of the map's keys. The order is not defined by the schema.
            get { return this._map.Keys; }
        }

        /// <summary>
        /// Gets integer value of colection item.
        /// </summary>
        /// <param name="name">Field name.</param>
        /// <param name="value">Value.</param>
        /// <returns>True if field exists and has integer value, false otherwise.</returns>
        public bool TryGetIntValue(string name, out Value<int> value)
        {
            value = null;
            object val;
            if (this._map.TryGetValue(name, out val))
            {
                // If the field exists but holds another type, this returns false with value null.
                // For example, 3.0 is stored as an int, so TryGetDoubleValue fails for it.
                value = val as Value<int>;
                if (value != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets double value of collection item.
        /// </summary>
        /// <param name="name">Field name.</param>
        /// <param name="value">Value.</param>
        /// <returns>True if field exists and has double value, false otherwise.</returns>
        public bool TryGetDoubleValue(string name, out Value<double> value)
        {
            value = null;
            object val;
            if (this._map.TryGetValue(name, out val))
            {
                // Whole numbers are stored as ints, so this succeeds only for values with a
                // fractional part.
                value = val as Value<double>;
                if (value != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets string value of collection item.
        /// </summary>
        /// <param name="name">Field name.</param>
        /// <param name="value">Value.</param>
        /// <returns>True if field exists and has string value, false otherwise.</returns>
        public bool TryGetTextValue(string name, out Value<string> value)
        {
            value = null;
            object val;
            if (this._map.TryGetValue(name, out val))
            {
                // Strings that parsed as dates are not returned here.
                value = val as Value<string>;
                if (value != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets DateTime value of collection item.
        /// </summary>
        /// <param name="name">Field name.</param>
        /// <param name="value">Value.</param>
        /// <returns>True if field exists and has DateTime value, false otherwise.</returns>
        public bool TryGetDateTimeValue(string name, out Value<System.DateTime> value)
        {
            value = null;
            object val;
            if (this._map.TryGetValue(name, out val))
            {
                // Succeeds only for strings that DateParser accepted when the item was filled.
                value = val as Value<System.DateTime>;
                if (value != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Collection Item Value class.
        /// </summary>
        /// <typeparam name="T">Value Type.</typeparam>
        public class Value<T>
        {
            private readonly string _prefix;
            private readonly T _data;

            internal Value()
            {
                // Prefix is the empty string, not null, matching values parsed without a prefix.
                this._data = default(T);
                this._prefix = string.Empty;
            }

            internal Value(string prefix, T data)
            {
                this._data = data;
                this._prefix = prefix;
            }

            /// <summary>
            /// Gets field prefix.
            /// </summary>
            public string Prefix
            {
                get { return this._prefix; }
            }

            /// <summary>
            /// Gets field data.
            /// </summary>
            public T Data
            {
                get { return this._data; }
            }
        }
    }
}
