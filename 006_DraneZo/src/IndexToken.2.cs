/// <summary>
/// Token holding an integer index, which is -1 until it is set or parsed. Parse drops the first two
/// characters and the last one, parses the rest as an int, stores it and returns it. ToString puts
/// the index into a string-table template.
/// </summary>
internal sealed class IndexToken : TokenBase
{
	private int index;

	public IndexToken()
	{
		index = -1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string TokenName()
	{
		return StringTable.amnu(-292704634);
	}

	public int __n5fdad451373aa703f211ac75()
	{
		return index;
	}

	public void SetValue(int value)
	{
		index = value;
	}

	public override int Parse(string token)
	{
		index = int.Parse(token.Substring(2, token.Length - 1 - 2));
		return index;
	}

	public override void WriteTo(ITextRenderer renderer)
	{
		ugk.feit(__n0326456bf02ae69f5030adc9(), renderer.__n6c30b5213495b72d26c53e7a());
	}

	public override string ToString()
	{
		return TokenBase.efcg + StringTable.amnu(-292704616).Replace(StringTable.amnu(-293220629), index.ToString());
	}
}
