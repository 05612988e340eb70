/*
 * Holds a named, described fill colour with shading options and an automatic flag; setting a
 * colour through SetColor clears the flag, while SetAutomatic sets it directly.
 */
using System.Drawing;

internal sealed class ColorFormat
{
	private bool automatic;

	internal string Name;

	internal string Description;

	internal Color FillColor = Color.Empty;

	internal ShadingOptions Shading = new ShadingOptions();

	internal Color GetColor()
	{
		return FillColor;
	}

	internal void SetColor(Color c)
	{
		FillColor = c;
		automatic = false;
	}

	internal bool GetAutomatic()
	{
		return automatic;
	}

	internal void SetAutomatic(bool c)
	{
		automatic = c;
	}

	internal void CopyFrom(ColorFormat c)
	{
		Name = c.Name;
		automatic = c.automatic;
		FillColor = c.FillColor;
		Description = c.Description;
	}
}
