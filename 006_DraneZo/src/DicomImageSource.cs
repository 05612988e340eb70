/// <summary>
/// Wraps an ImageSource as a single-frame DICOM-format image. The constructor records the page
/// index and dimensions, then adds one StreamFrame built from the same source. SetSize can later
/// change the width and height, but pixelCount stays the area of the source bounds taken at
/// construction. Loading from a stream throws, and saving writes nothing.
/// </summary>
internal sealed class DicomImageSource : ImageBase {
    private int width;
    private int height;
    private int pixelCount;
    private int pageIndex;

    public DicomImageSource(ImageSource source, int pageIndex, ImageOptions options) {
        SetSource(source);
        // pageIndex must be set before CreateFrame, because the frame is built with it.
        this.pageIndex = pageIndex;
        height = source.GetHeight();
        width = source.GetWidth();
        // The pixel count comes from the source's bounds rather than from the width and height
        // read just above.
        pixelCount = source.GetBounds().GetWidth() * source.GetBounds().GetHeight();
        CreateFrame(source, options);
    }
    public int GetPageIndex() {
        return pageIndex;
    }
    public override int GetWidth() {
        return width;
    }
    public override int GetHeight() {
        return height;
    }
    public override int GetPixelCount() {
        return pixelCount;
    }
    public override ImageFormat GetFormat() {
        return ImageFormat.Dicom;
    }
    protected override void SetSize(int newWidth, int newHeight) {
        width = newWidth;
        height = newHeight;
    }
    protected override void LoadFromStream(System.IO.Stream stream) {
        throw new System.NotImplementedException(ResourceStrings.GetString(1901124131));
    }
    protected override void SaveToStream(System.IO.Stream stream) {
    }
    private void CreateFrame(ImageSource source, ImageOptions options) {
        AddFrame(new StreamFrame(source, pageIndex, options));
    }
}
