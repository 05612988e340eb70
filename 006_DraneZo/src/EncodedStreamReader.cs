using System.IO;
using System.Text;

#nullable disable

/// <summary>
/// Reads records from a stream, using the given encoding when one is supplied.
/// </summary>
internal sealed class EncodedStreamReader : pjq
{
    public EncodedStreamReader(Stream xmlSchema, int startRecord, int maxRecords, Encoding encoding)
    {
        // Without an encoding, StreamReader defaults to UTF-8 and detects byte order marks.
        StreamReader reader = ((encoding != null) ? new StreamReader(xmlSchema, encoding) : new StreamReader(xmlSchema));
        eblv(reader, startRecord, maxRecords);
    }
}
