/*
 * Parses a text position made of an index and an optional offset from a command string. Accept
 * pushes the position to the context's graphics state, and ToString writes it back in the same
 * form.
 */
using System.Text;

internal sealed class PositionTracker : NumberFormatterBase
{
	private int index = -1;

	/// <summary>
	/// Marks that no offset was given. ToString skips the offset for this value and for
	/// -1073741825, since it writes only values above -1073741825.
	/// </summary>
	private int offset = -1073741826;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581196360);
	}

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int value)
	{
		index = value;
	}

	public int GetOffset()
	{
		return offset;
	}

	public void SetOffset(int value)
	{
		offset = value;
	}

	public override int __nffe9dc188f2578eaab895e81(string text)
	{
		// The first two characters are skipped. Text of two characters or fewer leaves both fields
		// unchanged, and int.Parse throws on tokens that are not numbers.
		if (text.Length > 2)
		{
			Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1581196675));
			index = int.Parse(tokenizer.NextToken());
			if (tokenizer.HasNext())
			{
				offset = int.Parse(tokenizer.NextToken());
			}
		}
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		IGraphicsState4 state = context.__na319ac8a7cbbde6d27a2be11();
		state.SetTextPosition(index, offset);
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1581196360));
		// When disabled, only the prefix and ';' are written.
		if (IsEnabled)
		{
			stringBuilder.Append(index);
			if (offset > -1073741825)
			{
				stringBuilder.Append(',');
				stringBuilder.Append(offset);
			}
		}
		stringBuilder.Append(';');
		return stringBuilder.ToString();
	}
}
