/// <summary>
/// Extends a pair provider with access to an integer array of code points.
/// </summary>
internal interface IGlyphIndexMap : IPairProvider
{
	int[] GetCodePoints();
}
