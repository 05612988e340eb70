/// <summary>
/// Implicit values start at 0 with Bmp, so order fixes each number.
/// </summary>
internal enum ImageFileFormat
{
    Bmp,
    Jpeg,
    Png,
    Gif,
    Tiff,
    Emf,
    Wmf,
}
