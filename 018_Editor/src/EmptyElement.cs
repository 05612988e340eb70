/// <summary>
/// Represents an element without content category.
/// </summary>
internal sealed class EmptyElement : StringContentElement
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EmptyElement"/> class.
    /// </summary>
    public EmptyElement()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EmptyElement"/> class.
    /// </summary>
    /// <param name="commentTextValue">The text value.</param>
    public EmptyElement(string commentTextValue)
        : base(commentTextValue)
    {
    }

    public override string Name
    {
        get
        {
            return Constants.CommentPoint;
        }
    }

    /// <summary>
    /// Gets the content category of the <see cref="EmptyElement"/> node. The expected
    /// value is 'NONE'.
    /// </summary>
    public override ElementCategory NodeCategory
    {
        get
        {
            return ElementCategory.None;
        }
    }

    protected internal override void SetAttributesCore(ISerializationOptions options)
    {
    }

    /// <summary>
    /// Clones the current node along with its value and attributes.
    /// </summary>
    /// <returns>A cloned <see cref="EmptyElement"/> instance.</returns>
    public override HtmlNode Clone()
    {
        EmptyElement node = new EmptyElement();
        // Unlike the attribute-only clones of the other elements, the text value is copied too.
        node.Value = Value;
        AttributeCollection.CopyAttributesExcept(GetAttributes(), node.GetAttributes(), null);
        return node;
    }
}
