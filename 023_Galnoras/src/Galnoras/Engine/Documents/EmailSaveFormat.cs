/*
 * Email save formats from Msg 0; Jpg and Jpeg share 5.
 */
namespace Galnoras.Engine.Documents
{
    public enum EmailSaveFormat
    {
        Msg = 0,

        Eml,

        Emlx,

        Mht,

        Pdf,

        Jpg = 5,

        Jpeg = 5
    }
}
