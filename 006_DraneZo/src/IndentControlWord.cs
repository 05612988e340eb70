/// <summary>
/// Parses an indent level from a control word argument and sets it on the render context only when
/// it lies between 0 and 3; values outside that range are kept but never rendered.
/// </summary>
internal sealed class IndentControlWord : ValueBase3
{
	private int level;

	public override string ControlWordName()
	{
		return StringTable5.Lookup(-844198725);
	}

	public int GetLevel()
	{
		return level;
	}

	public void SetLevel(int value)
	{
		level = value;
	}

	public override int ParseArgument(string text)
	{
		string s = text.Substring(2, text.Length - 1 - 2);
		level = int.Parse(s);
		return 0;
	}

	public override void WriteTo(RenderContext2 context)
	{
		if (level >= 0 && level <= 3)
		{
			context.SetIndentLevel(level);
		}
	}

	public override string ToString()
	{
		return ValueBase3.Prefix + StringTable5.Lookup(-844198591).Replace(StringTable5.Lookup(-844751025), level.ToString());
	}
}
