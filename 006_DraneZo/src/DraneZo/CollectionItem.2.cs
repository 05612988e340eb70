namespace DraneZo
{
    /// <summary>
    /// Collection item.
    /// </summary>
    public class CollectionItem
    {
        /// <summary>
        /// Null under the parameterless constructor. values then stays empty and IsEmpty is true.
        /// </summary>
        private readonly INamedObjectCollection itemDictionary;
        private System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();

        internal CollectionItem()
        {
        }

        internal CollectionItem(INamedObjectCollection itemDictionary)
        {
            this.itemDictionary = itemDictionary;
            this.ExtractItems();
        }

        /// <summary>
        /// Extracts the collection items.
        /// </summary>
        private void ExtractItems()
        {
            // A later entry with the same key overwrites the earlier value.
            foreach (string key in itemDictionary.GetKeys())
            {
                string strKey = key;
                // This reserved key is skipped, the same one CollectionSchema skips.
                if (strKey == ResourceStrings.ezih(936656685))
                {
                    continue;
                }

                // For a reference, the value and an optional prefix come from the inner
                // dictionary. If the inner value entry is missing, nothing is stored and HasName
                // is false.
                if (itemDictionary[strKey].IsReference())
                {
                    INamedObjectCollection collectionItem = itemDictionary[strKey].__nce988007bbac7410c647fb11();
                    string prefixValue = string.Empty;
                    if (collectionItem.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936650958)))
                    {
                        prefixValue = collectionItem[ResourceStrings.ezih(936650958)].GetAction().GetPrefix();
                    }

                    if (collectionItem.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936640881)))
                    {
                        AddValue(collectionItem[ResourceStrings.ezih(936640881)], strKey, prefixValue);
                    }
                }
                else
                {
                    // Direct entries carry no prefix.
                    AddValue(itemDictionary[strKey], strKey, string.Empty);
                }
            }
        }

        private void AddValue(IDocumentObject valDict, string key, string prefixValue)
        {
            // Entries that match neither branch are not stored at all.
            if (valDict.__n06d6a9c8b0cea1af1bbef2e7())
            {
                double dblVal = valDict.GetSource().__nc57dc61ffcc610a8b2ababbb();
                // A zero remainder means a whole number. For example, 5.0 % 1.0 = 0 gives
                // Value<int>(5), while 5.25 % 1.0 = 0.25 gives Value<double>.
                if (DictionaryHelper.cdsb(0.0, dblVal % 1.0)) // no fractional part: int
                {
                    this.values[key] = new Value<int>(prefixValue, valDict.GetSource().__n243c4621dbfc33dd2dddbdc9());
                }
                else
                {
                    this.values[key] = new Value<double>(prefixValue, dblVal);
                }
            }
            else if (valDict.IsArray())
            {
                IDocumentNode daP = valDict.GetAction();
                System.DateTime dateVal;
                // A date is tried first. Text that parses as a date is stored only as DateTime,
                // and TryGetTextValue returns false for it.
                if (DateParser.ghvc(daP, out dateVal))
                {
                    this.values[key] = new Value<System.DateTime>(prefixValue, dateVal);
                }
                else
                {
                    string val = daP.GetPrefix();
                    this.values[key] = new Value<string>(prefixValue, val);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
        public bool IsEmpty
        {
            get { return values.Count == 0; }
        }

        /// <summary>
        /// Determines whether this instance has name (key).
        /// </summary>
        /// <returns><c>true</c> if this instance has name the specified name; otherwise, <c>false</c>.</returns>
        public bool HasName(string name)
        {
            return this.values.ContainsKey(name);
        }

        /// <summary>
        /// Gets all names.
        /// </summary>
        public System.Collections.Generic.ICollection<string> AllNames
        {
            // This is the dictionary's live key view, not a snapshot.
            get { return this.values.Keys; }
        }

        /// <summary>
        /// Gets the value of int type.
        /// </summary>
        /// <returns><c>true</c>, value is of int type; otherwise, <c>false</c>.</returns>
        public bool TryGetIntValue(string name, out Value<int> value)
        {
            value = null;
            if (this.values.TryGetValue(name, out object result))
            {
                // The as cast yields null for a value stored under another type. For a key holding
                // 5, TryGetDoubleValue returns false even though HasName is true.
                value = result as Value<int>;
                return value != null;
            }

            return false;
        }

        /// <summary>
        /// Gets value of double type.
        /// </summary>
        /// <returns><c>true</c>, value is of double type; otherwise, <c>false</c>.</returns>
        public bool TryGetDoubleValue(string name, out Value<double> value)
        {
            value = null;
            if (this.values.TryGetValue(name, out object result))
            {
                value = result as Value<double>;
                return value != null;
            }

            return false;
        }

        /// <summary>
        /// Gets the value of string type.
        /// </summary>
        /// <returns><c>true</c>, value is of string type; otherwise, <c>false</c>.</returns>
        public bool TryGetTextValue(string name, out Value<string> value)
        {
            value = null;
            if (this.values.TryGetValue(name, out object result))
            {
                value = result as Value<string>;
                return value != null;
            }

            return false;
        }

        /// <summary>
        /// Gets the value of DateTime type.
        /// </summary>
        /// <returns><c>true</c>, value is of DateTime type; otherwise, <c>false</c>.</returns>
        public bool TryGetDateTimeValue(string name, out Value<System.DateTime> value)
        {
            value = null;
            if (this.values.TryGetValue(name, out object result))
            {
                value = result as Value<System.DateTime>;
                return value != null;
            }

            return false;
        }

        /// <summary>
        /// Represents a value of T type.
        /// </summary>
        /// <typeparam name="T">Prefixed value type.</typeparam>
        public class Value<T>
        {
            private readonly string prefix;
            private readonly T data;

            internal Value()
            {
                this.data = default(T);
                this.prefix = string.Empty;
            }

            internal Value(string prefix, T value)
            {
                this.data = value;
                this.prefix = prefix;
            }

            /// <summary>
            /// Gets the prefix.
            /// </summary>
            /// <value>The prefix.</value>
            public string Prefix
            {
                get { return this.prefix; }
            }

            /// <summary>
            /// Gets the actual data.
            /// </summary>
            /// <value>The data.</value>
            public T Data
            {
                get { return this.data; }
            }
        }
    }
}
