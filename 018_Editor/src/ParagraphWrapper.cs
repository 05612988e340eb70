/*
 * Shape context around an Aspose.Slides paragraph. Content is built once in the constructor, after
 * the paragraph has been stored.
 */
using Aspose.Slides;

internal sealed partial class ParagraphWrapper : ShapeContext
{
    private readonly IParagraph paragraph;

    public ParagraphWrapper(ShapeContext context, NodeBase node, IParagraph paragraph) : base(context, node)
    {
        this.paragraph = paragraph;
        content = BuildContent(this);
    }
}
