using System;
using System.Collections.Generic;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a Cos PDF Dictionary.
    /// </summary>
    public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>
    {
        /// <summary>
        /// Backing native dictionary; every read, add and remove goes straight through to it.
        /// </summary>
        private INamedNodeCollection m_glossaryDictionary;
        /// <summary>
        /// Document context passed to ToNative whenever a value is added.
        /// </summary>
        private INodeContainer m_sourceDocument;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfDictionary"/> class.
        /// </summary>
        /// <param name="sourceDocument">The document from which the resources were obtained.</param>
        internal CosPdfDictionary(INodeContainer sourceDocument)
        {
            this.m_sourceDocument = sourceDocument;
            // Starts empty: a fresh native dictionary bound to the given document.
            this.m_glossaryDictionary = new PdfDictionary(sourceDocument);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfDictionary"/> class.
        /// </summary>
        /// <param name="resources">The resources for which the dictionary is created.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="resources"/> is <c>null</c>.</exception>
        public CosPdfDictionary(Resources resources)
        {
            if (resources == null)
            {
                throw new ArgumentNullException("resources");
            }

            // The same resource handle serves as both the document context and the backing
            // dictionary.
            this.SetParameters(resources.GetResourceHandle(), resources.GetResourceHandle());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfDictionary"/> class.
        /// </summary>
        /// <param name="cosDictionary">The cos dictionary for which the wrapper is created.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="cosDictionary"/> is <c>null</c>.</exception>
        internal CosPdfDictionary(INamedNodeCollection cosDictionary)
        {
            if (cosDictionary == null)
            {
                throw new ArgumentNullException("cosDictionary");
            }

            // The wrapped dictionary also acts as the context for converting values added later.
            this.SetParameters(cosDictionary, cosDictionary);
        }

        /// <summary>
        /// Creates a new empty <see cref="CosPdfDictionary"/> for the specified page.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <exception cref="ArgumentNullException"><paramref name="page"/> is <c>null</c>.</exception>
        /// <returns>An empty <see cref="CosPdfDictionary"/>.</returns>
        public static CosPdfDictionary CreateEmptyDictionary(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            // The result starts empty; it is bound to the page's container and is not stored in
            // the page.
            return new CosPdfDictionary((INodeContainer)page.GlossaryDictionary);
        }

        /// <summary>
        /// Creates an empty <see cref="CosPdfDictionary"/> for the specified document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="document"/> is <c>null</c>.</exception>
        /// <returns>An empty <see cref="CosPdfDictionary"/>.</returns>
        public static CosPdfDictionary CreateEmptyDictionary(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            // The result starts empty; it is bound to the root container and is not stored in the
            // document.
            return new CosPdfDictionary((INodeContainer)document.coreDocument.GetRootContainer());
        }

        /// <summary>
        /// Obtains a collection of all of the PDF dictionary entry keys.
        /// The collection preserves the enumeration order
        ///  whenever possible when iterating this dictionary.
        /// </summary>
        public ICollection<string> AllKeys
        {
            get
            {
                // Unlike Keys, this includes entries of kinds that cannot be wrapped.
                return this.m_glossaryDictionary.Keys();
            }
        }

        #region IDictionary<string,ICosPdfPrimitive> Members

        /// <summary>
        /// Gets an <see cref="ICollection{T}"/> containing the keys of the <see cref="CosPdfDictionary"/> instance.
        /// </summary>
        public ICollection<string> Keys
        {
            get
            {
                // Returns a new list each call, so callers may remove entries while iterating it.
                ICollection<string> allKeys = this.m_glossaryDictionary.Keys();
                List<string> keyList = new List<string>();
                foreach (string key in allKeys)
                {
                    // Only entries of a supported kind count as keys; others stay in the
                    // dictionary but are hidden here.
                    if (this.HasUsefulEntry(key))
                    {
                        keyList.Add(key);
                    }
                }

                return keyList;
            }
        }

        /// <summary>
        /// Gets an <see cref="ICollection{T}"/> containing the values of the <see cref="CosPdfDictionary"/> instance.
        /// </summary>
        public ICollection<ICosPdfPrimitive> Values
        {
            get
            {
                List<ICosPdfPrimitive> valueList = new List<ICosPdfPrimitive>();
                // Walks every key and keeps only the entries TryGetValue can convert.
                foreach (string key in this.AllKeys)
                {
                    ICosPdfPrimitive pdfObject;
                    if (this.TryGetValue(key, out pdfObject))
                    {
                        valueList.Add(pdfObject);
                    }
                }

                return valueList;
            }
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="ICollection{T}"/>.
        /// </summary>
        public int Count
        {
            get
            {
                // Builds the filtered key list on every call, so each read costs a full pass over
                // the dictionary.
                return this.Keys.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="CosPdfDictionary"/> instance is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key of the value to get or set.</param>
        /// <exception cref="System.ArgumentNullException">
        /// When <paramref name="key"/> is <c>null</c> or empty.
        /// </exception>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException">
        /// When the property is being retrieved and the key is not present in the dictionary.
        /// </exception>
        public ICosPdfPrimitive this[string key]
        {
            get
            {
                // An empty key is rejected the same way as a null one.
                if (String.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException("key");
                }

                ICosPdfPrimitive value;
                if (!this.TryGetValue(key, out value))
                {
                    throw new KeyNotFoundException(
                        "The key is not present in the PDF dictionary.");
                }

                return value;
            }
            set
            {
                if (String.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException("key");
                }

                // Shares Add's path, so assigning through the indexer and calling Add behave the
                // same for a key already present.
                this.Add(key, value);
            }
        }

        /// <summary>
        /// Determines whether the <see cref="CosPdfDictionary"/> instance contains an element with the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        /// 	<c>true</c> if the <see cref="CosPdfDictionary"/> instance contains an element with the key; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsKey(string key)
        {
            if (String.IsNullOrEmpty(key))
            {
                // Returns false for a null or empty key instead of throwing.
                return false;
            }

            // Keys already filters by kind, so an entry of an unsupported kind reports as absent.
            return this.Keys.Contains(key);
        }

        /// <summary>
        /// Removes the element with the specified key from the <see cref="CosPdfDictionary"/> instance.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns><c>true</c> if the element is successfully removed; otherwise, <c>false</c>.</returns>
        public bool Remove(string key)
        {
            // Checks the filtered keys, so an entry of an unsupported kind is not removed and
            // false is returned.
            if (this.Keys.Contains(key))
            {
                this.m_glossaryDictionary.Remove(key);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <returns><c>true</c> if the <see cref="CosPdfDictionary"/> instance contains an element with the specified key;
        /// otherwise, <c>false</c>.</returns>
        public bool TryGetValue(string key, out ICosPdfPrimitive value)
        {
            if (String.IsNullOrEmpty(key))
            {
                value = null;
                return false;
            }

            // A null result means the key is absent.
            PdfObject pdfObject = NodeWalker.UnwrapContainer(this.m_glossaryDictionary[key]);
            if (pdfObject == null)
            {
                value = null;
                return false;
            }

            // Kinds are tested in this order (number, string, name, boolean, dictionary), and the
            // first match wins.
            if (pdfObject.GetNumberObject() != null)
            {
                value = new CosPdfNumber(pdfObject.GetNumberObject().GetTag());
                return true;
            }
            else if (pdfObject.GetStringObject() != null)
            {
                ITextRange stringObject = pdfObject.GetStringObject();
                value = new CosPdfString(stringObject.GetTag(), stringObject.IsEmpty());
                return true;
            }
            else if (pdfObject.GetNameObject() != null)
            {
                value = new CosPdfName(pdfObject.GetNameObject().GetName());
                return true;
            }
            else if (pdfObject.GetBooleanObject() != null)
            {
                value = new CosPdfBoolean(pdfObject.GetBooleanObject().GetTag());
                return true;
            }
            else if (pdfObject.GetDictionaryObject() != null && pdfObject.GetObjRef() == null)
            {
                value = new CosPdfDictionary(pdfObject.GetDictionaryObject());
                return true;
            }

            // Any other kind yields false even though the key exists.
            value = null;
            return false;
        }

        /// <summary>
        /// Adds an element with the provided key and value to the <see cref="CosPdfDictionary"/> instance.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void Add(string key, ICosPdfPrimitive value)
        {
            // The value must derive from CosPdfPrimitive, otherwise the cast throws
            // InvalidCastException; a null value throws NullReferenceException when ToNative is
            // called.
            this.m_glossaryDictionary.Set(key, ((CosPdfPrimitive)value).ToNative(this.m_sourceDocument));
        }

        #endregion

        #region ICollection<KeyValuePair<string,ICosPdfPrimitive>> Members

        /// <summary>
        /// Adds an item to the <see cref="ICollection{KeyValuePair}"/>.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="ICollection{KeyValuePair}"/>.</param>
        public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            this.Add(item.Key, item.Value);
        }

        /// <summary>
        /// Removes all items from the <see cref="ICollection{KeyValuePair}"/>.
        /// </summary>
        public void Clear()
        {
            // Keys is a snapshot list, so removing inside the loop does not break the enumeration.
            string key = null;

            // Entries of unsupported kinds are not in Keys and survive Clear.
            foreach (string itemKey in this.Keys)
            {
                key = itemKey;
                this.Remove(key);
            }
        }

        /// <summary>
        /// Determines whether the <see cref="ICollection{KeyValuePair}"/> contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="ICollection{KeyValuePair}"/>.</param>
        /// <returns>
        /// <c>true</c> if <paramref name="item"/> is found in the <see cref="ICollection{KeyValuePair}"/>; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            ICosPdfPrimitive value;
            if (!this.TryGetValue(item.Key, out value))
            {
                return false;
            }

            // Equality is decided by the stored value's own Equals override.
            return value.Equals(item.Value);
        }

        /// <summary>
        /// Copies the elements of the <see cref="ICollection{KeyValuePair}"/> to an <see cref="Array"/>, starting at a
        /// particular <see cref="Array"/> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements copied from
        /// <see cref="ICollection{KeyValuePair}"/>. The <see cref="Array"/> must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="array"/> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="arrayIndex"/> is less
        /// than the array lower bound.</exception>
        /// <exception cref="System.ArgumentException">The number of elements in the source
        /// <see cref="ICollection{KeyValuePair}"/> is greater than the available space from
        /// <paramref name="arrayIndex"/> to the end of the destination <paramref name="array"/>.</exception>
        public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            // arrayIndex may equal array.Length when there is nothing to copy.
            if (arrayIndex < 0 || arrayIndex > array.Length)
            {
                throw new ArgumentOutOfRangeException("arrayIndex");
            }

            ICollection<string> keys = this.Keys;
            // Example: with 3 keys, an array of length 5 and index 3, only 2 slots remain, so this
            // throws.
            if (keys.Count > array.Length - arrayIndex)
            {
                throw new ArgumentException("The number"
                    + " of elements in the source collection is greater than the available"
                    + " space from the index to the end of the destination array.");
            }

            int i = 0;
            string key = null;

            foreach (string innerKey in keys)
            {
                key = innerKey;

                ICosPdfPrimitive value;
                // If conversion fails, the slot keeps its default value.
                if (this.TryGetValue(key, out value))
                {
                    array[arrayIndex + i] = new KeyValuePair<string, ICosPdfPrimitive>(key, value);
                }

                // Advances even when conversion fails, so slot positions keep following the key
                // order.
                i++;
            }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="ICollection{KeyValuePair}"/>.
        /// </summary>
        /// <param name="item">The object to remove from the <see cref="ICollection{KeyValuePair}"/>.</param>
        /// <returns>
        /// <c>true</c> if <paramref name="item"/> was successfully removed from the <see cref="ICollection{KeyValuePair}"/>;
        /// otherwise, <c>false</c>. This method also returns <c>false</c> if <paramref name="item"/>
        /// is not found in the original <see cref="ICollection{KeyValuePair}"/>.
        /// </returns>
        public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            // A null or empty key, or a null value, cannot match a stored entry.
            if (String.IsNullOrEmpty(item.Key) || item.Value == null)
            {
                return false;
            }

            ICosPdfPrimitive value;
            if (!this.TryGetValue(item.Key, out value))
            {
                return false;
            }

            if (!value.Equals(item.Value))
            {
                return false;
            }

            // The match is already confirmed, so the entry is removed from the native dictionary
            // directly.
            this.m_glossaryDictionary.Remove(item.Key);
            return true;
        }

        #endregion

        #region IEnumerable<KeyValuePair<string,ICosPdfPrimitive>> Members

        /// <summary>
        /// Returns an <see cref="IEnumerator{T}"/> that can be used to iterate through the collection.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerator{T}"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
        {
            // Builds a full snapshot first, so the dictionary can be changed while the returned
            // enumerator is in use.
            List<KeyValuePair<string, ICosPdfPrimitive>> valueList = new List<KeyValuePair<string, ICosPdfPrimitive>>();

            // Entries that TryGetValue cannot convert are skipped.
            foreach (string key in this.AllKeys)
            {
                ICosPdfPrimitive value;
                if (!this.TryGetValue(key, out value))
                {
                    continue;
                }

                valueList.Add(new KeyValuePair<string, ICosPdfPrimitive>(key, value));
            }

            return valueList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// The non-generic enumerator delegates to the generic one.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        private void SetParameters(INodeContainer sourceDocument, INamedNodeCollection glossaryDictionary)
        {
            this.m_sourceDocument = sourceDocument;
            this.m_glossaryDictionary = glossaryDictionary;
        }

        // used for determining whether an entry holds a supported primitive value
        private bool HasUsefulEntry(string baseKey)
        {
            // Kind tests run on the unwrapped object; a missing entry counts as not useful.
            PdfObject value = NodeWalker.UnwrapContainer(this.m_glossaryDictionary[baseKey]);
            if (value == null)
            {
                return false;
            }

            // A dictionary that TryGetValue turns down (GetObjRef set) is not listed either.
            if (value.GetDictionaryObject() != null && value.GetObjRef() != null)
            {
                return false;
            }

            return value.HasStringObject()
              || value.HasNumberObject()
              || value.HasNameObject()
              || value.HasBooleanObject()
              || value.HasDictionaryObject();
        }

        /// <summary>
        /// Builds the native form from the wrapped dictionary; the passed document is not used.
        /// </summary>
        internal override PdfObject ToNative(INodeContainer sourceDocument) => new PdfDictionary(this.m_glossaryDictionary);

        /// <summary>
        /// Returns the corresponding <see cref="CosPdfDictionary"/> instance.
        /// </summary>
        /// <returns>This instance.</returns>
        public override CosPdfDictionary ToCosPdfDictionary()
        {
            return this;
        }
    }
}
