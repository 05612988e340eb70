using Aspose.Slides;

/// <summary>
/// Represents a group shape item.
/// </summary>
internal sealed class GroupShapeItem : StyledNodeBase, IGroupContainer
{
    #region Fields

    /// <summary>
    /// The group shape
    /// </summary>
    private IGroupShape element;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="GroupShapeItem"/> class.
    /// </summary>
    /// <param name="context">The shape context.</param>
    /// <param name="node">The node.</param>
    public GroupShapeItem(ShapeContext context, NodeBase node)
        : base(context, node)
    {
    }
    #endregion
}
