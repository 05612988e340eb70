/// <summary>
/// Regexes over HTML text; each lookbehind anchors on a tag or style prefix, so the match is only
/// the number or colour value.
/// </summary>
internal sealed class RegexPatterns
{
	public RegexPatterns()
	{
	}

	/// <summary>
	/// Matches a col width. The number needs at least two digits, so "12" and "1.5" match but "5"
	/// does not; the other dotted-number patterns behave the same.
	/// </summary>
	public static readonly System.Text.RegularExpressions.Regex CellRefPattern = new System.Text.RegularExpressions.Regex("(?<=\\<col[^\\>]*?width\\=\\\")([\\d]+(?:\\.?[\\d]+))");

	public static readonly System.Text.RegularExpressions.Regex RowPattern = new System.Text.RegularExpressions.Regex("(?<=\\<td[^\\>]*?width\\=\\\")([\\d]+(?:\\.?[\\d]+))");

	public static readonly System.Text.RegularExpressions.Regex HeaderWidthPattern = new System.Text.RegularExpressions.Regex("(?<=\\<th[^\\>]*?width\\=\\\")([\\d]+(?:\\.?[\\d]+))");

	public static readonly System.Text.RegularExpressions.Regex FormulaPattern = new System.Text.RegularExpressions.Regex("(?<=\\<td[^\\>]*?height\\=\\\")([\\d]+(?:\\.?[\\d]+))");

	public static readonly System.Text.RegularExpressions.Regex NumberPattern = new System.Text.RegularExpressions.Regex("(?<=\\<th[^\\>]*?height\\=\\\")([\\d]+(?:\\.?[\\d]+))");

	/// <summary>
	/// The img width and height patterns accept a comma instead of a dot, as in "1,5".
	/// </summary>
	public static readonly System.Text.RegularExpressions.Regex ImageWidthPattern = new System.Text.RegularExpressions.Regex("(?<=\\<img[^\\>]*?width\\=\\\")([\\d]+(?:,?[\\d]+))");

	public static readonly System.Text.RegularExpressions.Regex SheetPattern = new System.Text.RegularExpressions.Regex("(?<=\\<img[^\\>]*?height\\=\\\")([\\d]+(?:,?[\\d]+))");

	/// <summary>
	/// Matches a tr height only when height comes first in the style attribute.
	/// </summary>
	public static readonly System.Text.RegularExpressions.Regex RangePattern = new System.Text.RegularExpressions.Regex("(?<=\\<tr[^\\>]*?style\\=\\\"height\\:)([\\d]+(?:\\.?[\\d]+))");

	/// <summary>
	/// Matches a colour name, or # with one to six hex digits, only when a semicolon follows.
	/// </summary>
	public static readonly System.Text.RegularExpressions.Regex BackgroundColorPattern = new System.Text.RegularExpressions.Regex("(?<=background\\-color\\:)((?:[a-zA-Z]+)|(?:[#][0-9A-Fa-f]{1,6}))(?=\\;)");

	/// <summary>
	/// Matches a whole-number td colspan; the next field does the same for rowspan.
	/// </summary>
	public static readonly System.Text.RegularExpressions.Regex ColSpanPattern = new System.Text.RegularExpressions.Regex("(?<=\\<td[^\\>]*?colspan\\=\\\")[\\d]+");

	internal static readonly System.Text.RegularExpressions.Regex TokenPattern = new System.Text.RegularExpressions.Regex("(?<=\\<td[^\\>]*?rowspan\\=\\\")[\\d]+");
}
