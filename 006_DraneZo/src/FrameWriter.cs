using System;

/// <summary>
/// An image whose pixels go to an ImageWriter built from WriterSettings of the given size. The
/// constructor stores width and height before SetImage, which needs them for the settings. Pixel
/// writes and color-map changes are forwarded to that writer, and bit depth is fixed at 32.
/// </summary>
internal sealed class FrameWriter : ImageBase2
{
    private int width;
    private int height;
    private ImageWriter writer;

    internal FrameWriter(ImageBase2 aImage, int aWidth, int aHeight)
    {
        width = aWidth;
        height = aHeight;

        SetImage(aImage);
    }

    private void SetImage(ImageBase2 aImage)
    {
        // The variable holds the settings object first and then the writer, so the catch disposes
        // whichever one exists when a step fails, then rethrows.
        ImageWriter aDirectImaging = null;
        try
        {
            aDirectImaging = new WriterSettings(width, height, GetBitsPerPixel(), GetHorizontalResolution());
            aDirectImaging = ((WriterSettings)aDirectImaging).CreateWriter(aImage);
            writer = aDirectImaging;
            InitFrame(writer);

            if (aImage != null)
                SetPixelColor(aImage);
        }
        catch
        {
            if (aDirectImaging is IDisposable)
                ((IDisposable)aDirectImaging).Dispose();
            throw;
        }
    }

    public override int Width
    {
        get
        {
            return width;
        }
    }
    public override int Height
    {
        get
        {
            return height;
        }
    }
    public override int BitDepth
    {
        get
        {
            return 32;
        }
    }

    protected override void WriteRegion(Bounds2 aRect, int[] aPixels)
    {
        writer.WritePixels(aRect, aPixels);
    }

    protected override void ApplyTransform(ColorMap aSource, ColorMap aTarget)
    {
        writer.ApplyColorMap(aTarget);
        base.ApplyTransform(aSource, aTarget);
    }

    private void SetPixelColor(ErrorReporter image)
    {
    }
}
