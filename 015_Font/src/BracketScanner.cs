/*
 * Collects the bytes a SearchNode walks over into ASCII text and tracks square bracket depth, so
 * that a start match is reported only at depth zero. FindMatch, Advance and NotifyHost override
 * SearchNode hooks. FindMatch reports the prefix bytes. Advance counts '[' and ']' and appends
 * each byte to the buffer. NotifyHost copies the buffer into the field that GetResult returns.
 * Reset clears the text, the buffer and the depth before calling the base reset.
 */
using System.Linq;
using System.Text;

internal sealed class BracketScanner : SearchNode
{
    private string glyphPathDefinitions;

    private StringBuilder commandsAggregator;

    private int scriptState;

    public BracketScanner(SearchNode parent, byte[] input) : base(parent, input)
    {
        base.SetRoot(true);
        // Suffix and prefix patterns are ASCII bytes of decoded strings, and the prefix here
        // matches the one FindMatch tests.
        base.Suffixes = new byte[][]
		{
			Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191916))
		};
        base.Prefixes = new byte[][]
		{
			Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191967))
		};
        this.commandsAggregator = new StringBuilder();
    }

    /// <summary>
    /// Gets the collected text.
    /// </summary>
    /// <returns>collected text</returns>
    public string GetResult()
    {
        return this.glyphPathDefinitions;
    }

    /// <summary>
    /// Sets the collected text.
    /// </summary>
    /// <param name="scriptValue">text</param>
    public void SetResult(string scriptValue)
    {
        glyphPathDefinitions = scriptValue;
    }

    /// <summary>
    ///  Clear all data.
    /// </summary>
    public override void Reset()
    {
        this.glyphPathDefinitions = null;
        this.commandsAggregator = new StringBuilder();
        this.scriptState = 0;
        base.Reset();
    }

    protected override byte[] FindMatch(int position, out int matchPosition)
    {
        matchPosition = -1;
        byte[] array = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191967));
        // The prefix counts only when scriptState is zero, so prefix bytes inside an open bracket
        // pair are not treated as a new start.
        if (ByteMatcher.ekt(this.Input, position, array) && this.scriptState == 0)
        {
            matchPosition = position;
            return array;
        }
        return null;
    }

    protected override void Advance(int position)
    {
        // Byte 91 is '[' and byte 93 is ']'. For "[a[b]]" the depth runs 1, 1, 2, 2, 1, 0.
        if (this.Input[position] == 91)
        {
            this.scriptState++;
        }
        else if (this.Input[position] == 93)
        {
            this.scriptState--;
        }
        // Every byte is appended, brackets included, one byte at a time as an ASCII character.
        this.commandsAggregator.Append(Encoding.ASCII.GetString(new byte[]
		{
			this.Input[position]
		}));
        base.Advance(position);
    }

    protected override void NotifyHost()
    {
        // The text becomes visible to GetResult only here; until then GetResult returns whatever
        // was set last, or null after Reset.
        this.glyphPathDefinitions = this.commandsAggregator.ToString();
        base.NotifyHost();
    }
}
