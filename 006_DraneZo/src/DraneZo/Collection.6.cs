using DraneZo.Facades;
using System.Collections.Generic;
using System;

namespace DraneZo
{
    /// <summary>
    /// Represents a collection of file specifications in a PDF 
    /// defined in PDF 32000-1:2008, 7.11.6.
    /// </summary>
    public class Collection : EmbeddedFileCollection
    {
        private CollectionSchema schema;

        /// <summary>
        /// Gets a <see cref="CollectionSchema"/> object representing the collection schema.
        /// </summary>
        public CollectionSchema Schema
        {
            // Built once and cached, so later changes to the underlying dictionary are not seen. A
            // missing entry yields an empty schema rather than null.
            get
            {
                if (schema != null)
                {
                    return schema;
                }
                if (GetCollection() != null && GetCollection().ContainsKey(ResourceStrings.GetString(1336323429)))
                {
                    schema = new CollectionSchema(GetCollection()[ResourceStrings.GetString(1336323429)].ToDictionary());
                }
                else
                {
                    schema = new CollectionSchema();
                }

                return schema;
            }
        }

        private NameTree sort;

        /// <summary>
        /// Cached like Schema; a missing entry gives an empty tree, so the comparer always gets a
        /// non-null tree.
        /// </summary>
        internal NameTree GetNameTree()
        {
            if (sort != null)
            {
                return sort;
            }
            if (GetCollection() != null && GetCollection().ContainsKey(ResourceStrings.GetString(1336323350)))
            {
                sort = new NameTree(GetCollection()[ResourceStrings.GetString(1336323350)].ToDictionary());
            }
            else
            {
                sort = new NameTree();
            }
            return sort;
        }

        private INodeCollection collection;

        private INodeCollection GetCollection()
        {
            // Only a found dictionary is cached. When the root has no entry, this returns null and
            // the lookup is repeated on every call.
            if (collection == null
                && Catalog.GetRoot().ToDictionary().ContainsKey(ResourceStrings.GetString(1336323357)))
            {
                collection = Catalog.GetRoot().ToDictionary()[ResourceStrings.GetString(1336323357)].ToDictionary();
            }
            return collection;
        }

