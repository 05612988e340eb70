/*
 * Slides save format codes with three shared pairs: Pps and Ppt at 0, Tif and Tiff at 5, Jpeg and
 * Jpg at 6.
 */
namespace Galnoras.Engine.Documents
{
#region SlidesSaveFormat

    /// <summary>
    /// Slides supported save formats.
    /// </summary>
    internal enum SlidesSaveFormat
    {
        Pps     = 0x0000,
        Ppt     = 0x0000,
        Pdf     = 0x0001,
        Xps     = 0x0002,
        Pptx    = 0x0003,
        Ppsx    = 0x0004,
        Tif     = 0x0005,
        Tiff    = 0x0005,
        Jpeg    = 0x0006,
        Jpg     = 0x0006
    }

#endregion
}
