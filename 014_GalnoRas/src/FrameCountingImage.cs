/// <summary>
/// Reports page counts for loaded images. Non-TIFF images always count as one page. A TIFF counts
/// its frames, falling back to one when the document is not a TiffImage or reading its frames
/// throws.
/// </summary>
internal abstract class FrameCountingImage : LoadedDocument<SelneNo.Image>
{
    protected FrameCountingImage(ConvertRequestBuilder request, LoadSettings settings) : base(request, settings)
    {
    }

    private int GetFrameCount()
    {
        try
        {
            return (GetDocument() is SelneNo.FileFormats.Tiff.TiffImage tiffImage) ? tiffImage.Frames.Length : 1;
        }
        catch
        {
            return 1;
        }
    }

    public override int GetPageCount2()
    {
        return (GetDocument().FileFormat != SelneNo.FileFormat.Tiff) ? 1 : GetFrameCount();
    }
}
