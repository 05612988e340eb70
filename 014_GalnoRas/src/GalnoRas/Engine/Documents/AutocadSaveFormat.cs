/*
 * Autocad save format codes; Jpg and Jpeg share 3, so they compare equal and name one format.
 */
namespace Galnoras.Engine.Documents
{
#region AutocadSaveFormat

    /// <summary>
    /// Autocad supported save formats.
    /// </summary>
    internal enum AutocadSaveFormat
    {
        Dxf     = 0x0000,
        Dwg     = 0x0001,
        Pdf     = 0x0002,
        Jpg     = 0x0003,
        Jpeg    = 0x0003,
        Png     = 0x0004
    }

#endregion
}
