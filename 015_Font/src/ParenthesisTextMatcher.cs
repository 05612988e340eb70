/*
 * Search node that copies every byte it advances over into a buffer and tracks parenthesis depth:
 * byte 40 raises it and byte 41 lowers it. FindMatch reports a match only where the decoded
 * bracket sequence starts and the depth is zero, so brackets inside parentheses are passed over.
 * On host notification the collected text is published through GetText. Reset clears the text,
 * depth and buffer before the base reset.
 */
using System.Text;

internal sealed class ParenthesisTextMatcher : SearchNode
{
	private string text;

	private int depth;

	private StringBuilder buffer;

	public string GetText() => this.text;

	public void SetText(string value) => this.text = value;

	public ParenthesisTextMatcher(SearchNode type1FontTable, byte[] tableData)
		: base(type1FontTable, tableData)
	{
		SetRoot(true);
		Suffixes = new byte[][] { Encoding.ASCII.GetBytes(StringDecoder.GetString(1905222549)) };
		Prefixes = new byte[0][];
		buffer = new StringBuilder();
	}

	public override void Reset()
	{
		this.text = null;
		this.depth = 0;
		this.buffer = new StringBuilder();
		base.Reset();
	}

	#region Overrides of SearchNode

	protected override byte[] FindMatch(int offset, out int bytesFound)
	{
		// Stays -1 when there is no match at this offset.
		bytesFound = -1;
		byte[] stringBracket = Encoding.ASCII.GetBytes(StringDecoder.GetString(1905222557));
		if (ByteMatcher.MatchesAt(this.Input, offset, stringBracket))
		{
			if (this.depth == 0)
			{
				bytesFound = offset;
				return stringBracket;
			}
		}
		return null;
	}

	protected override void Advance(int index)
	{
		if (this.Input[index] == 40)
		{
			// (
			this.depth++;
		}
		else
		{
			if (this.Input[index] == 41)
			{
				// )
				this.depth--;
			}
		}
		// Each byte is decoded on its own as ASCII, so bytes above 127 come out as '?'.
		this.buffer.Append(Encoding.ASCII.GetString(new byte[] { this.Input[index] }));
		base.Advance(index);
	}

	protected override void NotifyHost()
	{
		// Join parts to make a header string
		this.text = this.buffer.ToString();
		base.NotifyHost();
	}

	#endregion
}
