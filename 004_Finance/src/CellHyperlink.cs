/*
 * Keeps a hyperlink's address, text, tooltip and cell range, and writes text or address changes
 * into the sheet. ApplyLinkText and ApplyLinkAddress reach the sheet through the owner collection
 * and change the cell's text only for string or rich text values. Both then attach a formula whose
 * font follows the style from the sheet collection's GetSelectedItem, set to blue and underline.
 * ClassifyLinkAddress sorts the stored address into codes 0, 1 and 2, with -1 for an empty
 * address. The plain setters change fields only.
 */
using System;

/// <summary>
/// Represents a hyperlink attached to a cell of a sheet.
/// </summary>
internal sealed class CellHyperlink
{
	private SpanCollection owner;
	
	private bool linkEnabled;
	private bool linkVisible;
	private string linkAddress;
	private string linkText;
	private CellRange2 position;
	/// <summary>
	/// The tooltip shown for the hyperlink
	/// </summary>
	private string linkTooltip = null;

	/// <summary>
	/// ApplyLinkText and ApplyLinkAddress both read owner and position, so they need an instance
	/// built by this constructor rather than the empty one.
	/// </summary>
	internal CellHyperlink(SpanCollection owner, CellRange2 source)
	{
		this.owner = owner;
		this.position = source;
	}

	internal CellHyperlink()
	{

	}
	
	internal bool LinkEnabled()
	{
		return linkEnabled;
	}

	internal void LinkEnabled(bool value)
	{
		linkEnabled = value;
	}

	internal bool LinkVisible()
	{
		return linkVisible;
	}

	internal void LinkVisible(bool value)
	{
		linkVisible = value;
	}

	public string LinkAddress()
	{
		return linkAddress;
	}

	public void LinkAddress(string value)
	{
		linkAddress = value;
	}

	public string LinkText()
	{
		return linkText;
	}

	public void ApplyLinkText(string value)
	{		
		linkText = value;

		Cell2 link;
		Cell cell;
		Worksheet2 sheet;

		sheet = owner.GetOwnerTable();
		if (sheet != null)
		{
			CellValueType valueType;
			CellStyle style;
			Worksheet table = sheet.CellTable();
			// Only the top-left cell of the range is changed, even when the range spans several
			// cells.
			cell = table.GetCellIncluding(position.FirstRow, position.FirstColumn, false);

			// Only update the text if the cell holds text
			valueType = cell.GetValueType();
			if (valueType == CellValueType.String || valueType == CellValueType.RichText)
			{
				cell.SetStringValue(value);
			}

			// Give the link the font of the selected style, in blue and underlined
			style = sheet.Sheets().GetSelectedItem();
			link = cell.CreateFormula();
			link.Annotations().SetFontNameQuiet(style.GetFontName());
			link.Annotations().SetWidthChars(style.GetWidthChars());
			link.Annotations().SetBold(false);
			link.Annotations().SetStrikethrough(false);
			link.Annotations().SetColor(System.Drawing.Color.Blue);
			link.Annotations().SetFamily(AccessLevel.Underline);
			cell.AttachFormula(link);
		}
	}
	
	internal void ApplyLinkAddress(string value)
	{
		linkAddress = value;

		Cell2 link;
		Cell cell;
		Worksheet2 sheet;

		sheet = owner.GetOwnerTable();
		if (sheet != null)
		{
			CellValueType valueType;
			CellStyle style;
			Worksheet table = sheet.CellTable();
			cell = table.GetCellIncluding(position.FirstRow, position.FirstColumn, false);
				
			valueType = cell.GetValueType();
			// A String cell takes the address as its text and as linkText; a RichText cell keeps
			// its text, which is copied into linkText; any other type leaves both unchanged.
			if (valueType == CellValueType.String)
			{
				cell.SetStringValue(value);
				linkText = value;
			}
			else if (valueType == CellValueType.RichText)
			{
				linkText = cell.GetText();
			}

			// Give the link the font of the selected style, in blue and underlined
			style = sheet.Sheets().GetSelectedItem();
			link = cell.CreateFormula();
			link.Annotations().SetFontNameQuiet(style.GetFontName());
			link.Annotations().SetWidthChars(style.GetWidthChars());
			link.Annotations().SetBold(false);
			link.Annotations().SetStrikethrough(false);
			link.Annotations().SetColor(System.Drawing.Color.Blue);
			link.Annotations().SetFamily(AccessLevel.Underline);
			cell.AttachFormula(link);
		}
	}

	/// <summary>
	/// Unlike ApplyLinkText, this stores the text without writing it into the cell.
	/// </summary>
	internal void SetLinkText(string value)
	{
		linkText = value;
	}
	
	public CellRange2 Position()
	{
		return position;
	}

	internal void Position(CellRange2 value)
	{
		position = value;
	}
			
	public string LinkTooltip()
	{
		return linkTooltip;
	}

	public void LinkTooltip(string value)
	{
		linkTooltip = value;
	}

	internal int ClassifyLinkAddress(SheetCollection sheets)
	{
		if (linkAddress == null || linkAddress == String.Empty)
			return -1;
		String sLocal = linkAddress.ToLower();
		if (sLocal.StartsWith("http:") || sLocal.StartsWith("https:") ||
			sLocal.StartsWith("mailto:") || sLocal.StartsWith("ftp:"))
			return 0;

		// A colon as second character or a leading double backslash marks a file path: "d:\a.xlsx"
		// and "\\host\share" both give 1.
		if ((sLocal.Length > 1 && sLocal[1] == ':') ||
			sLocal.StartsWith(@"\\"))
		{
			return 1;
		}

		// One or more letters or digits before "://" match, and those addresses are also counted
		// as scheme addresses.
		System.Text.RegularExpressions.Match mtch =
			System.Text.RegularExpressions.Regex.Match(sLocal, "^[a-z0-9]+://", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		if (mtch.Success)
			return 0;

		// Sheet references need exactly one '!': "Sheet1!A1" has no slash, backslash or colon
		// before it and gives 2, while "a!b!c" splits into three parts and falls through to 1.
		if (linkAddress.IndexOf('!') != -1)
		{
			String[] aPath = linkAddress.Split('!');
			if (aPath.Length == 2)
			{
				String sPath = aPath[0];
				if (sPath.IndexOf('\\') == -1 && sPath.IndexOf('/') == -1 &&
					sPath.IndexOf(':') == -1)
				{
					return 2;
				}

				// A path-like part still counts as a sheet when, with its surrounding quotes
				// trimmed, NumericText.ContainsName finds it among the sheets.
				sPath = sPath.Trim('\'');
				if (NumericText.ContainsName(sheets, sPath))
					return 2;
			}
		}

		return 1;
	}
}
