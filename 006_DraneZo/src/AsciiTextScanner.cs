/// <summary>
/// Decoder that appends each byte it keeps to a builder as an ASCII character and publishes the
/// collected string through GetText on Finish. A byte matching the shared compiled pattern is
/// reported as a finished chunk with no output, ending at its own index; other bytes fall back to
/// the base decoder. Reset drops the text and the builder before resetting the base.
/// </summary>
internal sealed class AsciiTextScanner : DecoderBase
{
    private string text;

    private System.Text.StringBuilder builder;

    public AsciiTextScanner(DecoderBase parent, byte[] data)
        : base(parent, data)
    {
        Terminators = new byte[0][];
        Markers = new byte[1][] { System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844756260)) };
        builder = new System.Text.StringBuilder();
    }

    private static System.Text.RegularExpressions.Regex pattern = new System.Text.RegularExpressions.Regex(StringTable5.Lookup(-844786974), System.Text.RegularExpressions.RegexOptions.Compiled);

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    public override void Reset()
    {
        text = null;
        builder = new System.Text.StringBuilder();
        base.Reset();
    }

    protected override bool TryDecodeChunk(int index, out byte[] decoded, out int end)
    {
        // Each byte is tested alone as a one-character ASCII string, so the pattern only ever sees
        // single characters.
        if (pattern.IsMatch(System.Text.Encoding.ASCII.GetString(new byte[1] { Data[index] })))
        {
            end = index;
            decoded = new byte[0];
            return true;
        }
        return base.TryDecodeChunk(index, out decoded, out end);
    }

    protected override void AppendByte(int index)
    {
        builder.Append(System.Text.Encoding.ASCII.GetString(new byte[1] { Data[index] }));
        base.AppendByte(index);
    }

    protected override void Finish()
    {
        text = builder.ToString();
        base.Finish();
    }
}
