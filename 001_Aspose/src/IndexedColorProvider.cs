/// <summary>
/// Returns palette entry index + 7 for indices 1 through 56, so 56 maps to 63, and Color.Empty for
/// any other index.
/// </summary>
internal sealed class IndexedColorProvider: IPalette
{
	private ColorPalette2 palette;

	internal IndexedColorProvider(ColorPalette2 palette)
	{
		this.palette = palette;
	}

	public System.Drawing.Color GetColor(int index)
	{
		if (index <= 0 || index >= 57)
		{
			return System.Drawing.Color.Empty;
		}
		return this.palette.GetPaletteColor(index + 7);
	}
}
