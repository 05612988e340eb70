/// <summary>
/// Metadata element carrying a name and an access mode attribute.
/// </summary>
internal sealed partial class MetadataNode : StyleBase
{
    public MetadataNode()
    {
    }

    /// <summary>
    /// Fields set here reach the attributes only when BeforeSerialize runs.
    /// </summary>
    public MetadataNode(string name, AttributeValueKind accessMode)
    {
        _name = name;
        _accessMode = accessMode;
    }

    public string GetName()
    {
        return _name;
    }

    public void SetName(string name)
    {
        _name = name;
    }

    public AttributeValueKind GetAccessMode()
    {
        return _accessMode;
    }

    public void SetAccessMode(AttributeValueKind accessMode)
    {
        _accessMode = accessMode;
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069087712); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Metadata; }
    }

    /// <summary>
    /// The attribute for _name is written only when the name is not blank. The access mode is
    /// written when it differs from First or when its attribute already exists, so a stored value
    /// is replaced rather than left as it was.
    /// </summary>
    protected internal override void BeforeSerialize(ISerializationOptions options)
    {
        if (!StringHelpers.IsBlank(_name))
        {
            Attributes.SetAttribute(StringResolver.Resolve(-1069086832), _name);
        }
        if (_accessMode != AttributeValueKind.First || Attributes.Contains(StringResolver.Resolve(-1069100045)))
        {
            Attributes.ReplaceAttribute((INamedValue)_accessMode);
        }
    }

    public override HtmlNode CloneNode()
    {
        MetadataNode copy = new MetadataNode(_name, _accessMode);
        // The two keys that BeforeSerialize writes are excluded, because the copied fields
        // regenerate them on serialization.
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(), new string[] { StringResolver.Resolve(-1069086832), StringResolver.Resolve(-1069100045) });
        return copy;
    }

    /// <summary>
    /// An empty collection returns a default node, and a missing key leaves that field as it is. An
    /// access mode that ParseOrNull cannot read becomes First, and every other attribute is copied
    /// into the new node.
    /// </summary>
    internal static MetadataNode FromAttributes(AttributeCollection attributes)
    {
        MetadataNode node = new MetadataNode();
        if (CollectionHelpers.IsEmpty<INamedValue>(attributes))
        {
            return node;
        }
        string name = attributes.GetAttributeValue(StringResolver.Resolve(-1069086832));
        if (name != null)
        {
            node.SetName(name);
        }
        string accessMode = attributes.GetAttributeValue(StringResolver.Resolve(-1069100045));
        if (accessMode != null)
        {
            node.SetAccessMode(AttributeValueKind.ParseOrNull(accessMode) ?? AttributeValueKind.First);
        }
        AttributeCollection.CopyAttributesExcept(attributes, node.GetAttributes(), new string[] { StringResolver.Resolve(-1069086832), StringResolver.Resolve(-1069100045) });
        return node;
    }
}
