/*
 * Presents a single cell as a collection holding one text fragment and keeps the fragment and the
 * cell contents in step. Text is stored as a formula when it starts with a looked-up prefix and as
 * a plain value otherwise, and formula cells read back their formula text. Inserting or removing a
 * fragment rewrites the cell value and replaces its style with one built from the given or default
 * font and colors.
 */
using Aspose.Cells;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;

namespace GalnoRas.Watermark.Contents.Spreadsheet;

public class SpreadsheetCellFormattedTextFragmentCollection : FormattedTextFragmentCollection
{
	private readonly Cell cell;

	internal override string GetText()
	{
		return GetCellText();
	}

	internal override void OnItemRemoving(FormattedTextFragment fragment)
	{
		cell.Value = string.Empty;
		ApplyStyle(CreateDefaultFont(), CreateDefaultForegroundColor(), CreateDefaultBackgroundColor());
	}

	/// <summary>
	/// The index is not used. Because the cell holds one fragment, inserting overwrites its text
	/// and style.
	/// </summary>
	internal override FormattedTextFragment InsertFragment(int index, string text, GalnoRas.Watermark.Watermarks.Font font, Color foregroundColor, Color backgroundColor)
	{
		SetCellText(text);
		ApplyStyle(font, foregroundColor, backgroundColor);
		return new SpreadsheetCellFormattedTextFragment(text, cell.GetStyle());
	}

	internal override void SetText(string text)
	{
		ContentWatermarkRegistry.CheckState();
		SetCellText(text);
		// With exactly one fragment, its text is updated in place. Otherwise, as after a removal,
		// a new fragment is built from the text read back from the cell.
		if (GetItems().Count == 1)
		{
			((SpreadsheetCellFormattedTextFragment)GetItems()[0]).SetText(text);
		}
		else
		{
			GetItems().Add(new SpreadsheetCellFormattedTextFragment(GetCellText(), cell.GetStyle()));
		}
	}

	private string GetCellText()
	{
		if (cell.IsFormula)
        {
		    return cell.Formula;
        }
		return cell.StringValue;
	}

	private void SetCellText(string text)
	{
		if (text != null && text.StartsWith(StringLookup.Get(1145196546)))
		{
			cell.Formula = text;
		}
		else
		{
			cell.Value = text;
		}
	}

	private void ApplyStyle(GalnoRas.Watermark.Watermarks.Font font, GalnoRas.Watermark.Watermarks.Color foregroundColor, GalnoRas.Watermark.Watermarks.Color backgroundColor)
	{
		Aspose.Cells.Style style = new CellsFactory().CreateStyle();
		style.Font.Color = ColorConverter.Convert(foregroundColor);
		style.Font.Name = font.FamilyName;
		style.Font.DoubleSize = font.Size;
		style.Font.IsBold = font.Bold;
		style.Font.IsItalic = font.Italic;
		style.Font.Underline = ((!font.Underline) ? FontUnderlineType.None : FontUnderlineType.Single);
		style.Font.StrikeType = (font.Strikeout ? TextStrikeType.Single : TextStrikeType.None);
		// An empty background color clears the fill pattern, and any other color sets a solid fill
		// of that color.
		if (backgroundColor.IsEmpty)
		{
			style.Pattern = BackgroundType.None;
		}
		else
		{
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = ColorConverter.Convert(backgroundColor);
		}
		cell.SetStyle(style);
	}

	internal SpreadsheetCellFormattedTextFragmentCollection(Cell cell)
		: base(FormattedTextFragmentCollectionType.SingleFragment)
	{
		this.cell = cell;
		GetItems().Add(new SpreadsheetCellFormattedTextFragment(GetCellText(), cell.GetStyle()));
	}
}
