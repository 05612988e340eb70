/*
 * Filter stage that wraps a stream in a RunLengthEncoder2 and writes one fixed named string when
 * initialized.
 */
using System.IO;

internal sealed class StreamFilter2 : IFilterStage
{
    internal override Stream WrapStream(Stream stream)
    {
        return new RunLengthEncoder2(stream);
    }

    internal override void Initialize(ContentWriter3 writer)
    {
        writer.WriteNamedString(StringDecoder2.GetString(1580291004), StringDecoder2.GetString(1580290744));
    }
}
