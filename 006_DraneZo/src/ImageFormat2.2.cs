/// <summary>
/// Image formats numbered 0 to 6: raster Bmp through Tiff, then the Emf and Wmf metafiles.
/// </summary>
internal enum ImageFormat2
{
    Bmp = 0,
    Jpeg = 1,
    Png = 2,
    Gif = 3,
    Tiff = 4,
    Emf = 5,
    Wmf = 6,
}
