/*
 * Wraps an image as a drawable whose size is the image plus its padding. Its single child is an
 * EditableImage that is built lazily and placed inside the padding.
 */
using System.Drawing;

internal sealed class ImageItem2 : DrawableElement
{
    private readonly Image image;
    private EditableImage label;

    public ImageItem2(Image image, Orientation2 padding)
    {
        this.image = image;
        SetPadding(padding);
    }

    public override SizeF GetSize()
    {
        Size size = image.Size;
        // For example, a 100x50 image with padding left 2, right 3, top 4 and bottom 5 gives a
        // size of 105x59.
        return new SizeF(size.Width + GetPadding().Left + GetPadding().Right, size.Height + GetPadding().Top + GetPadding().Bottom);
    }

    public override Node5[] GetChildren()
    {
        return new Node5[] { GetLabel() };
    }

    public EditableImage GetLabel()
    {
        // The child is built once, from the location and padding at the first call. Later changes
        // to either do not move the cached child.
        if (label == null)
        {
            PointF location = GetLocation();
            PointF position = new PointF(location.X + GetPadding().Left, location.Y + GetPadding().Top);
            label = new EditableImage(position, image.Size, image);
        }
        return label;
    }
}
