/*
 * Declares a stream handler that reports character widths and writes itself to a stream with
 * optional compression. It also exposes its numbered objects, string entries and raw entries, and
 * an encryption flag.
 */
using System.Collections.Generic;
using System.IO;

internal interface IPdfStreamHandler
{
    int GetCharWidth(char character);
    void WriteTo(Stream stream, bool compress);
    void WriteTo(Stream stream, bool compress, bool leaveOpen);
    IDictionary<int, IPathSink2> GetObjects();
    IEnumerable<KeyValuePair<int, string>> GetStringEntries();
    bool IsEncrypted();
    IEnumerable<KeyValuePair<int, object>> GetRawEntries();
    int AddEntry(int key, string value);
}
