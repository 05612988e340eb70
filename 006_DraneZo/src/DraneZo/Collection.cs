using System;
using System.Collections.Generic;

namespace DraneZo;

/// <summary>
/// Represents the collection of embedded pdf files.
/// </summary>
public class Collection : EmbeddedFileCollection
{
    /// <summary>
    /// Schema and sort keys are built once on first access and reused, so later edits to the
    /// underlying dictionary are not seen.
    /// </summary>
    private CollectionSchema schema;
    private LabelFlagSet sorting;
    private INamedValueMap collection;

    /// <summary>
    /// Gets the schema of the collection.
    /// </summary>
    /// <value>New <see cref="CollectionSchema"/> instance if the schema specified, otherwise; default instance.</value>
    public CollectionSchema Schema
    {
        get
        {
            if (schema != null)
            {
                return schema;
            }
            // With no "S" entry an empty schema is returned, so callers always get a non-null
            // object.
            if (GetCollectionDictionary() != null && GetCollectionDictionary().ContainsKey("S"))
            {
                schema = new CollectionSchema(GetCollectionDictionary()["S"].__na9da9eac0c02df734c1add76());
            }
            else
            {
                schema = new CollectionSchema();
            }

            return schema;
        }
    }

    /// <summary>
    /// Gives the sort rules used by GetSortedCollection; an empty set is built when the collection
    /// dictionary has no "Sort" entry.
    /// </summary>
    internal LabelFlagSet GetSortKeys()
    {
        if (sorting != null)
            return sorting;

        if (GetCollectionDictionary() != null && GetCollectionDictionary().ContainsKey("Sort"))
        {
            sorting = new LabelFlagSet(GetCollectionDictionary()["Sort"].__na9da9eac0c02df734c1add76());
        }
        else
        {
            sorting = new LabelFlagSet();
        }
        return sorting;
    }

    private INamedValueMap GetCollectionDictionary()
    {
        // The dictionary is looked up again on each call until found, so a missing "Collection"
        // entry yields null every time and is not cached.
        if (collection == null && hfzj.__n269fb76b3df4cc1da017bd42().__na9da9eac0c02df734c1add76().ContainsKey("Collection"))
            collection = hfzj.__n269fb76b3df4cc1da017bd42().__na9da9eac0c02df734c1add76()["Collection"].__na9da9eac0c02df734c1add76();
        return collection;
    }

    /// <summary>
    /// Gets the name of the default entry in the collection dictionary, if any.
    /// </summary>
    /// <value>Name of the default entry in the collection dictionary; <see langword="null"/> if none is specified.</value>
    public string DefaultEntry
    {
        get
        {
            // Checks for null first because a document without a "Collection" entry has no
            // dictionary to read "D" from.
            if (GetCollectionDictionary() != null && GetCollectionDictionary().ContainsKey("D"))
                return GetCollectionDictionary()["D"].GetEpg().ReadToken();
            return null;
        }
    }

    /// <summary>
    /// Return <see cref="FileSpecification"/> of collection with respect to the sort schemes. 
    /// </summary>
    /// <returns>New <see cref="FileSpecification"/> list instance.</returns>
    public IList<FileSpecification> GetSortedCollection()
    {
        // The comparer is built from the cached sort keys, so every call sorts with the same
        // rules.
        var comparer = new FileSpecificationComparer(GetSortKeys());

        // Sorts a copy of the files, leaving this collection's own order unchanged; callers get a
        // new list each time.
        var collection = new List<FileSpecification>(this);
        // List.Sort is not stable, so files that compare equal may come back in any order.
        collection.Sort(comparer);
        return collection;
    }
}

/// <summary>
/// Defines properties of field in collection schema.
/// </summary>
public class CollectionField
{
    private readonly INamedValueMap schemaItem;

    private FieldValueType type;
    private CollectionFieldSubtype subtype;
    private string name;
    private int? order;
    private bool visible;
    private bool editable;

