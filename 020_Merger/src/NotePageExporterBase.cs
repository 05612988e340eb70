using System.Collections.Generic;
using System.IO;

/// <summary>
/// Represents exporter of note pages
/// </summary>
internal interface NotePageExporterBase
{
    /// <summary>
    /// Lists pages from given stream
    /// </summary>
    /// <param name="stream">Input stream</param>
    /// <param name="options">Render options</param>
    /// <returns>List of page images</returns>
    List<PageImage2> ListPages(Stream stream, RenderOptions2 options);
}
