/*
 * Presents a native property map as an IDictionary of string keys to ICosPdfPrimitive wrappers. On
 * read, each stored PdfObject becomes a CosPdfNumber, CosPdfString, CosPdfName, CosPdfBoolean or
 * nested CosPdfDictionary, and on write it is turned back into a native object. Reads go through
 * TryGetValue, which builds a new wrapper on every call. Keys, Count, ContainsKey, Remove and
 * Clear use IsUseFulKey to hide entries that have no such form. Writes go through Add, which
 * converts the wrapper with the held context. The map and the context are set by a constructor and
 * shared by all members.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.DataEditor
{
    public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>
    {
        /// <summary>
        /// Native map that every read and write goes to; nested dictionaries returned by
        /// TryGetValue wrap an inner map of it.
        /// </summary>
        private IPropertyMap cosPdfDictionary;
        /// <summary>
        /// Passed to ToNativeObject in Add so that new native values are made for this context.
        /// </summary>
        private PdfContext context;

        /// <summary>
        /// Starts from a fresh CosDictionaryValue bound to the given context; the
        /// CreateEmptyDictionary factories use this path.
        /// </summary>
        internal CosPdfDictionary(PdfContext context)
        {
            this.context = context;
            cosPdfDictionary = new CosDictionaryValue(context);
        }

        /// <summary>
        /// Both the context and the map are taken from the same resources.GetCosObject() result.
        /// </summary>
        public CosPdfDictionary(Resources resources)
        {
            if (resources == null)
            {
                throw new ArgumentNullException("resources");
            }

            ResetRef(resources.GetCosObject(), resources.GetCosObject());
        }

        /// <summary>
        /// Keeps the given map itself, so writes through this wrapper land in that map, as for
        /// nested dictionaries made by TryGetValue.
        /// </summary>
        internal CosPdfDictionary(IPropertyMap cosDictionary)
        {
            if (cosDictionary == null)
            {
                throw new ArgumentNullException("cosDictionary");
            }

            ResetRef(cosDictionary, cosDictionary);
        }

        public static CosPdfDictionary CreateEmptyDictionary(Page page)
        {
            if (page == null)
                throw new ArgumentNullException("page");

            // The cast throws InvalidCastException if PageFormInfo is not a PdfContext.
            return new CosPdfDictionary((PdfContext)page.PageFormInfo);
        }

        public static CosPdfDictionary CreateEmptyDictionary(Document document)
        {
            if (document == null)
                throw new ArgumentNullException("document");

            return new CosPdfDictionary((PdfContext)document.OutlineRepository.GetContext());
        }

        /// <summary>
        /// Every raw key, including those that IsUseFulKey filters out of Keys.
        /// </summary>
        public ICollection<string> AllKeys { get { return cosPdfDictionary.GetKeys(); } }
        /// <summary>
        /// Built anew on each get, so it is a snapshot, and Count and ContainsKey each pay one
        /// lookup per entry.
        /// </summary>
        public ICollection<string> Keys
        {
            get
            {
                List<string> allUseFulKeys = new List<string>();
                foreach (string sRKey in cosPdfDictionary.GetKeys())
                {
                    if (IsUseFulKey(sRKey))
                    {
                        allUseFulKeys.Add(sRKey);
                    }
                }
                return allUseFulKeys;
            }
        }
        public ICollection<ICosPdfPrimitive> Values
        {
            get
            {
                List<ICosPdfPrimitive> allUseFulValues = new List<ICosPdfPrimitive>();
                // Walks AllKeys but keeps only values that TryGetValue can convert, so the result
                // can hold fewer items than AllKeys.
                foreach (string key in AllKeys)
                {
                    ICosPdfPrimitive value;
                    if (TryGetValue(key, out value))
                    {
                        allUseFulValues.Add(value);
                    }
                }
                return allUseFulValues;
            }
        }
        public int Count { get { return Keys.Count; } }
        public bool IsReadOnly { get { return false; } }

        public ICosPdfPrimitive this[string key]
        {
            get
            {
                // An empty key throws ArgumentNullException here too, while ContainsKey and
                // TryGetValue answer false instead.
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException("key");
                }

                ICosPdfPrimitive foundValue;
                if (TryGetValue(key, out foundValue))
                {
                    return foundValue;
                }
                // Thrown both for absent keys and for entries whose value has no wrapper form.
                throw new KeyNotFoundException(key);
            }
            set
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException("key");
                }

                // Setting goes through Add, so assigning an existing key writes with SetEntry just
                // as a new key does.
                Add(key, value);
            }
        }

        public bool ContainsKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }
            return Keys.Contains(key);
        }

        public bool Remove(string key)
        {
            // Only keys listed in Keys are removed; a raw entry that IsUseFulKey rejects stays,
            // and false is returned.
            if (Keys.Contains(key))
            {
                cosPdfDictionary.Remove(key);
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

            // As in IsUseFulKey, the entry is resolved through CosObjectHelper.URepository.
            PdfObject cosDictinoryValue = CosObjectHelper.URepository(cosPdfDictionary[key]);
            if (cosDictinoryValue == null)
            {
                value = null;
                return false;
            }

            // Forms are tried in this order and the first non-null one decides the wrapper, so a
            // value whose AnnotationMap() is set becomes a CosPdfNumber even if a later check
            // would also match.
            if (cosDictinoryValue.AnnotationMap() != null)
            {
                value = new CosPdfNumber(cosDictinoryValue.AnnotationMap().doubleValue());
                return true;
            }
            else if (cosDictinoryValue.ObjectRepository() != null)
            {
                ITextBuffer cosString = cosDictinoryValue.ObjectRepository();
                value = new CosPdfString(cosString.GetLineText(), cosString.IsEmpty());
                return true;
            }
            else if (cosDictinoryValue.ContentBytes() != null)
            {
                value = new CosPdfName(cosDictinoryValue.ContentBytes().StringValue());
                return true;
            }
            else if (cosDictinoryValue.URepository() != null)
            {
                value = new CosPdfBoolean(cosDictinoryValue.URepository().booleanValue());
                return true;
            }
            else if (cosDictinoryValue.XrefStreamMap() != null && cosDictinoryValue.XposInfo() == null)
            {
                // A nested map is wrapped only when XposInfo() is null; when XposInfo is set, the
                // entry falls through to false.
                value = new CosPdfDictionary(cosDictinoryValue.XrefStreamMap());
                return true;
            }

            // Reached when no form matched, so to callers an absent entry and an unconvertible one
            // look the same.
            value = null;
            return false;
        }

        public void Add(string key, ICosPdfPrimitive value)
        {
            // The cast throws InvalidCastException for an ICosPdfPrimitive that does not derive
            // from CosPdfPrimitive; the value is converted with this dictionary's context.
            cosPdfDictionary.SetEntry(key, ((CosPdfPrimitive)value).ToNativeObject(context));
        }

        public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            // Keys returns a new list, so removing entries inside the loop does not change the
            // list being walked.
            foreach (string key in Keys)
            {
                Remove(key);
            }
        }

        public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            ICosPdfPrimitive value;
            if (TryGetValue(item.Key, out value))
            {
                // Uses the value type's own Equals: numbers compare by double, names by text, and
                // strings by text and hex flag.
                return value.Equals(item.Value);
            }
            return false;
        }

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

            ICollection<string> keys = Keys;
            // For example, a 5-slot array from arrayIndex 3 has 2 free slots, so 3 keys throw
            // ArgumentException before anything is written.
            if (keys.Count > array.Length - arrayIndex)
            {
                throw new ArgumentException();
            }

            int currentIndex = 0;
            foreach (string key in keys)
            {
                ICosPdfPrimitive foundValue;
                if (TryGetValue(key, out foundValue))
                {
                    array[arrayIndex + currentIndex] = new KeyValuePair<string, ICosPdfPrimitive>(key, foundValue);
                }
                // The index advances even when TryGetValue fails, leaving that slot unchanged so
                // that later pairs keep their positions from Keys.
                currentIndex++;
            }
        }

        public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            // Unlike Remove(string), this removes the entry only when the stored value equals the
            // given one.
            if (string.IsNullOrEmpty(item.Key) || item.Value == null)
            {
                return false;
            }

            ICosPdfPrimitive foundValue;
            if (TryGetValue(item.Key, out foundValue))
            {
                if (foundValue.Equals(item.Value))
                {
                    cosPdfDictionary.Remove(item.Key);
                    return true;
                }
            }
            return false;
        }

        public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
        {
            // The pairs are gathered up front, so the enumerator reflects the dictionary as it was
            // at the time of the call.
            List<KeyValuePair<string, ICosPdfPrimitive>> newList = new List<KeyValuePair<string, ICosPdfPrimitive>>();
            foreach (string key in AllKeys)
            {
                ICosPdfPrimitive foundValue;
                if (TryGetValue(key, out foundValue))
                {
                    newList.Add(new KeyValuePair<string, ICosPdfPrimitive>(key, foundValue));
                }
            }

            return newList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Sets both fields together and is called only from the constructors.
        /// </summary>
        private void ResetRef(PdfContext pdfContext, IPropertyMap cosDictionary)
        {
            context = pdfContext;
            cosPdfDictionary = cosDictionary;
        }

        private bool IsUseFulKey(string key)
        {
            PdfObject valueForKey = CosObjectHelper.URepository(cosPdfDictionary[key]);
            if (valueForKey == null)
            {
                return false;
            }

            // A dictionary that TryGetValue turns down (XposInfo set) is not listed either.
            if (valueForKey.XrefStreamMap() != null && valueForKey.XposInfo() != null)
            {
                return false;
            }
            // An entry counts when any of the Has checks is true; Keys, Count, ContainsKey,
            // Remove(string) and Clear all follow this test.
            return valueForKey.HasNumber() || valueForKey.HasString() || valueForKey.HasName() || valueForKey.HasBoolean() || valueForKey.HasCosDictionary();
        }

        internal override PdfObject ToNativeObject(PdfContext context)
        {
            return new CosDictionaryValue(cosPdfDictionary);
        }

        /// <summary>
        /// Overrides the base null, so ToCosPdfDictionary returns this same instance.
        /// </summary>
        public override CosPdfDictionary ToCosPdfDictionary()
        {
            return this;
        }
    }
}
