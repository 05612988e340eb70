/*
 * Wraps a native PdfDictionary as an IDictionary of ICosPdfPrimitive values and converts in both
 * directions. Reads go through TryGetValue. It resolves the stored entry with ObjectResolver and
 * wraps it in a new CosPdfNumber, CosPdfString, CosPdfName, CosPdfBoolean or nested
 * CosPdfDictionary. Writes go through Add, which turns the wrapper back into a native object with
 * ToNativePrimitive against the held document node. Keys, Count, ContainsKey, Remove, Clear and
 * CopyTo only see entries that IsPrimitiveType accepts, while AllKeys, Values and the enumerator
 * start from every native key and drop those TryGetValue cannot wrap.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.DataEditor
{
    public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>
    {
        /// <summary>
        /// Native entries that every read and write goes through; the PdfDictionary constructor
        /// sets both fields to the same object.
        /// </summary>
        private PdfDictionary _cosDictionary;
        /// <summary>
        /// Document node that Add hands to ToNativePrimitive, so native strings created by Add are
        /// tied to it.
        /// </summary>
        private IDocumentNode _document;

        /// <summary>
        /// Starts with a new, empty PdfDictionary2 tied to the given document; both
        /// CreateEmptyDictionary factories reach this constructor.
        /// </summary>
        internal CosPdfDictionary(IDocumentNode document)
        {
            _document = document;
            _cosDictionary = new PdfDictionary2(document);
        }

        /// <summary>
        /// Wraps the native resource dictionary returned by GetInternalResource and uses it both as
        /// the document node and as the entry store.
        /// </summary>
        public CosPdfDictionary(Resources resources)
        {
            if (resources == null)
                throw new ArgumentNullException("pageResources");
            Initialize(resources.GetInternalResource(), resources.GetInternalResource());
        }

        /// <summary>
        /// Wraps an existing native dictionary without copying it, so edits made through this
        /// wrapper change that dictionary; TryGetValue uses this constructor for nested
        /// dictionaries.
        /// </summary>
        internal CosPdfDictionary(PdfDictionary cosDictionary)
        {
            if (cosDictionary == null)
                throw new ArgumentNullException("cosDictionary");
            Initialize(cosDictionary, cosDictionary);
        }

        public static CosPdfDictionary CreateEmptyDictionary(Page page)
        {
            if (page == null)
                throw new ArgumentNullException("page");
            return new CosPdfDictionary((IDocumentNode)page.EngineDocument);
        }

        public static CosPdfDictionary CreateEmptyDictionary(Document document)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            // Builds on the result of CreateDocument, not on the engine document itself.
            return new CosPdfDictionary((IDocumentNode)document.EngineDocument.CreateDocument());
        }

        public ICollection<string> AllKeys
        {
            get
            {
                return _cosDictionary.GetKeys();
            }
        }

        public ICollection<string> Keys
        {
            get
            {
                // Builds a fresh list on each call from the keys that pass
                // IsContentDictionaryPrimitive, so callers can change the dictionary while looping
                // over it, as Clear does.
                var passedItemsKeys = _cosDictionary.GetKeys();
                List<string> result = new List<string>();

                string key;
                foreach (var entryKey in passedItemsKeys)
                {
                    key = entryKey;
                    if (!IsContentDictionaryPrimitive(key))
                        continue;
                    result.Add(key);
                }
                return result;
            }
        }

        public ICollection<ICosPdfPrimitive> Values
        {
            get
            {
                // Unlike Keys, starts from every native key; an entry is kept only if TryGetValue
                // can wrap it.
                ICollection<string> keys = AllKeys;
                List<ICosPdfPrimitive> values = new List<ICosPdfPrimitive>();

                string key;
                foreach (var entryKey in keys)
                {
                    key = entryKey;
                    ICosPdfPrimitive entryValue;
                    if (!TryGetValue(key, out entryValue))
                        continue;
                    values.Add(entryValue);
                }

                return values;
            }
        }

        public int Count
        {
            get
            {
                // Counts the filtered Keys and rebuilds that list on each access.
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
                // An empty key throws ArgumentNullException; the getter also throws
                // KeyNotFoundException when TryGetValue cannot wrap an existing entry.
                if (string.IsNullOrEmpty(key))
                    throw new ArgumentNullException("entryCosDescriptionKey");

                ICosPdfPrimitive entryValue;

                if (!TryGetValue(key, out entryValue))
                    throw new KeyNotFoundException("Dictonaru Does Not Contain the Key");
                return entryValue;
            }
            set
            {
                if (string.IsNullOrEmpty(key))
                    throw new ArgumentNullException("entryCosDescriptionKey");
                // Setting delegates to Add, so PdfDictionary.Add decides whether an existing key
                // is replaced.
                Add(key, value);
            }
        }

        public bool ContainsKey(string key)
        {
            if (string.IsNullOrEmpty(key))
                return false;
            return Keys.Contains(key);
        }

        public bool Remove(string key)
        {
            // Only keys that Keys lists can be removed; an entry that IsPrimitiveType rejects
            // returns false and stays in the dictionary.
            if (Keys.Contains(key))
            {
                _cosDictionary.Remove(key);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests the kinds in a fixed order (number, string, name, boolean, dictionary) and the
        /// first non-null match wins; each call builds a new wrapper around the current value.
        /// </summary>
        public bool TryGetValue(string key,  out ICosPdfPrimitive value)
        {
            if (string.IsNullOrEmpty(key))
            {
                value = null;
                return false;
            }
            // A null result from ObjectResolver.Resolve means there is nothing to wrap, so the
            // method returns false.
            IStyleContext2 cosPdfObject = ObjectResolver.Resolve(_cosDictionary[key]);
            if (cosPdfObject == null)
            {
                value = null;
                return false;
            }
            var cosPdfNumber = cosPdfObject.ToCosPdfNumber();
            if (cosPdfNumber != null)
            {

                value = new CosPdfNumber(cosPdfNumber.GetValue());
                return true;
            }
            IStringBuffer cosPdfString = cosPdfObject.GetTarget();
            if (cosPdfString != null) 
            {
                value = new CosPdfString(cosPdfString.GetValue(), cosPdfString.IsOpen2());
                return true;
            }

            var cosPdfName = cosPdfObject.GetFont();
            if (cosPdfName != null)
            {
                value = new CosPdfName(cosPdfName.GetName());
                return true;
            }

            var cosPdfBoolean = cosPdfObject.GetSelection();
            if (cosPdfBoolean != null)
            {
                value = new CosPdfBoolean(cosPdfBoolean.GetValue());
                return true;
            }

            var cosPdfDictionary = cosPdfObject.GetCanvas();
            // A dictionary with GetScope set falls through to false; IsPrimitiveType hides the
            // same case from Keys.
            if (cosPdfDictionary != null && cosPdfObject.GetScope() == null)
            {
                value = new CosPdfDictionary(cosPdfDictionary);
                return true;
            }

            value = null;
            return false;
        }

        public void Add(string key, ICosPdfPrimitive value)
        {
            // The value must derive from CosPdfPrimitive, or the cast throws InvalidCastException;
            // a null value fails when ToNativePrimitive is called on it.
            _cosDictionary.Add(key, ((CosPdfPrimitive)value).ToNativePrimitive(_document));
        }

        public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            string key;
            // Keys returns a new list, so removing entries inside this loop does not disturb the
            // enumeration.
            foreach (var entryKey in Keys)
            {
                key = entryKey;
                Remove(key);
            }
        }

        public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            ICosPdfPrimitive entryValue;
            if (!TryGetValue(item.Key, out entryValue))
                return false;
            // Uses the Equals of the freshly built wrapper; name, number and string wrappers
            // override it to compare content.
            return entryValue.Equals(item.Value);
        }

        public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
        {
            if (array == null)
                throw new ArgumentNullException("target");
            // arrayIndex may equal array.Length when there is nothing to copy.
            if (arrayIndex < 0 || arrayIndex > array.Length)
                throw new ArgumentOutOfRangeException("arrayIndex");
            // The check uses the filtered Keys. For example, with a 5-slot array, arrayIndex 2 and
            // 3 keys, the copy fills slots 2 to 4; with 4 keys it throws ArgumentException.
            ICollection<string> allKeys = Keys;
            if (allKeys.Count > array.Length - arrayIndex)
                throw new ArgumentException("value");


            string key;
            int index = 0;
            foreach (var entryKey in allKeys)
            {
                key = entryKey;
                ICosPdfPrimitive entryValue;
                if (TryGetValue(key, out entryValue))
                    array[arrayIndex + index] = new KeyValuePair<string, ICosPdfPrimitive>(key, entryValue);
                // index advances even when TryGetValue fails, so that key leaves its slot
                // unchanged and later pairs do not shift.
                index++;
            }
        }

        public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            // A null value or an empty key never matches, so nothing is removed.
            if (string.IsNullOrEmpty(item.Key) || item.Value == null)
                return false;
            ICosPdfPrimitive entryValue;
            if (!TryGetValue(item.Key, out entryValue))
                return false;

            if (!entryValue.Equals(item.Value))
                return false;

            // The entry is removed only after its stored value is found equal to the given one.
            _cosDictionary.Remove(item.Key);
            return true;
        }

        public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
        {
            ICollection<string> allKeys = AllKeys;
            // Collects the pairs into a list first, so the enumerator is a snapshot that later
            // edits do not affect.
            List<KeyValuePair<string, ICosPdfPrimitive>> results = new List<KeyValuePair<string, ICosPdfPrimitive>>();

            string key;
            foreach (var entryKey in allKeys)
            {
                key = entryKey;
                ICosPdfPrimitive entryValue;
                if (!TryGetValue(key, out entryValue))
                    continue;
                results.Add(new KeyValuePair<string, ICosPdfPrimitive>(key, entryValue));
            }

            return results.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void Initialize(IDocumentNode nativeDictionary, PdfDictionary cosDictionary)
        {
            _document = nativeDictionary;
            _cosDictionary = cosDictionary;
        }

        private bool IsContentDictionaryPrimitive(string key)
        {
            return IsPrimitiveType(_cosDictionary[key]);
        }

        private static bool IsPrimitiveType(IStyleContext2 anyCosDescription)
        {
            // Resolves the entry the same way TryGetValue does; a null result leaves the key out
            // of Keys.
            IStyleContext2 cosObject = ObjectResolver.Resolve(anyCosDescription);

            if (cosObject == null)
                return false;

            // A dictionary that TryGetValue turns down (GetScope set) is not listed either.
            if (cosObject.GetCanvas() != null && cosObject.GetScope() != null)
                return false;

            // Any one of these five checks passing on the resolved object lists the key.
            return cosObject.IsReadOnly() || cosObject.IsHidden() || cosObject.IsVisible() || cosObject.IsEnabled() || cosObject.IsActive();
        }

        internal override IStyleContext2 ToNativePrimitive(IDocumentNode anotherDocument)
        {
            // Builds a new PdfDictionary2 from the wrapped dictionary; anotherDocument is not
            // passed on.
            return new PdfDictionary2(_cosDictionary);
        }

        public override CosPdfDictionary ToCosPdfDictionary()
        {
            return this;
        }
    }
}
