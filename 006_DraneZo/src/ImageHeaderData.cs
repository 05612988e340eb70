/// <summary>
/// Mutable header record for a raster image: version, file and header sizes, data offset,
/// dimensions, image size, resolutions, planes, compression, bits per pixel and color count.
/// </summary>
sealed class ImageHeaderData
{
    public int Version;
    public long FileSize;
    public int HeaderSize;
    public long DataOffset;
    public long Width;
    public long Height;
    public long ImageSize;
    public long HorizontalResolution;
    public long VerticalResolution;
    public int Planes;
    public int Compression;
    public int BitsPerPixel;
    public int ColorCount;
}
