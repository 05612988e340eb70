/// <summary>
/// Detects an image's format and reads its size from the buffer once in the constructor, then
/// serves them through getters; GetRowCount returns the width, GetColumnCount the height, and
/// Dispose does nothing.
/// </summary>
internal sealed class ArchiveReader3 : IImageDecoder2,
    System.IDisposable
{
    private readonly ImageFormat3 imageKind;
    private readonly PixelRect size;
    public ArchiveReader3(byte[] buffer)
    {
        this.imageKind = ImageCodec.DetectImageKind(buffer);
        // Reading the size takes the detected kind, so detection has to run first.
        this.size = ImageCodec.ReadSizeByKind(buffer, this.imageKind);
    }
    public ImageFormat3 GetHeader()
    {
        return this.imageKind;
    }
    public int GetRowCount()
    {
        return this.size.GetWidth();
    }
    public int GetColumnCount()
    {
        return this.size.GetHeight();
    }
    public float GetDpiX()
    {
        return (float)size.GetDpiX();
    }
    public float GetDpiY()
    {
        return (float)size.GetDpiY();
    }
    public void Dispose()
    {
    }
}
