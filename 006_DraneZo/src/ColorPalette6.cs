/*
 * Holds a two-entry palette whose entries both have alpha 0, and exposes it through overridden get
 * and set accessors. GetTag builds a fresh ColorPalette6, passes it to CopyColorsTo, and returns
 * it.
 */
using System.Drawing;

internal sealed class ColorPalette6 : ColorPaletteBase
{
	private Color[] colors;

	/// <summary>
	/// GetCount reports this fixed value of 1, not the length of the array.
	/// </summary>
	private readonly int count = 1;

	public ColorPalette6()
	{
		InitializeColors();
	}

	private void InitializeColors()
	{
		colors = new Color[2]
		{
			Color.FromArgb(0, 255, 255, 255),
			Color.FromArgb(0, 0, 0, 0)
		};
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Color[] GetColors()
	{
		return colors;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetColors(Color[] value)
	{
		colors = value;
	}

	public override int GetCount()
	{
		return count;
	}

	public override object GetTag()
	{
		ColorPaletteBase colorPalette = new ColorPalette6();
		CopyColorsTo(colorPalette);
		return colorPalette;
	}
}
