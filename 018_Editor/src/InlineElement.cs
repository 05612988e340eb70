using System;

/// <summary>
/// Represents an inline element with 'FLOW' and 'PHRASING' categories.
/// </summary>
internal sealed class InlineElement : Element3
{
    /// <summary>
    /// Initializes a new instance of the <see cref="InlineElement"/>
    /// class.
    /// </summary>
    public InlineElement()
    {
    }

    /// <summary>
    /// The element name is the emphasis node name, although the class is named for any inline
    /// element.
    /// </summary>
    public override string Name
    {
        get
        {
            return Constants.EmphasisNodeName;
        }
    }

    /// <summary>
    /// Gets the content category of the <see cref="InlineElement"/> node. The expected
    /// value is 'FLOW' + 'PHRASING'.
    /// </summary>
    public override ElementCategory NodeCategory
    {
        get
        {
            return ElementCategory.Flow | ElementCategory.Phrasing;
        }
    }

    /// <summary>
    /// Verifies a node which is added to the node's children.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">The argument is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentException">The <paramref name="value"/> hasn't 'PHRASING' category.</exception>
    protected internal override void PrependText<T>(T value)
    {
        if (ValueValidator2.IsNull(value))
        {
            throw new System.ArgumentNullException(Resources.InvalidNodeAddition);
        }

        HtmlNode node = (HtmlNode)(object)value;
        if ((node.NodeCategory & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            object[] messagArgs = new object[] { Constants.ListingNodeCategoryMessagePart, Constants.EmphasisNodeName.ToUpperInvariant(), node.Name.ToUpperInvariant(), node.NodeCategory };
            throw new System.ArgumentException(
                String.Format(Resources.GenericArgumentExceptionMessage, messagArgs), Resources.ArgumentExceptionOccurenceLocation);
        }
    }

    protected internal override void SetAttributesCore(ISerializationOptions options)
    {
    }

    /// <summary>
    /// Clones the current node along with its attributes.
    /// </summary>
    /// <returns>A cloned <see cref="InlineElement"/> instance.</returns>
    public override HtmlNode Clone()
    {
        InlineElement node = new InlineElement();
        // Passing null as the exclusion list copies every attribute.
        AttributeCollection.CopyAttributesExcept(GetAttributes(), node.GetAttributes(), null);
        return node;
    }
}
