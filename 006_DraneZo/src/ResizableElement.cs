/*
 * Layout container whose size is its spacing by its outer height. Children built through the style
 * set's factory are added to it before they are returned. The copy method builds a new element
 * from the spacing, padding and style set, then carries over the location and, when set, the
 * owner.
 */
using System.Drawing;

internal partial class ResizableElement : LayoutContainer
{
    [System.Runtime.CompilerServices.SpecialName]
    public override SizeF GetSize()
    {
        ResizableElement i = this;
        // The width comes from the spacing field, not from a measured width.
        return new SizeF(i.spacing, i.GetOuterHeight());
    }

    public virtual StackedLayoutBox CreateGraphic(float a, Orientation2 b)
    {
        // The factory-built box becomes a child before the caller sees it.
        StackedLayoutBox result = styleSet.dgym().__n79831cd6c6885343100a051e(b, a, this);
        AddChild(result);
        return result;
    }

    public virtual ImageItem2 CreateImageElement(Image a, Orientation2 b)
    {
        ImageItem2 result = styleSet.dgym().__n8711a2d3fb4a74974a61b7d4(a, b);
        AddChild(result);
        return result;
    }

    public override LayoutContainer __ne282bacd809af320ebc71963()
    {
        ResizableElement instance = new(spacing, GetPadding(), styleSet);
        instance.SetLocation2(GetLocation());
        // The owner is copied only when one is set, so a copy of an unowned element keeps whatever
        // owner the constructor gives it.
        if (GetOwner() != null)
        {
            instance.SetOwner(GetOwner());
        }

        return instance;
    }
}
