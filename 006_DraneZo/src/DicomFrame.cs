/*
 * Wraps a CompositeImage as a ColorFormat.Dicom frame: the constructor copies the image's width
 * and height, stores the product of the reader's frpi() and frpj() as the pixel count, and passes
 * an slc built from the image, bitsPerComponent and options to fezt. Loading from a stream throws
 * NotSupportedException.
 */
using System;
using System.IO;

/// <exclude/>
internal sealed partial class DicomFrame : ImageBase
{
    /// <exclude/>
    public DicomFrame(CompositeImage image, int bitsPerComponent, ReadOptions options)
    {
        fbcz(image);
        bado = bitsPerComponent;
        badm = image.Height();
        badl = image.Width();
        badn = image.GetReader().frpi() * image.GetReader().frpj();
        AttachReader(image, options);
    }

    /// <exclude/>
    public int FrameIndex()
    {
        // Returns the bitsPerComponent value passed to the constructor.
        return bado;
    }

    /// <exclude/>
    public override int Width()
    {
        return badl;
    }

    /// <exclude/>
    public override int Height()
    {
        return badm;
    }

    /// <exclude/>
    public override int PixelCount()
    {
        return badn;
    }

    /// <exclude/>
    public override ColorFormat Format()
    {
        return ColorFormat.Dicom;
    }

    /// <exclude/>
    protected override void SetSize(int width, int height)
    {
        // The stored pixel count is not recomputed here.
        badl = width;
        badm = height;
    }

    /// <exclude/>
    protected override void LoadStream(Stream stream)
    {
        throw new NotSupportedException(StringTable.ypf(1422888822));
    }

    /// <exclude/>
    protected override void SaveStream(Stream stream)
    {
    }

    private void AttachReader(CompositeImage image, ReadOptions options)
    {
        fezt(new slc(image, bado, options));
    }
}
