internal sealed partial class InputElement2 : StringContentElement
{
    public InputElement2()
    {
    }

    public InputElement2(string text) : base(text)
    {
    }

    /// <summary>
    /// These two attribute names belong to the currentValue and isChecked fields. CloneNode and
    /// FromAttributes skip them when copying, and SyncAttributes writes them back from the fields.
    /// </summary>
    static InputElement2()
    {
        attributeNames = new string[] { StringResolver.GetString(-1069092625), StringResolver.GetString(-1069092723) };
    }

    public override string TagName
    {
        get { return StringResolver.GetString(-1069093242); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow | ElementCategory.Phrasing | ElementCategory.Interactive | ElementCategory.FormAssociated; }
    }

    /// <summary>
    /// The attribute tied to isChecked is replaced when the flag is true and removed when it is
    /// false. The attribute tied to currentValue is set only for a non-blank value; a blank value
    /// leaves any existing attribute untouched.
    /// </summary>
    protected internal override void SyncAttributes(ISerializationOptions options)
    {
        if (isChecked)
        {
            Attributes.ReplaceAttribute(new ListStyleName(StringResolver.GetString(-1069092723), isChecked));
        }
        else
        {
            Attributes.Remove(StringResolver.GetString(-1069092723));
        }
        if (!StringHelpers.IsBlank(currentValue))
        {
            Attributes.SetAttribute(StringResolver.GetString(-1069092625), currentValue);
        }
    }

    /// <summary>
    /// Copies content, value and checked state directly, then all other attributes except the two
    /// field-backed ones.
    /// </summary>
    public override HtmlNode CloneNode()
    {
        InputElement2 clone = new InputElement2();
        clone.content = content;
        clone.currentValue = currentValue;
        clone.isChecked = isChecked;
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), attributeNames);
        return clone;
    }

    public bool IsChecked()
    {
        return isChecked;
    }

    public void SetChecked(bool value)
    {
        isChecked = value;
    }

    public string GetValue()
    {
        return currentValue;
    }

    public void SetValue(string value)
    {
        currentValue = value;
    }

    /// <summary>
    /// Empty attributes give a bare input. isChecked becomes true whenever its attribute is
    /// present, whatever its text, while currentValue takes the raw attribute value, which may be
    /// null.
    /// </summary>
    internal static InputElement2 FromAttributes(AttributeCollection attributes)
    {
        InputElement2 input = new InputElement2();
        if (CollectionHelpers.IsEmpty<INamedValue>(attributes))
        {
            return input;
        }
        input.currentValue = attributes.GetAttributeValue(StringResolver.GetString(-1069092625));
        if (attributes.GetAttributeValue(StringResolver.GetString(-1069092723)) != null)
        {
            input.isChecked = true;
        }
        AttributeCollection.CopyAttributesExcept(attributes, input.GetAttributes(), attributeNames);
        return input;
    }
}
