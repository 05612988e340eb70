///<summary>Represents a node that accepts phrasing content.</summary>
internal sealed class TextNode : Element3
{
    #region Public Methods

    ///<summary>Initializes a new instance of the TextNode class.</summary>
    public TextNode() : base()
    {
    }
    #endregion Public Methods
    #region o

    public override string GetTagName()
    {
        return StringResolver.GetString(-1069091041);
    }

    ///<summary>Gets the type of this element as defined by the HTML5 specification.</summary>
    ///
    ///<value>The type of this element as defined by the HTML5 specification.</value>
    public override ElementCategory GetCategory()
    {
        return ElementCategory.None;
    }

    protected internal override void PrependText<T>(T a)
    {
        // Children must be phrasing content, checked against this element's tag name.
        HtmlNode.ValidateCategory<T>(StringResolver.GetString(-1069091041), a, ElementCategory.Phrasing);
    }
    #endregion o

    #region p
    ///<summary>Writes the state of this element into its attribute collection.</summary>
    ///<param name="a">The serialization options.</param>
    protected internal override void SyncAttributes(ISerializationOptions a)
    {
    }

    ///<summary>Creates a copy of this DOM element.</summary>
    ///
    ///<returns>an element that is a copy of this element.</returns>
    public override HtmlNode CloneNode()
    {
        TextNode clone = new TextNode();
        // There are no typed fields, so every attribute is copied as is.
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), null);
        return clone;
    }
    #endregion p
}
