using System.IO;

/// <summary>
/// Creates markup writers, buffered when the settings ask for it.
/// </summary>
internal sealed class TextWriterFactory2 : ISerializer2
{
    public TextWriterBase CreateWriter(WriterSettings settings, TextWriter writer)
    {
        // When buffering is on, the markup writer is wrapped, so output goes to the underlying
        // writer only through the buffer.
        if (settings.IsBuffered())
        {
            return new BufferedTextWriter2(new MarkupWriter3(writer));
        }
        return new MarkupWriter3(writer);
    }
}
