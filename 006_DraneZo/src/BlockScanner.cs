/// <summary>
/// Collects the bytes a terminal matcher advances over into text, and counts brace nesting so that
/// the start sequence is matched only at depth zero. Bytes build up in a StringBuilder, and they
/// become readable through GetText when observers are notified. ResetState clears the text, the
/// builder and the depth together, so a scanner can be reused.
/// </summary>
internal sealed class BlockScanner : ByteMatcher {
    private string text;
    private System.Text.StringBuilder builder;
    private int depth;
    public BlockScanner(ByteMatcher parent, byte[] input) : base(parent, input) {
        SetTerminal(true);
        endSequences = new byte[][]{System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580711842))};
        startSequences = new byte[][]{System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580711058))};
        builder = new System.Text.StringBuilder();
    }
    public string GetText() {
        return text;
    }
    public void SetText(string value) {
        text = value;
    }
    public override void ResetState() {
        text = null;
        builder = new System.Text.StringBuilder();
        depth = 0;
        base.ResetState();
    }
    protected override byte[] TryMatchStart(int position, out int matchIndex) {
        matchIndex = -1;
        byte[] sequence = GetStartSequences()[0];
        if (BinaryHelpers.MatchesAt(input, position, sequence)) {
            // A start match is refused while inside a brace block, so a nested copy of the start
            // sequence is kept as ordinary content.
            if (depth == 0) {
                matchIndex = position;
                return sequence;
            }
        }
        return null;
    }
    protected override void AdvanceIndex(int position) {
        // Bytes 123 and 125 are ASCII '{' and '}'. Depth is opens minus closes, so after "{{}" it
        // is 1.
        if (input[position] == 123) {
            depth++;
        } else if (input[position] == 125) {
            depth--;
        }
        // Each byte is decoded on its own with ASCII, so any byte above 127 is appended as '?'.
        builder.Append(System.Text.Encoding.ASCII.GetString(new byte[]{input[position]}));
        base.AdvanceIndex(position);
    }
    protected override void NotifyObserver() {
        // The text is copied out before the base notifies, so observers see everything collected
        // so far.
        text = builder.ToString();
        base.NotifyObserver();
    }
}
