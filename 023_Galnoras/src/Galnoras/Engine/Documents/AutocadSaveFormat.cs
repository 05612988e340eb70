/*
 * CAD output formats from Dxf 0; Jpg and Jpeg share 3, and Png is 4.
 */
namespace Galnoras.Engine.Documents
{
    public enum AutocadSaveFormat
    {
        Dxf,
        Dwg,
        Pdf,
        Jpg = 3,
        Jpeg = 3,
        Png = 4
    }
}
