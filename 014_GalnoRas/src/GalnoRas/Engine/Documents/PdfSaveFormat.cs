/*
 * PDF save format codes; Tiff and Tif share 2, but Jpeg and Jpg are distinct at 4 and 5, so a
 * switch must handle both.
 */
namespace Galnoras.Engine.Documents
{
#region PdfSaveFormat

    /// <summary>
    /// PDF supported save formats.
    /// </summary>
    internal enum PdfSaveFormat
    {
        Pdf     = 0x0000,
        Xps     = 0x0001,
        Tiff    = 0x0002,
        Tif     = 0x0002,
        Html    = 0x0003,
        Jpeg    = 0x0004,
        Jpg     = 0x0005,
        Txt     = 0x0006,
        Epub    = 0x0007,
        Doc     = 0x0008,
        Docx    = 0x0009,
        Png     = 0x000a
    }

#endregion
}
