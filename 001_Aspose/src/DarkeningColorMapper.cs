/*
 * Scales red, green and blue by 0.6, truncating, and keeps alpha; e.g. 255 becomes 153 and 10
 * becomes 6.
 */
using System.Drawing;

#pragma warning disable 1591 // remove XML header warning
internal sealed class DarkeningColorMapper : ColorMapper
{
	public DarkeningColorMapper()
	{
	}

	public override Color MapColor(Color c)
	{
		int num = (int)(c.R * 0.6);
		int num2 = (int)(c.G * 0.6);
		int num3 = (int)(c.B * 0.6);
		return Color.FromArgb((int)c.A, num, num2, num3);
	}
}
#pragma warning restore 1591 // restore XML header warning
