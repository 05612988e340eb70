/// <summary>
/// Buffer contract that resolves values by code or by index, exposes a keyed character map, and
/// formats ranges given as ints or as resolved values.
/// </summary>
internal interface IGlyphLookup2 : IBuffer2
{
	IValueHolder2 ResolveCode(int code);

	IValueHolder2 ResolveIndex(int index);

	IKeyedTable GetCharMap();

	string FormatRange(int start, int end);

	string FormatRange(IValueHolder2 start, IValueHolder2 end);
}
