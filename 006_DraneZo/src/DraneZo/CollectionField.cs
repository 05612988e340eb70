/*
 * Describes one field of a collection schema, read once from its dictionary when constructed. The
 * constructor first sets defaults: an empty name, visible true, no order and not editable. Load
 * then overwrites only the values whose keys are present. No public setters exist, so a field is
 * read-only to callers.
 */
using System;
namespace DraneZo;
public class CollectionField
{
    private readonly INamedNodeCollection Schema;

    private FieldValueType fieldValueType;

    private CollectionFieldSubtype subtype;

    private string name;

    private int? order;

    private bool visible;

    private bool editable;

    /// <summary>
    /// The defaults must be set before Load, because Load changes only the keys it finds.
    /// </summary>
    internal CollectionField(INamedNodeCollection primitive)
    {
        Schema = primitive;
        SetName(string.Empty);
        SetVisible(true);
        Load();
    }

    /// <summary>
    /// Stays at the default FieldValueType unless LoadSubtype finds a subtype name.
    /// </summary>
    public FieldValueType FiledType
    {
        get
        {
            return fieldValueType;
        }
    }

    private void SetFieldType(FieldValueType valueType)
    {
        fieldValueType = valueType;
    }

    public CollectionFieldSubtype Subtype
    {
        get
        {
            return subtype;
        }
    }

    private void SetSubtype(CollectionFieldSubtype value)
    {
        subtype = value;
    }

    public string Name
    {
        get
        {
            return name;
        }
    }

    private void SetName(string value)
    {
        name = value;
    }

    /// <summary>
    /// Null when the dictionary has no order entry. Otherwise it holds the number converted with
    /// ToInt.
    /// </summary>
    public int? Order
    {
        get
        {
            return order;
        }
    }

    private void SetOrder(int? value)
    {
        order = value;
    }

    public bool Visible
    {
        get
        {
            return visible;
        }
    }

    private void SetVisible(bool value)
    {
        visible = value;
    }

    public bool Editable
    {
        get
        {
            return editable;
        }
    }

    private void SetEditable(bool value)
    {
        editable = value;
    }

    private void Load()
    {
        if (Schema.Contains(StringTable5.Lookup(-844883899)))
        {
            SetName(Schema[StringTable5.Lookup(-844883899)].AsString().GetColor());
        }
        if (Schema.Contains(StringTable5.Lookup(-844883891)))
        {
            // A numeric entry is narrowed with ToInt.
            SetOrder(new int?(Schema[StringTable5.Lookup(-844883891)].AsNumber().ToInt()));
        }
        if (Schema.Contains(StringTable5.Lookup(-844883851)))
        {
            SetVisible(Schema[StringTable5.Lookup(-844883851)].AsBoolean().GetTag());
        }
        if (Schema.Contains(StringTable5.Lookup(-844882043)))
        {
            SetEditable(Schema[StringTable5.Lookup(-844882043)].AsBoolean().GetTag());
        }
        LoadSubtype();
    }

    private void LoadSubtype()
    {
        // The subtype is used only if its entry is a name object. Any other kind of object, or a
        // missing entry, gives CollectionFieldSubtype.None.
        if (Schema.Contains(StringTable5.Lookup(-845039016)) && Schema[StringTable5.Lookup(-845039016)].IsName())
        {
            SetSubtype(CollectionFieldMapper.ParseFieldSubtype(Schema[StringTable5.Lookup(-845039016)].GetName()));
            // The value type is derived from the parsed subtype, so the mapping in
            // CollectionFieldMapper decides the result.
            SetFieldType(CollectionFieldMapper.MapValueType(Subtype));
            return;
        }
        SetSubtype(CollectionFieldSubtype.None);
    }
}
