/*
 * Holds a watermark image and its placement rectangle, which defaults to the image's own size at
 * the origin.
 */
namespace DraneZo;

public class Watermark
{
    private readonly System.Drawing.Image _image;
    private readonly Rectangle _position;

    public Watermark(System.Drawing.Image image, Rectangle rect)
    {
        _image = image;
        _position = rect;
    }

    public Watermark(System.Drawing.Image image)
    {
        _image = image;
        // Reads Width and Height, so the image must be non-null here; for example, a 200×100 image
        // spans 0..200 by 0..100.
        _position = new Rectangle(0.0, 0.0, image.Width, image.Height, true);
    }

    public System.Drawing.Image Image    => _image;
    public Rectangle    Position => _position;
    public bool          Available => _image != null;
}
