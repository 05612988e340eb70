/*
 * Collects ASCII text that follows this node's single prefix and stops at a byte that matches the
 * terminator regex. Advance appends each consumed byte to a buffer, NotifyHost copies that buffer
 * into text, and Reset clears both so the node can be reused.
 */
using System.Text;
using System.Text.RegularExpressions;

internal sealed class AsciiTextWriter : SearchNode
{
    private string text;

    private StringBuilder buffer;

    public AsciiTextWriter(SearchNode parent, byte[] data)
        : base(parent, data)
    {
        Suffixes = new byte[0][];
        Prefixes = new byte[1][] { Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191908)) };
        buffer = new StringBuilder();
    }

    private static Regex terminatorPattern = new Regex(StringDecoder.GetString(1905191940), RegexOptions.Compiled);

    public string GetText()
    {
        return text;
    }

    public void SetText(string text)
    {
        this.text = text;
    }

    public override void Reset()
    {
        text = null;
        buffer = new StringBuilder();
        base.Reset();
    }

    protected override bool TryMatchAt(int index, out byte[] token, out int i)
    {
        // Only one byte is tested at a time. A match reports an empty token that ends at index
        // itself, so the terminator byte is not returned as a token.
        if (terminatorPattern.IsMatch(Encoding.ASCII.GetString(new byte[1] { Input[index] })))
        {
            i = index;
            token = new byte[0];
            return true;
        }

        return base.TryMatchAt(index, out token, out i);
    }

    protected override void Advance(int index)
    {
        // Encoding.ASCII decodes any byte above 127 as '?', so the buffer holds only ASCII
        // characters.
        buffer.Append(Encoding.ASCII.GetString(new byte[1] { Input[index] }));
        base.Advance(index);
    }

    protected override void NotifyHost()
    {
        text = buffer.ToString();
        base.NotifyHost();
    }
}
