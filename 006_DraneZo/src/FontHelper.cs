/*
 * Font helpers. Every member except GetGlyphMetrics forwards its arguments straight to lnx.
 * GetGlyphMetrics computes glyph metrics from the face's tables itself.
 */
using System.Drawing;
using System.Security;

[SecuritySafeCritical]
internal sealed class FontHelper
{
	public static FontNameParser CreateFont(string name, int size, FontStyle style)
	{
		return lnx.ddmp(name, size, style);
	}

	public static string TruncateText(string text, int length)
	{
		return lnx.ddmr(text, length);
	}

	internal static cas ResolveFace(string name, aahh face)
	{
		return lnx.ddmu(name, face);
	}

	/// <summary>
	/// Finds the character's glyph, loads its outline by glyph index, and scales the values from
	/// outline units by bojj / bhqn. For example, a bound of 1500 with bojj 12 and bhqn 2048 gives
	/// 1500 * 12 / 2048 ≈ 8.79.
	/// </summary>
	internal static pis GetGlyphMetrics(char character, aahh face)
	{
		vvi glyph = face.grzp().bojc().gqtu().gfyg(character);
		dto outline = face.grzo().__n44a56348497975bd8faba3de(new xtg((uint)glyph.ftag()));
		snr bounds = outline.bhqp();
		return new pis(
			glyph.ftah() * face.grzp().bojj() / outline.bhqn(),
			(float)bounds.ezup() * face.grzp().bojj() / outline.bhqn(),
			-(float)bounds.ezul() * face.grzp().bojj() / outline.bhqn());
	}

	public static FontNameParser CreateDefaultFont(string name)
	{
		return lnx.ddnh(name);
	}

	public static FontNameParser CreateStyledFont(string name, int size, FontStyle style)
	{
		return lnx.ddmz(name, size, style);
	}

	public static string FormatFontName(string name, int size, FontStyle style)
	{
		return lnx.ddnb(name, size, style);
	}

	public static string FormatFontSpec(string name, FontStyle style, float size)
	{
		return lnx.ddne(name, style, size);
	}

	public static aabl GetFontFamily(string name)
	{
		return lnx.ddng(name);
	}
}
