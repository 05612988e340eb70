/*
 * PDF save formats from Pdf 0 to Docx 9; Tiff and Tif share 2.
 */
namespace Galnoras.Engine.Documents
{
    public enum PdfSaveFormat
    {
        Pdf = 0,

        Xps,

        Tiff = 2,

        Tif = 2,

        Html,

        Jpeg,

        Jpg,

        Txt,

        Epub,

        Doc,

        Docx
    }
}