    /// <summary>
    /// Defaults are set before parsing so a schema item without "N" or "V" gives an empty name and
    /// a visible field.
    /// </summary>
    internal CollectionField(INamedValueMap schemaItem)
    {
        this.schemaItem = schemaItem;

        name = string.Empty;
        // A field counts as visible unless the schema item says otherwise through "V".
        this.visible = true;

        ParseSchemaItem();
    }

    /// <summary>
    /// Gets the type of the field.
    /// </summary>
    /// <value>Type of the field.</value>
    public FieldValueType FiledType
    {
        get
        {
            return type;
        }
    }

    private void SetFiledType(FieldValueType a)
    {
        type = a;
    }

    /// <summary>
    /// Gets the subtype of the field, that specify how to display the field.
    /// </summary>
    /// <value>Subtype of the field.</value>
    public CollectionFieldSubtype Subtype
    {
        get
        {
            return subtype;
        }
    }

    private void SetSubtype(CollectionFieldSubtype a)
    {
        subtype = a;
    }

    /// <summary>
    /// Gets the name of the field.
    /// </summary>
    /// <value>Field name.</value>
    public string Name
    {
        get
        {
            return name;
        }
    }

    private void SetN(string a)
    {
        name = a;
    }

    /// <summary>
    /// Gets the initial sorting order of the field.
    /// </summary>
    /// <value>Field sorting order.</value>
    public int? Order
    {
        get
        {
            return order;
        }
    }

    private void SetO(int? a)
    {
        order = a;
    }

    /// <summary>
    /// Gets a value indicating whether the field is visible to the user.
    /// </summary>
    /// <value><see langword="true"/> if the field is visible; <see langword="false"/> if hidden.</value>
    public bool Visible
    {
        get
        {
            return visible;
        }
    }

    private void SetV(bool a)
    {
        visible = a;
    }

    /// <summary>
    /// Gets a value indicating whether the field is editable by the user.
    /// </summary>
    /// <value><see langword="true"/> if the field can be modified; otherwise, <see langword="false"/>.</value>
    public bool IsReadOnly
    {
        get
        {
            // Returns the value read from "E", so true here means the schema item marked the field
            // editable.
            return editable;
        }
    }

    private void SetE(bool a)
    {
        editable = a;
    }

    private void ParseSchemaItem()
    {
        if (schemaItem.ContainsKey("N"))
        {
            SetN(schemaItem["N"].GetEpg().ReadRest());
        }
        if (schemaItem.ContainsKey("O"))
        {
            SetO(schemaItem["O"].GetSm().__n7796159589c0445f16baeadc());
        }
        if (schemaItem.ContainsKey("V"))
        {
            SetV(schemaItem["V"].GetFwk().__ncb307a60288bfc4318d72642());
        }
        if (schemaItem.ContainsKey("E"))
        {
            SetE(schemaItem["E"].GetFwk().__ncb307a60288bfc4318d72642());
        }

        // The type is read after the other entries; without a "Subtype" entry the value type keeps
        // its default.
        ParseType();
    }

    private void ParseType()
    {
        // Only a readable "Subtype" entry sets the value type; otherwise the subtype is None and
        // the type is left unchanged.
        if (schemaItem.ContainsKey("Subtype") && schemaItem["Subtype"].HasYuv())
        {
            SetSubtype(CollectionFieldSubtypes.ResolveSubtype(schemaItem["Subtype"].GetYuv()));
            SetFiledType(CollectionFieldSubtypes.GetValueType(Subtype));
        }
        else
        {
            SetSubtype(CollectionFieldSubtype.None);
        }
    }

}

/// <summary>
/// Represents the collection of item values specified in collection field.
/// </summary>
public class CollectionItem
{
    private readonly INamedValueMap item;
    private readonly Dictionary<string, object> items = new Dictionary<string, object>();

    internal CollectionItem()
    {
    }

    internal CollectionItem(INamedValueMap item)
    {
        this.item = item;

        ReadItem();
    }

