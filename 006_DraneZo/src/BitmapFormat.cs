/// <summary>
/// Seven image container formats, numbered from Bmp as zero to Wmf as six.
/// </summary>
internal enum BitmapFormat
{
    Bmp,

    Jpeg,

    Png,

    Gif,

    Tiff,

    Emf,

    Wmf
}
