/*
 * Hands callers a TextWriter from a BufferedTextWriter created on first request. It later copies
 * all written text, line by line, into a file that IResourceSource3 opens at outputPath plus a
 * decoded suffix. GetWriter must run before FlushToFile, because buffer stays null until then.
 */
using System.IO;

internal sealed class FlushableWriter : IWriterSource
{
    private readonly IResourceSource3 source;
    private string outputPath;
    private BufferedTextWriter buffer;
    public FlushableWriter(IResourceSource3 source)
    {
        this.source = source;
    }


    internal string GetOutputPath() { return outputPath; }


    internal void SetOutputPath(string value)
    {
        outputPath = value;
    }


    public TextWriter GetWriter()
    {
        if (buffer == null) {
            buffer = new BufferedTextWriter();
        }

        return buffer.GetWriter();
    }


    internal void FlushToFile()
    {
        Stream stream = ((StreamWriter)buffer.GetWriter()).BaseStream;
        // Rewinds the buffered stream so the reader starts at the first written byte instead of at
        // the current end.
        stream.Position = 0L;
        using (StreamWriter streamWriter = new StreamWriter(source.OpenOutputFile(outputPath + StringDecoder2.GetString(1579582564)).GetStream())) {
            using (StreamReader streamReader = new StreamReader(stream)) {
                // ReadLine and WriteLine rewrite every line ending with the writer's newline,
                // including one after the last line.
                for (string text = streamReader.ReadLine(); text != null; text = streamReader.ReadLine()) { streamWriter.WriteLine(text);
                }
            }
        }
    }
}
