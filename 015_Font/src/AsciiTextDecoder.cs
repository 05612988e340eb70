/*
 * Collects the bytes that the SearchNode base steps over as ASCII text, then publishes the
 * collected text when the base calls NotifyHost. Until then GetText returns the last published or
 * explicitly set value.
 */
using System.Text;

internal sealed class AsciiTextDecoder : SearchNode
{
    private string text;

    private StringBuilder buffer;

    public AsciiTextDecoder(SearchNode parent, byte[] data)
        : base(parent, data)
    {
        Suffixes = new byte[1][] { Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191959)) };
        Prefixes = new byte[1][] { Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191908)) };
        buffer = new StringBuilder();
    }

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
        buffer = new StringBuilder();
        base.Reset();
    }

    protected override void Advance(int position)
    {
        // Each byte is decoded on its own, so a byte above 127 becomes the ASCII decoder's
        // replacement character instead of an error.
        buffer.Append(Encoding.ASCII.GetString(new byte[1] { Input[position] }));
        base.Advance(position);
    }

    protected override void NotifyHost()
    {
        text = buffer.ToString();
        base.NotifyHost();
    }
}
