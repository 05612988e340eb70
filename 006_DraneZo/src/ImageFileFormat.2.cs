/// <summary>
/// Image file formats, with raster formats Bmp through Tiff followed by the Emf and Wmf metafile
/// formats.
/// </summary>
internal enum ImageFileFormat : int
{
    Bmp = 0,
    Jpeg = 1,
    Png = 2,
    Gif = 3,
    Tiff = 4,
    Emf = 5,
    Wmf = 6,
}
