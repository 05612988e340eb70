#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Exposes a low-level dictionary object as an IDictionary. Keys, Count, ContainsKey and
    /// Remove(key) see only entries that pass IsKeyExistingInDictionary. AllKeys, Values and
    /// enumeration use every key whose value converts to a supported primitive.
    /// </summary>
    public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>
    {
        private IObjectDictionary dictionaryObject;
        private IDocumentNode documentNode;
        /// <summary>
        /// Creates a new empty dictionary object bound to the document node. That node is passed to
        /// ToPdfObject whenever a value is added, so added strings are built against it.
        /// </summary>
        internal CosPdfDictionary(IDocumentNode docEditor)
        {
            documentNode = docEditor;
            dictionaryObject = new PdfDictionaryObject(docEditor);
        }

        public CosPdfDictionary(Resources resources)
        {
            if (resources == null)
            {
                throw new System.ArgumentNullException("resources");
            }

            // The same object serves as both the document node and the entry store.
            Init(resources.GetDictionary(), resources.GetDictionary());
        }

        internal CosPdfDictionary(IObjectDictionary dictionary)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }

            Init(dictionary, dictionary);
        }

        public static CosPdfDictionary CreateEmptyDictionary(Page page)
        {
            if (page == null)
            {
                throw new System.ArgumentNullException("page");
            }

            // Each call returns a separate empty dictionary bound to the page's document node.
            CosPdfDictionary result = new CosPdfDictionary((IDocumentNode)page.docEditor);
            return result;
        }

        public static CosPdfDictionary CreateEmptyDictionary(Document document)
        {
            if (document == null)
            {
                throw new System.ArgumentNullException("document");
            }

            CosPdfDictionary result = new CosPdfDictionary((IDocumentNode)document.editor.GetDocument());
            return result;
        }

        public ICollection<string> AllKeys
        {
            get
            {
                return dictionaryObject.GetKeys();
            }
        }

        public ICollection<string> Keys
        {
            get
            {
                // A new list is built on each read, so callers may remove entries while iterating
                // it, as Clear does.
                List<string> ret = new List<string>();

                foreach (string key in dictionaryObject.GetKeys())
                {
                    // A key is left out when its resolved value has none of the flags checked in
                    // IsKeyExistingInDictionary.
                    if (!IsKeyExistingInDictionary(key))
                    {
                        continue;
                    }

                    ret.Add(key);
                }

                return ret;
            }
        }

        public ICollection<ICosPdfPrimitive> Values
        {
            get
            {
                List<ICosPdfPrimitive> ret = new List<ICosPdfPrimitive>();

                // Uses every key, not only those in Keys, and skips entries whose type TryGetValue
                // cannot convert.
                foreach (string key in AllKeys)
                {
                    ICosPdfPrimitive value;

                    if (!TryGetValue(key, out value))
                    {
                        continue;
                    }

                    ret.Add(value);
                }

                return ret;

            }
        }

        public int Count
        {
            get
            {
                int ret = 0;
                // Recomputed on every read by resolving each entry, so the cost grows with the
                // dictionary size.
                ret = Keys.Count;
                return ret;
            }
        }

        /// <summary>
        /// Gets whether the dictionary is read-only.
        /// </summary>
        /// <remarks>
        /// For pdf case, this method always return false (means the dictionary is always not read-only).
        /// </remarks>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the pdf object (dictionary or other) by its key name.
        /// </summary>
        /// <param name="key">Key name.</param>
        /// <returns>Object mapped to this key.</returns>
        public ICosPdfPrimitive this[string key]
        {
            get
            {
                // An empty key is rejected the same way as a null one.
                if (string.IsNullOrEmpty(key))
                {
                    throw new System.ArgumentNullException("key");
                }

                ICosPdfPrimitive ret;

                if (!this.TryGetValue(key, out ret))
                {
                    throw new KeyNotFoundException("Key not found in dictionary");
                }

                return ret;
            }

            set
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new System.ArgumentNullException("key");
                }

                // Assignment goes through Add.
                this.Add(key, value);
            }
        }

        /// <summary>
        /// Determines whether the pdf dictionary contains an element with the specified key.
        /// </summary>
        /// <param name="key">The key name to check.</param>
        /// <returns>Returns true if the dictionary contains an element with the key.</returns>
        public bool ContainsKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            // Membership follows Keys, so an entry left out there reports false even if
            // TryGetValue finds it.
            return this.Keys.Contains(key);
        }

        /// <summary>
        /// Removes the element by the specified key from the dictionary.
        /// </summary>
        /// <param name="key">The key name.</param>
        /// <returns>Returns true if an element was removed and false if no such key name has been contained in the dictionary.</returns>
        public bool Remove(string key)
        {
            // The key must appear in Keys; otherwise nothing is removed.
            if (this.Keys.Contains(key))
            {
                dictionaryObject.Remove(key);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Try to get the object (dictionary or other) mapped to the key.
        /// </summary>
        /// <param name="key">The key name.</param>
        /// <param name="value">Object mapped to the key (might be null).</param>
        /// <returns>Returns true if an element was found for the key; otherwise false.</returns>
        public bool TryGetValue(string key, out ICosPdfPrimitive value)
        {
            if (string.IsNullOrEmpty(key))
            {
                value = null;
                return false;
            }

            IDocumentNode2 pp = PdfObjectUtil.Resolve(dictionaryObject[key]);

            if (pp == null)
            {
                value = null;
                return false;
            }

            // The order of the checks matters: the first accessor that returns non-null decides
            // the wrapper type. Values of any other kind yield false.
            if (pp.GetNumber() != null)
            {
                value = new CosPdfNumber(pp.GetNumber().GetValue());
                return true;
            }

            if (pp.GetString() != null)
            {
                ContentObject s = pp.GetString();
                value = new CosPdfString(s.GetValue(), s.IsHexadecimal());
                return true;
            }

            if (pp.GetChildren2() != null)
            {
                value = new CosPdfName(pp.GetChildren2().GetName());
                return true;
            }

            if (pp.GetMeta() != null)
            {
                value = new CosPdfBoolean(pp.GetMeta().GetValue());
                return true;
            }

            // A collection counts as a nested dictionary only when it has no attributes.
            if (pp.GetCollection() != null && pp.GetAttributes() == null)
            {
                // Every lookup creates a new wrapper, so two reads of the same key return
                // different instances.
                value = new CosPdfDictionary(pp.GetCollection());
                return true;
            }

            value = null;
            return false;
        }

        /// <summary>
        /// Adds an element with the specified key and value into the dictionary.
        /// </summary>
        /// <param name="key">The key name of the specified element to be added.</param>
        /// <param name="value">The value of the specified element to be added.</param>
        public void Add(string key, ICosPdfPrimitive value)
        {
            // The value must be a non-null CosPdfPrimitive subclass. A null value fails when
            // ToPdfObject is called, and any other ICosPdfPrimitive implementation fails the cast.
            dictionaryObject.Add(key, ((CosPdfPrimitive)value).ToPdfObject(documentNode));
        }

        /// <summary>
        /// Adds an element to the dictionary.
        /// </summary>
        /// <param name="item">The element.</param>
        public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            this.Add(item.Key, item.Value);
        }

        /// <summary>
        /// Removes all keys and their associated values from the dictionary.
        /// </summary>
        public void Clear()
        {
            string key = string.Empty;

            // Keys returns a fresh list, so removing entries inside the loop does not disturb the
            // iteration. Entries that Keys leaves out stay in place.
            foreach (string k in Keys)
            {
                key = k;
                Remove(key);
            }
        }

        /// <summary>
        /// Determines whether the dictionary contains a specified element.
        /// </summary>
        /// <param name="item">The element to check.</param>
        /// <returns>Returns true if contains.</returns>
        public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            ICosPdfPrimitive objValue;

            if (!TryGetValue(item.Key, out objValue))
            {
                return false;
            }

            // Uses the wrapper's own Equals, because every lookup builds a new instance.
            return objValue.Equals(item.Value);
        }

        /// <summary>
        /// Copies the elements of the dictionary to an array, starting at a particular index.
        /// </summary>
        /// <param name="array">The array to check.</param>
        /// <param name="arrayIndex">The target index where to copy the dictionary.</param>
        public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new System.ArgumentNullException("array");
            }

            if (arrayIndex < 0 || arrayIndex > array.Length)
            {
                throw new System.ArgumentOutOfRangeException("arrayIndex");
            }

            var allKeys = Keys;

            // For example, an array of length 5 with arrayIndex 2 has room for 3 entries, so 4
            // keys throw.
            if (allKeys.Count > (array.Length - arrayIndex))
            {
                throw new System.ArgumentException("not enough element in dictionary to save them into an array");
            }

            int i = 0;

            foreach (string key in allKeys)
            {
                ICosPdfPrimitive value;

                if (TryGetValue(key, out value))
                {
                    array[arrayIndex + i] = new KeyValuePair<string, ICosPdfPrimitive>(key, value);
                }

                // The index advances even when a value cannot be converted. That slot keeps its
                // old content, and later entries stay aligned with the order of Keys.
                i ++;
            }
        }

        /// <summary>
        /// Removes a specified element from the dictionary.
        /// </summary>
        /// <param name="item">The element to remove.</param>
        /// <returns>Returns true if the element is successfully found and removed; otherwise false.</returns>
        public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            // A null value never matches, so such a pair is never removed.
            if (string.IsNullOrEmpty(item.Key) || item.Value == null)
            {
                return false;
            }

            ICosPdfPrimitive objValue;

            if (!TryGetValue(item.Key, out objValue))
            {
                return false;
            }

            if (!objValue.Equals(item.Value))
            {
                return false;
            }

            // Only the value check above gates this removal; Keys is not consulted.
            this.dictionaryObject.Remove(item.Key);
            return true;
        }

        /// <summary>
        /// Gets the enumerator that can enumerate all the elements in the dictionary.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
        {
            // Entries are copied into a list first, so changing the dictionary during enumeration
            // does not affect the enumerator.
            List<KeyValuePair<string, ICosPdfPrimitive>> items = new List<KeyValuePair<string, ICosPdfPrimitive>>();

            foreach (string key in AllKeys)
            {
                ICosPdfPrimitive value;

                if (!TryGetValue(key, out value))
                {
                    continue;
                }

                items.Add(new KeyValuePair<string, ICosPdfPrimitive>(key, value));
            }

            return items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void Init(IDocumentNode docEditor, IObjectDictionary dictionary)
        {
            this.documentNode = docEditor;
            this.dictionaryObject = dictionary;
        }

        private bool IsKeyExistingInDictionary(string key)
        {
            // The flags are read from the resolved node, not from the raw entry.
            IDocumentNode2 pp = PdfObjectUtil.Resolve(dictionaryObject[key]);

            if (pp == null)
            {
                return false;
            }

            // A dictionary that TryGetValue turns down (GetAttributes set) is not listed either.
            if (pp.GetCollection() != null && pp.GetAttributes() != null)
            {
                return false;
            }

            if (pp.IsRequired() || pp.IsDirty() || pp.IsLocked() || pp.IsChecked() || pp.IsReadOnly())
            {
                return true;
            }

            return false;
        }

        internal override IDocumentNode2 ToPdfObject(IDocumentNode docEditor)
        {
            // The result wraps this dictionary's object; docEditor is not used.
            PdfDictionaryObject ret = new PdfDictionaryObject(this.dictionaryObject);
            return ret;
        }

        /// <summary>
        /// Converts the current cos primitive to cos dictionary.
        /// </summary>
        /// <returns>Returns dictionary if the current cos primitive represents one, for other cases returns null.</returns>
        public override CosPdfDictionary ToCosPdfDictionary()
        {
            // Returns the same instance, not a copy.
            return this;
        }
    }
}
