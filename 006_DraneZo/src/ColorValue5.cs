/*
 * Wraps a System.Drawing.Color as a changeable byte cursor. It exposes each channel, yields the
 * color through Produce, and copies itself channel by channel.
 */
using System.Drawing;

internal sealed class ColorValue5 : IByteCursor, IProducer<Color> {
	private Color color;

	public ColorValue5(byte red, byte green, byte blue)
	{
		color = Color.FromArgb(red, green, blue);
	}

	public ColorValue5()
	{
		color = Color.Empty;
	}

	public byte GetRed()
	{
		ColorValue5 self = this;
		return self.color.R;
	}

	public byte GetGreen()
	{
		ColorValue5 self = this;
		return self.color.G;
	}

	public byte GetBlue()
	{
		ColorValue5 self = this;
		return self.color.B;
	}

	public Color Produce()
	{
		ColorValue5 self = this;
		return self.color;
	}

	public void SetColor(Color value)
	{
		color = value;
	}

	public byte GetAlpha()
	{
		ColorValue5 self = this;
		return self.color.A;
	}

	public void SetMode(byte alpha)
	{
		// Color.FromArgb(alpha, color) keeps red, green and blue and replaces only alpha. For
		// example, alpha 128 on opaque (10,20,30) gives (128,10,20,30).
		color = Color.FromArgb(alpha, color);
	}

	public IByteCursor Duplicate()
	{
		// The copy is rebuilt from channel bytes. A named color or Color.Empty therefore comes
		// back as an unnamed ARGB color, which compares unequal to the source even though its
		// channels match.
		byte red = GetRed();
		byte green = GetGreen();
		ColorValue5 copy = new ColorValue5(red, green, GetBlue());
		copy.SetMode(GetAlpha());
		return copy;
	}
}
