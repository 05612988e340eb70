/// <summary>
/// Holds a content stream with an unsigned offset and length, so neither can be negative.
/// </summary>
internal sealed class StreamInfo : IFileBase {
    internal ContentStream Payload;
    internal uint Offset;
    internal uint Length;
}
