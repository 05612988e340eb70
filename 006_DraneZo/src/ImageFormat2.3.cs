/// <summary>
/// Lists seven image file formats: BMP, JPEG, PNG, GIF, TIFF, EMF and WMF.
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
