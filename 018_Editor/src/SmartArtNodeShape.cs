/*
 * Binds a SmartArt node and its child shapes to slide text. BindText adds a child node for this
 * shape, builds a binder for each child element, and hands formatter binders the matching node
 * shape and text frame.
 */
using Aspose.Slides;
using Aspose.Slides.SmartArt;

internal sealed class SmartArtNodeShape : SmartArtShape, ISlideTextBinder
{
    public SmartArtNodeShape(ShapeBase2 shape, NodeWrapper node)
        : base(shape, node)
    {
    }

    internal override ISmartArtNodeCollection GetChildNodes()
    {
        if (!(GetParent() is SmartArtStyler))
        {
            return GetParent2().GetNode().ChildNodes;
        }
        return base.GetChildNodes();
    }

    public void BindText(ISlideComponent component, ITextFrame textFrame = null)
    {
        SetNode(AddChildNode(this));
        for (int i = 0; i < GetShape().ChildElementCount(); i++)
        {
            // Element children are fetched one-based with i + 1, while the node's Shapes list is
            // read zero-based at i.
            Element3 child = GetShape().GetElementChild(i + 1) as Element3;
            ISlideTextBinder binder = CreateNode(this, child);
            if (binder is SmartArtShapeFormatter && i < GetNode().Shapes.Count)
            {
                ISmartArtShape shape = GetNode().Shapes[i];
                binder.BindText(shape, GetNode().TextFrame);
            }
            binder?.BindText(null, null);
        }
    }
}
