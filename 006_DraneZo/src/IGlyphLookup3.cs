/// <summary>
/// Extends IGlyphSource2 with one lookup that takes an ArgumentList and returns an IDomFactory.
/// </summary>
internal interface IGlyphLookup3 : IGlyphSource2
{
	IDomFactory FindGlyph(ArgumentList arguments);
}
