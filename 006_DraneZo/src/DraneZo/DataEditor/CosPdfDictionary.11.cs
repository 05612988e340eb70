using System;
using System.Collections;
namespace DraneZo.DataEditor
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents a cos dictionary.
    /// </summary>
    public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>
    {
        /// <summary>
        /// Backing store. Every read and write goes through it, and this class keeps no copy of the
        /// entries.
        /// </summary>
        private IPdfDictionary dictionary;
        /// <summary>
        /// Context handed to ToNativeObject when values are added, so new native objects are
        /// created for this node.
        /// </summary>
        private IContentNode2 document;
        /// <summary>
        /// Decides which keys appear in Keys, Count, ContainsKey, Remove(key) and Clear. The entry
        /// is resolved through ObjectResolver first, and an entry that resolves to null is not
        /// supported.
        /// </summary>
        private bool IsSupportedValue(string key)
        {
            IPage value = ObjectResolver.Resolve(dictionary[key]);
            if (value == null)
            {
                return false;
            }

            // A dictionary that TryGetValue turns down (GetResources set) is not listed either.
            if (value.GetCatalog() != null && value.GetResources() != null)
            {
                return false;
            }
            return value.IsNumber() || value.HasContents() || value.IsLandscape() || value.IsProtected() || value.IsEmpty();
        }
        /// <summary>
        /// Creates an empty dictionary.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">page</exception>
        public static CosPdfDictionary CreateEmptyDictionary(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(ResourceStrings.GetText(-924243861));
            }
            // The page's engine page must implement IContentNode2, or this cast throws
            // InvalidCastException.
            CosPdfDictionary result = new CosPdfDictionary((IContentNode2)page.EnginePage);
            return result;
        }
        /// <summary>
        /// Creates an empty dictionary.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">document</exception>
        public static CosPdfDictionary CreateEmptyDictionary(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException(ResourceStrings.GetText(-924243866));
            }
            // The dictionary is bound to the document's root node, so values added to it are
            // converted in that context.
            CosPdfDictionary result = new CosPdfDictionary((IContentNode2)document.EngineDocument.GetRootNode());
            return result;
        }
        /// <summary>
        /// Starts an empty native dictionary tied to the given node.
        /// </summary>
        internal CosPdfDictionary(IContentNode2 document)
        {
            this.document = document;
            dictionary = new DictionaryObject(document);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfDictionary"/> class.
        /// </summary>
        /// <param name="resources">The resource.</param>
        public CosPdfDictionary(Resources resources)
        {
            if (resources == null)
            {
                throw new ArgumentNullException(ResourceStrings.GetText(-924243899));
            }
            // The resources dictionary serves as both the conversion context and the backing
            // store.
            Initialize(resources.GetDictionary(), resources.GetDictionary());
        }

        private void Initialize(IContentNode2 document, IPdfDictionary dictionary)
        {
            this.document = document;
            this.dictionary = dictionary;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfDictionary"/> class.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <exception cref="System.ArgumentNullException">dictionary</exception>
        internal CosPdfDictionary(IPdfDictionary dictionary)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException(ResourceStrings.GetText(-924243888));
            }
            // The same object is used as the conversion context and as the backing store.
            Initialize(dictionary, dictionary);
        }

        /// <summary>
        /// Every raw key, including keys whose values are unsupported. Keys, Count and ContainsKey
        /// use the filtered view instead.
        /// </summary>
        public ICollection<string> AllKeys => dictionary.GetKeys();
        /// <summary>
        /// Gets the keys, which are not null.
        /// </summary>
        public ICollection<string> Keys
        {
            get
            {
                // A new list is built on each call, so callers may change the dictionary while
                // looping over the result. Clear relies on this.
                List<string> list = new List<string>();
                foreach (string key in dictionary.GetKeys())
                {
                    if (IsSupportedValue(key))
                    {
                        list.Add(key);
                    }
                }
                return list;
            }
        }
        /// <summary>
        /// Gets the values.
        /// </summary>
        public ICollection<ICosPdfPrimitive> Values
        {
            get
            {
                // Built from AllKeys, but keeps only the entries TryGetValue can convert, in
                // AllKeys order.
                List<ICosPdfPrimitive> list = new List<ICosPdfPrimitive>();
                foreach (string key in AllKeys)
                {
                    ICosPdfPrimitive result;
                    if (TryGetValue(key, out result))
                    {
                        list.Add(result);
                    }
                }
                return list;
            }
        }
        /// <summary>
        /// Gets the number of elements.
        /// </summary>
        public int Count => Keys.Count;
        /// <summary>
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        public bool IsReadOnly => false;
        /// <summary>
        /// Gets or sets the <see cref="ICosPdfPrimitive"/> with the specified key.
        /// </summary>
        /// <value>
        /// The <see cref="ICosPdfPrimitive"/>.
        /// </value>
        public ICosPdfPrimitive this[string key]
        {
            get
            {
                // A null or empty key throws ArgumentNullException. A missing key, or one whose
                // value cannot be converted, throws KeyNotFoundException.
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException(ResourceStrings.GetText(-924243855));
                }
                if (!TryGetValue(key, out ICosPdfPrimitive result))
                {
                    throw new KeyNotFoundException(ResourceStrings.GetText(-924580606));
                }
                return result;
            }
            set
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException(ResourceStrings.GetText(-924243828));
                }
                // Assignment goes through Add, so the value is converted with this dictionary's
                // document.
                Add(key, value);
            }
        }
        /// <summary>
        /// Determines whether the dictionary contains the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///   <c>true</c> if the dictionary contains the specified key; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsKey(string key)
        {
            // A null or empty key returns false here instead of throwing as the indexer does.
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }
            // Checked against the filtered Keys, so a key with an unsupported value reports false
            // even though AllKeys lists it.
            return Keys.Contains(key);
        }
        /// <summary>
        /// Removes the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///   <c>true</c> if the element is successfully removed; otherwise, <see langword="false" />. This method also returns <see langword="false" />
        ///   if <paramref name="key" /> was not found in the dictionary.
        /// </returns>
        public bool Remove(string key)
        {
            // Only keys in the filtered view are removed. An entry with an unsupported value stays
            // and false is returned.
            if (Keys.Contains(key))
            {
                dictionary.Remove(key);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">When this method returns, contains the value associated with the specified key, if the key is found;
        /// otherwise, the default value for the type of the <paramref name="value" /> parameter.
        /// This parameter is passed uninitialized.</param>
        /// <returns>
        /// <c>true</c> if the object that implements <see cref="T:System.Collections.Generic.IDictionary`2" /> contains an element with the specified key; otherwise, <c>false</c>.
        /// </returns>
        public bool TryGetValue(string key, out ICosPdfPrimitive value)
        {
            if (string.IsNullOrEmpty(key))
            {
                value = null;
                return false;
            }
            // As in IsSupportedValue, the entry is resolved through ObjectResolver.Resolve.
            IPage entry = ObjectResolver.Resolve(dictionary[key]);
            if (entry == null)
            {
                value = null;
                return false;
            }
            // Checks run in a fixed order: number, string, name, boolean, dictionary. The first
            // match decides the wrapper type.
            if (entry.GetSize() != null)
            {
                value = new CosPdfNumber(entry.GetSize().GetValue());
                return true;
            }
            if (entry.GetAnnotations() != null)
            {
                ITextFragment fragment = entry.GetAnnotations();
                // The fragment's IsEmpty2 flag becomes the string's IsHexadecimal, which
                // CosPdfString.Equals compares.
                value = new CosPdfString(fragment.GetCaption(), fragment.IsEmpty2());
                return true;
            }
            if (entry.GetNameObject() != null)
            {
                value = new CosPdfName(entry.GetNameObject().GetName());
                return true;
            }
            if (entry.GetBooleanObject() != null)
            {
                value = new CosPdfBoolean(entry.GetBooleanObject().GetValue());
                return true;
            }
            // A nested dictionary is returned only when the entry has no resources. Otherwise the
            // method falls through and reports failure.
            if (entry.GetCatalog() != null && entry.GetResources() == null)
            {
                value = new CosPdfDictionary(entry.GetCatalog());
                return true;
            }
            value = null;
            return false;
        }
        /// <summary>
        /// Adds the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void Add(string key, ICosPdfPrimitive value)
        {
            // value must be non-null and derive from CosPdfPrimitive. A null makes the call throw
            // NullReferenceException, and any other ICosPdfPrimitive makes the cast throw
            // InvalidCastException.
            dictionary.Add(key, ((CosPdfPrimitive)value).ToNativeObject(document));
        }
        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            Add(item.Key, item.Value);
        }
        /// <summary>
        /// Clears this dictionary from all entries.
        /// </summary>
        public void Clear()
        {
            // Keys returns a new list, so removing entries inside this loop is allowed. Entries
            // with unsupported values are not in Keys and survive Clear.
            foreach (string key in Keys)
            {
                Remove(key);
            }
        }
        /// <summary>
        /// Determines whether dictionary contains a pair with specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        ///   <c>true</c> if the dictionary contains a pair with specified item; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            if (TryGetValue(item.Key, out ICosPdfPrimitive value))
            {
                // Number, name, string and boolean values compare by content through their Equals
                // overrides.
                return value.Equals(item.Value);
            }
            return false;
        }
        /// <summary>
        /// Copies all entries to the specified array starting from a specific index.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">The array index.</param>
        /// <exception cref="System.ArgumentNullException">
        /// array
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// arrayIndex
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// The dictionary has more entries than the array holds from the given index.
        /// </exception>
        public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException(ResourceStrings.GetText(-924243833));
            }
            // arrayIndex may equal array.Length when there is nothing to copy.
            if (arrayIndex < 0 || arrayIndex > array.Length)
            {
                throw new ArgumentOutOfRangeException(ResourceStrings.GetText(-924243822));
            }
            ICollection<string> collection = Keys;
            // Example: with 3 keys and an array of length 5, index 2 fits (3 ≤ 3), while index 3
            // throws (3 > 2).
            if (collection.Count > array.Length - arrayIndex)
            {
                throw new ArgumentException(ResourceStrings.GetText(-924243795));
            }
            int num = 0;
            foreach (string item in collection)
            {
                // If a key's value cannot be converted, its slot is left unchanged but num still
                // advances, so positions follow Keys order.
                if (TryGetValue(item, out ICosPdfPrimitive value))
                {
                    array[arrayIndex + num] = new KeyValuePair<string, ICosPdfPrimitive>(item, value);
                }
                num++;
            }
        }
        /// <summary>
        /// Removes the first occurrence of the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        /// true if item was successfully removed from the dictionary; otherwise, false. This method also returns
        /// false if item is not found in the dictionary.
        /// </returns>
        public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            // Both the key and the value must be set, and the stored value must equal item.Value
            // before anything is removed.
            if (string.IsNullOrEmpty(item.Key) || item.Value == null)
            {
                return false;
            }
            if (!TryGetValue(item.Key, out ICosPdfPrimitive result))
            {
                return false;
            }
            if (!result.Equals(item.Value))
            {
                return false;
            }
            // Unlike Remove(string), this does not consult the filtered Keys view.
            dictionary.Remove(item.Key);
            return true;
        }
        /// <summary>
        /// Returns an enumerator that iterates through any element in the dictionary.
        /// </summary>
        /// <returns>
        /// Enumerator.
        /// </returns>
        public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
        {
            // The pairs are collected up front, so changing the dictionary during enumeration does
            // not affect this enumerator. It yields the same entries as Values.
            List<KeyValuePair<string, ICosPdfPrimitive>> list = new List<KeyValuePair<string, ICosPdfPrimitive>>();
            foreach (string item in AllKeys)
            {
                if (TryGetValue(item, out ICosPdfPrimitive value))
                {
                    list.Add(new KeyValuePair<string, ICosPdfPrimitive>(item, value));
                }
            }
            return list.GetEnumerator();
        }
        /// <summary>
        /// Returns an enumerator that iterates through the dictionary.
        /// </summary>
        /// <returns>
        /// Enumerator.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal override IPage ToNativeObject(IContentNode2 document)
        {
            // Wraps the current backing dictionary. The document argument is not used.
            DictionaryObject result = new DictionaryObject(dictionary);
            return result;
        }

        public override CosPdfDictionary ToCosPdfDictionary()
        {
            return this;
        }
    }
}
