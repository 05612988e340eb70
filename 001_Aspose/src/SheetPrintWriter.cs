/*
 * Writes one worksheet part as SpreadsheetML. WriteTo emits the root element and namespace
 * declarations, then sheet properties, views, protection, ignored errors, margins, page setup and
 * header/footer, plus any relationship references held by the SheetSaveWriter. The constructor
 * caches the workbook, the sheet and the page setup of the sheet's first ciyl entry, and the
 * private writers read these fields. The static writers instead take a PageSetup and an element
 * prefix, so the same code serves both the sheet and each ignoredError entry. Most attributes are
 * written only when a value differs from its default.
 */
using System;
using System.Diagnostics;
using Aspose.Cells;

internal sealed class SheetPrintWriter : PartWriterBase
{
	/// <summary>
	/// Workbook of the sheet; its cisg.aocx() check can suppress the whole part, and its active
	/// sheet index drives tabSelected.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Workbook workbook;
	
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Worksheet sheet;
	
	/// <summary>
	/// Source of the namespace strings, the default image reference and the relationship references
	/// written near the end of WriteTo.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[FieldFlag]
	private SheetSaveWriter saveWriter;
	
	/// <summary>
	/// Page setup of the first entry in sheet.ciyl, read by WriteSheetProperties and passed to the
	/// margin, page setup and header/footer writers.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[FieldFlag]
	private PageSetup pageSetup;
	
	internal SheetPrintWriter(SheetSaveWriter writer)
	{
		saveWriter = writer;
		workbook = writer.Book;
		sheet = writer.Sheet;
		pageSetup = sheet.ciyl[0].PageSetup;
	}
	
	internal override void WriteTo(XmlStreamWriter writer)
	{
		// Nothing at all is written, not even the standalone declaration, when
		// workbook.cisg.aocx() returns true.
		if (workbook.cisg.aocx())
			return;
		
		writer.WriteStandalone(true);
		writer.WriteSimpleElement("http://schemas.openxmlformats.org/spreadsheetml/2006/main");
        
        // Both the default and r namespace values come from the context's caor object.
        writer.WriteEscapedAttribute("xmlns", saveWriter.Context.caor.abjl());
        writer.WriteQualifiedAttribute("xmlns:r", "http://www.w3.org/2000/xmlns/", null, saveWriter.Context.caor.abjk());

		
		// Child elements come out in the order of these calls, so moving a call moves its element
		// within the part.
		WriteSheetProperties(writer);
		WriteSheetViews(writer);
		WorksheetXmlWriter3.WriteSheetProtection(writer, sheet, sheet.cixv);
		WriteIgnoredErrors(writer);
		
		WriteMargins(writer, pageSetup, null);
		WritePrintOptions(writer, pageSetup, null, saveWriter.DefaultImageRef);
		WriteHeaderFooter(writer, pageSetup, null);
		
		// Each non-null reference held by the save writer adds one element that carries it in a
		// c:oddHeader attribute; null references add nothing.
		if (saveWriter.FormControls.vis != null)
		{
			writer.WriteSimpleElement("headerFooter");
			writer.WriteAttributeWithNamespace("c:oddHeader", null, saveWriter.FormControls.vis);
			writer.WriteFullEndElement();
		}
		if (saveWriter.ActiveXRef != null)
		{
			writer.WriteSimpleElement("evenHeader");
			writer.WriteAttributeWithNamespace("c:oddHeader", null, saveWriter.ActiveXRef);
			writer.WriteFullEndElement();
		}
		if (saveWriter.PictureMapRef != null)
		{
			writer.WriteSimpleElement("oddFooter");
			writer.WriteAttributeWithNamespace("c:oddHeader", null, saveWriter.PictureMapRef);
			writer.WriteFullEndElement();
		}
		if (saveWriter.BackgroundImageRef != null)
		{
			writer.WriteSimpleElement("evenFooter");
			writer.WriteAttributeWithNamespace("c:oddHeader", null, saveWriter.BackgroundImageRef);
			writer.WriteFullEndElement();
		}
		
		
		// Closes the root element and flushes the writer before WriteTo returns.
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
		writer.Flush();
	}
	
