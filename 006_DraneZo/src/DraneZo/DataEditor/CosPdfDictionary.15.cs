/*
 * Presents an engine-level map of PDF objects as a string-keyed dictionary of ICosPdfPrimitive
 * wrappers. Reads go through TryGetValue, which unwraps the stored object and builds a fresh
 * wrapper on every call. Writes go through Add, which turns the wrapper back into an engine object
 * using the filler node. Keys, Count, Remove(string) and Clear see only the entries that
 * HasValueAssigned accepts. AllKeys, Values and enumeration start from every raw key and keep
 * those that TryGetValue can wrap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DraneZo.DataEditor
{
    public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>
    {
        /// <summary>
        /// The underlying engine map; every read and write passes straight through to it, and this
        /// class caches nothing.
        /// </summary>
        private BorderStyle2 dictionary;
        /// <summary>
        /// Node handed to each primitive's ToCosObject when a value is added.
        /// </summary>
        private IDocumentNode filler;

        internal CosPdfDictionary(IDocumentNode filler)
        {
            this.filler = filler;
            this.dictionary = new CosObjectMap(filler);
        }

        public CosPdfDictionary(Resources resources)
        {
            if (resources == null)
                throw new ArgumentNullException("Resources can not be null.");

            // The resources' holder object serves both as the node for new values and as the map
            // itself.
            this.Initialize(resources.GetHolderObject(), resources.GetHolderObject());
        }

        internal CosPdfDictionary(BorderStyle2 dictionary)
        {
            if (dictionary == null)
                throw new ArgumentNullException("CosPdfDictionary can not be null.");

            this.Initialize(dictionary, dictionary);
        }

        public static CosPdfDictionary CreateEmptyDictionary(Page page)
        {
            if (page == null)
                throw new ArgumentNullException("Page can not be null.");

            // The cast makes overload resolution pick the node constructor, so a new empty map is
            // created instead of wrapping an existing one.
            return new CosPdfDictionary((IDocumentNode)page.EngineDictionary);
        }

        public static CosPdfDictionary CreateEmptyDictionary(Document document)
        {
            if (document == null)
                throw new ArgumentNullException("Document can not be null.");

            return new CosPdfDictionary((IDocumentNode)document.EngineDocument.CreateDictionary());
        }

        public ICollection<string> AllKeys => this.dictionary.GetKeys();

        public ICollection<string> Keys
        {
            get
            {
                // Rebuilt as a new filtered list on each call, so callers may change the
                // dictionary while walking the result.
                Dictionary<string, IPdfObject>.KeyCollection keyCollection = this.dictionary.GetKeys();
                List<string> resultKeyColl = new List<string>();

                foreach (string key in keyCollection)
                {
                    if (HasValueAssigned(key))
                        resultKeyColl.Add(key);
                }
                return resultKeyColl;
            }
        }

        public ICollection<ICosPdfPrimitive> Values
        {
            get
            {
                ICollection<string> kays = this.AllKeys;
                List<ICosPdfPrimitive> resultPrimitives = new List<ICosPdfPrimitive>();

                foreach (string key in kays)
                {
                    if (this.TryGetValue(key, out ICosPdfPrimitive primitive))
                        resultPrimitives.Add(primitive);
                }

                return resultPrimitives;
            }
        }

        /// <summary>
        /// Counts the filtered Keys, which rebuilds that list on each access.
        /// </summary>
        public int Count => this.Keys.Count;

        public bool IsReadOnly => false;

        public ICosPdfPrimitive this[string key]
        {
            get
            {
                // Empty keys are rejected the same way as null ones.
                if (string.IsNullOrEmpty(key))
                    throw new ArgumentNullException("Key can not be null.");

                if (this.TryGetValue(key, out ICosPdfPrimitive result))
                    return result;

                throw new KeyNotFoundException("Key not found.");
            }
            set
            {
                if (string.IsNullOrEmpty(key))
                    throw new ArgumentNullException("Key can not be null.");

                // Setting goes through Add, so the value must derive from CosPdfPrimitive.
                this.Add(key, value);
            }
        }

        public bool ContainsKey(string key)
        {
            if (string.IsNullOrEmpty(key))
                return false;

            return this.Keys.Contains(key);
        }

        public bool Remove(string key)
        {
            // Only keys listed by Keys are removed, so a raw entry that HasValueAssigned rejects
            // returns false and stays in place.
            if (this.Keys.Contains(key))
            {
                this.dictionary.Remove(key);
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

            IPdfObject engine = CosObjectUnwrapper.Unwrap(this.dictionary[key]);
            if (engine == null)
            {
                value = null;
                return false;
            }

            // The checks run in this order, and the first accessor that returns non-null picks the
            // wrapper type; an object that answers several of them is wrapped by the earliest
            // match.
            if (engine.GetFilterInfo() != null)
            {
                value = new CosPdfNumber(engine.GetFilterInfo().GetLabel());
                return true;
            }

            if (engine.GetArrayValue() != null)
            {
                IDocumentNode5 effval = engine.GetArrayValue();
                value = new CosPdfString(effval.GetLabel(), effval.IsVisible());
                return true;
            }

            if (engine.GetDictionaryValue() != null)
            {
                value = new CosPdfName(engine.GetDictionaryValue().GetValue());
                return true;
            }

            if (engine.GetNameValue() != null)
            {
                value = new CosPdfBoolean(engine.GetNameValue().GetLabel());
                return true;
            }

            // A map that also reports a string value is not wrapped as a dictionary.
            if (engine.GetStreamValue() != null && engine.GetStringValue() == null)
            {
                value = new CosPdfDictionary(engine.GetStreamValue());
                return true;
            }

            // An object that matches none of the accessors gives false, so its key is skipped by
            // Values, CopyTo and enumeration.
            value = null;
            return false;
        }

        public void Add(string key, ICosPdfPrimitive value)
        {
            // A value not derived from CosPdfPrimitive makes the cast throw InvalidCastException.
            this.dictionary.SetItem(key, ((CosPdfPrimitive)value).ToCosObject(this.filler));
        }

        public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            this.Add(item.Key, item.Value);
        }

        public void Clear()
        {
            // Keys returns a separate list, so removing entries inside this loop does not break
            // the enumeration; raw entries outside Keys remain.
            foreach (string key in this.Keys)
            {
                this.Remove(key);
            }
        }

        public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            if (!TryGetValue(item.Key, out ICosPdfPrimitive pdfPrimitive))
                return false;

            // Equality is the wrapper's own Equals on a freshly built wrapper, so value-comparing
            // types such as names and numbers match equal content.
            return pdfPrimitive.Equals(item.Value);
        }

        public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
        {
            if (array == null)
                throw new ArgumentNullException("Array can not be null.");

            // arrayIndex may equal array.Length when there is nothing to copy.
            if (arrayIndex < 0 || arrayIndex > array.Length)
                throw new ArgumentOutOfRangeException("ArrayIndex is out of the bounds of the provided array.");

            ICollection<string> strings = this.Keys;
            // With an array of length 5 and arrayIndex 2 there are 3 free slots, so three keys fit
            // and four throw.
            if (strings.Count > (array.Length - arrayIndex))
                throw new ArgumentException("Insufficient space in the provided array.");

            int num = 0;
            foreach (string key in strings)
            {
                if (this.TryGetValue(key, out ICosPdfPrimitive primitive))
                    array[arrayIndex + num] = new KeyValuePair<string, ICosPdfPrimitive>(key, primitive);

                // The offset advances even when a key cannot be wrapped, which leaves that slot
                // untouched and keeps positions aligned with Keys.
                num++;
            }
        }

        public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            if (string.IsNullOrEmpty(item.Key) || item.Value == null)
                return false;

            if (!TryGetValue(item.Key, out ICosPdfPrimitive primitive))
                return false;

            if (!primitive.Equals(item.Value))
                return false;

            // Unlike Remove(string), this path does not consult Keys; it removes any entry whose
            // wrapped value equals the given one.
            this.dictionary.Remove(item.Key);
            return true;
        }

        public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
        {
            // The pairs are copied into a list first, so the enumerator is a snapshot and later
            // edits to the dictionary do not affect it.
            List<KeyValuePair<string, ICosPdfPrimitive>> eff = new List<KeyValuePair<string, ICosPdfPrimitive>>();

            foreach (string key in this.AllKeys)
            {
                if (this.TryGetValue(key, out ICosPdfPrimitive primitive))
                    eff.Add(new KeyValuePair<string, ICosPdfPrimitive>(key, primitive));
            }

            return eff.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.GetEnumerator();

        private void Initialize(IDocumentNode filler, BorderStyle2 dictionary)
        {
            this.filler = filler;
            this.dictionary = dictionary;
        }

        private bool HasValueAssigned(string name)
        {
            // The raw entry is unwrapped the same way as in TryGetValue.
            IPdfObject result = CosObjectUnwrapper.Unwrap(this.dictionary[name]);

            if (result == null)
                return false;

            // A dictionary that TryGetValue turns down (GetStringValue set) is not listed either.
            if (result.GetStreamValue() != null && result.GetStringValue() != null)
                return false;

            return  result.IsStream() || result.IsDictionary()
                || result.IsDirect() || result.IsBoolean() || result.IsDictionaryType();
        }

        /// <summary>
        /// Hands out a new engine map wrapping the current one; the filler argument is not used.
        /// </summary>
        internal override IPdfObject ToCosObject(IDocumentNode filler) => new CosObjectMap(this.dictionary);

        public override CosPdfDictionary ToCosPdfDictionary() => this;
    }
}
