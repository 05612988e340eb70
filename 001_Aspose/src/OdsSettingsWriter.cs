/*
 * Serializes the page-layout and font styles of a workbook as XML for export. A few element names
 * change when the save format is Sxc. Write wraps WriteStyles in one outer element. WriteStyles
 * walks every worksheet and emits a page-layout element holding layout properties, a header style
 * and a footer style, then emits one text style for each entry of the context's font list. All
 * helpers write through the writer field, which Write and WriteStyles set first. Each helper opens
 * an element and closes it with WriteFullEndElement, so the elements nest in the order the calls
 * are made.
 */
using System;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Ods;

internal sealed class OdsSettingsWriter
{
	/// <summary>
	/// The context supplies the workbook whose sheets are walked, the font list and the save
	/// options that pick Sxc or non-Sxc element names.
	/// </summary>
	public OdsSettingsWriter(OdsExportContext context)
	{
		this.context = context;
	}

	[BoolFlag(true)]
	internal void Write(XmlStreamWriter writer)
	{
		// Stored in the field because every private helper writes through this.writer rather than
		// taking the writer as a parameter.
		this.writer = writer;
		writer.WriteSimpleElement(StringTable.GetString(-301332047));
		this.WriteStyles(this.writer);
		writer.WriteFullEndElement();
	}

	internal void WriteStyles(XmlStreamWriter writer)
	{
		// WriteStyles can also be called on its own with an already open writer, so it sets the
		// field itself instead of relying on Write.
		this.writer = writer;
		// One page layout per worksheet, in collection order, so the layout names follow the
		// sheets' Index values.
		for (int i = 0; i < this.context.Workbook.Worksheets.Count; i++)
		{
			Worksheet worksheet = this.context.Workbook.Worksheets[i];
			this.WritePageLayout(worksheet);
		}
		if (this.context.Fonts.Count > 0)
		{
			// Font styles are numbered from 1, so Fonts[0] is written as style 1 and Fonts[4] as
			// style 5.
			for (int i = 0; i < this.context.Fonts.Count; i++)
			{
				// Every entry of the font list must be a Font, or this cast throws
				// InvalidCastException.
				Font font = (Font)this.context.Fonts[i];
				this.WriteFontStyle(i + 1, font);
			}
		}
	}

