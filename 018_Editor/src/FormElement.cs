using System;

///<summary>Represents a form element that only accepts flow content as children.</summary>
internal sealed class FormElement : Element3
{
    ///<summary>Initializes a new instance of the FormElement class.</summary>
    public FormElement() : base()
    {
    }

    #region P

    ///<summary>Writes the state of this element into its attribute collection.</summary>
    ///<param name="a">The serialization options.</param>
    protected internal override void SyncAttributes(ISerializationOptions a)
    {
    }

    ///<summary>Creates a copy of this DOM element.</summary>
    ///
    ///<returns>An element that is a copy of this element.</returns>
    public override HtmlNode CloneNode()
    {
        FormElement clone = new FormElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), null);
        return clone;
    }
    #endregion P

    #region V

    protected internal override void PrependText<T>(T a)
    {
        if (ValueValidator2.IsNull(a))
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069093979));
        }

        // anything contained within this element must be a flow element
        if ((a.GetCategory() & ElementCategory.Flow) != ElementCategory.Flow)
        {
            // The form's own tag name is upper-cased for the message, in the same way as the
            // child's.
            throw new ArgumentException(string.Format(StringResolver.GetString(-1069104717), StringResolver.GetString(-1069103964), StringResolver.GetString(-1069093973).ToUpperInvariant(), a.GetTagName().ToUpperInvariant(), a.GetCategory()), StringResolver.GetString(-1069093966));
        }
    }

    ///<summary>Gets the type of this element as defined by the HTML5 specification.</summary>
    ///
    ///<value>The type of this element as defined by the HTML5 specification.</value>
    public override ElementCategory GetCategory()
    {
        // The form reports no category, so it fails the Flow check in other forms and in headings
        // and cannot be nested in them.
        return ElementCategory.None;
    }
    #endregion V

    #region Y

    ///<summary>Gets the tag name of this DOM element.</summary>
    ///
    ///<value>The tag name of this DOM element.</value>
    public override string GetTagName()
    {
        return StringResolver.GetString(-1069093973);
    }
    #endregion Y
}
