using System;
using System.Collections.Generic;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a PDF dictionary object that contains key-value pairs.
    /// </summary>
    public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>
    {
        /// <summary>
        /// Wrapped engine dictionary that every read, write and removal goes through.
        /// </summary>
        private IAttributeMap4 _Dictionary;
        /// <summary>
        /// Document node that Add uses when converting new values to engine objects.
        /// </summary>
        private IDocumentNode3 _Document;

        internal CosPdfDictionary(IDocumentNode3 document)
        {
            _Document = document;
            // A new, empty engine dictionary tied to the given document node.
            _Dictionary = new DictionaryObject(document);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfDictionary"/> class with the specified resources.
        /// </summary>
        /// <param name="resources">The resources to be included in the dictionary.</param>
        public CosPdfDictionary(Resources resources)
        {
            if (resources == null)
            {
                throw new ArgumentNullException("resources");
            }
            // The resource dictionary serves as both the document node and the backing map.
            Init(resources.GetDictionary(), resources.GetDictionary());
        }

        internal CosPdfDictionary(IAttributeMap4 innerDictionary)
        {
            if (innerDictionary == null)
            {
                throw new ArgumentNullException("innerDictionary");
            }
            // The wrapped map also serves as the document node, so values added later are
            // converted against it.
            Init(innerDictionary, innerDictionary);
        }

        /// <summary>
        /// Creates an empty dictionary for the specified page.
        /// </summary>
        /// <param name="page">The page for which the empty dictionary is created.</param>
        /// <returns>A new <see cref="CosPdfDictionary"/> instance representing the empty dictionary.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="page"/> is null.</exception>
        public static CosPdfDictionary CreateEmptyDictionary(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            return new CosPdfDictionary((IDocumentNode3)page.PageInternal);
        }

        /// <summary>
        /// Creates an empty dictionary for the specified document.
        /// </summary>
        /// <param name="document">The document for which the empty dictionary is created.</param>
        /// <returns>A new <see cref="CosPdfDictionary"/> instance representing the empty dictionary.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="document"/> is null.</exception>
        public static CosPdfDictionary CreateEmptyDictionary(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            return new CosPdfDictionary((IDocumentNode3)document.PdfDocumentInternal.GetDocumentNode());
        }

        /// <summary>
        /// Gets a collection of all keys in the dictionary, including keys to small elements that nested dictionaries consist of.
        /// </summary>
        public ICollection<string> AllKeys
        {
            // Unfiltered keys of the inner map, so this can list entries that Keys leaves out.
            get { return _Dictionary.Keys(); }
        }

        #region IDictionary implementation

        /// <summary>
        /// Gets a collection of all keys in the dictionary.
        /// </summary>
        public ICollection<string> Keys
        {
            get
            {
                List<string> result = new List<string>();
                foreach (string key in _Dictionary.Keys())
                {
                    // Only keys whose unwrapped value is a number, string, name, boolean or array
                    // are kept. Nested dictionaries and absent values are skipped, so Count,
                    // ContainsKey and Remove only see these kinds.
                    if (!IsInnerDictionaryKey(key))
                    {
                        continue;
                    }
                    result.Add(key);
                }
                return result;
            }
        }

        /// <summary>
        /// Gets a collection of all values in the dictionary.
        /// </summary>
        public ICollection<ICosPdfPrimitive> Values
        {
            get
            {
                List<ICosPdfPrimitive> result = new List<ICosPdfPrimitive>();

                // Walks AllKeys rather than Keys, so nested dictionary values are included.
                // Entries that TryGetValue cannot convert are dropped.
                foreach (string key in AllKeys)
                {
                    ICosPdfPrimitive value;
                    if (!TryGetValue(key, out value))
                    {
                        continue;
                    }

                    result.Add(value);
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the number of elements contained in the dictionary.
        /// </summary>
        public int Count
        {
            get
            {
                return Keys.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the dictionary is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the <see cref="ICosPdfPrimitive"/> value with the specified key.
        /// </summary>
        /// <param name="key">The key of the value to get or set.</param>
        /// <returns>The value associated with the key.</returns>
        public ICosPdfPrimitive this[string key]
        {
            get
            {
                // An empty key is reported as ArgumentNullException, the same as a null key.
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException("key");
                }

                ICosPdfPrimitive value;
                if (!TryGetValue(key, out value))
                {
                    throw new KeyNotFoundException("The key was not found in the dictionary.");
                }
                return value;
            }
            set
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException("key");
                }
                // Setting goes through Add without checking whether the key already exists.
                this.Add(key, value);
            }
        }

        /// Determines whether the dictionary contains the specified key.
        /// </summary>
        /// <param name="key">The key to check.</param>
        /// <returns>True if the dictionary contains the specified key; otherwise, false.</returns>
        public bool ContainsKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }
            // Each call rebuilds the filtered key list, so the cost grows with the size of the
            // dictionary.
            return this.Keys.Contains(key);
        }

        /// <summary>
        /// Removes an element with the specified key from the dictionary.
        /// </summary>
        /// <param name="key">The key of the element to be removed.</param>
        /// <returns>True if the element is successfully removed; otherwise, false.</returns>
        public bool Remove(string key)
        {
            // Only keys visible through Keys are removed. A key holding a nested dictionary
            // returns false and stays.
            if (this.Keys.Contains(key))
            {
                _Dictionary.Remove(key);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tries to get the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key of the value to retrieve.</param>
        /// <param name="value">When the method returns, contains the value associated with the specified key, if the key is found; otherwise, null.</param>
        /// <returns>True if the dictionary contains an element with the specified key; otherwise, false.</returns>
        public bool TryGetValue(string key, out ICosPdfPrimitive value)
        {
            if (string.IsNullOrEmpty(key))
            {
                value = null;
                return false;
            }

            // Conversion is tried in a fixed order: number, string, name, boolean, dictionary. Any
            // other kind, arrays included, yields false with a null value. The stored object is
            // unwrapped first, as in IsInnerDictionaryKey.
            PdfObject primitive = ObjectUnwrapper.Unwrap(_Dictionary[key]);
            if (primitive == null)
            {
                value = null;
                return false;
            }

            if (primitive.AsNumber() != null)
            {
                value = new CosPdfNumber(primitive.AsNumber().GetValue());
                return true;
            }

            if (primitive.AsString() != null)
            {
                IMutableText s = primitive.AsString();
                value = new CosPdfString(s.GetDisplayText(), s.IsHexadecimal());
                return true;
            }

            if (primitive.AsName() != null)
            {
                value = new CosPdfName(primitive.AsName().GetName());
                return true;
            }
            if (primitive.AsBoolean() != null)
            {
                value = new CosPdfBoolean(primitive.AsBoolean().GetValue());
                return true;
            }
            // Stream objects are rejected even when they expose a dictionary.
            if (primitive.AsDictionary() != null && primitive.AsStream() == null)
            {
                // The nested dictionary is wrapped as its own map and document node, so writes
                // through it go to the nested object.
                value = new CosPdfDictionary(primitive.AsDictionary());
                return true;
            }
            value = null;
            return false;
        }

        /// <summary>
        /// Adds an element with the provided key and value to the dictionary.
        /// </summary>
        /// <param name="key">The key of the element to add.</param>
        /// <param name="value">The value of the element to add.</param>
        public void Add(string key, ICosPdfPrimitive value)
        {
            // The value is converted against the document stored at construction. A value not
            // derived from CosPdfPrimitive fails the cast with InvalidCastException. A null value
            // throws when ToNative is called on it.
            _Dictionary.Put(key, ((CosPdfPrimitive)value).ToNative(this._Document));
        }

        /// <summary>
        /// Adds the specified key-value pair to the dictionary.
        /// </summary>
        /// <param name="item">The key-value pair to add.</param>
        public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            Add(item.Key, item.Value);
        }

        /// <summary>
        /// Clears all the elements from the dictionary.
        /// </summary>
        public void Clear()
        {
            string currentKey = default(string);
            // Keys returns a fresh list, so removing entries inside the loop does not disturb the
            // enumeration. Nested dictionaries survive because Keys skips them.
            foreach (string key in this.Keys)
            {
                currentKey = key;
                this.Remove(currentKey);
            }
        }

        /// <summary>
        /// Determines whether the dictionary contains a specified key-value pair.
        /// </summary>
        /// <param name="item">The key-value pair to locate in the dictionary.</param>
        /// <returns>True if the pair is found in the dictionary; otherwise, false.</returns>
        public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            ICosPdfPrimitive value;
            if (TryGetValue(item.Key, out value))
            {
                return value.Equals(item.Value);
            }
            return false;
        }

        /// <summary>
        /// Copies the elements of the dictionary to an array, starting at a particular array index.
        /// </summary>
        /// <param name="array">The array that is the destination of the elements copied from the dictionary.</param>
        /// <param name="arrayIndex">The index in the array at which copying begins.</param>
        public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            // The start index must lie within the array or just past its end.
            if (arrayIndex < 0 || arrayIndex > array.Length)
            {
                throw new ArgumentOutOfRangeException("arrayIndex");
            }
            ICollection<string> keys = this.Keys;
            // Space is checked against the filtered key count. Example: 3 keys at arrayIndex 2
            // need an array length of at least 5.
            if (keys.Count > array.Length - arrayIndex)
            {
                throw new ArgumentException("The number of elements in the dictionary exceeds the available space in the array");
            }
            int i = 0;
            foreach (string key in keys)
            {
                ICosPdfPrimitive value;
                // A key that cannot be converted still uses up its slot, leaving that element
                // untouched. Example: keys A, B (an array), C at arrayIndex 2 fill slots 2 and 4
                // and leave slot 3 as it was.
                if (TryGetValue(key, out value))
                {
                    array[arrayIndex + i] = new KeyValuePair<string, ICosPdfPrimitive>(key, value);
                }
                i++;
            }
        }

        /// <summary>
        /// Removes the specified key-value pair from the dictionary.
        /// </summary>
        /// <param name="item">The key-value pair to remove.</param>
        /// <returns>True if the pair is successfully removed; otherwise, false.</returns>
        public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            // An empty key or a null value returns false without a lookup.
            if (string.IsNullOrEmpty(item.Key) || item.Value == null)
            {
                return false;
            }

            ICosPdfPrimitive value;
            if (!TryGetValue(item.Key, out value))
            {
                return false;
            }

            // The type-specific Equals of the stored value decides the match.
            if (!value.Equals(item.Value))
            {
                return false;
            }

            this._Dictionary.Remove(item.Key);
            return true;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection of key-value pairs in the dictionary.
        /// </summary>
        /// <returns>An enumerator for the dictionary.</returns>
        public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
        {
            List<KeyValuePair<string, ICosPdfPrimitive>> enumerable = new List<KeyValuePair<string, ICosPdfPrimitive>>();
            // Enumerates AllKeys, so the pairs can differ from Keys and Count. The list is built
            // up front, so later changes do not affect an enumerator already obtained.
            foreach (string key in this.AllKeys)
            {
                ICosPdfPrimitive value;
                if (!TryGetValue(key, out value))
                {
                    continue;
                }

                enumerable.Add(new KeyValuePair<string, ICosPdfPrimitive>(key, value));
            }
            return enumerable.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region internal methods
        private void Init(IDocumentNode3 document, IAttributeMap4 innerDictionary)
        {
            _Document = document;
            _Dictionary = innerDictionary;
        }

        /// <summary>
        /// True only for keys whose value resolves to a number, string, name, boolean or array.
        /// </summary>
        private bool IsInnerDictionaryKey(string key)
        {
            // The stored object is unwrapped before its kind is tested.
            PdfObject primitive = ObjectUnwrapper.Unwrap(_Dictionary[key]);
            if (primitive == null)
            {
                return false;
            }

            // A dictionary that TryGetValue turns down (AsStream set) is not listed either.
            if (primitive.AsDictionary() != null && primitive.AsStream() != null)
            {
                return false;
            }
            return primitive.IsNumber() || primitive.IsString() || primitive.IsName() ||
                primitive.IsBoolean() || primitive.IsArray();
        }

        internal override PdfObject ToNative(IDocumentNode3 document)
        {
            // Wraps the same inner map. The document argument is not used.
            return new DictionaryObject(this._Dictionary);
        }
        #endregion

        /// <summary>
        /// Convert CosPdfPrimitive to CosPdfDictionary
        /// </summary>
        /// <returns>Returns converted value or null</returns>
        public override CosPdfDictionary ToCosPdfDictionary()
        {
            return this;
        }
    }
}