	[BoolFlag(true)]
	private void WritePageLayout(Worksheet sheet)
	{
		PageSetup pageSetup = sheet.PageSetup;
		// The element name depends on the save format: Sxc gets one name and every other format
		// another.
		this.writer.WriteSimpleElement((this.context.SaveOptions.SaveFormat == SaveFormat.Sxc) ? StringTable.GetString(-301330647) : StringTable.GetString(-301330495));
		// The style name is a fixed prefix followed by sheet.Index + 1 in invariant digits, so a
		// sheet with Index 2 gets the prefix plus "3".
		this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301357850), null, StringTable.GetString(-301322233) + NumberFormatter.ToInvariantString(sheet.Index + 1));
		// The children must come in this order before the closing call: properties first, then the
		// header style, then the footer style.
		this.WritePageLayoutProperties(pageSetup);
		this.WriteHeaderStyle(pageSetup);
		this.WriteFooterStyle(pageSetup);
		this.writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WritePageLayoutProperties(PageSetup pageSetup)
	{
		this.writer.WriteSimpleElement((this.context.SaveOptions.SaveFormat == SaveFormat.Sxc) ? StringTable.GetString(-301330570) : StringTable.GetString(-301330671));
		// Only Landscape gets the first value; every other orientation falls to the second.
		if (pageSetup.Orientation == PageOrientationType.Landscape)
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301332130), null, StringTable.GetString(-301265309));
		}
		else
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301332130), null, StringTable.GetString(-301330714));
		}
		double width;
		double height;
		// Paper width and height come from PageScaling, are rounded to four decimals and get a
		// fixed suffix, so 8.2677165 is written as 8.2677 plus that suffix.
		PageScaling.GetPaperDimensions(pageSetup, out width, out height);
		this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301332172), null, ConversionHelper.FormatDoubleInvariant(Math.Round(width, 4)) + StringTable.GetString(-301452304));
		this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301332120), null, ConversionHelper.FormatDoubleInvariant(Math.Round(height, 4)) + StringTable.GetString(-301452304));
		// A percent scale writes Zoom plus a fixed suffix. Otherwise each fit-to-pages count is
		// written only when positive, so a count of 0 adds nothing for that direction, and with
		// both at 0 no scaling attribute appears.
		if (pageSetup.IsPercentScale)
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330770), null, ConversionHelper.FormatInt(pageSetup.Zoom) + StringTable.GetString(-301423968));
		}
		else
		{
			if (pageSetup.FitToPagesWide > 0)
			{
				this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301332214), null, ConversionHelper.FormatInt(pageSetup.FitToPagesWide));
			}
			if (pageSetup.FitToPagesTall > 0)
			{
				this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301332103), null, ConversionHelper.FormatInt(pageSetup.FitToPagesTall));
			}
		}
		// Only the two named print orders produce an attribute; any other value writes none.
		if (pageSetup.Order == PrintOrderType.OverThenDown)
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330691), null, StringTable.GetString(-301264299));
		}
		else if (pageSetup.Order == PrintOrderType.DownThenOver)
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330691), null, StringTable.GetString(-301330593));
		}
		// Left, right, header and footer margins are taken from the Inch properties, rounded to
		// four decimals and given the same suffix as the paper size. Top and bottom margins feed
		// the header and footer styles instead.
		this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256308), null, ConversionHelper.FormatDoubleInvariant(Math.Round(pageSetup.LeftMarginInch, 4)) + StringTable.GetString(-301452304));
		this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256676), null, ConversionHelper.FormatDoubleInvariant(Math.Round(pageSetup.RightMarginInch, 4)) + StringTable.GetString(-301452304));
		this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256273), null, ConversionHelper.FormatDoubleInvariant(Math.Round(pageSetup.HeaderMarginInch, 4)) + StringTable.GetString(-301452304));
		this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301255831), null, ConversionHelper.FormatDoubleInvariant(Math.Round(pageSetup.FooterMarginInch, 4)) + StringTable.GetString(-301452304));
		OdsPageBackground background = pageSetup.OdsPageBackground;
		// A colour background is written as an RGBA string. A null background or any non-colour
		// type writes a fixed fallback value under the same attribute, so this attribute is always
		// present.
		if (background != null && background.BackgroundType == OdsPageBackgroundType.Color)
		{
			string value = ConversionHelper.ColorToRgbaString(background.BackgroundColor);
			this.writer.WriteEscapedAttribute(StringTable.GetString(-301330603), value);
		}
		else
		{
			this.writer.WriteEscapedAttribute(StringTable.GetString(-301330603), StringTable.GetString(-301255573));
		}
		// Automatic numbering writes a fixed string; otherwise FirstPageNumber is written as an
		// integer.
		if (pageSetup.IsAutoFirstPageNumber)
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301332154), null, StringTable.GetString(-301331277));
		}
		else
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301332154), null, ConversionHelper.FormatInt(pageSetup.FirstPageNumber));
		}
		// Centering picks one of three values: both directions, horizontal only or vertical only.
		// With neither set, no attribute is written.
		if (pageSetup.CenterHorizontally)
		{
			if (pageSetup.CenterVertically)
			{
				this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330785), null, StringTable.GetString(-301330729));
			}
			else
			{
				this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330785), null, StringTable.GetString(-301364521));
			}
		}
		else if (pageSetup.CenterVertically)
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330785), null, StringTable.GetString(-301364538));
		}
		// Each enabled print option appends a fixed token, and any comment mode other than
		// PrintNoComments counts as enabled. When at least one token was added, a closing token is
		// appended and the trimmed result is written; with none enabled the attribute is left out.
		StringBuilder stringBuilder = new StringBuilder();
		if (pageSetup.PrintHeadings)
		{
			stringBuilder.Append(StringTable.GetString(-301331284));
		}
		if (pageSetup.PrintGridlines)
		{
			stringBuilder.Append(StringTable.GetString(-301331299));
		}
		if (pageSetup.PrintDraft)
		{
			stringBuilder.Append(StringTable.GetString(-301331319));
		}
		if (pageSetup.PrintComments != PrintCommentsType.PrintNoComments)
		{
			stringBuilder.Append(StringTable.GetString(-301331222));
		}
		if (stringBuilder.Length != 0)
		{
			stringBuilder.Append(StringTable.GetString(-301331233));
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330815), null, stringBuilder.ToString().Trim());
		}
		// The image child is written after every attribute above, so those attributes land on this
		// properties element before the child element opens.
		if (background != null && background.BackgroundType == OdsPageBackgroundType.Graphic)
		{
			this.WriteBackgroundImage(background);
		}
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes the link path, link type and link actuation as escaped attributes. Area and Position
	/// graphics each add a fixed value for a further attribute, and Position also writes the
	/// position name. Any other graphic type writes only the link attributes.
	/// </summary>
	private void WriteBackgroundImage(OdsPageBackground background)
	{
		this.writer.WriteSimpleElement(StringTable.GetString(-301331251));
		this.writer.WriteEscapedAttribute(StringTable.GetString(-301288522), background.LinkedGraphicPath);
		this.writer.WriteEscapedAttribute(StringTable.GetString(-301331416), background.LinkType);
		this.writer.WriteEscapedAttribute(StringTable.GetString(-301331425), background.LinkActuate);
		switch (background.GraphicType)
		{
		case OdsPageBackgroundGraphicType.Area:
			this.writer.WriteEscapedAttribute(StringTable.GetString(-301331453), StringTable.GetString(-301321023));
			break;
		case OdsPageBackgroundGraphicType.Position:
			this.writer.WriteEscapedAttribute(StringTable.GetString(-301331344), this.GetPositionName(background.GraphicPosition));
			this.writer.WriteEscapedAttribute(StringTable.GetString(-301331453), StringTable.GetString(-301321007));
			break;
		}
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Maps the nine position values to fixed names; any unlisted value falls back to the same name
	/// as TopLeft.
	/// </summary>
	private string GetPositionName(OdsPageBackgroundGraphicPositionType position)
	{
		switch (position)
		{
		case OdsPageBackgroundGraphicPositionType.TopLeft:
			return StringTable.GetString(-301321165);
		case OdsPageBackgroundGraphicPositionType.TopCenter:
			return StringTable.GetString(-301321172);
		case OdsPageBackgroundGraphicPositionType.TopRight:
			return StringTable.GetString(-301321197);
		case OdsPageBackgroundGraphicPositionType.CenterLeft:
			return StringTable.GetString(-301321213);
		case OdsPageBackgroundGraphicPositionType.CenterCenter:
			return StringTable.GetString(-301321113);
		case OdsPageBackgroundGraphicPositionType.CenterRight:
			return StringTable.GetString(-301320769);
		case OdsPageBackgroundGraphicPositionType.BottomLeft:
			return StringTable.GetString(-301321103);
		case OdsPageBackgroundGraphicPositionType.BottomCenter:
			return StringTable.GetString(-301321141);
		case OdsPageBackgroundGraphicPositionType.BottomRight:
			return StringTable.GetString(-301320788);
		default:
			return StringTable.GetString(-301321165);
		}
	}

	/// <summary>
	/// The header and footer wrappers differ only in element name and in the isHeader flag passed
	/// on.
	/// </summary>
	[BoolFlag(true)]
	private void WriteHeaderStyle(PageSetup pageSetup)
	{
		this.writer.WriteSimpleElement(StringTable.GetString(-301331365));
		this.WriteHeaderFooterProperties(pageSetup, true);
		this.writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteFooterStyle(PageSetup pageSetup)
	{
		this.writer.WriteSimpleElement(StringTable.GetString(-301331390));
		this.WriteHeaderFooterProperties(pageSetup, false);
		this.writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteHeaderFooterProperties(PageSetup pageSetup, bool isHeader)
	{
		// Under Sxc this reuses the same element name as the page-layout properties; other formats
		// get a separate name.
		this.writer.WriteSimpleElement((this.context.SaveOptions.SaveFormat == SaveFormat.Sxc) ? StringTable.GetString(-301330570) : StringTable.GetString(-301331031));
		if (isHeader)
		{
			// The header height is the top margin minus the header margin, rounded to four
			// decimals; with top 0.75 and header 0.3 that gives 0.45. The three further attributes
			// share one fixed value, and this set includes the attribute id written for the footer
			// margin on the page layout.
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301255493), null, ConversionHelper.FormatDoubleInvariant(Math.Round(pageSetup.TopMarginInch - pageSetup.HeaderMarginInch, 4)) + StringTable.GetString(-301452304));
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256308), null, StringTable.GetString(-301331060));
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256676), null, StringTable.GetString(-301331060));
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301255831), null, StringTable.GetString(-301331060));
		}
		else
		{
			// The footer mirrors the header using the bottom minus the footer margin. Its
			// fixed-value set includes the attribute id used for the header margin on the page
			// layout.
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301255493), null, ConversionHelper.FormatDoubleInvariant(Math.Round(pageSetup.BottomMarginInch - pageSetup.FooterMarginInch, 4)) + StringTable.GetString(-301452304));
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256308), null, StringTable.GetString(-301331060));
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256676), null, StringTable.GetString(-301331060));
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256273), null, StringTable.GetString(-301331060));
		}
		this.writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteFontStyle(int index, Font font)
	{
		this.writer.WriteSimpleElement(StringTable.GetString(-301330950));
		// The style name is a fixed prefix plus the 1-based index from WriteStyles. The next
		// attribute always gets the same fixed value.
		this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301357850), null, StringTable.GetString(-301460679) + NumberFormatter.ToInvariantString(index));
		this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330858), null, StringTable.GetString(-301361690));
		this.WriteTextProperties(new FontWrapper(font));
		this.writer.WriteFullEndElement();
	}

	[BoolFlag(true)]
	private void WriteTextProperties(FontWrapper font)
	{
		FontUnderlineType fontUnderlineType = font.GetUnderline();
		this.writer.WriteSimpleElement(StringTable.GetString(-301330968));
		// The font name goes into two attributes; a null or empty name writes neither.
		if (!string.IsNullOrEmpty(font.GetName()))
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330517), null, font.GetName());
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330997), null, font.GetName());
		}
		// Bold and italic each set three attributes to one shared value. Unset flags write
		// nothing, leaving the defaults of whatever reads the file.
		if (font.IsBold())
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256168), null, StringTable.GetString(-301265937));
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301331139), null, StringTable.GetString(-301265937));
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301331163), null, StringTable.GetString(-301265937));
		}
		if (font.IsItalic())
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256134), null, StringTable.GetString(-301255798));
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301331197), null, StringTable.GetString(-301255798));
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301331084), null, StringTable.GetString(-301255798));
		}
		if (font.IsStrikeout())
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330533), null, StringTable.GetString(-301364864));
		}
		// A size of 0 is treated as unset and skipped; any other size is written with a fixed
		// suffix.
		if (font.GetSize() != 0.0)
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301256632), null, ConversionHelper.FormatDouble(font.GetSize()) + StringTable.GetString(-301412079));
		}
		// An empty colour is skipped; any other colour is written as an RGBA string.
		if (!font.GetColor().IsEmpty)
		{
			string value = ConversionHelper.ColorToRgbaString(font.GetColor());
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301409020), StringTable.GetString(-301351487), null, value);
		}
		// Double and DoubleAccounting share one pair of values. Single and Accounting write the
		// same first value with a different second value. Every other underline type writes
		// nothing.
		if (fontUnderlineType == FontUnderlineType.Double || fontUnderlineType == FontUnderlineType.DoubleAccounting)
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301256126), null, StringTable.GetString(-301364864));
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330555), null, StringTable.GetString(-301365089));
		}
		else if (fontUnderlineType == FontUnderlineType.Single || fontUnderlineType == FontUnderlineType.Accounting)
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301256126), null, StringTable.GetString(-301364864));
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330555), null, StringTable.GetString(-301365076));
		}
		// Superscript and subscript write the same attribute with different fixed values.
		if (font.IsSuperscript())
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330461), null, StringTable.GetString(-301331117));
		}
		if (font.IsSubscript())
		{
			this.writer.WriteQualifiedAttribute(StringTable.GetString(-301208447), StringTable.GetString(-301330461), null, StringTable.GetString(-301331123));
		}
		this.writer.WriteFullEndElement();
	}

	/// <summary>
	/// Set by Write or WriteStyles before any helper runs; the helpers read it without checking for
	/// null.
	/// </summary>
	private XmlStreamWriter writer;

	private OdsExportContext context;
}
