/*
 * Holds fixed font settings, set once in the static constructor before first use, and builds a
 * shared FontHandle2 from them.
 */
using System.Drawing;

internal struct FontDefaults
{
	public static readonly int Spacing;

	public static readonly int Offset;

	public static readonly string FontName;

	public static readonly FontStyle Style;

	public static readonly int FontSize;

	public static readonly int SmallFontSize;

	public static readonly string AlternateFontName;

	public static readonly FontHandle2 Font;

	static FontDefaults()
	{
		Spacing = 2;
		Offset = 0;
		FontName = StringTable2.GetString2(2122286073);
		FontSize = 12;
		SmallFontSize = 8;
		AlternateFontName = StringTable2.GetString2(2122073211);
		FontStyle regular = FontStyle.Regular;
		Style = regular;
		FontFactory factory = FontFactory.GetInstance();
		string name = FontName;
		float size = (float)FontSize;
		// The shared font uses FontSize (12) and regular style; SmallFontSize and
		// AlternateFontName are stored but not used to build it.
		Font = new FontHandle2(factory.CreateFont(name, size, regular));
	}
}
