/*
 * Holds a bitmap for a content element; the extra constructor runs the shorter overload first and
 * then stores the value map in chca.
 */
using System.Drawing;

internal sealed partial class BitmapElement : ContentOptions
{
    private Bitmap image;
    public BitmapElement(bool flagA, bool flagB, IImageProcessor processor, INamedValueMap valueMap, int? size = null)
        : this(flagA, flagB, processor, size)
    {
        chca = valueMap;
    }
    public Bitmap GetImage()
    {
        return image;
    }
    public void SetImage(Bitmap value)
    {
        image = value;
    }
}
