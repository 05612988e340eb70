/*
 * Collects bytes as ASCII text while tracking curly-brace nesting, and reports its end pattern
 * only at nesting depth zero, so occurrences inside braces are skipped. Finish stores the
 * collected text. The reset override clears text, builder and depth before running the base reset.
 */
using System.Text;

internal sealed class NumberHandler : DecoderBase
{
	private string text;

	private StringBuilder builder;

	private int depth;

	public NumberHandler(DecoderBase parent, byte[] data)
		: base(parent, data)
	{
		dmfa(true);
		dmeg = new byte[1][] { Encoding.ASCII.GetBytes(StringTable5.Lookup(-844751017)) };
		dmef = new byte[1][] { Encoding.ASCII.GetBytes(StringTable5.Lookup(-844751289)) };
		builder = new StringBuilder();
	}

	public string GetText()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public override void __n9d2197e2c4a7425accd1acb8()
	{
		text = null;
		builder = new StringBuilder();
		depth = 0;
		base.__n9d2197e2c4a7425accd1acb8();
	}

	protected override byte[] __n2d8fce3c9fa8925660d5dfad(int position, out int matchPosition)
	{
		matchPosition = -1;
		byte[] array = dmes()[0];
		// Tests the first pattern from dmes at this position; a match inside braces is ignored.
		if (ByteSearch.ewru(dmei, position, array) && depth == 0)
		{
			matchPosition = position;
			return array;
		}
		return null;
	}

	protected override void AppendByte(int position)
	{
		// 123 and 125 are the ASCII codes for the opening and closing curly brace.
		if (dmei[position] == 123)
		{
			depth++;
		}
		else if (dmei[position] == 125)
		{
			depth--;
		}
		builder.Append(Encoding.ASCII.GetString(new byte[1] { dmei[position] }));
		base.AppendByte(position);
	}

	protected override void Finish()
	{
		text = builder.ToString();
		base.Finish();
	}
}
