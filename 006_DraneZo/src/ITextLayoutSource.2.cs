/// <summary>
/// Creates path layouts and gives left and right metrics and glyphs by index.
/// </summary>
internal interface ITextLayoutSource
{
	IPathLayout CreateLayout(ley layout);
	upn GetLeftMetric(int index);
	upn GetRightMetric(int index);
	lwj GetGlyph(int index);
}