    /// <summary>
    /// Each key other than "Type" becomes one entry; a key whose value has no "D" produces no
    /// entry.
    /// </summary>
    private void ReadItem()
    {
        foreach (string key in item.Keys())
        {
            if (key == "Type")
            {
                continue;
            }
            // A nested value carries its data under "D" and an optional prefix under "P"; a plain
            // value is stored with an empty prefix.
            if (item[key].HasOsu())
            {
                var value = item[key].__na9da9eac0c02df734c1add76();

                string prefix = string.Empty;
                if (value.ContainsKey("P"))
                {
                    prefix = value["P"].GetEpg().ReadToken();
                }
                if (value.ContainsKey("D"))
                {
                    ReadValue(value["D"], key, prefix);
                }
            }
            else
            {
                ReadValue(item[key], key, string.Empty);
            }
        }
    }

    private void ReadValue(IStreamObject value, string name, string prefix)
    {

        if (value.HasSm())
        {
            double d = value.GetSm().__n8549ee6e18d3331b8a3c17ba();

            // A number with a fractional part is kept as a double and a whole number as an int, so
            // 2.5 gives Value<double> and 3.0 gives Value<int>.
            if (!CommonHelpers.IsWithinEpsilon(0, d % 1))
            {
                this.items[name] = new Value<double>(prefix, d);
            }
            else
            {
                this.items[name] = new Value<int>(prefix, value.GetSm().__n7796159589c0445f16baeadc());
            }
        }
        else if (value.HasEpg())
        {
            var s = value.GetEpg();

            DateTime dateTime;
            // Text that parses as a date is stored as a DateTime, so TryGetTextValue returns false
            // for it even though it was text.
            if (PdfDateValue.TryParseDate(s, out dateTime))
            {
                this.items[name] = new Value<DateTime>(prefix, dateTime);
            }
            else
            {
                // Values that are neither numbers nor text are skipped and leave no entry.
                string ds = s.ReadToken();
                this.items[name] = new Value<string>(prefix, ds);
            }
        }
    }

    /// <summary>
    /// Gets a value indicating whether the collection of items is empty.
    /// </summary>
    public bool IsEmpty
    {
        get
        {
            return items.Count == 0;
        }
    }

    /// <summary>
    /// Determines whether the collection of items contains specified name.
    /// </summary>
    /// <param name="name">Field name.</param>
    /// <returns><see langword="true"/> if name contains specified name; otherwise, <see langword="false"/>.</returns>
    public bool HasName(string name)
    {
        return items.ContainsKey(name);
    }

    /// <summary>
    /// Gets a collection of names of specified items.
    /// </summary>
    public ICollection<string> AllNames
    {
        get
        {
            return items.Keys;
        }
    }

