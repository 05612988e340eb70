/// <summary>
/// Holds an optional identifier string and accepts only phrasing children. SetIdentifier turns
/// blank input into null, and both the constructor and Parse go through it, so the field is never
/// blank. WriteAttributes keeps the named attribute in step with the field: it overwrites or
/// removes an existing entry, or adds a new declaration when none exists. Clone and Parse leave
/// that attribute out of the copy, so the field is the only source of its value.
/// </summary>
internal sealed class IdentifierElement : Element3
{
    private string identifier;

    public IdentifierElement()
    {
    }

    public IdentifierElement(string identifier)
        : this()
    {
        SetIdentifier(identifier);
    }

    public string GetIdentifier()
    {
        return identifier;
    }

    public void SetIdentifier(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            identifier = null;
            return;
        }
        identifier = value;
    }

    public override string GetTagName()
    {
        return StringResolver.bsm(-1069104182);
    }

    public override ElementCategory GetCategory()
    {
        return ElementCategory.Flow | ElementCategory.Phrasing;
    }

    protected internal override void PrependText<T>(T child)
    {
        // Delegates the child check to ValidateCategory with the Phrasing category and this
        // element's tag name.
        HtmlNode.ValidateCategory<T>(StringResolver.bsm(-1069104182), child, ElementCategory.Phrasing);
    }

    protected internal override void WriteAttributes(ISerializationOptions options)
    {
        // An existing attribute is updated or removed to match the field. When the attribute is
        // absent, a declaration is added only if the field is set, so a null field on an element
        // without the attribute writes nothing.
        if (Attributes.Contains(StringResolver.bsm(-1069073416)))
        {
            if (identifier != null)
            {
                Attributes.SetAttribute(StringResolver.bsm(-1069073416), identifier);
                return;
            }
            Attributes.Remove(StringResolver.bsm(-1069073416));
            return;
        }
        if (identifier != null)
        {
            Attributes.Add(new CssDeclaration3(StringResolver.bsm(-1069073416), identifier));
        }
    }

    public override HtmlNode Clone()
    {
        var copy = new IdentifierElement(identifier);
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(),
            new string[] { StringResolver.bsm(-1069073416) });
        return copy;
    }

    internal static IdentifierElement Parse(AttributeCollection attributes)
    {
        var element = new IdentifierElement();
        if (CollectionHelpers.IsEmpty<INamedValue>(attributes))
            return element;

        string value = attributes.GetAttributeValue(StringResolver.bsm(-1069073416));
        element.SetIdentifier(value);
        AttributeCollection.CopyAttributesExcept(attributes, element.GetAttributes(),
            new string[] { StringResolver.bsm(-1069073416) });
        return element;
    }
}
