/*
 * Styled group-container node whose constructor only forwards context and parent to its base.
 */
using Aspose.Slides.SmartArt;

internal sealed class SmartArtShape : StyledNodeBase, IGroupContainer
{
    private ISmartArt smartArt;
    public SmartArtShape(ShapeContext context, NodeBase parent) 
        : base(context, parent)
    {
    }
}
