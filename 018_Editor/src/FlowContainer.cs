using System;

/// <summary>
/// Represents a division DOM node.
/// </summary>
internal sealed class FlowContainer : SectioningElementBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FlowContainer"/>
    /// class.
    /// </summary>
    public FlowContainer()
    {
    }

    public override string Name
    {
        get
        {
            return Constants.DivisionNodeName;
        }
    }

    /// <summary>
    /// Gets the content category of the <see cref="FlowContainer"/> node. The expected
    /// value is 'FLOW'.
    /// </summary>
    public override ElementCategory NodeCategory
    {
        get
        {
            return ElementCategory.Flow;
        }
    }

    /// <summary>
    /// Verifies a node which is added to the node's children.
    /// </summary>
    /// <remarks>
    /// The node to add must have 'FLOW' category and can't be a page layout or another division.
    /// </remarks>
    /// <exception cref="System.ArgumentException">The <paramref name="value"/> can't be nested.</exception>
    protected internal override void PrependText<T>(T value)
    {
        HtmlNode.ValidateCategory<T>(Constants.DivisionNodeName, value, ElementCategory.Flow);
        Type valueType = value.GetType();
        if (valueType == typeof(ContainerElement2) || valueType == typeof(FlowContainer))
        {
            throw new ArgumentException(String.Format(Resources.InvalidHierarchicalNodeAdditionFormat, ((HtmlNode)(object)value).Name), Resources.DivisionArgumentExceptionLocation);
        }
    }

    /// <summary>
    /// Clones the current node along with its attributes.
    /// </summary>
    /// <returns>A cloned <see cref="FlowContainer"/> instance.</returns>
    public override HtmlNode Clone()
    {
        FlowContainer node = new FlowContainer();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), node.GetAttributes(), null);
        return node;
    }
}
