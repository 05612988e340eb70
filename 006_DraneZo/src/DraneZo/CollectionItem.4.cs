/*
 * Holds the values of one collection entry as a name-to-value map, filled once from a named-node
 * collection in the constructor. Load walks the entry's keys, unwrapping nested collections into a
 * prefix plus a value, and AddValue turns each node into a typed Value<T> of double, int, DateTime
 * or string. The TryGet methods then return a value only when the stored type matches the one
 * asked for. The parameterless constructor gives an empty item with no source dictionary.
 */
namespace DraneZo
{
    using System;
    using System.Collections.Generic;

    public class CollectionItem
    {
        // Fields
        private readonly INamedNodeCollection dictionary;
        /// <summary>
        /// Typed as object because it holds Value&lt;double&gt;, Value&lt;int&gt;,
        /// Value&lt;DateTime&gt; or Value&lt;string&gt; instances keyed by entry name.
        /// </summary>
        private Dictionary<string, object> values;

        // Methods
        internal CollectionItem()
        {
            this.values = new Dictionary<string, object>();
        }

        internal CollectionItem(INamedNodeCollection p0)
        {
            this.values = new Dictionary<string, object>();
            this.dictionary = p0;
            this.Load();
        }

        private void Load()
        {
            foreach (string str in this.dictionary.__ndfa761a584f3d771f4d5407a())
            {
                // One reserved key is skipped and never becomes a value.
                if (str == StringTable.bcuv(516014273))
                {
                    continue;
                }
                if (this.dictionary[str].IsSealed())
                {
                    INamedNodeCollection subItem = this.dictionary[str].GetOwner2();
                    string prefix = string.Empty;
                    if (subItem.Contains(StringTable.bcuv(516020002)))
                    {
                        prefix = subItem[StringTable.bcuv(516020002)].__n7601832ecaa4c57ffc60a7ae().__n8b14022015b427d1ce141dbb();
                    }
                    // A nested collection without this value entry adds nothing, so its name does
                    // not appear in AllNames.
                    if (subItem.Contains(StringTable.bcuv(516030109)))
                    {
                        this.AddValue(subItem[StringTable.bcuv(516030109)], str, prefix);
                    }
                }
                else
                {
                    this.AddValue(this.dictionary[str], str, string.Empty);
                }
            }
        }

        private void AddValue(IDocumentNode p0, string p1, string p2)
        {
            if (p0.IsActive())
            {
                double number = p0.__ne0ed6a0e31708bedd3f22f73().__nb8d9be1d2344efbeba0ee6c1();
                // number % 1.0 is the fractional part, for example 2.5 gives 0.5 and 3.0 gives
                // 0.0; unless StreamCopier.eces accepts that remainder against 0.0, the number is
                // kept as a double, otherwise it is read again through the integer accessor and
                // stored as an int.
                if (!StreamCopier.eces(0.0, number % 1.0))
                {
                    // Assigning through the indexer replaces any value already stored under the
                    // same name.
                    this.values[p1] = new Value<double>(p2, number);
                    return;
                }
                this.values[p1] = new Value<int>(p2, p0.__ne0ed6a0e31708bedd3f22f73().__n0e639b05a4c87805590b72a7());
                return;
            }
            // A node that fails both this check and IsActive() stores nothing and leaves no entry.
            if (p0.__n20a834d76e90ac865bfab932())
            {
                ITextNode text = p0.__n7601832ecaa4c57ffc60a7ae();
                DateTime time;
                // Text is offered to DateParser.gpig first, so text it accepts as a date is stored
                // as a DateTime and never as a string.
                if (DateParser.gpig(text, out time))
                {
                    this.values[p1] = new Value<DateTime>(p2, time);
                    return;
                }
                string str = text.__n8b14022015b427d1ce141dbb();
                this.values[p1] = new Value<string>(p2, str);
            }
        }

        public bool HasName(string name)
        {
            return this.values.ContainsKey(name);
        }

        public bool TryGetIntValue(string name, out Value<int> value)
        {
            value = null;
            object obj;
            if (this.values.TryGetValue(name, out obj))
            {
                // The as cast yields null for a value of another type, so a name holding a
                // Value<int> makes TryGetDoubleValue return false with value null.
                value = obj as Value<int>;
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
            object obj;
            if (this.values.TryGetValue(name, out obj))
            {
                value = obj as Value<double>;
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
            object obj;
            if (this.values.TryGetValue(name, out obj))
            {
                value = obj as Value<string>;
                if (value != null)
                {
                    return true;
                }
            }
            return false;
        }

        public bool TryGetDateTimeValue(string name, out Value<DateTime> value)
        {
            value = null;
            object obj;
            if (this.values.TryGetValue(name, out obj))
            {
                value = obj as Value<DateTime>;
                if (value != null)
                {
                    return true;
                }
            }
            return false;
        }

        // Properties
        public bool IsEmpty
        {
            get
            {
                return (this.values.Count == 0);
            }
        }

        public ICollection<string> AllNames
        {
            get
            {
                // Returns the dictionary's live key collection, not a copy.
                return this.values.Keys;
            }
        }

        // Nested Types
        public class Value<T>
        {
            // Fields
            private readonly T data;
            private readonly string prefix;

            // Methods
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

            // Properties
            public string Prefix
            {
                get
                {
                    return this.prefix;
                }
            }

            public T Data
            {
                get
                {
                    return this.data;
                }
            }
        }
    }
}
