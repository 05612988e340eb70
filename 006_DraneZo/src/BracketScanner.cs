/// <summary>
/// A terminal byte matcher whose start and end markers come from decoded strings. A start match is
/// only accepted when the bracket depth is zero, so a marker met inside an open bracket does not
/// begin a new match. Each index it advances over counts '[' up and ']' down, and the byte is
/// appended to the buffer as an ASCII character. When the observer is notified, the buffer becomes
/// the text. ResetState clears the text, the buffer and the depth before the base reset.
/// </summary>
internal class BracketScanner:ByteMatcher
{
    private string text;
    private System.Text.StringBuilder builder;
    private int depth;

    public BracketScanner(ByteMatcher parent,byte[] factory) : base(parent, factory)
    {
        SetTerminal(true);
        endSequences        = new[] {System.Text.Encoding.ASCII.GetBytes(StringDecoder2.DecodeString(1580709942))};
        startSequences           = new[] {System.Text.Encoding.ASCII.GetBytes(StringDecoder2.DecodeString(1580709332))};
        builder          = new System.Text.StringBuilder();
    }

    public string GetText()
    {
        return text;
    }
    public void SetText(string value)
    {
        text=value;
    }

    public override void ResetState()
    {
        text = null;
        builder = new System.Text.StringBuilder();
        depth = 0;
        base.ResetState();
    }

    protected override byte[] TryMatchStart(int pos, out int beginMarkerPosition)
    {
        beginMarkerPosition=-1;
        var marker = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.DecodeString(1580709332));
        if (BinaryHelpers.MatchesAt(input, pos, marker))
            if (depth == 0)
            {
                beginMarkerPosition=pos;
                return marker;
            }

        return null;
    }

    protected override void AdvanceIndex(int i)
    {
        if (input[i] == '[')
            depth++;
        else if (input[i] == ']')
            depth--;
        builder.Append(System.Text.Encoding.ASCII.GetString(new [] {input[i]}));
        base.AdvanceIndex(i);
    }

    protected override void NotifyObserver()
    {
        text=builder.ToString();
        base.NotifyObserver();
    }
}
