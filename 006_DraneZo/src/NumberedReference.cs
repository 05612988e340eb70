/// <summary>
/// Holds one integer index, starting at -1. The index is parsed from text, turned into a flip
/// setting on a graphics context and formatted back into a label.
/// </summary>
internal sealed class NumberedReference : NumberFormatterBase
{
	private int index = -1;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581200873);
	}

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int value)
	{
		index = value;
	}

	public override int __nffe9dc188f2578eaab895e81(string text)
	{
		// Drops the first two characters and the last one, e.g. "ab12c" gives 12. Text under three
		// characters, or a middle that is not an integer, throws; otherwise 0 is returned.
		index = int.Parse(text.Substring(2, text.Length - 1 - 2));
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		// Only an index of exactly 0 flips the context; -1 and every other value clear the flag.
		if (index == 0)
		{
			context.SetFlipped(true);
		}
		else
		{
			context.SetFlipped(false);
		}
	}

	public override string ToString()
	{
		return string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581200867).Replace(StringDecoder2.GetString(1580711850), index.ToString()));
	}
}
