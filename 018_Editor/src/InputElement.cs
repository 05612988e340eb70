using System;
using System.ComponentModel;
using System.Globalization;

///<summary>Represents the HTML &lt;input&gt; element.</summary>
internal sealed partial class InputElement : StyleBase
{
    #region Public Methods
    ///<summary>Initializes a new instance of the InputElement class.</summary>
    public InputElement() : base() { }

    ///<summary>Initializes a new instance of the InputElement class.</summary>
    ///
    ///<param name="a">The kind of control.</param>
    ///
    ///<exception cref="T:System.ComponentModel.InvalidEnumArgumentException">
    ///            <para>Argument <paramref name="a" /> is not in the enumeration.</para>
    ///        </exception>
    public InputElement(InputElement.TextRunKind a)
    {
        // The enum value is checked because a cast can produce a number that is not a defined
        // kind.
        if (!Enum.IsDefined(a.GetType(), a))
        {
            throw new InvalidEnumArgumentException(StringResolver.GetString(-1069073420), (byte)a, a.GetType());
        }

        _type = a;
    }
    #endregion Public Methods
    #region f

    ///<summary>Gets the kind of control.</summary>
    ///
    ///<value>The kind of control.</value>
    public InputElement.TextRunKind InputType()
    {
        return _type;
    }

    ///<summary>Sets the kind of control.</summary>
    ///
    ///<param name="a">The kind of control.</param>
    ///
    ///<exception cref="T:System.ComponentModel.InvalidEnumArgumentException">
    ///            <para>Argument <paramref name="a" /> is not in the
    ///            enumeration.</para>
    ///        </exception>
    public void InputType(InputElement.TextRunKind a)
    {
        if (!Enum.IsDefined(a.GetType(), a))
        {
            throw new InvalidEnumArgumentException(StringResolver.GetString(-1069049665), (byte)a, a.GetType());
        }

        _type = a;
    }

    #endregion f
    #region ig

    ///<summary>Gets a value that specifies the initial value of the control.</summary>
    ///
    ///<value>A value that specifies the initial value of the control.</value>
    public string Value()
    {
        return _inputValue;
    }

    ///<summary>Sets a value that specifies the initial value of the control.</summary>
    ///
    ///<param name="a">A value that specifies the initial value of the control; it must not be blank.</param>
    public void Value(string a)
    {
        if (StringHelpers.IsBlank(a))
        {
            throw new System.ArgumentException(
                string.Format(StringResolver.GetString(-1069073051), StringResolver.GetString(-1069092558)),
                StringResolver.GetString(-1069092654));
        }

        _inputValue = a;
    }

    ///<summary>Gets the name of the control.</summary>
    ///
    ///<value>The name of the control.</value>
    public string Name()
    {
        return _name;
    }

    ///<summary>Sets the name of the control.</summary>
    ///
    ///<param name="a">The name of the control.</param>
    public void Name(string a)
    {
        _name = a;
    }

    ///<summary>Gets a value that specifies the initial placeholder of the control.</summary>
    ///
    ///<value>A value that specifies the initial placeholder of the control.</value>
    public string Placeholder()
    {
        return _placeholder;
    }

    ///<summary>Sets a value that specifies the initial placeholder of the control.</summary>
    ///
    ///<param name="a">A value that specifies the initial placeholder of the control.</param>
    public void Placeholder(string a)
    {
        _placeholder = a;
    }

    ///<summary>Gets a value that specifies the initial size of the control.</summary>
    ///
    ///<value>A value that specifies the initial size of the control. The default value is 20.</value>
    public ushort Size()
    {
        // A zero size means "unset" and reads as the default of 20.
        if (_size != 0)
        {
            return _size;
        }

        return 20;
    }

    ///<summary>Sets a value that specifies the initial size of the control.</summary>
    ///
    ///<param name="a">A value that specifies the initial size of the control.</param>
    public void Size(ushort a)
    {
        _size = a;
    }

    ///<summary>Gets a value that specifies the maximum number of characters for the control.</summary>
    ///
    ///<value>A value that specifies the maximum number of characters for the control.</value>
    public ushort MaxLength()
    {
        return _maxLength;
    }

    ///<summary>Sets a value that specifies the maximum number of characters for the control.</summary>
    ///
    ///<param name="a">A value that specifies the maximum number of characters for the control.</param>
    public void MaxLength(ushort a)
    {
        _maxLength = a;
    }

