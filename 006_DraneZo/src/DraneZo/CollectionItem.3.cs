/*
 * Turns one dictionary of collection values into a name-to-value map of typed Value objects, built
 * once in the constructor by LoadValues. Each entry becomes a Value of int, double, DateTime or
 * string with an optional prefix. The TryGet methods return it only when asked for the same type
 * it was stored as.
 */
namespace DraneZo
{
    public class CollectionItem
    {
        private readonly IObjectDictionary dictionary;
        private System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();

        /// <summary>
        /// Leaves dictionary null and values empty, so IsEmpty is true and every lookup fails.
        /// </summary>
        internal CollectionItem()
        {
        }

        internal CollectionItem(IObjectDictionary dictionary)
        {
            this.dictionary = dictionary;
            this.LoadValues();
        }

        /// <summary>
        /// One key is skipped entirely, the same string-table entry that CollectionSchema leaves
        /// out of its fields. An entry for which IsReadOnly is true is treated as a nested
        /// dictionary: its prefix comes from one sub-entry (empty if absent) and its value from
        /// another, the same entry that Collection.DefaultEntry reads. A nested dictionary without
        /// that value entry adds nothing, and any other entry is added directly with an empty
        /// prefix.
        /// </summary>
        private void LoadValues()
        {
            string key = null;
            string prefix = null;
            IObjectDictionary subItem = null;
            foreach (string name in this.dictionary.__nc660705f6757e7b72dc9d102())
            {
                key = name;
                if (key == StringTable2.GetString2(-1499676679))
                {
                    continue;
                }
                if (this.dictionary[key].IsReadOnly())
                {
                    subItem = this.dictionary[key].GetCollection();
                    prefix = string.Empty;
                    if (subItem.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499678746)))
                    {

                        prefix = subItem[StringTable2.GetString2(-1499678746)].__nf95180edae33bb2079deae91().__n3342992458c55715c9df96ab();
                    }
                    if (subItem.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499685331)))
                    {

                        this.AddValue(subItem[StringTable2.GetString2(-1499685331)], key, prefix);
                    }
                }
                else
                {
                    this.AddValue(this.dictionary[key], key, string.Empty);
                }
            }
        }

        /// <summary>
        /// A node that passes neither IsRequired nor IsDirty is dropped, so its name is absent from
        /// AllNames; assigning by key means a repeated key keeps the last value.
        /// </summary>
        private void AddValue(IDocumentNode2 node, string key, string prefix)
        {
            if (node.IsRequired())
            {
                double num = node.__nd499ca1fdf4ddedc001debff().__na3203aad24dea82351963274();
                // The check compares 0.0 with the fractional part num % 1.0 (0.0 for 3.0, 0.5 for
                // 2.5). When bfdw accepts the pair, the number is stored as a Value<int> read
                // again through __n2b107d2000f561a40b3398dd; otherwise it is stored as a
                // Value<double> holding num.
                if (DoubleComparer.bfdw(0.0, num % 1.0))
                {
                    this.values[key] = new Value<int>(prefix, node.__nd499ca1fdf4ddedc001debff().__n2b107d2000f561a40b3398dd());
                }
                else
                {
                    this.values[key] = new Value<double>(prefix, num);
                }
            }
            else if (node.IsDirty())
            {
                ContentObject text = node.__nf95180edae33bb2079deae91();
                // Text that DateParser.baul parses becomes a Value<DateTime>; any other text is
                // kept in its string form.
                if (DateParser.baul(text, out System.DateTime time))
                {
                    this.values[key] = new Value<System.DateTime>(prefix, time);
                }
                else
                {
                    string str = text.__n3342992458c55715c9df96ab();
                    this.values[key] = new Value<string>(prefix, str);
                }
            }
        }

        public bool IsEmpty => this.values.Count == 0;

        public bool HasName(string name)
        {
            return this.values.ContainsKey(name);
        }

        public System.Collections.Generic.ICollection<string> AllNames => this.values.Keys;

        /// <summary>
        /// Returns false both for an unknown name and for a name stored under another type, for
        /// example a whole number held as a Value&lt;int&gt; is not found by TryGetDoubleValue;
        /// value is null whenever the result is false.
        /// </summary>
        public bool TryGetIntValue(string name, out Value<int> value)
        {
            value = null;
            if (this.values.TryGetValue(name, out var obj2))
            {

                value = obj2 as Value<int>;
                if (value != null)
                {
                    return true;
                }
            }
            return false;
        }

        public bool TryGetDoubleValue(string name, out Value<double> value)
        {
            value = null;
            if (this.values.TryGetValue(name, out var obj2))
            {

                value = obj2 as Value<double>;
                if (value != null)
                {
                    return true;
                }
            }
            return false;
        }

        public bool TryGetTextValue(string name, out Value<string> value)
        {
            value = null;
            if (this.values.TryGetValue(name, out var obj2))
            {

                value = obj2 as Value<string>;
                if (value != null)
                {
                    return true;
                }
            }
            return false;
        }

        public bool TryGetDateTimeValue(string name, out Value<System.DateTime> value)
        {
            value = null;
            if (this.values.TryGetValue(name, out var obj2))
            {

                value = obj2 as Value<System.DateTime>;
                if (value != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Read-only pairing of a stored value with its prefix; both constructors are internal, so
        /// instances are created only inside this assembly.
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

            public string Prefix => this.prefix;

            public T Data => this.data;
        }
    }
}