    /// <summary>
    /// Gets the collection of item values specified in the collection field. 
    /// </summary>
    /// <param name="name">Field name.</param>
    /// <param name="value">Returns new <see cref="Value{T}"/> instance, with prefix if collection contains specified field name; otherwise, <see langword="null"/>.</param>
    /// <returns>Result of the method execution. Returns <see langword="true"/> if collection contains specified field name; otherwise, <see langword="false"/>.</returns>
    public bool TryGetIntValue(string name, out Value<int> value)
    {
        // Each getter fails both for a missing name and for a name stored under another value
        // type, leaving value null.
        value = null;
        object temp;
        if (this.items.TryGetValue(name, out temp))
        {
            value = temp as Value<int>;
            if (value != null)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Gets the collection of item values specified in the collection field. 
    /// </summary>
    /// <param name="name">Field name.</param>
    /// <param name="value">Returns new <see cref="Value{T}"/> instance, with prefix if collection contains specified field name; otherwise, <see langword="null"/>.</param>
    /// <returns>Result of the method execution. Returns <see langword="true"/> if collection contains specified field name; otherwise, <see langword="false"/>.</returns>
    public bool TryGetDoubleValue(string name, out Value<double> value)
    {
        value = null;
        object temp;
        if (this.items.TryGetValue(name, out temp))
        {
            value = temp as Value<double>;
            if (value != null)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Gets the collection of item values specified in the collection field. 
    /// </summary>
    /// <param name="name">Field name.</param>
    /// <param name="value">Returns new <see cref="Value{T}"/> instance, with prefix if collection contains specified field name; otherwise, <see langword="null"/>.</param>
    /// <returns>Result of the method execution. Returns <see langword="true"/> if collection contains specified field name; otherwise, <see langword="false"/>.</returns>
    public bool TryGetTextValue(string name, out Value<string> value)
    {
        value = null;
        object temp;
        if (this.items.TryGetValue(name, out temp))
        {
            value = temp as Value<string>;
            if (value != null)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Gets the collection of item values specified in the collection field. 
    /// </summary>
    /// <param name="name">Field name.</param>
    /// <param name="value">Returns new <see cref="Value{T}"/> instance, with prefix if collection contains specified field name; otherwise, <see langword="null"/>.</param>
    /// <returns>Result of the method execution. Returns <see langword="true"/> if collection contains specified field name; otherwise, <see langword="false"/>.</returns>
    public bool TryGetDateTimeValue(string name, out Value<DateTime> value)
    {
        value = null;
        object temp;
        if (this.items.TryGetValue(name, out temp))
        {
            value = temp as Value<DateTime>;
            if (value != null)
                return true;
        }
        return false;
    }

    /// <summary>
    /// List item data.
    /// </summary>
    public class Value<T>
    {
        private readonly string prefix;
        private readonly T data;

        internal Value()
        {
            data = default(T);
            this.prefix = string.Empty;
        }

        internal Value(string prefix, T data)
        {
            this.data = data;
            this.prefix = prefix;
        }

        /// <summary>
        /// Gets a prefix indicating how to render the field.
        /// </summary>
        /// <value>Field rendering method.</value>
        public string Prefix
        {
            get
            {
                return prefix;
            }
        }

        /// <summary>
        /// Gets the data value of the item.
        /// </summary>
        public T Data
        {
            get
            {
                return data;
            }
        }

    }
}

/// <summary>
/// Represents the fields schema in collection.
/// </summary>
public class CollectionSchema
{
    private INamedValueMap schema;
    private readonly Dictionary<string, CollectionField> fields = new Dictionary<string, CollectionField>();

    internal CollectionSchema()
    {
    }

    internal CollectionSchema(INamedValueMap schema)
    {
        this.schema = schema;
        if (schema != null)
        {
            foreach (KeyValuePair<string, IStreamObject> item in schema)
            {
                if (item.Key == "Type")
                {
                    continue;
                }
                // Every key except "Type" becomes a field, and a later duplicate key overwrites
                // the earlier field.
                this.fields[item.Key] = GetSchemaItem(item.Key);
            }
        }
    }

    /// <summary>
    /// Gets a collection schema field names.
    /// </summary>
    public ICollection<CollectionField> AllFields
    {
        get
        {
            return this.fields.Values;
        }
    }

    /// <summary>
    /// Gets a collection schema field names.
    /// </summary>
    public ICollection<string> AllNames
    {
        get
        {
            return this.fields.Keys;
        }
    }

    private CollectionField GetSchemaItem(string key)
    {
        return new CollectionField(schema[key].__na9da9eac0c02df734c1add76());
    }

    /// <summary>
    /// Determines whether the schema contains specified name.
    /// </summary>
    /// <param name="name">Field name.</param>
    /// <returns><see langword="true"/> if schema contains specified name; otherwise, <see langword="false"/>.</returns>
    public bool HasName(string name)
    {
        // Reads the underlying dictionary rather than the parsed fields, so "Type" counts as a
        // name here though it has no field.
        return schema != null && schema.ContainsKey(name);
    }

    /// <summary>
    /// Gets the field with specified name from the schema, if the field is found; otherwise, <see langword="null"/>.
    /// </summary>
    public CollectionField GetCollectionField(string name)
    {
        CollectionField field;
        if (this.fields.TryGetValue(name, out field))
        {
            return field;
        }
        // Returns null both for an unknown name and for "Type", which is skipped when the fields
        // are built.
        return null;
    }
}