    ///<summary>Gets a value indicating whether the control is checked.</summary>
    ///
    ///<value>True if the control is checked.</value>
    public bool Checked()
    {
        return _checked;
    }

    ///<summary>Sets a value indicating whether the control is checked.</summary>
    ///
    ///<param name="a">True if the control is checked.</param>
    public void Checked(bool a)
    {
        _checked = a;
    }

    #endregion ig
    #region p

    ///<summary>Gets the tag name of this DOM element.</summary>
    ///
    ///<value>The tag name of this DOM element.</value>
    public override string GetTagName()
    {
        return StringResolver.GetString(-1069086754);
    }

    ///<summary>Gets the type of this element as defined by the HTML5 specification.</summary>
    ///
    ///<value>The type of this element as defined by the HTML5 specification.</value>
    public override ElementCategory GetCategory()
    {
        if (_type == TextRunKind.Hidden)
        {
            return (ElementCategory.Flow | ElementCategory.Phrasing | ElementCategory.FormAssociated);
        }

        return (ElementCategory.Flow | ElementCategory.Phrasing | ElementCategory.Interactive | ElementCategory.FormAssociated);
    }

    ///<summary>Writes the state of this element into its attribute collection.</summary>
    ///<param name="a">The serialization options.</param>
    protected internal override void SyncAttributes(ISerializationOptions a)
    {
        // The type is always written, lower-cased from the enum name (DateTimeLocal in its
        // hyphenated form), so an empty type in the source comes back as "text".
        Attributes.ReplaceAttribute(new CssDeclaration3(StringResolver.GetString(-1069073420), _type == TextRunKind.DateTimeLocal ? "datetime-local" : _type.ToString().ToLowerInvariant()));

        if (!StringHelpers.IsBlank(_name) || Attributes.Contains(StringResolver.GetString(-1069049665)))
        {
            Attributes.SetAttribute(StringResolver.GetString(-1069049665), _name);
        }

        if (!StringHelpers.IsBlank(_inputValue) || Attributes.Contains(StringResolver.GetString(-1069074424)))
        {
            Attributes.SetAttribute(StringResolver.GetString(-1069074424), _inputValue);
        }

        if (StringHelpers.IsBlank(_placeholder) && Attributes.Contains(StringResolver.GetString(-1069092625)))
        {
            Attributes.Remove(StringResolver.GetString(-1069092625));
        }
        else if (!StringHelpers.IsBlank(_placeholder))
        {
            Attributes.SetAttribute(StringResolver.GetString(-1069092625), _placeholder);
        }

        // Both 0 and the default 20 are left out unless the attribute already exists; once present
        // it is always rewritten, even as "0".
        if (_size != 0 && _size != 20 || Attributes.Contains(StringResolver.GetString(-1069057571)))
        {
            Attributes.SetAttribute(StringResolver.GetString(-1069057571), _size.ToString());
        }

        if (_maxLength != 0 || Attributes.Contains(StringResolver.GetString(-1069092611)))
        {
            Attributes.SetAttribute(StringResolver.GetString(-1069092611), _maxLength.ToString());
        }

        // The checked flag is a value-less attribute that is only added or removed, which keeps a
        // single copy.
        if (Attributes.Contains(StringResolver.GetString(-1069092723)) && !_checked)
        {
            Attributes.Remove(StringResolver.GetString(-1069092723));
        }
        else if (!Attributes.Contains(StringResolver.GetString(-1069092723)) && _checked)
        {
            Attributes.Add(new ListStyleName(StringResolver.GetString(-1069092723), true));
        }
    }

