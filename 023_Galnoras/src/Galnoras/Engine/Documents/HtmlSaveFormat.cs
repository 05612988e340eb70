/*
 * HTML save formats Htm 0 through Jpg 4, with Jpeg 3 and Jpg 4 kept distinct.
 */
namespace Galnoras.Engine.Documents
{
    public enum HtmlSaveFormat
    {
        Htm = 0,

        Html,

        Pdf,

        Jpeg,

        Jpg
    }
}
