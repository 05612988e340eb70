/// <summary>
/// A span holding a name, an offset and a depth, with the counters passed to the base. ToString
/// shows the code as a character when Source is an IIntAccessor and as a number otherwise, followed
/// by the name.
/// </summary>
internal sealed class NamedSpan : SpanBase
{
	public string Name;

	public int Offset;

	public int Depth;

	public NamedSpan(string name, int offset, int depth, ICounterSet counters) : base(counters)
	{
		Name = name;
		Offset = offset;
		Depth = depth;
	}

	public override string ToString()
	{
		if (Source is IIntAccessor)
		{
			return string.Concat(new object[]
			{
				StringTable2.GetString(936666606),
				(char)GetCode(),
				StringTable2.GetString(936666505),
				Name,
				StringTable2.GetString(936666258)
			});
		}
		return string.Concat(new object[]
		{
			StringTable2.GetString(936666503),
			GetCode(),
			StringTable2.GetString(936666531),
			Name,
			StringTable2.GetString(936666258)
		});
	}
}
