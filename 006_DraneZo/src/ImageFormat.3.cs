/// <summary>
/// Names raster and vector image file formats.
/// </summary>
internal enum ImageFormat
{
    Bmp = 0,
    Jpeg = 1,
    Png = 2,
    Gif = 3,
    Tiff = 4,
    Emf = 5,
    Wmf = 6
}
