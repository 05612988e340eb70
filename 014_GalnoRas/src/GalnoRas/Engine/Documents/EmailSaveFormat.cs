/*
 * Email save format codes 0 to 5; Jpg and Jpeg both equal 5 and so are interchangeable.
 */
namespace Galnoras.Engine.Documents
{
#region EmailSaveFormat

    /// <summary>
    /// Email supported save formats.
    /// </summary>
    internal enum EmailSaveFormat
    {
        Msg     = 0x0000,
        Eml     = 0x0001,
        Emlx    = 0x0002,
        Mht     = 0x0003,
        Pdf     = 0x0004,
        Jpg     = 0x0005,
        Jpeg    = 0x0005
    }

#endregion
}
