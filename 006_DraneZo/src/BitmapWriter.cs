/*
 * Collects pixels into an in-memory bitmap and, on disposal, encodes it as PNG and stores the
 * bytes into the target EditableImage. Callers copy pixel areas first; Dispose is the step that
 * publishes the result, so until then the image receives nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal sealed class BitmapWriter : IDisposable
{
    private readonly EditableImage _image;

    private readonly Bitmap _bitmap;

    public BitmapWriter(Size size, EditableImage image)
    {
        _image = image;
        _bitmap = new Bitmap(size.Width, size.Height);
    }

    public void CopyPixels(int[] pixels, Rectangle area)
    {
        EditableImage.CopyPixels(_bitmap, pixels, area);
    }

    public void Dispose()
    {
        Save(ImageCompression.Auto, ImageFormat.Png);
        _bitmap.Dispose();
    }

    private void Save(ImageCompression compression, ImageFormat format)
    {
        _image.SetOutputFormat(compression);
        using (MemoryStream stream = new MemoryStream())
        {
            _bitmap.Save(stream, format);
            _image.SetBytes(stream.ToArray());
            // Bitmap output gets a further pass through ManagedImage.ReturnBytes after the raw
            // bytes are stored; Dispose passes PNG, so this branch is not taken from there.
            if (format.Equals(ImageFormat.Bmp))
            {
                _image.SetBytes(ManagedImage.ReturnBytes(_image.GetBytes()));
            }
        }
    }
}
