/*
 * Pairs an image item with a rectangle; the bounds are fixed at construction, while SetElement can
 * replace the item.
 */
using System.Drawing;

internal sealed class ElementBounds
{
    private ImageItem2 element;

    private RectangleF bounds;

    public ElementBounds(ImageItem2 a, RectangleF b)
    {
        this.element = a;
        this.bounds = b;
    }

    public ImageItem2 GetElement()
    {
        return this.element;
    }

    public RectangleF GetBounds()
    {
        return this.bounds;
    }

    public void SetElement(ImageItem2 a)
    {
        this.element = a;
    }
}
