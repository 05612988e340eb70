/*
 * A guarded decoder with one suffix, three prefixes and no child nodes that collects the bytes it
 * advances over as ASCII text. Reset clears the text and creates a fresh buffer, and NotifyHost
 * copies the buffer into text.
 */
using System.Text;

internal sealed class SafeAsciiWriter : GuardedDecoder
{
    private string text;

    private StringBuilder buffer;

    public SafeAsciiWriter(ParseOptions parent, GuardedDecoder decoder)
        : base(parent, decoder)
    {
        Suffixes = new byte[1][] { Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182580)) };
        Prefixes = new byte[3][]
        {
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905194657)),
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191924)),
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191932))
        };

        SetChildren(new SearchNode[0]);
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string comment)
    {
        text = comment;
    }

    public override void Reset()
    {
        text = null;
        buffer = new StringBuilder();
        base.Reset();
    }

    protected override void Advance(int index)
    {
        byte b = Input[index];
        // A byte above 127 becomes 63, the '?' character, so every appended char is 7-bit ASCII.
        if (b > 127)
        {
            b = 63;
        }

        buffer.Append((char)b);
        base.Advance(index);
    }

    public override void OnAttach(object token)
    {
        // Adds nothing of its own; only the base handler runs.
        base.OnAttach(token);
    }

    protected override void NotifyHost()
    {
        text = buffer.ToString();
        base.NotifyHost();
    }
}