    ///<summary>Creates a copy of this DOM element.</summary>
    ///
    ///<returns>An element that is a copy of this element.</returns>
    public override HtmlNode CloneNode()
    {
        InputElement clone = new InputElement();
        clone._inputValue = _inputValue;
        clone._name = _name;
        clone._type = _type;
        clone._placeholder = _placeholder;
        clone._size = _size;
        clone._maxLength = _maxLength;
        clone._checked = _checked;
        // The checked attribute is not on this list, so the bulk copy carries it over and
        // SyncAttributes later adjusts it from the copied flag.
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), new string[] { StringResolver.GetString(-1069073420), StringResolver.GetString(-1069074424), StringResolver.GetString(-1069049665), StringResolver.GetString(-1069092625), StringResolver.GetString(-1069057571), StringResolver.GetString(-1069092611) });
        return clone;
    }
    #endregion p

    #region u
    ///<summary>Initializes a new InputElement object by tokenized attributes.</summary>
    ///
    ///<param name="tokenizedAttributes">Tokenized attribute collection.</param>
    ///
    ///<returns>An initialized InputElement object.</returns>
    public static InputElement FromAttributes(AttributeCollection tokenizedAttributes)
    {
        InputElement tag = new InputElement();

        if (CollectionHelpers.IsEmpty<INamedValue>(tokenizedAttributes))
        {
            return tag;
        }

        var type = tokenizedAttributes.GetAttributeValue(StringResolver.GetString(-1069073420));
        // Unknown or missing types fall back to Text.
        tag._type = GetInputType(type);

        var value = tokenizedAttributes.GetAttributeValue(StringResolver.GetString(-1069074424));
        // A blank value is skipped here because the Value setter would throw on it.
        if (!StringHelpers.IsBlank(value))
        {
            tag._inputValue = value;
        }

        var name = tokenizedAttributes.GetAttributeValue(StringResolver.GetString(-1069049665));
        tag._name = name;

        var placeholder = tokenizedAttributes.GetAttributeValue(StringResolver.GetString(-1069092625));
        tag._placeholder = placeholder;

        ushort size;
        // NumberStyles.Integer allows a sign, so "0" and "-0" parse to 0, which later reads back
        // as the default size.
        if (ushort.TryParse(tokenizedAttributes.GetAttributeValue(StringResolver.GetString(-1069057571)), NumberStyles.Integer, CultureInfo.InvariantCulture, out size))
        {
            tag.Size(size);
        }

        ushort maxLength;
        if (ushort.TryParse(tokenizedAttributes.GetAttributeValue(StringResolver.GetString(-1069092611)), NumberStyles.Integer, CultureInfo.InvariantCulture, out maxLength))
        {
            tag.MaxLength(maxLength);
        }
        // The checked attribute is not read into the field here; it is only copied as a raw
        // attribute.
        AttributeCollection.CopyAttributesExcept(tokenizedAttributes, tag.GetAttributes(), new string[] { StringResolver.GetString(-1069073420), StringResolver.GetString(-1069074424), StringResolver.GetString(-1069049665), StringResolver.GetString(-1069092625), StringResolver.GetString(-1069057571), StringResolver.GetString(-1069092611) });
        return tag;
    }

    private static TextRunKind GetInputType(string attributeValue)
    {
        if (StringHelpers.IsBlank(attributeValue))
        {
            return TextRunKind.Text;
        }

        // Matching compares enum names without regard to case; DateTimeLocal also matches the
        // hyphenated "datetime-local".
        if (attributeValue.Equals(TextRunKind.Text.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return TextRunKind.Text;
        }

        if (attributeValue.Equals(TextRunKind.Password.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return TextRunKind.Password;
        }

        if (attributeValue.Equals(TextRunKind.Radio.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return TextRunKind.Radio;
        }

        if (attributeValue.Equals(TextRunKind.Checkbox.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return TextRunKind.Checkbox;
        }

        if (attributeValue.Equals(TextRunKind.Hidden.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return TextRunKind.Hidden;
        }

        if (attributeValue.Equals(TextRunKind.Button.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return TextRunKind.Button;
        }

        if (attributeValue.Equals(TextRunKind.Submit.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return TextRunKind.Submit;
        }

        if (attributeValue.Equals(TextRunKind.Reset.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return TextRunKind.Reset;
        }

        if (attributeValue.Equals(TextRunKind.File.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return TextRunKind.File;
        }

        if (attributeValue.Equals(TextRunKind.Image.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return TextRunKind.Image;
        }

        if (attributeValue.Equals(TextRunKind.Number.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return TextRunKind.Number;
        }

        if (attributeValue.Equals(TextRunKind.Date.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return TextRunKind.Date;
        }

        if (attributeValue.Equals(TextRunKind.Time.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return TextRunKind.Time;
        }

        if (attributeValue.Equals(TextRunKind.DateTimeLocal.ToString(), StringComparison.OrdinalIgnoreCase) || attributeValue.Equals("datetime-local", StringComparison.OrdinalIgnoreCase))
        {
            return TextRunKind.DateTimeLocal;
        }

        return TextRunKind.Text;
    }
    #endregion u
}
