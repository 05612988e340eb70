using System;

///<summary>Represents an element with a required value and a selection flag that only accepts empty elements as children.</summary>
internal sealed partial class OptionElement : Element3
{
    #region Public Methods
    ///<summary>Initializes a new instance of the OptionElement class</summary>
    ///
    ///<param name="a">The value of this element</param>
    internal OptionElement(string a)
    {
        // A blank value throws here, so no option can be created without a value.
        this.Value(a);
    }
    #endregion Public Methods
    #region o

    ///<summary>Gets a value indicating whether this element is selected.</summary>
    ///
    ///<value>True if this element is selected.</value>
    public bool IsSelected()
    {
        return _isSelected;
    }

    ///<summary>Sets a value indicating whether this element is selected.</summary>
    ///
    ///<param name="a">True if this element is selected.</param>
    public void IsSelected(bool a)
    {
        _isSelected = a;
    }

    #endregion o
    #region v

    ///<summary>Gets the value of this element.</summary>
    ///
    ///<value>The value of this element.</value>
    public string Value()
    {
        return _value;
    }

    #endregion v
    #region St

    ///<summary>Sets the value of this element</summary>
    ///
    ///<param name="a">The value of this element; it must not be blank.</param>
    public void Value(string a)
    {
        if (StringHelpers.IsBlank(a))
        {
            throw new ArgumentException(StringResolver.GetString(-1069091491), StringResolver.GetString(-1069091574));
        }

        _value = a;
    }
    #endregion St

    #region t

    ///<summary>Gets the tag name of this DOM element.</summary>
    ///
    ///<value>The tag name of this DOM element.</value>
    public override string GetTagName()
    {
        return StringResolver.GetString(-1069091577);
    }

    ///<summary>When overridden in the derived class, allows subclasses to check if the specified element can be added to this DOM element.</summary>
    ///
    ///<typeparam name="T">Type of elements contained in the collection.</typeparam>
    ///
    ///<param name="a">The element to validate.</param>
    ///
    ///<exception cref="T:System.ArgumentNullException">
    ///            <para>Argument <paramref name="a" /> is null (Nothing in Visual Basic).</para>
    ///        </exception>
    ///<exception cref="T:System.ArgumentException">
    ///            <para>Element <paramref name="a" /> is not valid for this DOM element.</para>
    ///        </exception>
    protected internal override void PrependText<T>(T a)
    {
        if (ValueValidator2.IsNull(a))
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069091568));
        }

        // Only exact EmptyElement instances pass; subclasses are rejected.
        if (a.GetType() != typeof(EmptyElement))
        {
            throw new System.ArgumentException(string.Format(StringResolver.GetString(-1069091539), a.GetTagName()), StringResolver.GetString(-1069091702));
        }
    }
    #endregion t

    #region x

    ///<summary>Gets a Boolean value that represents whether this element accepts children.</summary>
    ///
    ///<value>false.</value>
    public override bool AllowsChildren()
    {
        return false;
    }
    #endregion x

    #region z

    ///<summary>Adds the specified comment to this DOM element.</summary>
    ///
    ///<param name="a">The comment to append.</param>
    ///
    ///<exception cref="T:System.InvalidOperationException">
    ///            <para>This element does not allow direct children.</para>
    ///        </exception>
    public override Element3 AppendComment(string a)
    {
        throw new InvalidOperationException(StringResolver.GetString(-1069091705));
    }

    ///<summary>Adds the specified text to this DOM element.</summary>
    ///<param name="a">The text to append.</param>
    ///<exception cref="T:System.InvalidOperationException">
    ///            <para>This element does not allow direct children.</para>
    ///        </exception>
    public override Element3 Append(string a)
    {
        throw new InvalidOperationException(StringResolver.GetString(-1069091705));
    }
    #endregion z

    #region V

    ///<summary>Gets the type of this element as defined by the HTML5 specification.</summary>
    ///
    ///<value>The type of this element as defined by the HTML5 specification.</value>
    public override ElementCategory GetCategory()
    {
        return ElementCategory.None;
    }

    ///<summary>Writes the state of this element into its attribute collection.</summary>
    ///<param name="a">The serialization options.</param>
    protected internal override void SyncAttributes(ISerializationOptions a)
    {
        // The value attribute is always written, since a non-blank value is guaranteed.
        Attributes.SetAttribute(StringResolver.GetString(-1069092860), _value);
        if (!_isSelected && Attributes.Contains(StringResolver.GetString(-1069076777)))
        {
            Attributes.Remove(StringResolver.GetString(-1069076777));
        }
        else if (_isSelected)
        {
            // ReplaceAttribute is used so that a selected flag already present is not duplicated.
            Attributes.ReplaceAttribute(new ListStyleName(StringResolver.GetString(-1069076777), true));
        }
    }

    ///<summary>Creates a copy of this DOM element.</summary>
    ///
    ///<returns>An element that is a copy of this element.</returns>
    public override HtmlNode CloneNode()
    {
        OptionElement clone = new OptionElement(_value);
        clone._isSelected = _isSelected;
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), new string[] { StringResolver.GetString(-1069092860), StringResolver.GetString(-1069076777) });
        return clone;
    }
    #endregion V

    #region y

    ///<summary>Initializes a new OptionElement object by tokenized attributes.</summary>
    ///
    ///<param name="tokenizedAttributes">Tokenized attribute collection.</param>
    ///
    ///<returns>An initialized OptionElement object.</returns>
    internal static OptionElement FromAttributes(AttributeCollection tokenizedAttributes)
    {
        if (tokenizedAttributes == null)
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069091755));
        }

        string value = tokenizedAttributes.GetAttributeValue(StringResolver.GetString(-1069092860));
        // A missing value and a blank value raise different errors; the first one reports how many
        // attributes were given.
        if (value == null)
        {
            throw new System.ArgumentException(string.Format(StringResolver.GetString(-1069091742), tokenizedAttributes.Count), StringResolver.GetString(-1069090849));
        }

        if (StringHelpers.IsBlank(value))
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069090860), StringResolver.GetString(-1069090968));
        }

        OptionElement tag = new OptionElement(value);

        string selected = tokenizedAttributes.GetAttributeValue(StringResolver.GetString(-1069076777));
        // Only an empty value or a value equal to the attribute's own name (ignoring case) counts as
        // selected; other values leave the option unselected.
        if (selected != null && (selected.Length == 0 || String.Equals(StringResolver.GetString(-1069076777), selected, StringComparison.OrdinalIgnoreCase)))
        {
            tag.IsSelected(true);
        }

        AttributeCollection.CopyAttributesExcept(tokenizedAttributes, tag.GetAttributes(), new string[] { StringResolver.GetString(-1069092860), StringResolver.GetString(-1069076777) });
        return tag;
    }
    #endregion y

}
