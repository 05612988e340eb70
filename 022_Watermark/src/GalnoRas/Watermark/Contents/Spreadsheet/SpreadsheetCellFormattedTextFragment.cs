/*
 * Describes a cell's text as one formatted fragment, taking its font from the cell style at
 * construction.
 */
using Aspose.Cells;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;

namespace GalnoRas.Watermark.Contents.Spreadsheet;

public class SpreadsheetCellFormattedTextFragment : FormattedTextFragment
{
	private readonly Aspose.Cells.Style style;

	private string text;

	private readonly GalnoRas.Watermark.Watermarks.Font font;

	public override string Text => text;

	public override GalnoRas.Watermark.Watermarks.Font Font => font;

	/// <summary>
	/// Colors are read from the captured style on each access, while the font is built once. The
	/// background comes from the style's fill foreground color.
	/// </summary>
	public override Color ForegroundColor => ColorConverter.Convert(style.Font.Color);

	public override Color BackgroundColor => ColorConverter.Convert(style.ForegroundColor);

	internal void SetText(string value)
	{
		text = value;
	}

	internal SpreadsheetCellFormattedTextFragment(string text, Aspose.Cells.Style style)
	{
		this.text = text;
		this.style = style;
		// Underline and strikeout are true for any type other than None.
		font = FontFactory.Create(style.Font.Name, (float)style.Font.DoubleSize, style.Font.IsBold, style.Font.IsItalic, style.Font.Underline != FontUnderlineType.None, style.Font.StrikeType != TextStrikeType.None);
	}
}
