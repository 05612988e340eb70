/*
 * Holds the options for one image export as plain fields behind get and set methods, with no range
 * or null checks. The constructor seeds resolution 100, the Jpeg filter and quality 1, and every
 * other field keeps its default. Storing bitmap info also switches the color mode to Bitmap, and
 * because the color mode setter is private, callers outside the class change the mode through that
 * call.
 */
using System.Drawing;
using System.IO;
using DraneZo;

internal sealed partial class ImageExportSettings
{
    private BitmapInfo bitmapInfo;
    private ColorMode colorMode;
    private Stream outputStream;
    private Image sourceImage;
    private int resolution;
    private bool useAlpha;
    private ImageFilterType filterType;
    private bool interlaced;
    private byte quality;
    private bool grayscale;
    private bool stripMetadata;

    public ImageExportSettings()
    {
        SetResolution(100);
        SetFilterType(ImageFilterType.Jpeg);
        SetQuality(1);
    }

    public BitmapInfo GetBitmapInfo()
    {
        return bitmapInfo;
    }

    /// <summary>
    /// The mode is set before the info is stored, so GetColorMode reports Bitmap even when the info
    /// passed is null.
    /// </summary>
    public void SetBitmapInfo(BitmapInfo info)
    {
        SetColorMode(ColorMode.Bitmap);
        bitmapInfo = info;
    }

    public ColorMode GetColorMode()
    {
        return colorMode;
    }

    private void SetColorMode(ColorMode mode)
    {
        colorMode = mode;
    }

    public Stream GetOutputStream()
    {
        return outputStream;
    }

    /// <summary>
    /// Keeps the caller's stream reference; nothing in this class opens, positions or disposes it.
    /// </summary>
    public void SetOutputStream(Stream stream)
    {
        outputStream = stream;
    }

    public Image GetSourceImage()
    {
        return sourceImage;
    }

    public void SetSourceImage(Image image)
    {
        sourceImage = image;
    }

    public int GetResolution()
    {
        return resolution;
    }

    public void SetResolution(int value)
    {
        resolution = value;
    }

    public bool GetUseAlpha()
    {
        return useAlpha;
    }

    public void SetUseAlpha(bool value)
    {
        useAlpha = value;
    }

    public ImageFilterType GetFilterType()
    {
        return filterType;
    }

    public void SetFilterType(ImageFilterType value)
    {
        filterType = value;
    }

    public bool IsInterlaced()
    {
        return interlaced;
    }

    public void SetInterlaced(bool value)
    {
        interlaced = value;
    }

    public byte GetQuality()
    {
        return quality;
    }

    /// <summary>
    /// Any byte value from 0 to 255 is stored exactly as given.
    /// </summary>
    public void SetQuality(byte value)
    {
        quality = value;
    }

    public bool IsGrayscale()
    {
        return grayscale;
    }

    public void SetGrayscale(bool value)
    {
        grayscale = value;
    }

    public bool IsStripMetadata()
    {
        return stripMetadata;
    }

    public void SetStripMetadata(bool value)
    {
        stripMetadata = value;
    }
}
