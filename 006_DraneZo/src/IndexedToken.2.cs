/// <summary>
/// Keeps an index, -1 until set. ParseOperand parses the text without its first two characters and
/// its last one, so a five-character text yields two digits. ApplyToStack forwards only an index
/// from 0 to the context array's length minus one, and ToString splices the index into a looked-up
/// template.
/// </summary>
internal sealed class IndexedToken : ValueBase3
{
	private int index = -1;

	public override string Keyword()
	{
		return StringTable5.Lookup(-844201863);
	}

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int value)
	{
		index = value;
	}

	public override int ParseOperand(string text)
	{
		index = int.Parse(text.Substring(2, text.Length - 1 - 2));
		return 0;
	}

	public override void ApplyToStack(RenderContext2 context)
	{
		if (index > -1 && index < context.__n99dfdd8e2c56169f37111975().__ndb70e8caaf9924570e1e2a73().__n77590a36b0176a17b6c9ba07()
			.Length)
		{
			context.__n99dfdd8e2c56169f37111975().__nb286d8162a5e1ec314e35c33(index);
		}
	}

	public override string ToString()
	{
		return ValueBase3.bmms + StringTable5.Lookup(-844201969).Replace(StringTable5.Lookup(-844751025), index.ToString());
	}
}
