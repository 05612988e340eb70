/*
 * Exposes a PDF appearance dictionary as a non-generic IDictionary of XForm objects, flattening
 * two-level entries into dotted keys such as "N.Off" next to one-level keys such as "N". Reads go
 * through the XForm indexer, which checks a Hashtable cache before walking the wrapped
 * IPdfDictionary and may create a missing form. Remove and Clear empty the cache before changing
 * the dictionary, and Add empties it after writing, while the indexer setter writes and caches the
 * new value. GroupOf splits a dotted key into its group sub-dictionary for Contains and Remove.
 * Enumeration, CopyTo, Keys and Values are rebuilt from the dictionary's current names on each
 * call and never use the cache.
 */
using PdfModel;
using PdfFonts;
using System;
using System.Collections;

namespace DraneZo.InteractiveFeatures.Annotations
{
    public sealed class AppearanceDictionary : System.Collections.ICollection, System.Collections.IEnumerable, System.Collections.IDictionary
    {
        /// <summary>
        /// Walks the top-level entries of the wrapped dictionary and turns each into a
        /// DictionaryEntry whose value is an XForm or null; one top-level name yields exactly one
        /// entry, so a group contributes only one of its states.
        /// </summary>
        private class AppearanceEnumerator : IEnumerator, IDictionaryEnumerator
        {
            private System.Collections.IEnumerator inner;

            private int position;

            /// <summary>
            /// position starts at 0 and counts the MoveNext calls that advanced; the inner
            /// enumerator over the wrapped dictionary is taken once, here.
            /// </summary>
            public AppearanceEnumerator(AppearanceDictionary appearance)
            {
                this.inner = appearance.dictionary.GetEnumerator();
            }

            public object Current
            {
                get
                {
                    Document.smethod_4(this.position);
                    DictionaryEntry dictionaryEntry = (DictionaryEntry)this.inner.Current;
                    IPdfValue entryValue = (IPdfValue)dictionaryEntry.Value;
                    // When imethod_7 holds for the entry value, it is swapped for the value stored
                    // under the first name of its imethod_18 sub-dictionary, so an entry "D"
                    // holding "On" and then "Off" comes out as key "D" with the "On" form.
                    if (entryValue.imethod_7())
                    {
                        System.Collections.IEnumerator enumerator = entryValue.imethod_18().imethod_40().GetEnumerator();
                        try
                        {
                            if (enumerator.MoveNext())
                            {
                                string state = (string)enumerator.Current;
                                entryValue = entryValue.imethod_18()[state];
                            }
                        }
                        finally
                        {
                            System.IDisposable disposable = enumerator as System.IDisposable;
                            if (disposable != null)
                            {
                                disposable.Dispose();
                            }
                        }
                    }
                    // The key is always the top-level name, even when the value came from a
                    // sub-entry; an entry for which imethod_10 holds gives a null value, and any
                    // other becomes a new XForm over imethod_22, so every read of Current makes a
                    // fresh XForm.
                    return new DictionaryEntry(((DictionaryEntry)this.inner.Current).Key, entryValue.imethod_10() ? null : new XForm(entryValue.imethod_22()));
                }
            }

            /// <summary>
            /// Entry, Key and Value all go back through Current, so each of them builds a new entry
            /// and a new XForm.
            /// </summary>
            public DictionaryEntry Entry
            {
                get
                {
                    Document.smethod_4(this.position);
                    return (DictionaryEntry)this.Current;
                }
            }

            public object Key
            {
                get
                {
                    Document.smethod_4(this.position);
                    return this.Entry.Key;
                }
            }

            public object Value
            {
                get
                {
                    Document.smethod_4(this.position);
                    return this.Entry.Value;
                }
            }

            /// <summary>
            /// position is advanced before the inner MoveNext, so after the last entry it stands
            /// one past the entry count; Reset puts it back to 0 together with the inner
            /// enumerator.
            /// </summary>
            public bool MoveNext()
            {
                if (Document.smethod_3(this.position + 1))
                {
                    return false;
                }
                this.position++;
                return this.inner.MoveNext();
            }

            public void Reset()
            {
                this.position = 0;
                this.inner.Reset();
            }
        }

        /// <summary>
        /// Every read and write of entries goes to this dictionary, so changes made to it elsewhere
        /// show up here, except for keys whose form the cache already holds.
        /// </summary>
        internal IPdfDictionary dictionary;

