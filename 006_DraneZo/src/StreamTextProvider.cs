/// <summary>
/// Creates readers over a held stream, rewinding to position 0 each time; disposing a reader also
/// closes that stream.
/// </summary>
internal sealed class StreamTextProvider : TextPair3
{
    private System.IO.Stream stream;
    public StreamTextProvider(System.IO.Stream input)
    {
        stream = input;
    }
    public System.IO.StreamReader CreateReader()
    {
        stream.Position = 0;
        System.IO.StreamReader reader = new System.IO.StreamReader(stream);
        return reader;
    }
}
