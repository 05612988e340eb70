/*
 * Copies a whole input stream into memory in 1 KB chunks, rewinds the copy and opens it as a
 * DocumentPart. Inputs longer than int.MaxValue bytes are rejected. Release drops only the stream
 * reference and keeps document.
 */
using System.IO;
using Aspose.Diagram;

internal sealed class StreamBuffer
{
    internal Stream buffer;
    internal DocumentPart document;

    public StreamBuffer()
    {
    }

    internal void Load(Stream input)
    {
        long length = input.Length;
        if (length > int.MaxValue)
        {
            throw new DiagramException(StringTable.GetString2(-231386076));
        }
        buffer = new MemoryStream((int)length);
        byte[] chunk = new byte[1024];
        int read;
        do
        {
            read = input.Read(chunk, 0, chunk.Length);
            buffer.Write(chunk, 0, read);
        }
        while (read > 0);
        buffer.Position = 0L;
        document = DocumentPart.Open(buffer);
    }

    internal void Release()
    {
        buffer = null;
    }
}