        /// <summary>
        /// Gets the key in the <see cref="EmbeddedFileCollection"/> that contains the name of the embedded
        /// file that shall be used for direct viewing by the PDF consumer.
        /// </summary>
        public string DefaultEntry
        {
            get
            {
                // Returns null both when there is no collection dictionary and when it lacks the
                // entry.
                if(GetCollection() != null)
                {
                    if (GetCollection().ContainsKey(ResourceStrings.GetString(1336924962)))
                    {
                        return GetCollection()[ResourceStrings.GetString(1336924962)].ToStringObject().Format();
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets a sorted read-only collection of specifications.
        /// </summary>
        public IList<FileSpecification> GetSortedCollection()
        {
            // The specifications are copied into a new list, so sorting never reorders this
            // collection itself.
            var ret = new List<FileSpecification>(this);
            var comp = new FileSpecificationComparer(GetNameTree());
            // List.Sort is not stable, so specifications that compare equal may come back in
            // either order.
            ret.Sort(comp);
            return ret;
        }
    }


    /// <summary>
    /// Structure of field
    /// </summary>
    public class CollectionField
    {
        readonly INodeCollection field;
        FieldValueType filedType;
        CollectionFieldSubtype subtype;
        string resourceName = string.Empty;
        int? order = null;
        bool visible = true;
        bool editable = false;

        /// <summary>
        /// All entries are read once here; later edits to the dictionary do not change this object.
        /// </summary>
        internal CollectionField(INodeCollection field)
        {
            this.field = field;
            Update();
        }

        /// <summary>
        /// Gets the type of field value
        /// </summary>
        public FieldValueType FiledType => filedType;

        void PutFieldType(FieldValueType t) => filedType = t;

        /// <summary>
        /// Gets the subtype of field.
        /// </summary>
        public CollectionFieldSubtype Subtype => subtype;

        void PutSubtype(CollectionFieldSubtype v) => subtype = v;

        /// <summary>
        /// Gets the name associated with this field.
        /// </summary>
        public string Name => resourceName;

        void PutN(string v) => resourceName = v;

        /// <summary>
        /// Gets the order of field in the collection view
        /// </summary>
        public int? Order => order;

        void PutO(int? v) => order = v;

        /// <summary>
        /// Gets a flag specifying whether this field is to be displayed 
        /// in the user interface in the collection view. 
        /// Default value: true.
        /// </summary>
        public bool Visible => visible;

        void PutV(bool v) => visible = v;

        /// <summary>
        /// Gets a flag specifying whether the value of this field can be edited.
        /// Default value: false.
        /// </summary>
        public bool Editable => editable;

        void PutE(bool v) => editable = v;

        /// <summary>
        /// Absent entries keep the field defaults: empty Name, null Order, Visible true, Editable
        /// false.
        /// </summary>
        void Update()
        {
            if (field.ContainsKey(ResourceStrings.GetString(1336773187)))
            {
                PutN(field[ResourceStrings.GetString(1336773187)].ToStringObject().Locale());
            }
            if (field.ContainsKey(ResourceStrings.GetString(1336773195)))
            {
                PutO(field[ResourceStrings.GetString(1336773195)].GetBinding().ToInt());
            }

            if (field.ContainsKey(ResourceStrings.GetString(1336773139)))
            {
                PutV(field[ResourceStrings.GetString(1336773139)].GetLayout().Value());
            }
            if (field.ContainsKey(ResourceStrings.GetString(1336773251)))
            {
                PutE(field[ResourceStrings.GetString(1336773251)].GetLayout().Value());
            }

            UpdateSubtype();
        }

        void UpdateSubtype()
        {
            // When the entry is absent or IsLocked is false, the subtype becomes None and
            // FiledType keeps its default value.
            if (field.ContainsKey(ResourceStrings.GetString(1336414816)) && field[ResourceStrings.GetString(1336414816)].IsLocked())
            {
                PutSubtype(FieldTypeMapper.GetSubtype(field[ResourceStrings.GetString(1336414816)].GetContext()));

                // Must follow PutSubtype, because the value type is derived from the Subtype just
                // stored.
                PutFieldType(FieldTypeMapper.GetValueType(Subtype));
            }
            else
            {
                PutSubtype(CollectionFieldSubtype.None);
            }

        }
    }


    /// <summary>
    /// Represents an item of the collection - a pair of
    /// file specification and a dictionary of collection items.
    /// </summary>
    public class CollectionItem
    { 
        readonly INodeCollection itemDictionary;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// No dictionary and no values, so IsEmpty is true and every lookup fails.
        /// </summary>
        internal CollectionItem() 
        {
        }

        internal CollectionItem(INodeCollection itemDictionary)
        {
            this.itemDictionary = itemDictionary;

            Update();
        }

        void Update()
        {
            string lastKey = default;
            INodeCollection parentDictionary = default;

            // One key is skipped here, matching the key CollectionSchema also leaves out of its
            // fields.
            foreach (string key in itemDictionary.GetKeys())
            {
                lastKey = key;
                if (lastKey == ResourceStrings.GetString(1336933110))
                {
                    continue;
                }

                var obj = itemDictionary[lastKey];
                // A dictionary entry may supply a prefix. When its value entry is missing, nothing
                // is stored for this key.
                if (obj.IsVisible())
                {
                    var dic = obj.ToDictionary();
                    var prefix = string.Empty;
                    parentDictionary = dic;
                    if (parentDictionary.ContainsKey(ResourceStrings.GetString(1336931049)))
                    {
                        prefix = parentDictionary[ResourceStrings.GetString(1336931049)].ToStringObject().Format();
                    }
                    if (parentDictionary.ContainsKey(ResourceStrings.GetString(1336924962)))
                    {
                        addPair(parentDictionary[ResourceStrings.GetString(1336924962)], lastKey, prefix);
                    }
                }
                else
                {
                    addPair(itemDictionary[lastKey], lastKey, string.Empty);
                }
            }
        }

        /// <summary>
        /// A later pair for the same key overwrites the earlier one. Nodes that are neither IsValid
        /// nor IsSealed are dropped.
        /// </summary>
        private void addPair(INode3 i, string key, string prefix)
        {
            if (i.IsValid())
            {
                var f = i.GetBinding().ToDouble();
                // Whole numbers are stored as int and others as double: 3.0 becomes Value<int> 3
                // and 2.5 becomes Value<double> 2.5.
                if (DoubleComparer.AreEqual(0d, f % 1d))
                {
                    values[key] = new Value<int>(prefix, i.GetBinding().ToInt());
                }
                else
                {
                    values[key] = new Value<double>(prefix, f);
                }
            }
            else if (i.IsSealed())
            {
                var s = i.ToStringObject();

                // A date parse is tried first, so text that parses as a date is stored as DateTime
                // and TryGetTextValue returns false for it.
                if (DateParser.TryParse(s, out var dt))
                {
                    values[key] = new Value<DateTime>(prefix, dt);
                }
                else
                {
                    var str = s.Format();
                    values[key] = new Value<string>(prefix, str);
                }
            }
        }

        /// <summary>
        /// Determines whether the collection item is 
        /// empty or not.
        /// </summary>
        public bool IsEmpty => values.Count == 0;

        /// <summary>
        /// Determines whether the collection  contains
        /// a value with the given name.
        /// </summary>
        /// <param name="name">Name of the value.</param>
        /// <returns>True if name is exists, otherwise False.</returns>
        public bool HasName(string name)
        {
            return values.ContainsKey(name);
        }

        /// <summary>
        /// Gets all values' names.
        /// </summary>
        public ICollection<string> AllNames => values.Keys;

        /// <summary>
        /// Tries to get a value by name.
        /// </summary>
        /// <param name="name">Name of the value.</param>
        /// <param name="value">Value.</param>
        /// <returns>True if the value is exists and of <b>Integer type</b>. Otherwise False.</returns>
        public bool TryGetIntValue(string name, out Value<int> value)
        {
            value = null;

            // Only an exact type match succeeds. A whole number is stored as Value<int>, so
            // TryGetDoubleValue fails for it and callers must try both.
            if (values.TryGetValue(name, out var v))
            {
                value = v as Value<int>;
                if (value != null) return true;
            }

            return false;
        }

        /// <summary>
        /// Tries to get a value by name.
        /// </summary>
        /// <param name="name">Name of the value.</param>
        /// <param name="value">Value.</param>
        /// <returns>True if the value is exists and of <b>Double type</b>. Otherwise False.</returns>
        public bool TryGetDoubleValue(string name, out Value<double> value)
        {
            value = null;

            if (values.TryGetValue(name, out var v))
            {
                value = v as Value<double>;
                if (value != null) return true;
            }

            return false;
        }

        /// <summary>
        /// Tries to get a value by name.
        /// </summary>
        /// <param name="name">Name of the value.</param>
        /// <param name="value">Value.</param>
        /// <returns>True if the value is exists and of <see cref="string"/> type. Otherwise False.</returns>
        public bool TryGetTextValue(string name, out Value<string> value)
        {
            value = null;

            if (values.TryGetValue(name, out var v))
            {
                value = v as Value<string>;
                if (value != null) return true;
            }

            return false;
        }

        /// <summary>
        /// Tries to get a value by name.
        /// </summary>
        /// <param name="name">Name of the value.</param>
        /// <param name="value">Value.</param>
        /// <returns>True if the value is exists and of <see cref="DateTime"/> type. Otherwise False.</returns>
        public bool TryGetDateTimeValue(string name, out Value<DateTime> value)
        {
            value = null;

            if (values.TryGetValue(name, out var v))
            {
                value = v as Value<DateTime>;
                if (value != null) return true;
            }

            return false;
        }

        /// <summary>
        /// Represents a value in an item.
        /// </summary>
        /// <typeparam name="T">Type of value</typeparam>
        public class Value<T>
        {
            readonly string prefix;
            readonly T data;

            /// <summary>
            /// Gives default(T) data with an empty prefix, never a null prefix.
            /// </summary>
            internal Value()
            {
                this.data = default(T);
                this.prefix = string.Empty;
            }

            internal Value(string prefix, T value)
            {
                data = value;
                this.prefix = prefix;
            }

            /// <summary>
            /// Gets the prefix of the value.
            /// </summary>
            public string Prefix => prefix;

            /// <summary>
            /// Gets the value of the parameter.
            /// </summary>
            public T Data => data;
        }
    }

    /// <summary>
    /// Represents a schema of a collection.
    /// </summary>
    public class CollectionSchema
    {
        readonly INodeCollection schema;
        readonly Dictionary<string, CollectionField> fields = new Dictionary<string, CollectionField>();
        /// <summary>
        /// No schema dictionary: no fields, and HasName is always false.
        /// </summary>
        internal CollectionSchema() 
        {
        }

        internal CollectionSchema(INodeCollection schema)
        {
            this.schema = schema;

            if (this.schema != null)
            {
                foreach (var key in schema)
                {
                    // This key is not turned into a field, so GetCollectionField returns null for
                    // it.
                    if(key.Key != ResourceStrings.GetString(1336933110))
                    {
                        fields[key.Key] = ExtractField(key.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Gets all fields associated with this schema.
        /// </summary>
        public ICollection<CollectionField> AllFields => fields.Values;

        /// <summary>
        /// Gets all name associated with this schema.
        /// </summary>
        public ICollection<string> AllNames => fields.Keys;

        CollectionField ExtractField(string name) => 
            new CollectionField(schema[name].ToDictionary());

        /// <summary>
        /// Checks whether resource name exists.
        /// </summary>
        /// <param name="name">Determines a name of field.</param>
        public bool HasName(string name) => schema != null && schema.ContainsKey(name);


        /// <summary>
        /// Returns a <see cref="CollectionField"/> object by field name.
        /// </summary>
        public CollectionField GetCollectionField(string name)
        {
            // Unknown names give null instead of throwing.
            if (fields.TryGetValue(name, out var field))
            {
                return field;
            }
            return null;
        }
    }
}
