/*
 * Wraps a document's native object graph in editable values: a dictionary plus name, number and
 * string values that a caller can read, add and remove. CosPdfDictionary reads from an ISymbolMap,
 * dereferencing each entry through ObjectHelper and turning it into a new wrapper object on every
 * read. Writes go the other way: each wrapper builds a fresh native object through
 * CreateNativeObject, and that object is stored in the map. The dictionary keeps its node info and
 * map from construction onwards, and all its members use that one map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Read results are built fresh on each call, so a value taken from the dictionary is a copy;
    /// changing the dictionary means calling Add or Remove again.
    /// </summary>
    public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>
    {
        /// <summary>
        /// Native key/value store behind every read and write; entries may be indirect and are
        /// dereferenced on read.
        /// </summary>
        private ISymbolMap items;
        /// <summary>
        /// Document context passed to CreateNativeObject when values are added, so new native
        /// objects belong to the same document.
        /// </summary>
        private INodeInfo nodeInfo;

        /// <summary>
        /// Starts an empty native dictionary tied to the given node info; both factory methods end
        /// here.
        /// </summary>
        internal CosPdfDictionary(INodeInfo pdfDocument)
        {
            nodeInfo = pdfDocument;
            items = new DictionaryObject(pdfDocument);
        }

        public CosPdfDictionary(Resources resources)
        {
            if (resources == null)
            {
                throw new ArgumentNullException("resources");
            }

            // The same returned object serves as both node info and entry map.
            Initialize(resources.GetDictionaryObject(), resources.GetDictionaryObject());
        }

        internal CosPdfDictionary(ISymbolMap dictionaryObject)
        {
            if (dictionaryObject == null)
            {
                throw new ArgumentNullException("dictionary");
            }

            // The map must also implement INodeInfo for this cast-free call to compile, so one
            // object plays both roles.
            Initialize(dictionaryObject, dictionaryObject);
        }

        public static CosPdfDictionary CreateEmptyDictionary(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            return new CosPdfDictionary((INodeInfo)page.EnginePage);
        }

        public static CosPdfDictionary CreateEmptyDictionary(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            return new CosPdfDictionary((INodeInfo)document.EngineDocument.GetNodeInfo());
        }

        /// <summary>
        /// Raw keys from the native map, including those whose values this class cannot represent.
        /// </summary>
        public ICollection<string> AllKeys
        {
            get
            {
                return items.GetKeys();
            }
        }

        /// <summary>
        /// Keys whose values pass IsSupportedValue, collected into a new list on each call, so
        /// callers may change the dictionary while walking the result.
        /// </summary>
        public ICollection<string> Keys
        {
            get
            {
                List<string> list;
                string eachKey;

                var internalKeysCollection = items.GetKeys();
                list = new List<string>();
                foreach (var key in internalKeysCollection)
                {
                    eachKey = key;
                    if (!IsSupportedValue(eachKey))
                    {
                        continue;
                    }

                    list.Add(eachKey);
                }

                return list;
            }
        }

        /// <summary>
        /// Walks the raw keys and keeps every value TryGetValue can convert, so unsupported entries
        /// are skipped without error.
        /// </summary>
        public ICollection<ICosPdfPrimitive> Values
        {
            get
            {
                List<ICosPdfPrimitive> list;
                string eachKey;

                var keys = AllKeys;
                list = new List<ICosPdfPrimitive>();
                foreach (var key in keys)
                {
                    eachKey = key;
                    if (!TryGetValue(eachKey, out var val))
                    {
                        continue;
                    }

                    list.Add(val);
                }

                return list;
            }
        }

        /// <summary>
        /// Builds the whole filtered key list to count it, so the cost is linear in the number of
        /// entries.
        /// </summary>
        public int Count
        {
            get
            {
                return Keys.Count;
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// A null or empty key throws ArgumentNullException on both get and set, unlike ContainsKey
        /// and TryGetValue, which return false.
        /// </summary>
        public ICosPdfPrimitive this[string key]
        {
            get
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException("key");
                }

                if (!TryGetValue(key, out var value))
                {
                    throw new KeyNotFoundException("The given key is not present in the dictionary.");
                }

                return value;
            }
            set
            {
                if (string.IsNullOrEmpty(key))
                {
                    throw new ArgumentNullException("key");
                }

                // Assignment goes through Add, so what happens to an existing key depends on the
                // native map's Add.
                Add(key, value);
            }
        }

        /// <summary>
        /// Checks against the filtered Keys, so a key whose value cannot be converted reports false
        /// even though it is in AllKeys.
        /// </summary>
        public bool ContainsKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            return Keys.Contains(key);
        }

        /// <summary>
        /// Only keys in the filtered list can be removed; a null key is not found in the list and
        /// returns false.
        /// </summary>
        public bool Remove(string key)
        {
            if (Keys.Contains(key))
            {
                items.Remove(key);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The native value is tested against a fixed sequence of accessors, and the first one that
        /// is non-null picks the wrapper type; a value that matches none gives false and a null
        /// result.
        /// </summary>
        public bool TryGetValue(string key, out ICosPdfPrimitive value)
        {
            if (string.IsNullOrEmpty(key))
            {
                value = null;
                return false;
            }

            // The entry is dereferenced, as in IsSupportedValue. Null or empty
            // keys never reach it.
            var primitive = ObjectHelper.Dereference(items[key]);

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

            if (primitive.GetArray() != null)
            {
                var textNode = primitive.GetArray();
                value = new CosPdfString(textNode.GetValue(), textNode.IsHexadecimal());
                return true;
            }

            if (primitive.GetString() != null)
            {
                value = new CosPdfName(primitive.GetString().GetName());
                return true;
            }

            if (primitive.GetFilter() != null)
            {
                value = new CosPdfBoolean(primitive.GetFilter().GetValue());
                return true;
            }

            // A value with GetNumber set is turned down when GetDictionary is also set, even
            // though it would otherwise become a nested dictionary.
            if (primitive.GetNumber() != null &&
                primitive.GetDictionary() == null)
            {
                value = new CosPdfDictionary(primitive.GetNumber());
                return true;
            }

            value = null;
            return false;
        }

        public void Add(string key, ICosPdfPrimitive value)
        {
            // The value must derive from CosPdfPrimitive, or the cast throws InvalidCastException;
            // a null value throws NullReferenceException.
            items.Add(key, ((CosPdfPrimitive)value).CreateNativeObject(nodeInfo));
        }

        public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            Add(item.Key, item.Value);
        }

        /// <summary>
        /// Keys returns a separate list, so removing entries inside the loop does not disturb the
        /// loop.
        /// </summary>
        public void Clear()
        {
            string key;

            foreach (var eachKey in Keys)
            {
                key = eachKey;
                Remove(key);
            }
        }

        public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
        {
            if (TryGetValue(item.Key, out var value))
            {
                // Uses the wrapper's own Equals, so names compare by text, numbers by value and
                // strings by text and hex flag.
                return value.Equals(item.Value);
            }

            return false;
        }

        public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
        {
            int fillIndex;
            string key;

            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            // arrayIndex may equal array.Length when there is nothing to copy.
            if (arrayIndex < 0 || arrayIndex > array.Length)
            {
                throw new ArgumentOutOfRangeException("arrayIndex");
            }

            var keys = Keys;
            // Example: with a 5-slot array, arrayIndex 3 and 3 keys, 3 > 5 - 3, so the call throws
            // before writing anything.
            if (keys.Count > array.Length - arrayIndex)
            {
                throw new ArgumentException("Destination array is not large enough to copy all the items in collection with specified array index and capacity.");
            }

            fillIndex = 0;
            foreach (var eachKey in keys)
            {
                key = eachKey;
                // A key whose value cannot be converted leaves its slot as it was, but fillIndex
                // still moves on, so later pairs keep their positions.
                if (TryGetValue(key, out var value))
                {
                    array[arrayIndex + fillIndex] = new KeyValuePair<string, ICosPdfPrimitive>(key, value);
                }

                fillIndex++;
            }
        }

        /// <summary>
        /// Removes only when the stored value equals the given one, as ICollection semantics need.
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

            if (!value.Equals(item.Value))
            {
                return false;
            }

            items.Remove(item.Key);

            return true;
        }

        /// <summary>
        /// Takes a snapshot into a list first, so the enumerator does not see later changes and the
        /// dictionary can be changed during the loop.
        /// </summary>
        public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
        {
            List<KeyValuePair<string, ICosPdfPrimitive>> list;
            string eachKey;

            var keys = AllKeys;
            list = new List<KeyValuePair<string, ICosPdfPrimitive>>();
            foreach (var key in keys)
            {
                eachKey = key;
                if (!TryGetValue(eachKey, out var val))
                {
                    continue;
                }

                list.Add(new KeyValuePair<string, ICosPdfPrimitive>(eachKey, val));
            }

            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Shared by both public-facing constructors that wrap an existing native dictionary.
        /// </summary>
        private void Initialize(INodeInfo info, ISymbolMap map)
        {
            nodeInfo = info;
            items = map;
        }

        /// <summary>
        /// A key is supported when its dereferenced value is a number, text, name or boolean, or,
        /// for the IsModified case, when TryGetValue can convert it.
        /// </summary>
        private bool IsSupportedValue(string keyAsString)
        {
            IPdfObject value = ObjectHelper.Dereference(items[keyAsString]);

            if (value == null)
            {
                return false;
            }

            // A dictionary is listed only when TryGetValue can read it; it turns one down when
            // GetDictionary is set.
            return value.IsNumber()
                || value.IsText()
                || value.IsName()
                || value.IsBoolean()
                || (value.IsModified() && TryGetValue(keyAsString, out _));
        }

        /// <summary>
        /// Reuses this instance's map as the source of a new DictionaryObject; inputDocument is not
        /// used here.
        /// </summary>
        internal override IPdfObject CreateNativeObject(INodeInfo inputDocument)
        {
            return new DictionaryObject(items);
        }

        public override CosPdfDictionary ToCosPdfDictionary()
        {
            return this;
        }
    }

    /// <summary>
    /// The constructor refuses null or empty text, so Value is never null or empty.
    /// </summary>
    public sealed class CosPdfName : CosPdfPrimitive
    {
        private readonly string name;

        public CosPdfName(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentOutOfRangeException("value", "Invalid Parameter");
            }

            name = value;
        }

        public string Value
        {
            get
            {
                return name;
            }
        }

        public override CosPdfName ToCosPdfName()
        {
            return this;
        }

        public override string ToString()
        {
            return "CosPdfName:" + name;
        }

        public override int GetHashCode()
        {
            return name.GetHashCode();
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison of the stored text, matching the hash from
        /// name.GetHashCode.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is CosPdfName otherName))
            {
                return false;
            }

            return name.Equals(otherName.name);
        }

        internal override IPdfObject CreateNativeObject(INodeInfo inputDocument)
        {
            // Does not depend on the document; the native name is built from the text alone.
            return new NameObject(name);
        }
    }

    public sealed class CosPdfNumber : CosPdfPrimitive
    {
        private readonly double number;

        public CosPdfNumber(double value)
        {
            number = value;
        }

        public double Value
        {
            get
            {
                return number;
            }
        }

        public override CosPdfNumber ToCosPdfNumber()
        {
            return this;
        }

        public override string ToString()
        {
            // Invariant culture with up to seven decimals and no trailing zeros: 2.0 gives "2",
            // 1.5 gives "1.5", and 0.123456789 rounds to "0.1234568".
            return number.ToString("0.#######", System.Globalization.CultureInfo.InvariantCulture);
        }

        public override int GetHashCode()
        {
            return number.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is CosPdfNumber otherAsNumber))
            {
                return false;
            }

            // Exact comparison of the stored doubles, so values that differ only in the last bit
            // are not equal.
            return number == otherAsNumber.number;
        }

        internal override IPdfObject CreateNativeObject(INodeInfo inputDocument)
        {
            return new NumberObject(number);
        }
    }

    /// <summary>
    /// Base of every wrapper: each To method returns null unless a subclass overrides it, and the
    /// name, number, string and dictionary types override their own to return themselves.
    /// </summary>
    public abstract class CosPdfPrimitive : ICosPdfPrimitive
    {
        /// <summary>
        /// Turns the wrapper into a new native object for the given document; CosPdfDictionary.Add
        /// calls it on every write.
        /// </summary>
        internal abstract IPdfObject CreateNativeObject(INodeInfo inputDocument);

        public virtual CosPdfNumber ToCosPdfNumber()
        {
            return null;
        }

        public virtual CosPdfName ToCosPdfName()
        {
            return null;
        }

        public virtual CosPdfString ToCosPdfString()
        {
            return null;
        }

        public virtual CosPdfBoolean ToCosPdfBoolean()
        {
            return null;
        }

        public virtual CosPdfDictionary ToCosPdfDictionary()
        {
            return null;
        }
    }

    /// <summary>
    /// Keeps the text together with whether it is written in hexadecimal form, and that flag is
    /// carried into the native string it creates.
    /// </summary>
    public sealed class CosPdfString : CosPdfPrimitive
    {
        private readonly bool isHexadecimal;
        private readonly string text;

        public CosPdfString(string value, bool isHexadecimal)
        {
            text = value;
            this.isHexadecimal = isHexadecimal;
        }

        public bool IsHexadecimal
        {
            get
            {
                return isHexadecimal;
            }
        }

        public string Value
        {
            get
            {
                return text;
            }
        }

        public override CosPdfString ToCosPdfString()
        {
            return this;
        }

        public override string ToString()
        {
            return text;
        }

        public override int GetHashCode()
        {
            // Hashes the text only; equal strings also have equal text, so the hash stays
            // consistent with Equals.
            return text.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is CosPdfString otherString))
            {
                return false;
            }

            // A hexadecimal and a literal string with the same text are not equal.
            return isHexadecimal == otherString.IsHexadecimal && text.Equals(otherString.text);
        }

        internal override IPdfObject CreateNativeObject(INodeInfo inputDocument)
        {
            // Unlike names and numbers, the native string needs the document context passed in by
            // the dictionary.
            return new PdfString(inputDocument, text, isHexadecimal);
        }
    }
}
