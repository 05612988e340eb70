using System.IO;

/// <summary>
/// Wraps content streams in a filter stream.
/// </summary>
internal sealed class ContentStreamFilter : StreamFilter5
{
    internal override Stream Filter(Stream stream)
    {
        // The source stream is wrapped for filtering, not copied.
        return new FilterStream(stream);
    }

    internal override void Apply(StreamTableWriter writer)
    {
        // It writes the name and value pair that names this filter in the stream's table.
        writer.WriteNameValue(StringDecoder2.GetString(1580291004), StringDecoder2.GetString(1580290619));
    }
}
