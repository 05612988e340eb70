/*
 * Builds a System.Drawing Font from a TextFont, using its size and style and a family from one
 * shared static loader.
 */
using System.Drawing;
using System.Drawing.Text;

internal sealed class FontCreator
{
	private static TemporaryFontLoader fontLoader = new TemporaryFontLoader();

	public static Font CreateFont(TextFont a)
	{
		FontFamily fontFamily = fontLoader.GetFontFamily(a);
		global::System.Drawing.Font font = new global::System.Drawing.Font(fontFamily, a.GetSize(), a.GetStyle());
		return font;
	}
}
