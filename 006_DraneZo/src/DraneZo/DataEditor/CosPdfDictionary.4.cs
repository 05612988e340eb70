using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a PDF dictionary public API wrapper. The dictionary behaves as a
    /// mutable key-value collection.
    /// </summary>
    public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>
    {
        /// <summary>
        /// Holds the raw entries. Only keys whose values convert to a public wrapper appear in
        /// Keys, Count and enumeration.
        /// </summary>
        INameValueMap entries;
        IDocumentContext document;

        /// <summary>
        /// Starts with a new, empty map bound to the given document context.
        /// </summary>
        internal CosPdfDictionary(IDocumentContext cosDocument)
        {
            document = cosDocument;
            entries = new ActionDictionary(cosDocument);
        }

        void Initialize(IDocumentContext documentContext, INameValueMap map)
        {
            document = documentContext;
            entries = map;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfDictionary"/> class using resources
        /// from the document.
        /// </summary>
        /// <param name="resources">The resources collection.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="resources"/> is <c>null</c>.</exception>
        public CosPdfDictionary(Resources resources)
        {
            if (resources == null)
            {
                throw new ArgumentNullException(nameof(resources));
            }

            // The object returned by hikm() serves as both the document context and the entry map.
            this.Initialize(resources.hikm(), resources.hikm());
        }

        internal CosPdfDictionary(INameValueMap dictionary)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException(nameof(dictionary));
            }

            // The map doubles as the document context, so edits go straight into the wrapped map.
            this.Initialize(dictionary, dictionary);
        }

        /// <summary>
        /// Creates an empty dictionary object explicitly bound to the specified page.
        /// </summary>
        /// <param name="page">The page object that contains the target PDF document.</param>
        /// <returns>A new empty dictionary instance bound to the page's document context.</returns>
        public static CosPdfDictionary CreateEmptyDictionary(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // The new dictionary is bound to the page's context but not attached to any page
            // entry.
            return new CosPdfDictionary((IDocumentContext)page.hhuq);
        }

        /// <summary>
        /// Creates an empty dictionary object explicitly bound to the specified document.
        /// </summary>
        /// <param name="document">The PDF document object.</param>
        /// <returns>A new empty dictionary instance bound to the document's base context.</returns>
        public static CosPdfDictionary CreateEmptyDictionary(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            return new CosPdfDictionary((IDocumentContext)document.hdhp.__nbe019491bfbedcc007f28a97());
        }

        /// <summary>
        /// Gets all keys of the underlying dictionary, including keys whose values are not supported.
        /// </summary>
        public ICollection<string> AllKeys => this.entries.Keys();

        /// <summary>
        /// Gets all available dictionary keys.
        /// </summary>
        public ICollection<string> Keys
        {
            get
            {
                var filteredKeys = new List<string>();
                var sourceKeys = this.entries.Keys();
                foreach (var key in sourceKeys)
                {
                    // Keys whose values are not supported are left out here but still appear in
                    // AllKeys.
                    if (this.HasSupportedValue(key))
                    {
                        filteredKeys.Add(key);
                    }
                }

                return filteredKeys;
            }
        }

        /// <summary>
        /// Gets all values contained in the dictionary.
        /// </summary>
        public ICollection<ICosPdfPrimitive> Values
        {
            get
            {
                var values = new List<ICosPdfPrimitive>();
                // Iterates AllKeys and keeps only values that TryGetValue can wrap. The result
                // therefore matches the entries exposed by Keys.
                foreach (var key in this.AllKeys)
                {
                    if (this.TryGetValue(key, out var value))
                    {
                        values.Add(value);
                    }
                }

                return values;
            }
        }

        /// <summary>
        /// Gets the number of key-value pairs in the dictionary.
        /// </summary>
        public int Count => this.Keys.Count;

        /// <summary>
        /// Gets a value indicating whether the dictionary is read-only.
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// Gets or sets a primitive object from the dictionary.
        /// </summary>
        /// <param name="key">The dictionary key.</param>
        /// <returns>The primitive object associated with the key.</returns>
        public ICosPdfPrimitive this[string key]
        {
            get
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException(nameof(key));
                }

                if (!this.TryGetValue(key, out var value))
                {
                    throw new KeyNotFoundException(key);
                }

                return value;
            }
            set
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException(nameof(key));
                }

                // Empty keys are rejected here. Add itself does not check the key.
                this.Add(key, value);
            }
        }

        /// <summary>
        /// Determines whether the dictionary contains a value for the specified key.
        /// </summary>
        /// <param name="key">The key to locate in the dictionary.</param>
        /// <returns><c>true</c> if the dictionary contains the key; otherwise, <c>false</c>.</returns>
        public bool ContainsKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            // Uses the filtered Keys, so a key that exists with an unsupported value reports
            // false.
            return this.Keys.Contains(key);
        }

        /// <summary>
        /// Removes the value with the specified key from the dictionary.
        /// </summary>
        /// <param name="key">The key of the element to remove.</param>
        /// <returns><c>true</c> if the element was successfully removed; otherwise, <c>false</c>.</returns>
        public bool Remove(string key)
        {
            // Only keys with supported values can be removed this way. Others stay in AllKeys.
            if (this.Keys.Contains(key))
            {
                this.entries.Remove(key);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Attempts to get the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key whose value to get.</param>
        /// <param name="value">The value associated with the specified key, if found.</param>
        /// <returns><c>true</c> if the key was found; otherwise, <c>false</c>.</returns>
        public bool TryGetValue(string key, out ICosPdfPrimitive value)
        {
            if (string.IsNullOrEmpty(key))
            {
                value = null;
                return false;
            }

            // Each call builds a new wrapper that holds a copy of the value. Nested dictionaries
            // are the exception: they wrap the same map.
            var obj = CosObjectResolver.fwql(this.entries[key]);
            if (obj == null)
            {
                value = null;
                return false;
            }

            // Checks run in a fixed order and the first match wins. Reordering them can change
            // which wrapper type a value gets.
            if (obj.__n1a06bea8c0d750546fe42364() != null)
            {
                value = new CosPdfNumber(obj.__n1a06bea8c0d750546fe42364().__n3f731f9fef1bc55f82108d1c());
                return true;
            }
            if (obj.__nf1ec504305a4dd516d42d97e() != null)
            {
                var p = obj.__nf1ec504305a4dd516d42d97e();
                value = new CosPdfString(p.GetValue(), p.IsEnabled());
                return true;
            }
            if (obj.__nbab8572050ce3f02483b0869() != null)
            {
                value = new CosPdfName(obj.__nbab8572050ce3f02483b0869().__n23adccc4db67cdd1fc373ff4());
                return true;
            }
            if (obj.__nfe81e19fcfa32ad490133391() != null)
            {
                value = new CosPdfBoolean(obj.__nfe81e19fcfa32ad490133391().__n3f731f9fef1bc55f82108d1c());
                return true;
            }
            // A stored object is wrapped as a dictionary only when this second check returns null.
            // Anything else falls through to the unsupported result.
            if (obj.__n1fc074184ec6d0c8d1fa7a2c() != null && obj.__n0cf844daa5772d10cf65ac94() == null)
            {
                value = new CosPdfDictionary((INameValueMap)obj.__n1fc074184ec6d0c8d1fa7a2c());
                return true;
            }

            value = null;
            return false;
        }

        /// <summary>
        /// Adds an element with the provided key and value to the dictionary.
        /// </summary>
        /// <param name="key">The object to use as the key of the element to add.</param>
        /// <param name="value">The object to use as the value of the element to add.</param>
        public void Add(string key, ICosPdfPrimitive value)
        {
            // A null value throws NullReferenceException. A value that is not a CosPdfPrimitive
            // throws InvalidCastException.
            this.entries.__n6ef9a7d31799fd4990cacc3a(key, ((CosPdfPrimitive)value).ToCosObject(this.document));
        }

        /// <summary>
        /// Adds a key-value pair to the dictionary.
        /// </summary>
        public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            this.Add(item.Key, item.Value);
        }

        /// <summary>
        /// Removes all key-value pairs from the dictionary.
        /// </summary>
        public void Clear()
        {
            string key;
            // Keys returns a new list, so removing entries inside the loop does not change the
            // sequence being iterated.
            foreach (var ignored in this.Keys)
            {
                key = ignored;
                this.Remove(key);
            }
        }

        /// <summary>
        /// Determines whether the dictionary contains a specific key-value pair.
        /// </summary>
        public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            if (!this.TryGetValue(item.Key, out var value))
            {
                return false;
            }

            // Relies on the wrappers' overridden Equals. CosPdfDictionary does not override it, so
            // nested dictionaries compare by reference against a newly built wrapper.
            return value.Equals(item.Value);
        }

        /// <summary>
        /// Copies public dictionary entries to an array.
        /// </summary>
        public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException(nameof(array));
            }

            if (arrayIndex < 0 || arrayIndex > array.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(array));
            }

            var keys = this.Keys;
            // Example: with an array of length 10 and arrayIndex 7, three keys fit and a fourth
            // throws.
            if (keys.Count > array.Length - arrayIndex)
            {
                throw new ArgumentException(nameof(array));
            }

            int index = 0;
            string key;
            foreach (var ignored in keys)
            {
                key = ignored;
                // The index advances even when conversion fails, so that slot is left unchanged.
                if (this.TryGetValue(key, out var value))
                {
                    array[arrayIndex + index] = new KeyValuePair<string, ICosPdfPrimitive>(key, value);
                }

                index++;
            }
        }

        /// <summary>
        /// Removes a specific key-value pair from the dictionary.
        /// </summary>
        public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            if (string.IsNullOrEmpty(item.Key) || item.Value == null)
            {
                return false;
            }

            if (!this.TryGetValue(item.Key, out var value))
            {
                return false;
            }

            // Value equality, not reference equality, decides removal. Both the type and the
            // contents must match.
            if (!value.Equals(item.Value))
            {
                return false;
            }

            this.entries.Remove(item.Key);
            return true;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the dictionary key-value pairs.
        /// </summary>
        public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
        {
            var list = new List<KeyValuePair<string, ICosPdfPrimitive>>();
            string key;
            // The snapshot is taken before enumeration starts, so later edits do not affect an
            // enumerator already in use.
            foreach (var ignored in this.AllKeys)
            {
                key = ignored;
                if (this.TryGetValue(key, out var value))
                {
                    list.Add(new KeyValuePair<string, ICosPdfPrimitive>(key, value));
                }
            }

            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        bool HasSupportedValue(string key)
        {
            // The entry is resolved through CosObjectResolver.fwql before its type is tested, as
            // in TryGetValue.
            INode2 obj = CosObjectResolver.fwql(this.entries[key]);
            if (obj == null)
            {
                return false;
            }

            // A dictionary that TryGetValue turns down (__n0cf844daa5772d10cf65ac94 set) is not listed either.
            if (obj.__n1fc074184ec6d0c8d1fa7a2c() != null && obj.__n0cf844daa5772d10cf65ac94() != null)
            {
                return false;
            }

            return obj.__nfa01648a0e21ba90201526d2()
                || obj.__n352c3519b5edb39e83455e6b()
                || obj.__ndb11116bee66b444c7437a0b()
                || obj.__n9c8cecb8a99f157ce4cf4ebe()
                || obj.__n2b385941e8679f74a9b20573();
        }

        internal override INode2 ToCosObject(IDocumentContext context)
        {
            // The context argument is ignored. The result wraps this dictionary's own map, so
            // edits through either object reach the same entries.
            return new ActionDictionary(this.entries);
        }

        /// <summary>
        /// Converts this object to <c>CosPdfDictionary</c> if possible.
        /// </summary>
        /// <returns>The converted value or <c>null</c>.</returns>
        public override CosPdfDictionary ToCosPdfDictionary()
        {
            return this;
        }
    }
}
