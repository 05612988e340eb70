/*
 * Presents a low-level map of named values as an editable IDictionary of string to
 * ICosPdfPrimitive. Reads resolve each entry with NodeTraversal2.GetOwnerOrSelf and wrap it in a
 * new CosPdfNumber, CosPdfString, CosPdfName, CosPdfBoolean or CosPdfDictionary. Entries of any
 * other kind are hidden: Keys and Count filter through IsSupportedType, and the other read members
 * skip entries for which TryGetValue returns false. Writes go the other way, with Add turning the
 * primitive into a node through ToCosObject against the stored DocumentContext and handing it to
 * the map. Keys, Values, Count and enumeration build new lists from the map on each call.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.DataEditor
{
    public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>
    {
        /// <summary>
        /// The backing map; every read and write of this class goes through it.
        /// </summary>
        private INamedValueMap dictionary;
        /// <summary>
        /// Context that Add passes to ToCosObject when it converts a value into a node.
        /// </summary>
        private DocumentContext document;

        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Internal methods
        internal CosPdfDictionary(DocumentContext document)
        {
            this.document = document;
            // Creates a new, empty DictionaryNode for the document, unlike the other constructors,
            // which wrap an existing map.
            this.dictionary = new DictionaryNode(document);
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Public methods
        public CosPdfDictionary(Resources resources)
        {
            if (resources == null)
                throw new ArgumentNullException("resources");
            Initialize(resources.GetDictionary(), resources.GetDictionary());
        }

        internal CosPdfDictionary(INamedValueMap pdfDictionary)
        {
            if (pdfDictionary == null)
                throw new ArgumentNullException("pdfDictionary");
            // The given map itself is stored, so edits made through this object act on it.
            Initialize(pdfDictionary, pdfDictionary);
        }

        /// <summary>
        /// Both factories reach the same internal constructor and differ only in where they take
        /// the DocumentContext from; the cast throws InvalidCastException if the context is of
        /// another type.
        /// </summary>
        public static CosPdfDictionary CreateEmptyDictionary(Page page)
        {
            if (page == null)
                throw new ArgumentNullException("page");
            return new CosPdfDictionary((DocumentContext)page.Context);
        }

        public static CosPdfDictionary CreateEmptyDictionary(Document document)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            return new CosPdfDictionary((DocumentContext) document.rawDocument.GetContext());
        }

        /// <summary>
        /// Unlike Keys, this returns every key of the backing map, including keys whose values are
        /// of a kind this class does not wrap.
        /// </summary>
        public System.Collections.Generic.ICollection<string> AllKeys
        {
            get
            {
                return this.dictionary.Keys();
            }
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////
        // IDictionary<string, ICosPdfPrimitive> members
        public ICollection<string> Keys
        {
            get
            {
                // Keys whose resolved value fails IsSupportedType are left out of this list.
                var result = new List<string>();
                var innerKeys = dictionary.Keys();
                foreach (string key in innerKeys)
                {
                    if(IsSupportedType(key))
                        result.Add(key);
                }

                return result;
            }
        }
        
        public ICollection<ICosPdfPrimitive> Values
        {
            get
            {
                var result = new List<ICosPdfPrimitive>();
                // Walks the unfiltered AllKeys and relies on TryGetValue returning false to drop
                // entries it does not wrap.
                var keys = AllKeys;
                foreach (string key in keys)
                {
                    if (TryGetValue(key, out var value))
                        result.Add(value);
                }

                return result;
            }
        }

        public int Count
        {
            get
            {
                // Builds the whole filtered key list just to count it, so each call resolves every
                // entry of the map.
                return Keys.Count;
            }
        }
        
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public ICosPdfPrimitive this[string key]
        {
            get
            {
                // An empty key is rejected with the same exception as a null one.
                if (string.IsNullOrEmpty(key))
                    throw new ArgumentNullException("key");
                ICosPdfPrimitive value;
                if (TryGetValue(key, out value))
                    return value;
                else
                    throw new KeyNotFoundException();
            }
            set
            {
                if (string.IsNullOrEmpty(key))
                    throw new ArgumentNullException("key");
                // Assignment is carried out by Add, so whether an existing key is replaced depends
                // on what the map's AddChild does.
                Add(key, value);
            }
        }

        public bool ContainsKey(string key)
        {
            // Null or empty keys answer false instead of throwing, and a key whose value is of an
            // unsupported kind also answers false because only the filtered Keys are searched.
            if(string.IsNullOrEmpty(key))
                return false;
            return this.Keys.Contains(key);
        }

        public bool Remove(string key)
        {
            // Only keys visible through Keys are removed; an entry of an unsupported kind stays in
            // the map, and the call returns false.
            if(this.Keys.Contains(key))
            {
                this.dictionary.RemoveChild(key);
                return true;
            }
            return false;
        }

        public bool TryGetValue(string key, out ICosPdfPrimitive value)
        {
            if (string.IsNullOrEmpty(key))
            {
                value = null;
                return false;
            }
            // A missing key reads as null and yields false rather than throwing. The entry is
            // resolved through GetOwnerOrSelf, as in IsSupportedType.
            IStreamObject pdfValue = NodeTraversal2.GetOwnerOrSelf(this.dictionary[key]);
            if (pdfValue == null)
            {
                value = null;
                return false;
            }
            // Kinds are tried in a fixed order and the first non-null getter wins: GetSm gives a
            // CosPdfNumber, GetEpg a CosPdfString, GetYuv a CosPdfName, GetFwk a CosPdfBoolean and
            // GetOsu a CosPdfDictionary.
            var number = pdfValue.GetSm();

            if (number != null)
            {
                value = new CosPdfNumber(number.Precision());
                return true;
            }

            var str = pdfValue.GetEpg();
            if (str != null)
            {
                value = new CosPdfString(str.GetText(), str.IsAtEnd());
                return true;
            }

            var name = pdfValue.GetYuv();
            if (name != null)
            {
                value = new CosPdfName(name.GetValue());
                return true;
            }

            var boolean = pdfValue.GetFwk();
            if (boolean != null)
            {
                value = new CosPdfBoolean(boolean.GetValue());
                return true;
            }

            // A GetOsu result is wrapped only while GetAbma is null; otherwise control falls
            // through to the false return below.
            var dictionary = pdfValue.GetOsu();
            if (dictionary != null)
            {
                var cosTypeDictionary = pdfValue.GetAbma();
                if (cosTypeDictionary == null)
                {
                    value = new CosPdfDictionary(dictionary);
                    return true;
                }
            }


            value = null;
            return false;
        }

        public void Add(string key, ICosPdfPrimitive value)
        {
            // The value must derive from CosPdfPrimitive, because the cast throws
            // InvalidCastException for any other ICosPdfPrimitive implementation.
            this.dictionary.AddChild(key, ((CosPdfPrimitive)value).ToCosObject(this.document));
        }

        public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            // Keys returns a fresh list, so removing entries inside this loop does not change the
            // collection being iterated; entries hidden from Keys stay in the map.
            foreach (string key in Keys)
            {
                Remove(key);
            }
        }
       
        public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            ICosPdfPrimitive value;
            if (!TryGetValue(item.Key, out value))
                return false;

            // Matching uses the stored value's Equals, so CosPdfNumber, CosPdfName and
            // CosPdfString entries match by content.
            ICosPdfPrimitive value0 = value;
            return value0.Equals(item.Value);
        }

        public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
        {
            if (array == null)
                throw new ArgumentNullException("array");
            // arrayIndex may equal array.Length when there is nothing to copy.
            if (arrayIndex < 0 || arrayIndex > array.Length)
                throw new ArgumentOutOfRangeException("arrayIndex");
            var keys = Keys;
            // Example: with 3 visible keys, an array of length 5 and arrayIndex 3 leave room for
            // only 2 pairs, so this throws.
            if (keys.Count > array.Length - arrayIndex)
                throw new ArgumentException("Not enough space in array");

            var idx = 0;
            foreach (string key in keys)
            {
                ICosPdfPrimitive value;
                if (TryGetValue(key, out value))
                    array[arrayIndex + idx] = new KeyValuePair<string, ICosPdfPrimitive>(key, value);
                // idx advances for every key, so each pair lands in the slot that matches its
                // key's position in the list.
                ++idx;
            }
        }

        public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            // A null or empty key, or a null value, returns false before the map is touched;
            // otherwise the entry is removed only when the stored value equals the given one.
            if(string.IsNullOrEmpty(item.Key) || item.Value == null)
                return false;
            ICosPdfPrimitive value;
            if(!TryGetValue(item.Key, out value))
                return false;
            var value0 = value;
            if(!value0.Equals(item.Value))
                return false;
            this.dictionary.RemoveChild(item.Key);
            return true;
        }

        public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
        {
            // The pairs are gathered into a private list first, so changing the dictionary during
            // enumeration does not affect the enumeration in progress.
            var list = new List<KeyValuePair<string, ICosPdfPrimitive>>();
            var keys = AllKeys;
            foreach (string key in keys)
            {
                ICosPdfPrimitive value;
                if (!TryGetValue(key, out value))
                    continue;
                list.Add(new KeyValuePair<string, ICosPdfPrimitive>(key, value));
            }
            return list.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void Initialize(DocumentContext document, INamedValueMap dictionary)
        {
            this.document = document;
            this.dictionary = dictionary;
        }

        private bool IsSupportedType(string key)
        {
            var obj = NodeTraversal2.GetOwnerOrSelf(this.dictionary[key]);
            if (obj == null)
                return false;
            // Tests the same kinds that TryGetValue wraps, through the Has counterparts of its
            // getters, and keeps its rule that a GetOsu value counts only while GetAbma is null.
            return obj.HasSm() || obj.HasEpg() || obj.HasYuv() || obj.HasFwk()
                || (obj.HasOsu() && obj.GetAbma() == null);
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Overrides
        internal override IStreamObject ToCosObject(DocumentContext context)
        {
            // Wraps the stored map in a new DictionaryNode; the context argument is not used here.
            return new DictionaryNode(this.dictionary);
        }
        public override CosPdfDictionary ToCosPdfDictionary()
        {
            return this;
        }
    }
}
