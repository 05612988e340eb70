/// <summary>
/// Brush data split into header and body bytes, with a compression flag.
/// </summary>
internal interface IBrush
{
	byte[] Header();

	byte[] Body();

	bool IsCompressed();

	IBrushSource Images();

	int Length();
}
