internal enum ImageFormat2
{
    /// <summary>
    /// Windows Bitmap.
    /// </summary>
    Bmp,

    /// <summary>
    /// JPEG image format.
    /// </summary>
    Jpeg,

    /// <summary>
    /// Portable Network Graphics.
    /// </summary>
    Png,

    /// <summary>
    /// Graphics Interchange Format, mostly used for indexed pictures.
    /// </summary>
    Gif,

    /// <summary>
    /// Tagged image format.
    /// </summary>
    Tiff,

    /// <summary>
    /// Enhanced metafile, used by Windows.
    /// </summary>
    Emf,

    /// <summary>
    /// Windows Metafile Format
    /// </summary>
    Wmf
}
