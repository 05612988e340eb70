using System;

/// <summary>
/// Represents node's text.
/// </summary>
internal sealed class TextElement2 : Element3
{
    public TextElement2()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextElement2"/>
    /// class.
    /// </summary>
    /// <param name="value">
    /// The string value.
    /// </param>
    public TextElement2(string value)
    {
        // Null or empty text adds no child at all, so it leaves the same tree as the parameterless
        // constructor.
        if (!String.IsNullOrEmpty(value))
        {
            base.Append(value);
        }
    }

    public override string Name
    {
        get
        {
            return "TextSpan";
        }
    }

    /// <summary>
    /// Gets the content category of the <see cref="TextElement2"/> node. The expected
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
            throw new ArgumentNullException(Resources.InvalidNodeAddition);
        }

        HtmlNode node = (HtmlNode)(object)value;
        if ((node.NodeCategory & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            if (node.Name.Equals(Constants.BreakNodeName, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            object[] messagArgs = new object[] { Constants.ListingNodeCategoryMessagePart, Constants.TextSpanCategoryName, node.Name.ToUpperInvariant(), node.NodeCategory };
            throw new ArgumentException(
                String.Format(Resources.GenericArgumentExceptionMessage, messagArgs), Resources.ArgumentExceptionOccurenceLocation);
        }
    }

    protected internal override void SetAttributesCore(ISerializationOptions options)
    {
    }

    /// <summary>
    /// Clones the current node along with its attributes.
    /// </summary>
    /// <returns>A cloned <see cref="TextElement2"/> instance.</returns>
    public override HtmlNode Clone()
    {
        // Only attributes are cloned; text added through the constructor is not copied.
        TextElement2 node = new TextElement2();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), node.GetAttributes(), null);
        return node;
    }
}
