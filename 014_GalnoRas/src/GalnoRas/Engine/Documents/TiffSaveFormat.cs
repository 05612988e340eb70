/*
 * TIFF save format codes; Jpg and Jpeg are distinct at 0 and 1, while Tiff and Tif both equal 5.
 */
namespace Galnoras.Engine.Documents
{
#region TiffSaveFormat

    /// <summary>
    /// TIFF supported save formats.
    /// </summary>
    internal enum TiffSaveFormat
    {
        Jpg     = 0x0000,
        Jpeg    = 0x0001,
        Png     = 0x0002,
        Gif     = 0x0003,
        Bmp     = 0x0004,
        Tiff    = 0x0005,
        Tif     = 0x0005,
        Pdf     = 0x0006
    }

#endregion
}
