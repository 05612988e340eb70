/*
 * Wraps a Bitmap together with its matrix, an ownership flag and a mode byte that starts at 255.
 */
using System.Drawing;
using System.IO.Compression;

internal sealed class ImageResource : IByteCursor, IProducer<System.Drawing.Bitmap>, System.IDisposable
{
    private System.Drawing.Bitmap _image;
    private IMatrix _matrix;
    private readonly bool _isOwned;
    private byte _greyscale = 255;

    /// <summary>
    /// Used by Duplicate to share an existing Bitmap rather than converting a source again.
    /// </summary>
    private ImageResource(System.Drawing.Bitmap image, IMatrix matrix, bool isOwned = false)
    {
        if (image == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581116298));
        }

        _image = image;
        _matrix = matrix;
        _isOwned = isOwned;
    }

    public ImageResource(IImageSource2 source, IMatrix matrix, bool isOwned = false)
    {
        if (source == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581116319));
        }

        _image = source.ToBitmap();
        _matrix = matrix;
        _isOwned = isOwned;
    }

    public bool IsOwned()
    {
        return _isOwned;
    }

    public System.Drawing.Bitmap Produce()
    {
        return _image;
    }

    public byte GetMode()
    {
        return _greyscale;
    }

    public void SetMode(byte mode)
    {
        _greyscale = mode;
    }

    public IMatrix GetRenderOptions()
    {
        return _matrix;
    }

    /// <summary>
    /// The copy shares the same Bitmap instance and ownership flag, but its mode restarts at 255;
    /// disposing either one disposes the bitmap for both.
    /// </summary>
    public IByteCursor Duplicate()
    {
        var imageable = new ImageResource(_image, _matrix, IsOwned());
        return imageable;
    }

    /// <summary>
    /// Disposes the bitmap whatever the ownership flag says, then drops the reference.
    /// </summary>
    public void Dispose()
    {
        _image.Dispose();
        _image = null;
    }
}