	/// <summary>
	/// Writes nothing when the list is null or empty. Otherwise each entry becomes an ignoredError
	/// element that nests its own margins, page setup and header/footer taken from entry.avgr().
	/// </summary>
	private void WriteIgnoredErrors(XmlStreamWriter writer)
	{
		if (sheet.cizj == null || sheet.cizj.Count == 0)
			return ;
		
		writer.WriteSimpleElement("ignoredErrors");
		for (int index = 0; index < sheet.cizj.Count; index++)
		{
			AutoFilterEntry entry = sheet.cizj[index];
			writer.WriteSimpleElement("ignoredError");
			WriteIgnoredError(writer, entry);
			WriteMargins(writer, entry.avgr(), null);
			WritePrintOptions(writer, entry.avgr(), null, null);
			WriteHeaderFooter(writer, entry.avgr(), null);
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

    /// <summary>
    /// Flags mostly add an attribute only when they differ from their default, true flags as
    /// empty-valued attributes and false ones as "0"; numberStoredAsText is always written.
    /// </summary>
    private static void WriteIgnoredError(XmlStreamWriter writer, AutoFilterEntry entry)
    {
        int code = entry.avhh();
        // sqref is written only for codes below 64.
        if (code < 64)
            writer.WriteEscapedAttribute("sqref", EnumStringConverter.adba(code));
        
        writer.WriteEscapedAttribute("numberStoredAsText", Base64Helper2.bvvb(entry.avgc));
        if (entry.avhe())
            writer.WriteEscapedAttribute("evalError", "");
        if (entry.avhg())
            writer.WriteEscapedAttribute("twoDigitTextYear", "");
        if (!entry.avgr().IsPercentScale)
            writer.WriteEscapedAttribute("formula", "");
        if (entry.avgz())
            writer.WriteEscapedAttribute("formulaRange", "");
        if (entry.avgy())
            writer.WriteEscapedAttribute("unlockedFormula", "");
        if (!entry.avhu())
            writer.WriteEscapedAttribute("emptyCellRefence", "0");
        if (entry.avhi())
            writer.WriteEscapedAttribute("listDataValidation", "");
        // calculatedColumn carries the numeric value unless it is 100.
        if (entry.avhd() != 100)
            writer.WriteEscapedAttribute("calculatedColumn", EnumStringConverter.adba(entry.avhd()));
        if (entry.avhc())
            writer.WriteEscapedAttribute("calculatedColumn", "");
        if (entry.avhn())
            writer.WriteEscapedAttribute("sqRefReference", "");
        if (!entry.avho())
            writer.WriteEscapedAttribute("emptyCellReference", "0");
        if (entry.avhb())
            writer.WriteEscapedAttribute("formulaNotBoolean", "");
        if (!entry.avhp())
            writer.WriteEscapedAttribute("inconsistentRange", "0");
        if (entry.avhx() == ViewType.PageLayoutView && !entry.avib())
            writer.WriteEscapedAttribute("unlockedFormula", "0"); 
         
        // Visibility is omitted for Visible; any other value writes hidden, or veryHidden for
        // VisibilityType.VeryHidden.
        if (entry.avhz() != VisibilityType.Visible)
        {
            System.String visibility = "hidden";
            if (entry.avhz() == VisibilityType.VeryHidden)
                visibility = "veryHidden";
            writer.WriteEscapedAttribute("visibility", visibility);
        }
        // CellIndexToName turns zero-based row and column indexes into a cell name, for example 0
        // and 0 into A1.
        System.String cellName = CellsHelper.CellIndexToName(entry.avgw(), entry.avgx());
        writer.WriteEscapedAttribute("sqRef", cellName); 
         
        // viewType is skipped when the converter has no string for the value.
        System.String viewType = EnumStringConverter.FormatViewType(entry.avhx());
        if (viewType != null)
            writer.WriteEscapedAttribute("viewType", viewType);
        if (!entry.avhs())
            writer.WriteEscapedAttribute("scaleWithSheet", "0");
    }
	
    /// <summary>
    /// Always writes all six margins, in inches, under the given prefix.
    /// </summary>
    internal static void WriteMargins(XmlStreamWriter writer, PageSetup setup, System.String prefix)
    {
        writer.WriteStartQualifiedElement(prefix, "pageMargins", null);
        writer.WriteEscapedAttribute("left", EnumStringConverter.adaz(setup.LeftMarginInch)); 
        writer.WriteEscapedAttribute("right", EnumStringConverter.adaz(setup.RightMarginInch)); 
        writer.WriteEscapedAttribute("top", EnumStringConverter.adaz(setup.TopMarginInch)); 
        writer.WriteEscapedAttribute("bottom", EnumStringConverter.adaz(setup.BottomMarginInch)); 
        writer.WriteEscapedAttribute("header", EnumStringConverter.adaz(setup.HeaderMarginInch)); 
        writer.WriteEscapedAttribute("footer", EnumStringConverter.adaz(setup.FooterMarginInch)); 
        writer.WriteFullEndElement();
	}
	
	internal static void WritePrintOptions(XmlStreamWriter writer, PageSetup setup, System.String prefix, System.String relationId)
	{
		// Skipped when setup is null or setup.cgeo() is false. Defaults leave their attribute out:
		// no comments, errors as displayed, automatic first page number, fit counts of 1, quality
		// 600 or below 1, down-then-over order and zoom 100. Orientation is always written.
		if (setup == null || !setup.cgeo())
			return ;
        
        writer.WriteStartQualifiedElement(prefix, "pageSetup", null);
		if (setup.BlackAndWhite)
			writer.WriteEscapedAttribute("blackAndWhite", "");
		if (setup.PrintComments != PrintCommentsType.PrintNoComments)
			writer.WriteEscapedAttribute("cellComments", EnumStringConverter.adaz(setup.PrintComments));
		if (setup.PrintDraft)
			writer.WriteEscapedAttribute("draft", "");
		if (setup.PrintErrors != PrintErrorsType.PrintErrorsDisplayed)
			writer.WriteEscapedAttribute("errors", EnumStringConverter.adaz(setup.PrintErrors));
		// A manual first page number writes both the number and the useFirstPageNumber marker.
		if (!setup.IsAutoFirstPageNumber)
		{
			writer.WriteEscapedAttribute("firstPageNumber", EnumStringConverter.adba(setup.FirstPageNumber));
			writer.WriteEscapedAttribute("useFirstPageNumber", "");
		}
		if (setup.FitToPagesTall != 1)
			writer.WriteEscapedAttribute("fitToHeight", EnumStringConverter.adba(setup.FitToPagesTall));
		if (setup.FitToPagesWide != 1)
			writer.WriteEscapedAttribute("fitToWidth", EnumStringConverter.adba(setup.FitToPagesWide));
		// One quality value fills both horizontal and vertical dpi.
		if (setup.PrintQuality > 0 && setup.PrintQuality != 600)
		{
			writer.WriteEscapedAttribute("horizontalDpi", EnumStringConverter.adba(setup.PrintQuality));
			writer.WriteEscapedAttribute("verticalDpi", EnumStringConverter.adba(setup.PrintQuality));
		}
		writer.WriteEscapedAttribute("orientation", EnumStringConverter.adaz(setup.Orientation));
		if (setup.Order != PrintOrderType.DownThenOver)
			writer.WriteEscapedAttribute("pageOrder", EnumStringConverter.adaz(setup.Order));
		// paperSize is written from cgej() only when cger() is false.
		if (!setup.cger())
			writer.WriteEscapedAttribute("paperSize", EnumStringConverter.adba(((int) setup.cgej())));
		if (setup.Zoom != 100)
			writer.WriteEscapedAttribute("scale", EnumStringConverter.adba(setup.Zoom));
		// WriteTo passes the default image reference here and the ignoredError entries pass null,
		// so only the sheet's own page setup gets r:id.
		if (relationId != null)
			writer.WriteEscapedAttribute("r:id", relationId);
		
		writer.WriteFullEndElement();
	}
	
	/// <summary>
	/// cgeg(isHeader, part) supplies each text, and every result is read through Length, so none
	/// may be null. The element appears when any text is non-empty or any option differs from its
	/// default. Empty texts are left out, and the rest follow in odd, even, first order.
	/// </summary>
	internal static void WriteHeaderFooter(XmlStreamWriter writer, PageSetup setup, System.String prefix)
	{
		System.String firstHeader = setup.cgeg(true, HeaderFooterPart.First);
		System.String firstFooter = setup.cgeg(false, HeaderFooterPart.First);
		System.String evenHeader = setup.cgeg(true, HeaderFooterPart.Even);
		System.String evenFooter = setup.cgeg(false, HeaderFooterPart.Even);
		System.String oddHeader = setup.cgeg(true, HeaderFooterPart.Odd);
		System.String oddFooter = setup.cgeg(false, HeaderFooterPart.Odd);
		if (firstHeader.Length > 0 || firstFooter.Length > 0 || evenHeader.Length > 0 || evenFooter.Length > 0 || oddHeader.Length > 0 || oddFooter.Length > 0 || setup.IsHFDiffOddEven || setup.IsHFDiffFirst || !setup.IsHFScaleWithDoc || !setup.IsHFAlignMargins)
		{
			writer.WriteStartQualifiedElement(prefix, "headerFooter", null);
			if (setup.IsHFDiffOddEven)
				writer.WriteEscapedAttribute("differentOddEven", "");
			if (setup.IsHFDiffFirst)
				writer.WriteEscapedAttribute("differentFirst", "");
			if (!setup.IsHFScaleWithDoc)
				writer.WriteEscapedAttribute("scaleWithDoc", "0");
			if (!setup.IsHFAlignMargins)
				writer.WriteEscapedAttribute("alignWithMargins", "0");
			if (oddHeader.Length > 0)
				WriteQualifiedTextElement(writer, prefix, "oddHeader", oddHeader);
			if (oddFooter.Length > 0)
				WriteQualifiedTextElement(writer, prefix, "oddFooter", oddFooter);
			if (evenHeader.Length > 0)
				WriteQualifiedTextElement(writer, prefix, "evenHeader", evenHeader);
			if (evenFooter.Length > 0)
				WriteQualifiedTextElement(writer, prefix, "evenFooter", evenFooter);
			if (firstHeader.Length > 0)
				WriteQualifiedTextElement(writer, prefix, "firstHeader", firstHeader);
			if (firstFooter.Length > 0)
				WriteQualifiedTextElement(writer, prefix, "firstFooter", firstFooter);
			writer.WriteFullEndElement();
		}
	}
	
	/// <summary>
	/// Cuts text to its first 255 characters; null and shorter strings pass through, so a
	/// 300-character string comes back with 255.
	/// </summary>
	private static System.String TruncateText(System.String text)
	{
		if (text != null && text.Length > 255)
			text = text.Substring(0, (255) - (0));
		return text;
	}
	
	/// <summary>
	/// text must be non-null; text beginning or ending with '&amp;' gets xml:space="preserve"
	/// before it is written.
	/// </summary>
	internal static void WriteTextElement(XmlStreamWriter writer, System.String name, System.String text)
	{
		writer.WriteSimpleElement(name);
		if (text.StartsWith("&") || text.EndsWith("&"))
			writer.WriteAttributeWithNamespace("xml:space", null, "preserve");
		writer.WriteText(text);
		writer.WriteFullEndElement();
	}
	
	/// <summary>
	/// Like WriteTextElement, but a leading or trailing space also triggers xml:space="preserve",
	/// which tells XML readers to keep that whitespace.
	/// </summary>
	private static void WriteQualifiedTextElement(XmlStreamWriter writer, System.String prefix, System.String name, System.String text)
	{
		writer.WriteStartQualifiedElement(prefix, name, null);
		if (text.StartsWith("&") || text.EndsWith("&") || text.StartsWith(" ") || text.EndsWith(" "))
			writer.WriteAttributeWithNamespace("xml:space", null, "preserve");
		writer.WriteText(text);
		writer.WriteFullEndElement();
	}
	
	/// <summary>
	/// Writes rowBreaks and colBreaks only for non-empty collections. count and manualBreakCount
	/// both take the collection's Count, and every break is flagged man. min is written only when
	/// nonzero, and null entries are skipped.
	/// </summary>
	[BoolFlag(true)]
	private void WritePageBreaks(XmlStreamWriter writer)
	{
		HorizontalPageBreak rowBreak;
		VerticalPageBreak columnBreak;
		HorizontalPageBreakCollection rowBreaks = sheet.cjad();
		int rowIndex;
		VerticalPageBreakCollection columnBreaks;
		int columnIndex;
		if (rowBreaks != null && rowBreaks.Count > 0)
		{
			writer.WriteSimpleElement("rowBreaks");
			int rowCount = rowBreaks.Count;
			writer.WriteEscapedAttribute("count", EnumStringConverter.adba(rowCount));
			writer.WriteEscapedAttribute("manualBreakCount", EnumStringConverter.adba(rowCount));
			for (rowIndex = 0; rowIndex < rowCount; rowIndex++)
			{
				rowBreak = rowBreaks[rowIndex];
				if (rowBreak != null)
				{
					writer.WriteSimpleElement("brk");
					writer.WriteEscapedAttribute("id", EnumStringConverter.adba(rowBreak.Row));
					if (rowBreak.StartColumn != 0)
						writer.WriteEscapedAttribute("min", EnumStringConverter.adba(rowBreak.StartColumn));
					writer.WriteEscapedAttribute("max", EnumStringConverter.adba(rowBreak.EndColumn));
					writer.WriteEscapedAttribute("man", "");
					writer.WriteFullEndElement();
				}
			}
			writer.WriteFullEndElement();
		}
		columnBreaks = sheet.cjae();
		if (columnBreaks != null && columnBreaks.Count > 0)
		{
			writer.WriteSimpleElement("colBreaks");
			int columnCount = columnBreaks.Count;
			writer.WriteEscapedAttribute("count", EnumStringConverter.adba(columnCount));
			writer.WriteEscapedAttribute("manualBreakCount", EnumStringConverter.adba(columnCount));
			for (columnIndex = 0; columnIndex < columnCount; columnIndex++)
			{
				columnBreak = columnBreaks[columnIndex];
				if (columnBreak != null)
				{
					writer.WriteSimpleElement("brk");
					writer.WriteEscapedAttribute("id", EnumStringConverter.adba(columnBreak.Column));
					if (columnBreak.StartRow != 0)
						writer.WriteEscapedAttribute("min", EnumStringConverter.adba(columnBreak.StartRow));
					writer.WriteEscapedAttribute("max", EnumStringConverter.adba(columnBreak.EndRow));
					writer.WriteEscapedAttribute("man", "");
					writer.WriteFullEndElement();
				}
			}
			writer.WriteFullEndElement();
		}
	}
	
	/// <summary>
	/// Writes exactly one sheetView, always bound to workbook view 0; the tab counts as selected
	/// when the sheet is selected or is the workbook's active sheet.
	/// </summary>
	[BoolFlag(true)]
	private void WriteSheetViews(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement("sheetViews");
		writer.WriteSimpleElement("sheetView");
		if (!sheet.IsGridlinesVisible)
			writer.WriteEscapedAttribute("showGridLines", "0");
		if (!sheet.IsRowColumnHeadersVisible)
			writer.WriteEscapedAttribute("showRowColHeaders", "0");
		if (sheet.IsSelected || sheet.Index == workbook.Worksheets.ActiveSheetIndex)
			writer.WriteEscapedAttribute("tabSelected", "1");
		writer.WriteEscapedAttribute("workbookViewId", "0");
		if (sheet.IsPageBreakPreview)
			writer.WriteEscapedAttribute("view", "pageBreakPreview");
		if (sheet.Zoom != 100)
			writer.WriteEscapedAttribute("zoomScale", EnumStringConverter.adba(sheet.Zoom));
		// zoomToFit follows SizeWithWindow on the first ciyl entry, the same entry that supplied
		// pageSetup.
		if (sheet.ciyl[0].SizeWithWindow)
			writer.WriteEscapedAttribute("zoomToFit", "1");
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}
	
	/// <summary>
	/// sheetPr appears only when there is a code name, a published value, fit-to-page scaling or a
	/// tab color to write; a sheet with none of these gets no sheetPr.
	/// </summary>
	[BoolFlag(true)]
	private void WriteSheetProperties(XmlStreamWriter writer)
	{
		System.String published = null;
		// published stays null when sheet.ciyj is null.
		if (sheet.ciyj != null)
			published = sheet.ciyj.oqi;
		System.String codeName = sheet.cizb;
		if (published != null || !pageSetup.IsPercentScale || codeName != null || !sheet.ciza.bfas())
		{
			writer.WriteSimpleElement("sheetPr");
			if (codeName != null)
				writer.WriteEscapedAttribute("codeName", codeName);
			if (published != null)
				writer.WriteEscapedAttribute("published", published);
			// Fit-to-page is written whenever the page setup does not use percent scaling.
			if (!pageSetup.IsPercentScale)
			{
				writer.WriteSimpleElement("pageSetUpPr");
				writer.WriteEscapedAttribute("fitToPage", "");
				writer.WriteFullEndElement();
			}
			// Uses the same ciza.bfas() test as the guard above, so the tab color is written
			// exactly when it helped open sheetPr.
			if (!sheet.ciza.bfas())
			{
				StylesPartWriter.WriteColor(writer, sheet.ciza, "tabColor");
			}
			writer.WriteFullEndElement();
		}
	}
}
