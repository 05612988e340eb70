/// <summary>
/// Lists seven image formats numbered 0 to 6, starting with Bmp.
/// </summary>
internal enum ImageFormat2 : int
{
    Bmp = 0,
    Jpeg = 1,
    Png = 2,
    Gif = 3,
    Tiff = 4,
    Emf = 5,
    Wmf = 6,
}
