/*
 * Holds a line's color, width and stroke color as plain get/set properties, and compares two
 * formats by width and color.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Security;

internal sealed class LineFormat : FormatBase
{
	private Color color;
	private float width;
	private CellColor2 stroke;

	public LineFormat()
	{
	}

	[SpecialName]
	public Color GetColor()
	{
		return color;
	}
	[SpecialName]
	public void SetColor(Color value)
	{
		color = value;
	}
	[SpecialName]
	public CellColor2 GetStroke()
	{
		return stroke;
	}
	[SpecialName]
	public void SetStroke(CellColor2 value)
	{
		stroke = value;
	}
	[SpecialName]
	public float GetWidth()
	{
		return width;
	}
	[SpecialName]
	public void SetWidth(float value)
	{
		width = value;
	}
	/// <summary>
	/// Width must match exactly, and colors are compared by A, R, G and B only, so a named color
	/// equals an unnamed one with the same values. Stroke is ignored, and a null other throws.
	/// </summary>
	internal bool IsSameFormat(LineFormat other)
	{
		if (this.GetWidth() != other.GetWidth())
		{
			return false;
		}
		if (this.GetColor().A != other.GetColor().A || this.GetColor().R != other.GetColor().R || this.GetColor().G != other.GetColor().G || this.GetColor().B != other.GetColor().B)
		{
			return false;
		}
		return true;
	}
}
