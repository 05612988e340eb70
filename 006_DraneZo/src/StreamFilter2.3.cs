/*
 * Wraps an output stream in tww and sets one fixed pair of string-table options on the document
 * writer.
 */
using System.IO;

/// <summary>
/// The tess output stream.
/// </summary>
internal sealed class StreamFilter2 : StreamFilter
{
    internal override Stream Filter(Stream stream)
    {
        return new tww(stream);
    }

    internal override void SetOptions(DocumentWriter2 xml)
    {
        xml.bmso(StringTable2.ezih(936542587), StringTable2.ezih(936542847));
    }
}