        /// <summary>
        /// Keyed by the key object exactly as passed to the indexer, not by the path resolved from
        /// it.
        /// </summary>
        private Hashtable cache = new Hashtable();

        private readonly object syncRoot = new object();

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Yields one key per top-level entry whose value has a non-null imethod_15 or for which
        /// imethod_10 holds, and otherwise one "name.state" key per name in its imethod_18
        /// sub-dictionary: "N" plus a group "D" holding "On" and "Off" gives "N", "D.On", "D.Off".
        /// Count reports top-level names only, so in that case it is 2 while Keys has 3 items.
        /// </summary>
        public System.Collections.ICollection Keys
        {
            get
            {
                System.Collections.IList list = new ArrayList();
                System.Collections.IEnumerator enumerator = this.dictionary.imethod_40().GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        string name = (string)enumerator.Current;
                        if (this.dictionary[name].imethod_15() != null || this.dictionary[name].imethod_10())
                        {
                            list.Add(name);
                        }
                        else
                        {
                            System.Collections.IEnumerator enumerator2 = this.dictionary[name].imethod_18().imethod_40().GetEnumerator();
                            try
                            {
                                while (enumerator2.MoveNext())
                                {
                                    string state = (string)enumerator2.Current;
                                    list.Add(string.Format("{0}.{1}", name, state));
                                }
                            }
                            finally
                            {
                                System.IDisposable disposable = enumerator2 as System.IDisposable;
                                if (disposable != null)
                                {
                                    disposable.Dispose();
                                }
                            }
                        }
                    }
                }
                finally
                {
                    System.IDisposable disposable2 = enumerator as System.IDisposable;
                    if (disposable2 != null)
                    {
                        disposable2.Dispose();
                    }
                }
                Document.smethod_6(list);
                return list;
            }
        }

        /// <summary>
        /// Builds values in the same top-level order: an XForm for entries where imethod_5 holds,
        /// null where imethod_10 holds, and otherwise one XForm per state of the sub-dictionary,
        /// each a new object.
        /// </summary>
        public System.Collections.ICollection Values
        {
            get
            {
                IList list = new ArrayList();
                System.Collections.IEnumerator enumerator = this.dictionary.imethod_40().GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        string name = (string)enumerator.Current;
                        if (this.dictionary[name].imethod_5())
                        {
                            list.Add(new XForm(this.dictionary[name].imethod_22()));
                        }
                        else if (this.dictionary[name].imethod_10())
                        {
                            list.Add(null);
                        }
                        else
                        {
                            System.Collections.IEnumerator enumerator2 = this.dictionary[name].imethod_18().imethod_40().GetEnumerator();
                            try
                            {
                                while (enumerator2.MoveNext())
                                {
                                    string state = (string)enumerator2.Current;
                                    list.Add(new XForm(this.dictionary[name].imethod_18()[state].imethod_22()));
                                }
                            }
                            finally
                            {
                                System.IDisposable disposable = enumerator2 as System.IDisposable;
                                if (disposable != null)
                                {
                                    disposable.Dispose();
                                }
                            }
                        }
                    }
                }
                finally
                {
                    System.IDisposable disposable2 = enumerator as System.IDisposable;
                    if (disposable2 != null)
                    {
                        disposable2.Dispose();
                    }
                }
                Document.smethod_6(list);
                return list;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        public object SyncRoot
        {
            get
            {
                return this.syncRoot;
            }
        }

        /// <summary>
        /// A group of several states counts once here.
        /// </summary>
        public int Count
        {
            get
            {
                return this.dictionary.imethod_40().Count;
            }
        }

        /// <summary>
        /// Rejects a null dictionary with ArgumentException; every other member dereferences
        /// dictionary without checking it.
        /// </summary>
        internal AppearanceDictionary(IPdfDictionary dictionary)
        {
            if (dictionary == null)
            {
                throw new ArgumentException("Invalid arguments for creating the bridge dictionary");
            }
            this.dictionary = dictionary;
        }

        /// <summary>
        /// Takes the part before the first dot as the group name, so "N.Off" yields the imethod_18
        /// sub-dictionary of entry "N". Returns null for a null or non-string key, a key with no
        /// dot, a key that itself names a top-level entry, or a group name that is absent, and
        /// callers then treat the key as top-level.
        /// </summary>
        private IPdfDictionary GroupOf(string path)
        {
            if (path == null || path.IndexOf('.') < 0 || this.dictionary.imethod_47(path))
            {
                return null;
            }
            string group = path.Substring(0, path.IndexOf('.'));
            return this.dictionary.imethod_47(group) ? this.dictionary[group].imethod_18() : null;
        }

        public bool Contains(object key)
        {
            IPdfDictionary group = this.GroupOf(key as string);
            if (group != null)
            {
                // Only the text after the first dot is looked up in the group, so "N.Off" checks
                // for "Off" inside "N".
                return group.imethod_47(((string)key).Substring(((string)key).IndexOf('.') + 1));
            }
            return this.dictionary.imethod_47(key as string);
        }

        public void Remove(object key)
        {
            if (key == null)
            {
                throw new System.ArgumentNullException("key is null");
            }
            // Emptying the cache first means a later read rebuilds from the dictionary instead of
            // returning the removed form.
            this.cache.Clear();
            IPdfDictionary group = this.GroupOf(key as string);
            if (group != null)
            {
                string state = ((string)key).Substring(((string)key).IndexOf('.') + 1);
                if (group.imethod_47(state))
                {
                    group.imethod_51(state);
                }
            }
            // A key that GroupOf did not resolve is removed from the top level; a key found
            // nowhere is ignored without error.
            if (this.dictionary.imethod_47(key as string))
            {
                this.dictionary.imethod_51(key as string);
            }
        }

        public void Clear()
        {
            // The cache is emptied before any entry goes, so no read can hand back a removed form.
            this.cache.Clear();
            // Names are copied into a list first so the removals run only after enumeration of the
            // name collection has finished.
            System.Collections.IList list = new ArrayList();
            System.Collections.IEnumerator enumerator = this.dictionary.imethod_40().GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    string item = (string)enumerator.Current;
                    list.Add(item);
                }
            }
            finally
            {
                System.IDisposable disposable = enumerator as System.IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            System.Collections.IEnumerator enumerator2 = list.GetEnumerator();
            try
            {
                while (enumerator2.MoveNext())
                {
                    string name = (string)enumerator2.Current;
                    this.dictionary.imethod_51(name);
                }
            }
            finally
            {
                System.IDisposable disposable2 = enumerator2 as System.IDisposable;
                if (disposable2 != null)
                {
                    disposable2.Dispose();
                }
            }
        }

        public void Add(object key, object value)
        {
            // The key must be a string or an IPdfDestinationName, whose imethod_39 supplies the
            // name, and the value an XForm; anything else throws ArgumentException. The name is
            // written as given, so a dotted name becomes a single top-level entry, unlike in the
            // indexer setter.
            if ((!(key is string) && !(key is IPdfDestinationName)) || !(value is XForm))
            {
                throw new System.ArgumentException("Invalid pair (key, value)");
            }
            string name = key as string;
            if (name == null)
            {
                name = (key as IPdfDestinationName).imethod_39();
            }
            // Add writes through imethod_50 and empties the cache, so a key already read
            // returns the new XForm.
            this.dictionary.imethod_50(name, (value as XForm).interface14_0);
            this.cache.Clear();
        }

        public IDictionaryEnumerator GetEnumerator()
        {
            return new AppearanceDictionary.AppearanceEnumerator(this);
        }

        /// <summary>
        /// Only arrays whose exact type is object[] or XForm[] are accepted. Values come from the
        /// enumerator, so each group adds its first state and entries where imethod_10 holds add
        /// null; CopyTo(arr, 2) over two entries fills arr[2] and arr[3].
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            if (array.GetType() != typeof(object[]) && array.GetType() != typeof(XForm[]))
            {
                throw new System.ArgumentException("Array can be only Object[] or XForm[].");
            }
            System.Collections.IEnumerator enumerator = this.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    XForm value = (XForm)((DictionaryEntry)enumerator.Current).Value;
                    array.SetValue(value, index++);
                }
            }
            finally
            {
                System.IDisposable disposable = enumerator as System.IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            Document.smethod_6(array);
        }

        /// <summary>
        /// A value that is not an XForm becomes null through the as cast, and the typed setter then
        /// throws ArgumentException.
        /// </summary>
        object System.Collections.IDictionary.this[object key]
        {
            get
            {
                return this[key];
            }
            set
            {
                this[key] = (value as XForm);
            }
        }

        public XForm this[object key]
        {
            get
            {
                // The cache is checked before the dictionary; Remove and Clear empty it.
                if (this.cache.ContainsKey(key))
                {
                    return this.cache[key] as XForm;
                }
                // The path comes from a string key or from an IPdfDestinationName through
                // imethod_39; any other key leaves path null and ends in the "Key can't be null"
                // exception.
                string path = key as string;
                if (path == null && key is IPdfDestinationName)
                {
                    path = (key as IPdfDestinationName).imethod_39();
                }
                if (path != null)
                {
                    string[] parts = path.Split(new char[]
                    {
                        '.'
                    });
                    // A path is one name ("N") or a group and a state ("N.Off"); three or more
                    // parts, such as "N.D.Off", throw.
                    if (parts.Length > 2)
                    {
                        throw new System.ArgumentException("Invalid key path: must contain at most two parts separated with ., e.g. N or N.Off.");
                    }
                    // When the first part is absent the getter falls through and returns null
                    // without caching; CreateAppearanceForm in WidgetAnnotation relies on that
                    // null to create and store a new form.
                    if (this.dictionary.imethod_47(parts[0]))
                    {
                        // A one-part path whose entry has a non-null imethod_15 gets a new XForm
                        // over imethod_22, cached under the key so later reads return the same
                        // object.
                        if (parts.Length == 1 && this.dictionary[parts[0]].imethod_15() != null)
                        {
                            XForm form = new XForm(this.dictionary[parts[0]].imethod_22());
                            this.cache[key] = form;
                            return form;
                        }
                        // A two-part path is read through a new AppearanceDictionary over the
                        // group sub-dictionary, so "N.Off" becomes a one-part lookup of "Off"
                        // there; the result is cached only in that temporary instance, never in
                        // this cache.
                        if (parts.Length == 2 && this.dictionary[parts[0]].imethod_18() != null)
                        {
                            int position = 0;
                            System.Collections.IEnumerator enumerator = this.dictionary[parts[0]].imethod_18().imethod_40().GetEnumerator();
                            try
                            {
                                while (enumerator.MoveNext())
                                {
                                    string state = (string)enumerator.Current;
                                    position++;
                                    if (state == key.ToString())
                                    {
                                        break;
                                    }
                                }
                            }
                            finally
                            {
                                System.IDisposable disposable = enumerator as System.IDisposable;
                                if (disposable != null)
                                {
                                    disposable.Dispose();
                                }
                            }
                            Document.smethod_4(position);
                            AppearanceDictionary states = new AppearanceDictionary(this.dictionary[parts[0]].imethod_18());
                            return states[parts[1]];
                        }
                        // When imethod_10 holds for the entry, a new XForm is made with
                        // XForm.smethod_0 over this dictionary, stored under the first part and
                        // cached under the full key.
                        if (this.dictionary[parts[0]].imethod_10())
                        {
                            XForm created = XForm.smethod_0(this.dictionary);
                            this.dictionary.imethod_46(parts[0], created.interface14_0);
                            this.cache[key] = created;
                            return created;
                        }
                        // An entry that is present but matches none of the cases above throws
                        // instead of returning null.
                        throw new System.ArgumentException(string.Format("Key path '{0}' doesn't correspond appearance dictionary structure.", path));
                    }
                }
                else
                {
                    throw new ArgumentException("Key can't be null.");
                }
                return null;
            }
            set
            {
                // Null is refused. A two-part path writes into the group sub-dictionary, first
                // creating an empty group with imethod_50 when the name is absent, so setting
                // "D.On" on an empty dictionary makes "D" and then "On" inside it. The value is
                // cached under the key as given.
                if (value == null)
                {
                    throw new System.ArgumentException("Invalid type of value");
                }
                string path = key as string;
                if (path == null)
                {
                    path = (key as IPdfDestinationName).imethod_39();
                }
                string[] parts = path.Split(new char[]
                {
                    '.'
                });
                if (parts.Length > 2)
                {
                    throw new System.ArgumentException("Invalid key path: must contain at most two parts separated with ., e.g. N or N.Off.");
                }
                IPdfDictionary target = this.dictionary;
                if (parts.Length > 1)
                {
                    string group = parts[0];
                    if (!target.imethod_47(group))
                    {
                        target.imethod_50(group, new PdfDictionary(this.dictionary));
                    }
                    target = target[group].imethod_18();
                    path = parts[1];
                }
                target.imethod_46(path, value.interface14_0);
                this.cache[key] = value;
            }
        }

        IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
