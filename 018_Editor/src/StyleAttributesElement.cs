/// <summary>
/// Holds two optional strings, a class name and style text, that map to two attributes. The setters
/// turn blank input into null, while Parse assigns the raw attribute values. WriteAttributes copies
/// each field into its attribute whenever the field is set or the attribute already exists. Clone
/// and Parse exclude both names when copying other attributes, so the fields stay the source of
/// those values.
/// </summary>
internal sealed class StyleAttributesElement : StyleBase
{
    private string className;
    private string styleText;

    public StyleAttributesElement()
    {
    }

    public string GetClassName()
    {
        return className;
    }

    public void SetClassName(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            className = null;
            return;
        }
        className = value;
    }

    public string GetStyleText()
    {
        return styleText;
    }

    public void SetStyleText(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            styleText = null;
            return;
        }
        styleText = value;
    }

    public override string GetTagName()
    {
        return StringResolver.bsm(-1069086733);
    }

    public override ElementCategory GetCategory()
    {
        return ElementCategory.None;
    }

    #region XmlNode overrides

    /// <inheritdoc />
    protected internal override void WriteAttributes(ISerializationOptions options)
    {
        // An existing attribute is overwritten with the field even when the field is null, so
        // SetAttribute can receive null here.
        if (Attributes.Contains(StringResolver.bsm(-1069087735)) || className != null)
            Attributes.SetAttribute(StringResolver.bsm(-1069087735), className);
        else if (className == null && Attributes.Contains(StringResolver.bsm(-1069087735)))
            Attributes.Remove(StringResolver.bsm(-1069087735));

        if (Attributes.Contains(StringResolver.bsm(-1069073420)) || styleText != null)
        {
            Attributes.SetAttribute(StringResolver.bsm(-1069073420), styleText);
            return;
        }
        if (styleText == null && Attributes.Contains(StringResolver.bsm(-1069073420)))
            Attributes.Remove(StringResolver.bsm(-1069073420));
    }
    #endregion

    public override HtmlNode Clone()
    {
        var copy = new StyleAttributesElement();
        copy.className = className;
        copy.styleText = styleText;
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(),
            new string[] { StringResolver.bsm(-1069087735), StringResolver.bsm(-1069073420) });
        return copy;
    }

    internal static StyleAttributesElement Parse(AttributeCollection attributes)
    {
        var element = new StyleAttributesElement();
        if (CollectionHelpers.IsEmpty<INamedValue>(attributes))
            return element;

        // These assignments bypass the setters' blank check, so a blank attribute value is kept as
        // it is.
        element.className = attributes.GetAttributeValue(StringResolver.bsm(-1069087735));
        element.styleText = attributes.GetAttributeValue(StringResolver.bsm(-1069073420));
        AttributeCollection.CopyAttributesExcept(attributes, element.GetAttributes(),
            new string[] { StringResolver.bsm(-1069087735), StringResolver.bsm(-1069073420) });
        return element;
    }
}
