///<summary>Represents a sectioning container element.</summary>
internal sealed class ElementContainer : SectioningElementBase
{
    #region Public Methods

    ///<summary>Initializes a new instance of the ElementContainer class.</summary>
    public ElementContainer() : base()
    {
    }
    #endregion Public Methods
    #region f

    ///<summary>Gets the tag name of this DOM element.</summary>
    ///
    ///<value>The tag name of this DOM element.</value>
    public override string GetTagName()
    {
        return StringResolver.GetString(-1069087558);
    }

    ///<summary>Creates a copy of this DOM element.</summary>
    ///
    ///<returns>An element that is a copy of this element.</returns>
    public override HtmlNode CloneNode()
    {
        ElementContainer clone = new ElementContainer();
        // The clone gets attributes only; children are not copied.
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), null);
        return clone;
    }
    #endregion f
}
