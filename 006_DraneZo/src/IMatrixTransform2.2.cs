/// <summary>
/// Transforms text sources between given from and to strings, optionally over glyph ranges, with an
/// enabled check.
/// </summary>
internal interface IMatrixTransform2
{
	bool IsEnabled();

	ITextSource3 Transform(ITextSource3 source, string from, string to);

	ITextSource3 TransformGlyphs(ITextSource3 source, int[][] ranges, string from, string to);
}
