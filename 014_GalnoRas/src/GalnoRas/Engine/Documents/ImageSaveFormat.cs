/*
 * Image save format codes; Jpg and Jpeg have distinct values 0 and 1, while Tiff and Tif share 5.
 */
namespace Galnoras.Engine.Documents
{
#region ImageSaveFormat

    /// <summary>
    /// Image supported save formats.
    /// </summary>
    internal enum ImageSaveFormat
    {
        Jpg     = 0x0000,
        Jpeg    = 0x0001,
        Png     = 0x0002,
        Gif     = 0x0003,
        Bmp     = 0x0004,
        Tiff    = 0x0005,
        Tif     = 0x0005,
        Ico     = 0x0006,
        Pdf     = 0x0007
    }

#endregion
}
