/// <summary>
/// Positions a glyph, given two ints and a LayoutBase2 layout.
/// </summary>
internal interface IGlyphPositioner
{
	void PositionGlyph(int A_0, int A_1, LayoutBase2 A_2);
}
