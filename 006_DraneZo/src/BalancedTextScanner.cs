/*
 * Scans bytes for a terminator that counts only outside parentheses. Every consumed byte is
 * collected as ASCII text, and that text becomes the result when the base class finishes.
 */
using System.Text;

internal sealed class BalancedTextScanner : DecoderBase
{
	private string result;

	private StringBuilder buffer;

	private int depth;

	public BalancedTextScanner(DecoderBase source, byte[] bytes)
		: base(source, bytes)
	{
		dmfa(true);
		dmeg = new byte[1][] { Encoding.ASCII.GetBytes(StringTable5.Lookup(-844758401)) };
		dmef = new byte[0][];
		buffer = new StringBuilder();
	}

	public string GetResult()
	{
		return result;
	}

	public void SetResult(string value)
	{
		result = value;
	}

	public override void __n9d2197e2c4a7425accd1acb8()
	{
		// Depth and buffer are cleared before the base reset, so a reused scanner starts balanced
		// with empty text.
		result = null;
		depth = 0;
		buffer = new StringBuilder();
		base.__n9d2197e2c4a7425accd1acb8();
	}

	protected override byte[] __n2d8fce3c9fa8925660d5dfad(int position, out int index)
	{
		index = -1;
		byte[] bytes = Encoding.ASCII.GetBytes(StringTable5.Lookup(-844758521));
		// A terminator is ignored inside parentheses. After reading '(' the depth is 1, so the
		// terminator is not reported until the matching ')' brings the depth back to 0.
		if (sml.ewru(dmei, position, bytes) && depth == 0)
		{
			index = position;
			return bytes;
		}
		return null;
	}

	protected override void ConsumeByte(int i)
	{
		if (dmei[i] == 40)
		{
			depth++;
		}
		else if (dmei[i] == 41)
		{
			depth--;
		}
		buffer.Append(Encoding.ASCII.GetString(new byte[1] { dmei[i] }));
		base.ConsumeByte(i);
	}

	protected override void Finish()
	{
		result = buffer.ToString();
		base.Finish();
	}
}
