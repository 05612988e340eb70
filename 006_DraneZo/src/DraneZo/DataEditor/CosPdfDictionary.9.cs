/*
 * Presents an engine-side property dictionary as a standard IDictionary that maps string keys to
 * CosPdfPrimitive wrappers. Reads go through TryGetValue, which resolves the stored node and
 * builds a new number, string, name, boolean or nested dictionary wrapper on each call. Writes go
 * through Add, which converts the wrapper back with ToCosObject and stores it with Set. AllKeys
 * lists every stored key, while Keys keeps only those IsSupportedKey accepts; Count, ContainsKey,
 * Remove(string), Clear and CopyTo use the filtered view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DraneZo.DataEditor
{
    public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>, ICollection<KeyValuePair<string, ICosPdfPrimitive>>, IEnumerable<KeyValuePair<string, ICosPdfPrimitive>>, IEnumerable
    {
        /// <summary>
        /// Backing store for every read, write and removal; ToCosObject passes this same object to
        /// a new CosDictionaryObject.
        /// </summary>
        private IPropertyDictionary storage;

        /// <summary>
        /// Node handed to each value's ToCosObject in Add; among the shown wrappers only
        /// CosPdfString makes use of it.
        /// </summary>
        private IPropertyNode propertyNode;

        /// <summary>
        /// Binds to a new CosDictionaryObject built over the given node; both CreateEmptyDictionary
        /// factories take this path.
        /// </summary>
        internal CosPdfDictionary(IPropertyNode gatewayToState)
        {
            propertyNode = gatewayToState;
            storage = new CosDictionaryObject(gatewayToState);
        }

        public CosPdfDictionary(Resources resources)
        {
            if (resources == null)
            {
                throw new ArgumentNullException(StringTable2.GetString2(2121744273));
            }
            // The same engine dictionary serves as both the property node and the storage.
            Initialize(resources.GetEngineDictionary(), resources.GetEngineDictionary());
        }

        internal CosPdfDictionary(IPropertyDictionary storageEngine)
        {
            if (storageEngine == null)
            {
                throw new ArgumentNullException(StringTable2.GetString2(2121744284));
            }
            Initialize(storageEngine, storageEngine);
        }

        public static CosPdfDictionary CreateEmptyDictionary(Page page)
        {
            Page page2 = page;
            if (page2 == null)
            {
                throw new ArgumentNullException(StringTable2.GetString2(2121744263));
            }
            Page page3 = page;
            // The page's engine page is cast to IPropertyNode; a null page throws before the cast
            // is reached.
            CosPdfDictionary result = new CosPdfDictionary((IPropertyNode)page3.EnginePage);
            return result;
        }

        public static CosPdfDictionary CreateEmptyDictionary(Document document)
        {
            Document document2 = document;
            if (document2 == null)
            {
                throw new ArgumentNullException(StringTable2.GetString2(2121744370));
            }
            Document document3 = document;
            // Built over the root node of the document's engine document, in the same way as the
            // page overload.
            CosPdfDictionary result = new CosPdfDictionary((IPropertyNode)document3.EngineDocument.GetRootNode());
            return result;
        }

        public ICollection<string> AllKeys
        {
            get
            {
                CosPdfDictionary cosPdfDictionary = this;
                IPropertyDictionary propertyDictionary = cosPdfDictionary.storage;
                ICollection<string> result = propertyDictionary.GetKeys();
                return result;
            }
        }

        /// <summary>
        /// Returns a new list on every read, so a caller such as Clear can remove entries while
        /// walking it. A key is kept only when IsSupportedKey accepts its resolved node.
        /// </summary>
        public ICollection<string> Keys
        {
            get
            {
                ICollection<string> allKeys = AllKeys;
                List<string> list = new List<string>();
                using (IEnumerator<string> enumerator = allKeys.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        string text = enumerator.Current;
                        if (!IsSupportedKey(text))
                        {
                            continue;
                        }
                        list.Add(text);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Walks AllKeys rather than Keys and keeps every key that TryGetValue can convert, so this
        /// view and Keys are filtered by different tests.
        /// </summary>
        public ICollection<ICosPdfPrimitive> Values
        {
            get
            {
                ICollection<string> allKeys = AllKeys;
                List<ICosPdfPrimitive> list = new List<ICosPdfPrimitive>();
                using (IEnumerator<string> enumerator = allKeys.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        string text = enumerator.Current;
                        if (!TryGetValue(text, out var value))
                        {
                            continue;
                        }
                        list.Add(value);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Counts by building the filtered Keys list, so each read resolves every stored node.
        /// </summary>
        public int Count
        {
            get
            {
                CosPdfDictionary cosPdfDictionary = this;
                int count = cosPdfDictionary.Keys.Count;
                return count;
            }
        }

        public bool IsReadOnly => false;

        /// <summary>
        /// A null or empty key throws ArgumentNullException on both get and set. On get, a key that
        /// is absent or cannot be converted throws KeyNotFoundException.
        /// </summary>
        public ICosPdfPrimitive this[string key]
        {
            get
            {
                string text = key;
                if (string.IsNullOrEmpty(text))
                {
                    throw new ArgumentNullException(StringTable2.GetString2(2121744381));
                }
                string key2 = key;
                if (!TryGetValue(key2, out var value))
                {
                    throw new KeyNotFoundException(StringTable2.GetString2(2122051659));
                }
                return value;
            }
            set
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException(StringTable2.GetString2(2121744360));
                }
                // A write through the indexer goes to Add, so it stores through the same Set call.
                Add(key, value);
            }
        }

        /// <summary>
        /// Returns false for a null or empty key instead of throwing. It checks the filtered Keys,
        /// so a stored key that IsSupportedKey rejects reports false.
        /// </summary>
        public bool ContainsKey(string key)
        {
            string text = key;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            ICollection<string> keys = Keys;
            string item = key;
            bool result = keys.Contains(item);
            return result;
        }

        /// <summary>
        /// Removes a key only when it is in the filtered view; any other key, including null,
        /// returns false and leaves storage untouched.
        /// </summary>
        public bool Remove(string key)
        {
            ICollection<string> keys = Keys;
            string item = key;
            if (!keys.Contains(item))
            {
                return false;
            }
            CosPdfDictionary cosPdfDictionary = this;
            cosPdfDictionary.storage.Remove(key);
            return true;
        }

        /// <summary>
        /// Resolves the stored node, then tries its accessors in a fixed order: GetBaseUri,
        /// GetPrefix, GetAttributes, AsBoolean, GetDocument. The first non-null one picks the
        /// wrapper type, so a node that answers to two of them is read as the earlier one. A null
        /// or empty key, an unresolvable node, or a node matching none of them yields false with a
        /// null value.
        /// </summary>
        public bool TryGetValue(string key, out ICosPdfPrimitive value)
        {
            if (string.IsNullOrEmpty(key))
            {
                value = null;
                return false;
            }
            IDomNode domNode = CosObjectHelper.Resolve(storage[key]);
            if (domNode == null)
            {
                value = null;
                return false;
            }
            if (domNode.GetBaseUri() != null)
            {
                var numberNode = domNode.GetBaseUri();
                value = new CosPdfNumber(numberNode.GetValue());
                return true;
            }
            if (domNode.GetPrefix() != null)
            {
                IElementNode elementNode = domNode.GetPrefix();
                // The element node's IsEmpty4 result becomes the string's hexadecimal flag.
                value = new CosPdfString(elementNode.GetValue(), elementNode.IsEmpty4());
                return true;
            }
            if (domNode.GetAttributes() != null)
            {
                var nameNode = domNode.GetAttributes();
                value = new CosPdfName(nameNode.GetName());
                return true;
            }
            if (domNode.AsBoolean() != null)
            {
                var booleanNode = domNode.AsBoolean();
                value = new CosPdfBoolean(booleanNode.GetValue());
                return true;
            }
            // A dictionary is returned only when GetNamespace is null; the nested wrapper uses the
            // inner IPropertyDictionary as both its storage and its property node.
            if (domNode.GetDocument() != null && domNode.GetNamespace() == null)
            {
                IPropertyDictionary propertyDictionary = domNode.GetDocument();
                value = new CosPdfDictionary(propertyDictionary);
                return true;
            }
            value = null;
            return false;
        }

        /// <summary>
        /// The cast needs a CosPdfPrimitive subclass: any other ICosPdfPrimitive throws
        /// InvalidCastException, and a null value fails at the ToCosObject call. Unlike the
        /// indexer, this passes the key to Set without checking it.
        /// </summary>
        public void Add(string key, ICosPdfPrimitive value)
        {
            CosPdfDictionary cosPdfDictionary = this;
            IPropertyDictionary propertyDictionary = cosPdfDictionary.storage;
            string text = key;
            propertyDictionary.Set(text, ((CosPdfPrimitive)value).ToCosObject(propertyNode));
        }

        public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            Add(item.Key, item.Value);
        }

        /// <summary>
        /// Iterates the separate list that Keys builds, so removing entries does not disturb the
        /// loop; keys outside the filtered view stay in storage.
        /// </summary>
        public void Clear()
        {
            foreach (string key in Keys)
            {
                string text = key;
                Remove(text);
            }
        }

        /// <summary>
        /// Matches through the wrappers' Equals, so the stored value must agree with item.Value in
        /// both type and content.
        /// </summary>
        public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            if (!TryGetValue(item.Key, out var value))
            {
                return false;
            }
            bool result = value.Equals((object)item.Value);
            return result;
        }

        public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException(StringTable2.GetString2(2121744339));
            }
            // arrayIndex may equal array.Length when there is nothing to copy.
            if (arrayIndex < 0 || arrayIndex > array.Length)
            {
                throw new ArgumentOutOfRangeException(StringTable2.GetString2(2121744350));
            }
            ICollection<string> keys = Keys;
            // Space is checked against the filtered key count. A 5-slot array with arrayIndex 3
            // has room for 2 entries, so 3 keys throw ArgumentException.
            if (keys.Count > array.Length - arrayIndex)
            {
                throw new ArgumentException(StringTable2.GetString2(2121744329));
            }
            int num = 0;
            using (IEnumerator<string> enumerator = keys.GetEnumerator())
            {
                // num advances on every key, including one that TryGetValue cannot convert, so
                // such a key leaves its slot untouched and later pairs keep their positions.
                for (; enumerator.MoveNext(); num++)
                {
                    string text = enumerator.Current;
                    if (!TryGetValue(text, out var value))
                    {
                        continue;
                    }
                    array[arrayIndex + num] = new KeyValuePair<string, ICosPdfPrimitive>(text, value);
                }
            }
        }

        /// <summary>
        /// Removes only when the stored value equals item.Value; an empty key or a null value
        /// returns false without reading storage.
        /// </summary>
        public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            if (string.IsNullOrEmpty(item.Key) || item.Value == null)
            {
                return false;
            }
            if (!TryGetValue(item.Key, out var value))
            {
                return false;
            }
            if (!value.Equals((object)item.Value))
            {
                return false;
            }
            CosPdfDictionary cosPdfDictionary = this;
            cosPdfDictionary.storage.Remove(item.Key);
            return true;
        }

        /// <summary>
        /// Builds a full snapshot list from AllKeys before returning its enumerator, so changes
        /// made during enumeration are not seen and do not invalidate it.
        /// </summary>
        public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
        {
            ICollection<string> allKeys = AllKeys;
            List<KeyValuePair<string, ICosPdfPrimitive>> list = new List<KeyValuePair<string, ICosPdfPrimitive>>();
            using (IEnumerator<string> enumerator = allKeys.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string text = enumerator.Current;
                    if (!TryGetValue(text, out var value))
                    {
                        continue;
                    }
                    list.Add(new KeyValuePair<string, ICosPdfPrimitive>(text, value));
                }
            }
            IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> enumerator2 = list.GetEnumerator();
            return enumerator2;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> enumerator = GetEnumerator();
            return enumerator;
        }

        private void Initialize(IPropertyNode gatewayToState, IPropertyDictionary storageEngine)
        {
            propertyNode = gatewayToState;
            storage = storageEngine;
        }

        /// <summary>
        /// Accepts a key when its resolved node reports one of five kinds through IsOpen, IsNumber,
        /// IsInline, IsName or IsBoolean; an unresolvable node is rejected.
        /// </summary>
        private bool IsSupportedKey(string key)
        {
            IDomNode domNode = storage[key];
            domNode = CosObjectHelper.Resolve(domNode);
            if (domNode == null)
            {
                return false;
            }

            // A dictionary that TryGetValue turns down (GetNamespace set) is not listed either.
            if (domNode.GetDocument() != null && domNode.GetNamespace() != null)
            {
                return false;
            }
            if (domNode.IsOpen() || domNode.IsNumber() || domNode.IsInline() || domNode.IsName() || domNode.IsBoolean())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Wraps the existing storage in a new CosDictionaryObject; the gatewayToState argument is
        /// not used.
        /// </summary>
        internal override IDomNode ToCosObject(IPropertyNode gatewayToState)
        {
            CosPdfDictionary cosPdfDictionary = this;
            IDomNode result = new CosDictionaryObject(cosPdfDictionary.storage);
            return result;
        }

        public override CosPdfDictionary ToCosPdfDictionary()
        {
            CosPdfDictionary cosPdfDictionary = this;
            return cosPdfDictionary;
        }
    }
}
