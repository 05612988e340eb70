/*
 * Holds a color and a thickness; IsSameAs compares the thickness exactly and the color by its
 * alpha, red, green and blue bytes, so a named color matches an unnamed one with the same ARGB.
 */
using System.Drawing;

internal sealed class GradientStop2
{
	private Color color;

	private float thickness;

	public GradientStop2()
	{
	}

	public Color GetColor()
	{
		return color;
	}

	public void SetColor(Color value)
	{
		color = value;
	}

	public float GetThickness()
	{
		return thickness;
	}

	public void SetThickness(float value)
	{
		thickness = value;
	}

	internal bool IsSameAs(GradientStop2 other)
	{
		if (GetThickness() != other.GetThickness())
		{
			return false;
		}
		if (GetColor().A != other.GetColor().A || GetColor().R != other.GetColor().R || GetColor().G != other.GetColor().G || GetColor().B != other.GetColor().B)
		{
			return false;
		}
		return true;
	}
}
