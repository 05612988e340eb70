/*
 * Visitor node that keeps a drawn image with its bounding box, resolution and the Do or ID
 * operator that produced it.
 */
using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Image drawn by a Do or ID operator.
/// </summary>
internal sealed class ImageDrawing2 : TextFragmentBase
{
    internal readonly XImage Image;

    internal readonly Do DoOperator;

    internal readonly ID InlineImageOperator;

    public ImageDrawing2(XImage image, Operator op, Rectangle bbox, int xres, int yres) : base(bbox, xres, yres)
    {
        this.Image = image;
        // The as casts set DoOperator only for a Do and InlineImageOperator only for an ID; any
        // other operator, or null, leaves both null.
        DoOperator = op as Do;
        InlineImageOperator = op as ID;
    }

    public override void Accept(IVisitor2 visitor)
    {
        visitor.VisitImage(this);
    }
}
