/*
 * A leaf content node that draws by passing its clip and an offset to its parent, and that prints
 * its base text inside a tagged label.
 */
using System.Text;

internal sealed class ContentElement: ContentNodeBase
{
    public override bool IsTerminal()
    {
        return true;
    }

    public override void Render(IntVector3 offset)
    {
        IDrawingVisitor drawingVisitor = GetParentNode() as IDrawingVisitor;
        // If the parent is not a drawing visitor, Render does nothing.
        if (drawingVisitor != null)
        {
            drawingVisitor.VisitClip(GetClip(), offset);
        }
    }

    public override string ToString()
    {
        var builder = new StringBuilder("XmlTaggedText [");
        builder.Append(base.ToString());
        builder.Append(']');
        return builder.ToString();
    }
}
