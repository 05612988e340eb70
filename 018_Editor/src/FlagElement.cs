/*
 * Defines a node with both flow and phrasing categories whose tag name is fixed at construction:
 * ListItemRootTagName with Constants.Only appended when no content-container div is used, or
 * ListItemRootTagName alone otherwise. Added children are checked for the phrasing category. The
 * node writes no attributes of its own, and Clone carries over the flag plus every attribute.
 */
using System;

/// <summary>
/// Represents an element whose name depends on whether a content container is used.
/// </summary>
internal sealed class FlagElement : Element3
{
    /// <summary>
    /// Fixed for the node's lifetime; Clone passes it on so that the copy reports the same Name.
    /// </summary>
    private readonly bool useContentContainerDiv;

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="FlagElement"/> class.
    /// </summary>
    /// <param name="useContentContainerDiv">Whether to use content container div.</param>
    internal FlagElement(bool useContentContainerDiv)
    {
        this.useContentContainerDiv = useContentContainerDiv;
    }

    #endregion

    #region Properties

    /// <inheritdoc />
    public override string Name
    {
        get
        {
            // false gives ListItemRootTagName + Only, and true gives ListItemRootTagName alone.
            return this.useContentContainerDiv == false ? Constants.ListItemRootTagName + Constants.Only : Constants.ListItemRootTagName;
        }
    }

    /// <inheritdoc />
    public override ElementCategory NodeCategory
    {
        get
        {
            return ElementCategory.Flow | ElementCategory.Phrasing;
        }
    }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected internal override void PrependText<T>(T value)
    {
        if (ValueValidator2.IsNull(value))
        {
            throw new System.ArgumentNullException(Resources.InvalidNodeAddition);
        }

        HtmlNode node = (HtmlNode)(object)value;
        // Only the Phrasing bit is tested, so a child that also carries Flow, such as another
        // FlagElement, is accepted, while a child whose category lacks Phrasing is rejected with
        // an ArgumentException.
        if ((node.NodeCategory & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            object[] messagArgs = new object[] { Constants.ListingNodeCategoryMessagePart, Constants.PhrasingTagName, node.Name.ToUpperInvariant(), node.NodeCategory };
            throw new System.ArgumentException(
                String.Format(Resources.GenericArgumentExceptionMessage, messagArgs), Resources.ArgumentExceptionOccurenceLocation);
        }
    }

    /// <inheritdoc />
    protected internal override void SetAttributesCore(ISerializationOptions options)
    {
    }

    /// <inheritdoc />
    public override HtmlNode Clone()
    {
        FlagElement node = new FlagElement(this.useContentContainerDiv);
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), node.GetAttributes(), null);
        return node;
    }

    #endregion
}
