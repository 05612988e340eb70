using System;
using System.Collections.Generic;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a PDF dictionary and extracts its keys and values.
    /// </summary>
    public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>
    {
        private IAttributeMap3 entries;
        private IKeyedSource source;

        /// <summary>
        /// Entries are read through a new store built over the given source, which is also kept for
        /// creating values in Add.
        /// </summary>
        internal CosPdfDictionary(IKeyedSource value)
        {
            source = value;
            entries = new CosObjectStore(value);
        }

        /// <summary>
        /// Instantiates a new PDF dictionary.
        /// </summary>
        /// <param name="resources"> The DraneZo.Resources object that represents a page's additional resources. </param>
        public CosPdfDictionary(Resources resources)
        {
            if (resources == null)
            {
                throw new ArgumentNullException("resources");
            }
            // The same object serves both as the source handed to new values and as the entry map.
            Initialize(resources.hczx(), resources.hczx());
        }

        internal CosPdfDictionary(IAttributeMap3 value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            Initialize(value, value);
        }

        /// <summary>
        /// Instantiates a new PDF dictionary for the specified Page object.
        /// </summary>
        /// <param name="page"> The DraneZo.Page object that represents a PDF dictionary. </param>
        /// <returns></returns>
        public static CosPdfDictionary CreateEmptyDictionary(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }
            return new CosPdfDictionary((IKeyedSource)page.hccd);
        }

        /// <summary>
        /// Instantiates a new PDF dictionary for the specified Document object.
        /// </summary>
        /// <param name="document"> The DraneZo.Document object that represents a PDF dictionary. </param>
        /// <returns></returns>
        public static CosPdfDictionary CreateEmptyDictionary(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }
            return new CosPdfDictionary((IKeyedSource)document.gyed.__n0c7f3509a32dc42e3dc2d0d5());
        }

        /// <summary>
        /// Gets an System.Collections.Generic.ICollection object including all the keys, including parent elements, in this dictionary.
        /// Returns an empty collection if no keys are found.
        /// </summary>
        /// <value>All the keys, including parent elements, in this dictionary.</value>
        public ICollection<string> AllKeys => entries.GetKeys();

        /// <summary>
        /// Gets an System.Collections.Generic.ICollection object containing the keys in this dictionary.
        /// Returns an empty collection if no keys are found.
        /// </summary>
        /// <value>The keys in this dictionary.</value>
        public ICollection<string> Keys
        {
            get
            {
                // Only keys that pass HasSupportedValue are listed, so this can be shorter than
                // AllKeys. Count, ContainsKey, Remove and Clear all go through this filtered
                // list.
                List<string> list = new List<string>();
                using (Dictionary<string, IPdfObject>.KeyCollection.Enumerator enumerator = entries.GetKeys().GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var key = enumerator.Current;
                        if (HasSupportedValue(key))
                        {
                            list.Add(key);
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Gets an System.Collections.Generic.ICollection object containing the values in this dictionary.
        /// Returns an empty collection if no keys are found.
        /// </summary>
        /// <value>The values in this dictionary.</value>
        public ICollection<ICosPdfPrimitive> Values
        {
            get
            {
                List<ICosPdfPrimitive> list = new List<ICosPdfPrimitive>();
                // Walks AllKeys rather than Keys and keeps each entry that TryGetValue can
                // convert. Keys with no convertible value contribute nothing.
                using (IEnumerator<string> enumerator = AllKeys.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var key = enumerator.Current;
                        if (TryGetValue(key, out var value))
                        {
                            list.Add(value);
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Gets the number of elements stored in this System.Collections.Generic.Dictionary`2 object.
        /// If this dictionary does not contain any values, returns 0.
        /// </summary>
        /// <value>The number of items stored in this dictionary.</value>
        public int Count
        {
            get
            {
                // The filtered key list is rebuilt on every call, so the cost grows with the
                // number of entries.
                return Keys.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current collection is read-only.
        /// Returns false.
        /// </summary>
        /// <value></value>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the System.Collections.Generic.IDictionary`2 value that is associated
        /// with the specified key in this dictionary. If the current dictionary doesn't contain the
        /// specified key, throws an exception.
        /// </summary>
        /// <param name="key">The key to search in this dictionary.</param>
        /// <value>The value associated with the specified key, if found.</value>
        public ICosPdfPrimitive this[string key]
        {
            get
            {
                // An empty key throws the same exception as a null key.
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException("key");
                }
                if (TryGetValue(key, out var value))
                {
                    return value;
                }
                throw new KeyNotFoundException("The specified key is not present in the dictionary.");
            }
            set
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException("key");
                }
                // The setter goes through Add, so assigning to an existing key replaces its value
                // rather than throwing.
                Add(key, value);
            }
        }

        /// <summary>
        /// Determines whether the System.Collections.Generic.IDictionary`2 contains an element with the specified key.
        /// </summary>
        /// <param name="key">The key to locate in the System.Collections.Generic.IDictionary`2.</param>
        public bool ContainsKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }
            // Uses the filtered Keys, so a key present only in AllKeys reports false.
            return Keys.Contains(key);
        }

        /// <summary>
        /// Removes the value with the specified key from the System.Collections.Generic.IDictionary`2.
        /// </summary>
        /// <param name="key">The key of the element to remove.</param>
        public bool Remove(string key)
        {
            // A null key is not in the list and returns false without touching the entries.
            if (Keys.Contains(key))
            {
                this.entries.Remove(key);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Assigns the value associated with a specified key in this dictionary to an output variable.
        /// Returns true if the value was found and assigned from this dictionary.
        /// Returns false if the key was not found and does not perform any assignment.
        /// </summary>
        /// <param name="key">The key whose value to find.</param>
        /// <param name="value">If the specified key is found, the value of type ICosPdfPrimitive to which you want to assign the value identified by the key.</param>
        /// <returns>True if the specified key and its value is found; otherwise, false.</returns>
        public bool TryGetValue(string key, out ICosPdfPrimitive value)
        {
            if (string.IsNullOrEmpty(key))
            {
                value = null;
                return false;
            }
            // A missing key comes back as null here and yields false. The entry is resolved
            // through CosObjectResolver.ebgp, as in HasSupportedValue.
            var item = CosObjectResolver.ebgp(entries[key]);
            if (item == null)
            {
                value = null;
                return false;
            }
            // The checks run in a fixed order and the first non-null accessor decides the wrapper
            // type. Reordering them changes the result for any entry where more than one accessor
            // returns non-null.
            if (item.GetValue() != null)
            {
                value = new CosPdfNumber(item.GetValue().__n42d581e9cbfb7762ef2e9e91());
                return true;
            }
            if (item.GetDictionary() != null)
            {
                var cosPdfString = item.GetDictionary();
                value = new CosPdfString(cosPdfString.GetDisplayText(), cosPdfString.IsMarked());
                return true;
            }
            if (item.GetReference() != null)
            {
                value = new CosPdfName(item.GetReference().__nb925ad4a80372c61613d716c());
                return true;
            }
            if (item.GetBoolean() != null)
            {
                value = new CosPdfBoolean(item.GetBoolean().__n42d581e9cbfb7762ef2e9e91());
                return true;
            }
            // Stream data is wrapped as a nested dictionary only when the entry has no array; an
            // entry with both falls through and is not returned.
            if (item.GetStreamData() != null && item.GetArray() == null)
            {
                value = new CosPdfDictionary(item.GetStreamData());
                return true;
            }
            // Any other entry, including a plain array, yields false, so it never appears in
            // Values or in enumeration.
            value = null;
            return false;
        }

        /// <summary>
        /// Adds the specified key and a value to this dictionary and overrides existing key if already present.
        /// </summary>
        /// <param name="key">The key of the element to add.</param>
        /// <param name="value">The value of the element to add.</param>
        public void Add(string key, ICosPdfPrimitive value)
        {
            // The value must derive from CosPdfPrimitive. A null value throws when CreateCosObject
            // is called, and any other ICosPdfPrimitive fails the cast. An existing key is
            // overwritten.
            entries.Set(key, ((CosPdfPrimitive)value).CreateCosObject(source));
        }

        /// <summary>
        /// Adds a item to this dictionary. If the specified key already exists, the existing key will be overridden.
        /// </summary>
        /// <param name="item"> The KeyValuePair object to add. </param>
        public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            Add(item.Key, item.Value);
        }

        /// <summary>
        /// Removes all items from the current dictionary.
        /// </summary>
        public void Clear()
        {
            string text = null;
            // Keys returns a new list, so removing entries while looping does not disturb the
            // enumerator. Keys outside that filtered list stay in place.
            using (IEnumerator<string> enumerator = Keys.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    text = enumerator.Current;
                    Remove(text);
                }
            }
        }

        /// <summary>
        /// Determines whether the dictionary contains the specified value.
        /// </summary>
        /// <param name="item">The KeyValuePair object to locate in this dictionary.</param>
        /// <returns>True if item is found in this dictionary; otherwise, false.</returns>
        public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            if (!TryGetValue(item.Key, out var value))
            {
                return false;
            }
            // Comparison uses the wrapper type's Equals, so a number matches only a CosPdfNumber
            // holding the same double.
            return value.Equals(item.Value);
        }

        /// <summary>
        /// Copies the elements of the System.Collections.Generic.ICollection`1 to an System.Array, starting at a particular System.Array
        /// index.
        /// </summary>
        /// <param name="array">
        /// The one-dimensional System.Array that is the destination of the elements copied from System.Collections.Generic.ICollection`1.The System.Array
        /// must have zero-based indexing.
        /// </param>
        /// <param name="arrayIndex"> The zero-based index in array at which copying begins. </param>
        public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            // An arrayIndex equal to array.Length is accepted; the space check below decides whether the items fit.
            if (arrayIndex < 0 || arrayIndex > array.Length)
            {
                throw new ArgumentOutOfRangeException("arrayIndex");
            }
            // Filled through GetEnumerator: the List constructor would call this CopyTo again.
            List<KeyValuePair<string, ICosPdfPrimitive>> pairs = new List<KeyValuePair<string, ICosPdfPrimitive>>();
            using (IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> pairEnumerator = GetEnumerator())
            {
                while (pairEnumerator.MoveNext())
                {
                    pairs.Add(pairEnumerator.Current);
                }
            }
            // For example, 3 keys, an array of length 5 and arrayIndex 3 leave room for only 2
            // items, so this throws.
            if (pairs.Count > array.Length - arrayIndex)
            {
                throw new ArgumentException("The number of elements in the source ICollection is greater than the available space from arrayIndex to the end of the destination array.");
            }
            int num = 0;
            using (IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> enumerator = pairs.GetEnumerator())
            {
                // The pairs are the same ones enumeration yields, so every slot written holds a
                // readable entry.
                for (; enumerator.MoveNext(); num++)
                {
                    array[arrayIndex + num] = enumerator.Current;
                }
            }
        }

        /// <summary>
        /// Removes the specified KeyValuePair from the dictionary.
        /// </summary>
        /// <param name="item"> The KeyValuePair object to remove. </param>
        /// <returns> True if the specified item is removed; otherwise, false. </returns>
        public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            // An empty key or null value returns false before any lookup.
            if (string.IsNullOrEmpty(item.Key) || item.Value == null)
            {
                return false;
            }
            if (!TryGetValue(item.Key, out var value))
            {
                return false;
            }
            if (!value.Equals(item.Value))
            {
                return false;
            }
            // The entry is removed only after its current value equals the given one.
            this.entries.Remove(item.Key);
            return true;
        }

        /// <summary>
        /// Retrieves an IEnumerator object that can be used to iterate through the collection.
        /// </summary>
        /// <returns>IEnumerator.</returns>
        public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
        {
            // Pairs are collected up front, so later changes to the dictionary are not seen by the
            // returned enumerator.
            List<KeyValuePair<string, ICosPdfPrimitive>> list = new List<KeyValuePair<string, ICosPdfPrimitive>>();
            using (IEnumerator<string> enumerator = AllKeys.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var key = enumerator.Current;
                    if (TryGetValue(key, out var value))
                    {
                        list.Add(new KeyValuePair<string, ICosPdfPrimitive>(key, value));
                    }
                }
            }
            return list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void Initialize(IKeyedSource value, IAttributeMap3 value2)
        {
            source = value;
            entries = value2;
        }

        /// <summary>
        /// Decides which keys Keys exposes. A missing entry gives false. A resolved object that is
        /// indirect, a reference, a null object, or passes the second check counts. Any other
        /// direct object counts only when it is an array.
        /// </summary>
        private bool HasSupportedValue(string value)
        {
            var item = CosObjectResolver.ebgp(entries[value]);
            if (item == null)
            {
                return false;
            }

            // A dictionary that TryGetValue turns down (GetArray set) is not listed either.
            if (item.GetStreamData() != null && item.GetArray() != null)
            {
                return false;
            }
            if (!item.IsIndirect() && !item.__nfeb575df7217ed4cb6f4efce() && !item.IsReference() && !item.IsNull())
            {
                return item.IsArray();
            }
            return true;
        }

        internal override IPdfObject CreateCosObject(IKeyedSource value)
        {
            // The source argument is not used; the new store is built from this dictionary's
            // entries.
            CosObjectStore cosObjectStore = new CosObjectStore(entries);
            return cosObjectStore;
        }

        /// <summary>
        /// Returns the current CosPdfDictionary object.
        /// </summary>
        /// <returns></returns>
        public override CosPdfDictionary ToCosPdfDictionary()
        {
            return this;
        }
    }
}
