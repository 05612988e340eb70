namespace Galnoras.Engine.Documents
{
#region HtmlSaveFormat

    /// <summary>
    /// HTML supported save formats.
    /// </summary>
    internal enum HtmlSaveFormat
    {
        /// <summary>
        /// Htm and Html have separate values, 0x0000 and 0x0001.
        /// </summary>
        Htm     = 0x0000,
        Html    = 0x0001,
        Pdf     = 0x0002,
        Jpeg    = 0x0003,
        Jpg     = 0x0004
    }

#endregion
}
