/// <summary>
/// Wraps a stream in a RunLengthEncoder and writes one fixed name-value pair for this filter to the
/// stream table.
/// </summary>
internal sealed class StreamFilter4 : StreamFilter5 {
    internal override System.IO.Stream Filter(System.IO.Stream stream) {
        return new RunLengthEncoder(stream);
    }
    internal override void Apply(StreamTableWriter writer) {
        writer.WriteNameValue(StringDecoder2.GetString(1580291004), StringDecoder2.GetString(1580290744));
    }
}
