/*
 * Exposes the PDF collection stored in the document catalog: the collection dictionary is found
 * once, and a field schema, a sort order and a default entry are read from it on demand and
 * cached. CollectionSchema turns each schema entry into a CollectionField, which reads its name,
 * order, visibility, editability and subtype once when built. CollectionItem reads one file's
 * values into typed Value<T> wrappers, choosing the type by inspecting each stored object.
 * GetSortedCollection copies the embedded files and orders them with a comparer built from the
 * sort order.
 */
using System;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Extends the embedded file list; the three fields cache views of the catalog's collection
    /// dictionary, so that once found, each is read at most once.
    /// </summary>
    public class Collection : EmbeddedFileCollection
    {
        private CollectionSchema schema;
        private CollectionSortOrder items;
        private PdfDictionary collectionDictionary;

        public CollectionSchema Schema
        {
            // Built on first access and then returned unchanged. It comes from the collection
            // dictionary's schema entry when both exist, otherwise it is an empty schema, so
            // callers never get null even when the document has no collection.
            get
            {
                if (this.schema != null)
                    return this.schema;
                
                if (this.GetCollectionDictionary() != null && this.GetCollectionDictionary().ContainsKey(StringTable.GetString(-292736949)))
                {
                    this.schema = new CollectionSchema(GetCollectionDictionary()[StringTable.GetString(-292736949)].GetCanvas());
                }
                else
                {
                    this.schema = new CollectionSchema();
                }

                return this.schema;
            }
        }
        /// <summary>
        /// Same lazy pattern as Schema: the sort order comes from its entry in the collection
        /// dictionary, or is an empty CollectionSortOrder when that dictionary or entry is missing,
        /// and is cached either way.
        /// </summary>
        internal CollectionSortOrder GetItems()
        {
            if (items != null)
                return items;
            if (GetCollectionDictionary() != null && GetCollectionDictionary().ContainsKey(StringTable.GetString(-292736936)))
            {
                items = new CollectionSortOrder(GetCollectionDictionary()[StringTable.GetString(-292736936)].GetCanvas());
            }
            else 
            { 
                items = new CollectionSortOrder();
            }

            return items;
        }
        /// <summary>
        /// Looks in the catalog only while nothing is cached. When the catalog has no such entry it
        /// returns null and a later call looks again, while a dictionary once found is kept for the
        /// life of this object.
        /// </summary>
        private PdfDictionary GetCollectionDictionary()
        {
            if (collectionDictionary == null && document.GetCatalog().GetCanvas().ContainsKey(StringTable.GetString(-292736941)))
            {
                collectionDictionary = document.GetCatalog().GetCanvas()[StringTable.GetString(-292736941)].GetCanvas();
            }
            return collectionDictionary;
        }
        public string DefaultEntry
        {
            // Null when there is no collection dictionary or it lacks the looked-up key; otherwise
            // the text of that entry's target.
            get
            {
                if (GetCollectionDictionary() != null)
                {
                    if (GetCollectionDictionary().ContainsKey(StringTable.GetString(-293231178)))
                    {
                        return GetCollectionDictionary()[StringTable.GetString(-293231178)].GetTarget().GetText();
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Returns a new list rather than reordering this collection: the list constructor
        /// enumerates the embedded file specifications, then List.Sort applies a comparer built
        /// from GetItems, which is empty when the document has no sort order. List.Sort is not
        /// stable, so specifications the comparer ranks equal may come back in any relative order.
        /// </summary>
        public System.Collections.Generic.IList<FileSpecification> GetSortedCollection()
        {
            FileSpecificationComparer comp;
            System.Collections.Generic.List<FileSpecification> retval =
                new System.Collections.Generic.List<FileSpecification>(this);
            var comparer = new FileSpecificationComparer(GetItems());
            comp = comparer;
            retval.Sort(comp);
            return retval;
        }
    }

    /// <summary>
    /// Read-only view of one schema entry; all values are fixed at construction by Load, and the
    /// private setters are used only during construction.
    /// </summary>
    public class CollectionField
    {
        private readonly PdfDictionary dictionary;
        private FieldValueType fieldType;
        private CollectionFieldSubtype subtype;
        private string name;
        private int? order;
        private bool visible;
        private bool editable;

        internal CollectionField(PdfDictionary dic)
        {
            dictionary = dic;
            // Defaults are set before Load so that absent entries leave the name empty and the
            // field visible, while editable stays false and order stays null from the field
            // defaults.
            SetName(String.Empty);
            SetVisible(true);
            Load();
        }

        /// <summary>
        /// Gets filed type.
        /// </summary>
        public FieldValueType FiledType { get { return fieldType; } }

        private void SetFieldType(FieldValueType ft)
        {
            fieldType = ft;
        }

        /// <summary>
        /// Gets subtype.
        /// </summary>
        public CollectionFieldSubtype Subtype { get { return subtype; } }

        private void SetSubtype(CollectionFieldSubtype fs)
        {
            subtype = fs;
        }

        /// <summary>
        /// Gets Name of the collection field
        /// </summary>
        public string Name { get { return name; } }

        private void SetName(string n)
        {
            this.name = n;
        }

        /// <summary>
        /// Gets Order of the schema value.
        /// </summary>
        public int? Order { get { return order; } }

        private void SetOrder(int? o)
        {
            this.order = o;
        }

        /// <summary>
        /// Gets Visibility of this field, the default is true
        /// </summary>
        public bool Visible { get { return visible; } }

        private void SetVisible(bool v)
        {
            this.visible = v;
        }

        /// <summary>
        /// Gets Editability of this field in UI, the default is false
        /// </summary>
        public bool Editable { get { return editable; } }

        private void SetEditable(bool e)
        {
            this.editable = e;
        }

        /// <summary>
        /// Each of the four entries is optional and read independently. The order entry is read as
        /// a number and kept as its integer value, so an absent order stays null rather than zero.
        /// </summary>
        private void Load()
        {
            if (dictionary.ContainsKey(StringTable.GetString(-293089341)))
            {
                this.SetName(this.dictionary[StringTable.GetString(-293089341)].GetTarget().GetDisplayName());
            }

            if (dictionary.ContainsKey(StringTable.GetString(-293089317)))
            {
                this.SetOrder(this.dictionary[StringTable.GetString(-293089317)].ToCosNumber().IntValue());
            }

            if (dictionary.ContainsKey(StringTable.GetString(-293089293)))
            {
                this.SetVisible(this.dictionary[StringTable.GetString(-293089293)].GetSelection().BooleanValue());
            }

            if (dictionary.ContainsKey(StringTable.GetString(-293089405)))
            {
                this.SetEditable(this.dictionary[StringTable.GetString(-293089405)].GetSelection().BooleanValue());
            }

            this.LoadSubtype();
        }

        /// <summary>
        /// The subtype is parsed only when its entry exists and passes IsVisible, and the field
        /// type is then derived from the parsed subtype. Otherwise the subtype is None and the
        /// field type keeps its default enum value.
        /// </summary>
        private void LoadSubtype()
        {
            if (dictionary.ContainsKey(StringTable.GetString(-293443585)) && dictionary[StringTable.GetString(-293443585)].IsVisible())
            {
                this.SetSubtype(EnumHelper.Parse(dictionary[StringTable.GetString(-293443585)].GetFont()));
                this.SetFieldType(EnumHelper.Parse(Subtype));
            }
            else
            {
                this.SetSubtype(CollectionFieldSubtype.None);
            }
        }
    }

    /// <summary>
    /// Holds one file's collection values keyed by field name. Each value is a Value&lt;T&gt; of
    /// int, double, DateTime or string, so callers must use the typed getter that matches how the
    /// value was stored.
    /// </summary>
    public class CollectionItem
    {
        private readonly PdfDictionary dictionary = null;
        private Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// Leaves the values empty, so IsEmpty is true and every lookup fails.
        /// </summary>
        internal CollectionItem()
        {

        }

        internal CollectionItem(PdfDictionary dic)
        {
            dictionary = dic;
            Load();
        }

        /// <summary>
        /// Walks every key except one, the same key CollectionSchema skips. An entry passing
        /// IsActive is treated as a nested dictionary whose optional prefix and value entries are
        /// read; if that nested value is missing, nothing is stored for the key. Any other entry is
        /// passed straight to AddValue with an empty prefix.
        /// </summary>
        private void Load()
        {
            string entryKey = default(string);
            PdfDictionary torrozo = default(PdfDictionary);
            foreach (string k in dictionary.GetKeys())
            {
                entryKey = k;
                if (entryKey != StringTable.GetString(-293233686))
                {
                    if (dictionary[entryKey].IsActive())
                    {
                        PdfDictionary valDic = dictionary[entryKey].GetCanvas();
                        torrozo = valDic;
                        string prefix = String.Empty;

                        if (torrozo.ContainsKey(StringTable.GetString(-293237751)))
                        {
                            prefix = torrozo[StringTable.GetString(-293237751)].GetTarget().GetText();
                        }

                        if (torrozo.ContainsKey(StringTable.GetString(-293231178)))
                        {
                            this.AddValue(torrozo[StringTable.GetString(-293231178)], entryKey, prefix);
                        }
                    }
                    else
                    {
                        this.AddValue(dictionary[entryKey], entryKey, String.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the stored type by inspecting the object: the number check runs first, then the
        /// string check, and an object that is neither is dropped with no entry. The indexer
        /// assignment means a later value for the same field name replaces an earlier one.
        /// </summary>
        private void AddValue(IStyleContext2 val, string fieldName, string prefix)
        {
            if (val.IsReadOnly())
            {
                double num = val.ToCosNumber().DoubleValue();
                // Whole numbers become int: 4.0 % 1.0 is 0, so 4 is stored as Value<int>, while
                // 4.25 % 1.0 is 0.25, so it is stored as Value<double> 4.25. The int path re-reads
                // the number through IntValue rather than converting num.
                if (StreamUtility.AreClose(0d, num % 1.0))
                {
                    values[fieldName] = new Value<int>(prefix, val.ToCosNumber().IntValue());
                }
                else
                {
                    values[fieldName] = new Value<double>(prefix, num);
                }
            }
            else if (val.IsHidden())
            {
                var str = val.GetTarget();
                DateTime date;
                // Dates are tried first, so a string that parses as a date is stored only as a
                // DateTime, and TryGetTextValue reports false for it.
                if (DateParser.TryParse(str, out date))
                {
                    values[fieldName] = new Value<DateTime>(prefix, date);
                }
                else
                {
                    var textVal = str.GetText();
                    values[fieldName] = new Value<string>(prefix, textVal);
                }
            }
        }

        /// <summary>
        /// Gets wheter the CollectionItem is empty
        /// </summary>
        public bool IsEmpty { get { return values.Count == 0; } }

        /// <summary>
        /// Queries if CollectionItem contains a value for the given name
        /// </summary>
        /// <param name="name">Key name.</param>
        /// <returns>Result of check data existing.</returns>
        public bool HasName(string name)
        {
            // True whatever type was stored; a typed getter can still return false for a name
            // found here.
            return values.ContainsKey(name);
        }

        /// <summary>
        /// Gets All names in CollectionItem
        /// </summary>
        public System.Collections.Generic.ICollection<string> AllNames { get { return values.Keys; } }

        /// <summary>
        /// Gets value by name
        /// </summary>
        /// <param name="name">Key name.</param>
        /// <param name="value">Value.</param>
        /// <returns>Result of the lookup.</returns>
        public bool TryGetIntValue(string name, out Value<int> value)
        {
            // Fails with value null both when the name is absent and when the stored value has
            // another type, because the as cast yields null on a mismatch.
            value = null;
            object val;
            if (values.TryGetValue(name, out val))
            {
                value = val as Value<int>;
                if (value != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets value by name
        /// </summary>
        /// <param name="name">Key name.</param>
        /// <param name="value">Value.</param>
        /// <returns>Result of the lookup.</returns>
        public bool TryGetDoubleValue(string name, out Value<double> value)
        {
            // Whole numbers are stored as int, so a field holding 7.0 (7.0 % 1.0 is 0) is found by
            // TryGetIntValue and not here.
            value = null;
            object val;
            if (values.TryGetValue(name, out val))
            {
                value = val as Value<double>;
                if (value != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets value by name
        /// </summary>
        /// <param name="name">Key name.</param>
        /// <param name="value">Value.</param>
        /// <returns>Result of the lookup.</returns>
        public bool TryGetTextValue(string name, out Value<string> value)
        {
            value = null;
            object val;
            if (values.TryGetValue(name, out val))
            {
                value = val as Value<string>;
                if (value != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets value by name
        /// </summary>
        /// <param name="name">Key name.</param>
        /// <param name="value">Value.</param>
        /// <returns>Result of the lookup.</returns>
        public bool TryGetDateTimeValue(string name, out Value<DateTime> value)
        {
            // Only strings that DateParser accepted end up as DateTime values; other strings are
            // found by TryGetTextValue instead.
            value = null;
            object val;
            if (values.TryGetValue(name, out val))
            {
                value = val as Value<DateTime>;
                if (value != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Immutable pair of the entry's prefix, empty when none was read, and its typed data.
        /// </summary>
        public class Value<T>
        {
            /// <summary>
            /// Declare Prefix variable as string
            /// </summary>
            private readonly string prefix;
            /// <summary>
            /// Declare data variable with type T
            /// </summary>
            private readonly T data;

            /// <summary>
            /// Gives default(T) data and an empty prefix.
            /// </summary>
            internal Value()
            {
                data = default(T);
                prefix = string.Empty;
            }

            internal Value(string prefix, T data)
            {
                this.data = data;
                this.prefix = prefix;
            }

            /// <summary>
            /// Get the Prefix that is string
            /// </summary>
            public string Prefix { get { return this.prefix; } }

            /// <summary>
            /// Get the Data that is T
            /// </summary>
            public T Data { get { return this.data; } }
        }
    }

    /// <summary>
    /// Maps field names to CollectionField objects built from the schema dictionary; the raw
    /// dictionary is kept for HasName.
    /// </summary>
    public class CollectionSchema
    {
        /// <summary>
        /// Declare variable for PdfDictionary
        /// </summary>
        private PdfDictionary schemaDictionary;
        /// <summary>
        /// Declare variable for Dictionary<string, CollectionField>
        /// </summary>
        private Dictionary<string, CollectionField> fields = new Dictionary<string, CollectionField>();

        /// <summary>
        /// Empty schema with no dictionary: HasName returns false and no fields are listed.
        /// </summary>
        internal CollectionSchema()
        {

        }

        internal CollectionSchema(PdfDictionary _schDic)
        {
            schemaDictionary = _schDic;
            if (schemaDictionary != null)
            {
                // Each entry except the skipped key becomes a CollectionField, and the indexer
                // assignment means that if a key repeats, the last field built for it is kept.
                foreach (var c in schemaDictionary)
                {
                    if (c.Key != StringTable.GetString(-293233686))
                    {
                        fields[c.Key] = this.CreateField(c.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Gets All fields in CollectionSchema as Dictionary.Values
        /// </summary>
        public System.Collections.Generic.ICollection<CollectionField> AllFields { get { return this.fields.Values; } }

        /// <summary>
        /// Gets All names in CollectionSchema
        /// </summary>
        public System.Collections.Generic.ICollection<string> AllNames { get { return fields.Keys; } }

        private CollectionField CreateField(string p)
        {
            // Reads the named entry of the stored schema dictionary as a nested dictionary and
            // parses it at once through the CollectionField constructor.
            CollectionField field = new CollectionField(schemaDictionary[p].GetCanvas());
            return field;
        }

        /// <summary>
        /// Queries if CollectionSchema contains for this name
        /// </summary>
        /// <param name="name">CollectionFieldName.</param>
        /// <returns>Result of check data existing.</returns>
        public bool HasName(string name)
        {
            // Checks the raw schema dictionary rather than the built fields, so it also answers
            // true for the key skipped at construction, for which GetCollectionField returns null.
            return schemaDictionary != null && schemaDictionary.ContainsKey(name);
        }

        /// <summary>
        /// Gets Collection field
        /// </summary>
        /// <param name="name">CollectionFieldName.</param>
        /// <returns>Returns CollectionField object.</returns>
        public CollectionField GetCollectionField(string name)
        {
            // Returns null instead of throwing when no field has that name.
            CollectionField retval = default(CollectionField);
            if (fields.TryGetValue(name, out retval))
            {
                return retval;
            }

            return null;
        }
    }
}
