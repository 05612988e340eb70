/*
 * Creates one memory stream and StreamWriter on the first GetWriter call and reuses them.
 * GetBufferStream returns null before that call.
 */
using System.IO;
using DraneZo.Text;

sealed class MemoryPool : ITextOutput
{
    private Stream stream;

    private TextWriter writer;

    [global::System.Runtime.CompilerServices.SpecialName]
    public TextWriter GetWriter()
    {
        if (writer != null)
        {
            return writer;
        }

        stream = new MemoryStream();
        writer = new StreamWriter(stream);
        return writer;
    }

    public Stream GetBufferStream() => stream;
}
