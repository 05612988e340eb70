using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a COS dictionary object.
    /// </summary>
    public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>
    {

        /// <summary>
        /// Backing storage. Every read, write and key listing goes straight through to it, so this
        /// wrapper holds no entries of its own.
        /// </summary>
        private IDataDictionary resourceDictionary;

        /// <summary>
        /// Node passed to ToNativeObject when Add converts a value. For the wrapping constructors
        /// it is the same object as the storage.
        /// </summary>
        private IDrawableNode doc;

        internal CosPdfDictionary(IDrawableNode document)
        {
            // Starts from a new empty NativeDictionary tied to the given node. Both
            // CreateEmptyDictionary overloads use this path.
            doc = document;
            resourceDictionary = new NativeDictionary(document);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfDictionary"/> class.
        /// </summary>
        /// <param name="resources"><see cref="Resources"/> whose dictionary is wrapped.</param>
        public CosPdfDictionary(Resources resources)
        {
            if (resources == null)
            {
                throw new ArgumentNullException(nameof(resources));
            }
            // One object serves both as the conversion node and as the storage.
            Initialize(resources.GetNativeDictionary(), resources.GetNativeDictionary());
        }

        internal CosPdfDictionary(IDataDictionary dictionary)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException(nameof(dictionary));
            }
            Initialize(dictionary, dictionary);
        }

        /// <summary>
        /// Create empty dictionary.
        /// </summary>
        /// <param name="page"> page</param>
        public static CosPdfDictionary CreateEmptyDictionary(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            // The cast throws InvalidCastException if EngineDocument is not an IDrawableNode.
            return new CosPdfDictionary((IDrawableNode)page.EngineDocument);
        }

        /// <summary>
        /// Create empty dictionary.
        /// </summary>
        /// <param name="document"> document</param>
        public static CosPdfDictionary CreateEmptyDictionary(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }
            // Here the empty dictionary is tied to the document node rather than to EngineDocument
            // itself.
            return new CosPdfDictionary((IDrawableNode)document.EngineDocument.GetDocumentNode());
        }

        /// <summary>
        /// Gets all keys in the dictionary including keys whose values are not of a supported type.
        /// </summary>
        public ICollection<string> AllKeys => resourceDictionary.GetKeys();

        /// <summary>
        /// Gets a collection containing the keys in the dictionary.
        /// </summary>
        public ICollection<string> Keys => resourceDictionary.GetKeys().Where(key => IsSupported(key)).ToList();


        /// <summary>
        /// Gets a collection containing the values in the dictionary values.
        /// </summary>
        public ICollection<ICosPdfPrimitive> Values
        {
            get
            {
                var list = new List<ICosPdfPrimitive>();
                // Walks AllKeys, not Keys, so any entry TryGetValue can convert is included. The
                // result is a new list, not a live view.
                var allKeys = AllKeys;

                foreach (var key in allKeys)
                {
                    if (TryGetValue(key, out var value))
                        list.Add(value);
                }

                return list;
            }
        }

        /// <summary>
        /// Gets the number of key value pairs contained in the dictionary.
        /// </summary>
        public int Count
        {
            get
            {
                // Counts only keys that pass IsSupported. Each call rebuilds Keys by listing and
                // resolving every entry.
                int count = Keys.Count;
                return count;
            }
        }

        /// <summary>
        /// Never returns <see langword="true"/>. All <see cref="CosPdfDictionary"/> derived classes are mutable.
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// Gets or sets the value associated with the specified key. 
        /// If the specified key is not found in the dictionary, a <see cref="KeyNotFoundException"/> is thrown.
        /// </summary>
        /// <param name="key">The key of the value to get or set.</param>
        /// <returns>
        /// The value associated with the specified key. 
        /// If the specified key is not found in the dictionary, a <see cref="KeyNotFoundException"/> is thrown.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="key"/> is <see langword="null"/>.</exception>
        /// <exception cref="KeyNotFoundException">The property is retrieved and key does not exist in the dictionary</exception>
        public ICosPdfPrimitive this[string key]
        {
            get
            {
                // An empty key is also rejected with ArgumentNullException.
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException(nameof(key));
                }

                return TryGetValue(key, out ICosPdfPrimitive value)
                    ? value
                    : throw new KeyNotFoundException("Dictionary does not contain the requested key.");
            }
            set
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException(nameof(key));
                }

                // Setting goes through Add, so assigning to an existing key does whatever AddItem
                // does for that key.
                Add(key, value);
            }
        }

        /// <summary>
        /// Determines whether the dictionary contains a specific key.
        /// </summary>
        /// <param name="key">The key to locate in the dictionary.</param>
        /// <returns>
        /// <see langword="true"/> if the dictionary contains an element with the key; otherwise, <see langword="false"/>.
        /// </returns>
        public bool ContainsKey(string key)
        {
            // True only for keys that pass IsSupported.
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            return Keys.Contains(key);
        }

        /// <summary>
        /// Removes the specified key and its associated value from the dictionary.
        /// </summary>
        /// <param name="key">The key of the key-value pair to remove.</param>
        /// <returns>
        /// <see langword="true"/> if the key and value are successfully found and removed; 
        /// otherwise, <see langword="false"/>. This method returns <see langword="false"/> if <paramref name="key"/> is not found.
        /// </returns>
        public bool Remove(string key)
        {
            // A null key, or one that fails IsSupported, is left in place and gives false.
            if (Keys.Contains(key))
            {
                resourceDictionary.DeleteItem(key);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key whose value to get.</param>
        /// <param name="value">
        /// When this method returns, the value associated with the specified key, if the key is found; 
        /// otherwise, <see langword="null"/>. This parameter is passed uninitialized.
        /// </param>
        /// <returns><see langword="true"/> if the key was found in the dictionary; otherwise, <see langword="false"/>.</returns>
        public bool TryGetValue(string key, out ICosPdfPrimitive value)
        {
            if (string.IsNullOrEmpty(key))
            {
                value = null;
                return false;
            }
            // Branch order decides the wrapper type: the first accessor returning non-null wins.
            // An element matching none of them gives false.
            IPdfElement keyInDictionary = NativeValueHelper.Resolve(resourceDictionary[key]);

            if (keyInDictionary == null)
            {
                value = null;
                return false;
            }

            if (keyInDictionary.GetFonts() != null)
            {
                value = new CosPdfNumber(keyInDictionary.GetFonts().GetValue());
                return true;
            }
            if (keyInDictionary.GetString() != null)
            {
                ITextSource tempValue = keyInDictionary.GetString();
                value = new CosPdfString(tempValue.GetValue(), tempValue.IsReadOnly());
                return true;
            }
            if (keyInDictionary.GetMatrix() != null)
            {
                value = new CosPdfName(keyInDictionary.GetMatrix().GetName());
                return true;
            }
            if (keyInDictionary.GetBorder() != null)
            {
                value = new CosPdfBoolean(keyInDictionary.GetBorder().GetValue());
                return true;
            }
            // An element whose GetColor is non-null is not exposed as a dictionary even when
            // GetAttributes is non-null, and falls through to false.
            if (keyInDictionary.GetAttributes() != null &&
                keyInDictionary.GetColor() == null)
            {
                // Every call builds a new wrapper around the element's attributes, so two reads of
                // the same key give distinct objects.
                value = new CosPdfDictionary(keyInDictionary.GetAttributes());
                return true;
            }

            value = null;
            return false;
        }

        /// <summary>
        /// Adds an element with the specified key and value into the current instance.
        /// </summary>
        /// <param name="key">The element key, which is used to locate the value.</param>
        /// <param name="value">The element value. It can be any valid <see cref="ICosPdfPrimitive"/> value.</param>
        public void Add(string key, ICosPdfPrimitive value)
        {
            // value must be a non-null CosPdfPrimitive. Null ends in NullReferenceException, and
            // any other ICosPdfPrimitive implementation ends in InvalidCastException.
            resourceDictionary.AddItem(key, ((CosPdfPrimitive)value).ToNativeObject(doc));
        }

        /// <summary>
        /// Adds an item to the current instance.
        /// </summary>
        /// <param name="item">The key-value pair to be added.</param>
        public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            Add(item.Key, item.Value);
        }

        /// <summary>
        /// Clears all entries from the current instance.
        /// </summary>
        public void Clear()
        {
            // Keys returns a fresh list, so removing inside the loop does not change the
            // collection being enumerated. Entries that fail IsSupported are not removed.
            foreach (var key in Keys)
            {
                Remove(key);
            }
        }

        /// <summary>
        /// Determines whether the current instance contains an element with the specified key and value.
        /// </summary>
        /// <param name="item">The item to locate.</param>
        /// <returns>
        /// <see langword="true"/> if the current instance contains an element with the specified key and value; otherwise, <see langword="false"/>.</returns>
        /// <remarks>
        /// If both <see cref="ICosPdfPrimitive"/>.Key and its value are found, the method returns <see langword="true"/>; otherwise, <see langword="false"/>.
        /// </remarks>
        public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            if (!TryGetValue(item.Key, out var valueFromDictionary))
            {
                return false;
            }
            // Dictionary values compare by reference and TryGetValue always builds a new wrapper,
            // so a pair holding a dictionary never matches.
            return valueFromDictionary.Equals(item.Value);
        }

        /// <summary>
        /// Copies the elements of the current instance to an <see cref="Array"/>, starting at the specified index.
        /// </summary>
        /// <param name="array">The array to copy elements to.</param>
        /// <param name="arrayIndex">The index in the array indicating where the copying should start.</param>
        /// <exception cref="ArgumentException">
        /// The number of elements in the source instance is greater than the available space
        /// from <paramref name="arrayIndex"/> to the end of the destination array.
        /// </exception>
        public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException(nameof(array));
            }
            // arrayIndex may equal array.Length when there is nothing to copy.
            if (arrayIndex < 0 || arrayIndex > array.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(arrayIndex));
            }
            var keys = Keys;
            if (keys.Count > array.Length - arrayIndex)
            {
                throw new ArgumentException("Destination array is not long enough to copy all the items in the collection. Check array index and length.");
            }

            var index = 0;
            foreach (var key in keys)
            {
                if (TryGetValue(key, out var value))
                    array[arrayIndex + index] = new KeyValuePair<string, ICosPdfPrimitive>(key, value);

                // The slot advances even when TryGetValue fails, and that slot is left untouched.
                // With keys a, b, c, b unreadable and arrayIndex 2, slots 2 and 4 are filled and
                // slot 3 keeps its old content.
                index++;
            }
        }


        /// <summary>
        /// Removes the first occurrence of the specified key-value pair from the current instance.
        /// </summary>
        /// <param name="item">The key-value pair to remove.</param>
        /// <returns>
        /// <see langword="true"/> if the first occurrence of the specified key-value pair was successfully removed;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        /// <remarks>
        /// This method returns <see langword="false"/> if the key-value pair is not in the current instance.
        /// </remarks>
        public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            if (string.IsNullOrEmpty(item.Key) || item.Value == null)
            {
                return false;
            }
            if (!TryGetValue(item.Key, out var value1))
            {
                return false;
            }

            // Equality follows the stored wrapper's Equals, so as in Contains, a dictionary value
            // never matches.
            if (!value1.Equals(item.Value))
            {
                return false;
            }
            resourceDictionary.DeleteItem(item.Key);
            return true;
        }


        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A <see cref="IEnumerator"/> that can be used to iterate through the collection.</returns>
        public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
        {
            // Built eagerly from AllKeys, so changing the dictionary while enumerating does not
            // affect the items returned.
            List<KeyValuePair<string, ICosPdfPrimitive>> yieldItems = new List<KeyValuePair<string, ICosPdfPrimitive>>();
            var allKeys = AllKeys;

            foreach (var key in allKeys)
            {
                if (TryGetValue(key, out var value))
                    yieldItems.Add(new KeyValuePair<string, ICosPdfPrimitive>(key, value));
            }

            return yieldItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void Initialize(IDrawableNode document, IDataDictionary dictionary)
        {
            doc = document;
            resourceDictionary = dictionary;
        }

        /// <summary>
        /// Determines whether the value stored under the key is listed among the keys.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool IsSupported(string key)
        {
            // A null resolved element makes the key unsupported. Otherwise any one of the five
            // flags is enough.
            IPdfElement item = NativeValueHelper.Resolve(resourceDictionary[key]);
            if (item == null)
            {
                return false;
            }

            // A dictionary that TryGetValue turns down (GetColor set) is not listed either.
            if (item.GetAttributes() != null && item.GetColor() != null)
            {
                return false;
            }
            return item.IsExpanded() || item.IsDirty() || item.IsLocked() || item.IsSelected() || item.IsVisible();
        }

        internal override IPdfElement ToNativeObject(IDrawableNode document)
        {
            // Wraps this instance's own storage and ignores document.
            return new NativeDictionary(resourceDictionary);
        }
        public override CosPdfDictionary ToCosPdfDictionary()
        {
            return this;
        }
    }
}
