/*
 * Writes the workbook's main HTML document: a fixed prologue, a head, and a body with one entry
 * per worksheet, with the layout picked by SaveOptions (a mobile list or a tab strip).
 * WriteDocument is the entry point: it gets a writer from the context, emits the prologue, calls
 * WriteHead and then WriteBody, flushes, and closes the stream through the context's stream
 * provider. A sheet entry is skipped when the sheet is hidden unless ExportHiddenWorksheet is set,
 * and the active sheet gets its own markup. Each entry links either to a numbered anchor in the
 * same document or to a separate per-sheet file.
 */
using Aspose.Cells;

internal sealed class HtmlWorkbookWriter
{
	private ExportContext6 context;
	internal HtmlWorkbookWriter(ExportContext6 context)
	{
		this.context = context;
	}
	/// <summary>
	/// The same options instance goes to CreateDocumentWriter and to CloseStream, which ties the
	/// close to the stream that was opened; the writer is flushed before the stream is closed so no
	/// buffered text is lost.
	/// </summary>
	internal void WriteDocument()
	{
		StreamProviderOptions options = new StreamProviderOptions();
		HtmlDocumentWriter writer = this.context.CreateDocumentWriter(options);
		writer.Write(StringTable.Get(-301204115));
		writer.WriteLine(StringTable.Get(-301204136));
		writer.WriteGeneratorMeta(false);
		// The header line is only written when HeaderText is non-null; an empty string still
		// produces the line.
		if (this.context.HeaderText != null)
		{
			writer.WriteLine(StringTable.Get(-301204149) + this.context.HeaderText + StringTable.Get(-301376888));
		}
		writer.WriteLine("");
		// One of two lines is emitted depending on whether the context reports XHTML output.
		writer.WriteLine(this.context.IsXHtml() ? StringTable.Get(-301231533) : StringTable.Get(-301206882));
		// When IsJsBrowserCompatible is set, an extra line is written here and a matching one
		// after the mobile or desktop block.
		if (this.context.SaveOptions.IsJsBrowserCompatible)
		{
			writer.WriteLine(StringTable.Get(-301229461));
		}
		writer.WriteLine(StringTable.Get(-301206799));
		writer.WriteLine(StringTable.Get(-301206832));
		if (this.context.SaveOptions.IsMobileCompatible)
		{
			// The active sheet's index is written into the markup as text, so with
			// ActiveSheetIndex 2 the digit "2" sits between the two table strings.
			writer.WriteLine(StringTable.Get(-301207029) + this.context.Workbook.Worksheets.ActiveSheetIndex.ToString() + StringTable.Get(-301351693));
			writer.WriteLine(StringTable.Get(-301235034));
			writer.WriteLine(StringTable.Get(-301353930));
			writer.WriteLine(StringTable.Get(-301206923));
			writer.WriteLine(StringTable.Get(-301206973));
			writer.WriteLine(StringTable.Get(-301206611));
			writer.WriteLine(StringTable.Get(-301206547));
			writer.WriteLine(StringTable.Get(-301206726));
			writer.WriteLine(StringTable.Get(-301206741));
			writer.WriteLine(StringTable.Get(-301206782));
			writer.WriteLine(StringTable.Get(-301206687));
			writer.WriteLine(StringTable.Get(-301207367));
			writer.WriteLine(StringTable.Get(-301207370));
			writer.WriteLine(StringTable.Get(-301353898));
			// The comment block is written only in the mobile layout, after the fixed mobile
			// lines.
			CommentWriter.Write(writer);
		}
		else
		{
			writer.WriteLine(StringTable.Get(-301207421));
			writer.WriteLine(StringTable.Get(-301207514));
			writer.WriteLine(StringTable.Get(-301231248));
			writer.WriteLine(StringTable.Get(-301231976));
			writer.WriteLine(StringTable.Get(-301232015));
		}
		if (this.context.SaveOptions.IsJsBrowserCompatible)
		{
			writer.WriteLine(StringTable.Get(-301234784));
		}
		writer.WriteLine(StringTable.Get(-301231744));
		this.WriteHead(writer);
		writer.WriteLine(StringTable.Get(-301207445));
		this.WriteBody(writer);
		writer.WriteLine(StringTable.Get(-301207451));
		writer.WriteNewLine();
		writer.Flush();
		this.context.StreamProvider.CloseStream(options);
	}
	/// <summary>
	/// In the mobile layout the styles come from CssWriter; otherwise a fixed set of lines is
	/// written between the same opening and closing lines.
	/// </summary>
	internal void WriteHead(HtmlDocumentWriter writer)
	{
		writer.WriteLine(StringTable.Get(-301229447));
		writer.WriteLine(StringTable.Get(-301229461));
		writer.WriteLine(StringTable.Get(-301207465));
		writer.WriteLine(StringTable.Get(-301207475));
		writer.WriteLine(StringTable.Get(-301207123));
		writer.WriteLine(StringTable.Get(-301207148));
		writer.WriteLine(StringTable.Get(-301353898));
		writer.WriteLine(StringTable.Get(-301229472));
		if (this.context.SaveOptions.IsMobileCompatible)
		{
			CssWriter.WriteStyles(writer);
		}
		else
		{
			writer.WriteLine(StringTable.Get(-301207053));
			writer.WriteLine(StringTable.Get(-301207059));
			writer.WriteLine(StringTable.Get(-301353898));
			writer.WriteLine(StringTable.Get(-301229771));
			writer.WriteLine(StringTable.Get(-301207093));
			writer.WriteLine(StringTable.Get(-301353898));
		}
		writer.WriteLine(StringTable.Get(-301229474));
	}
	/// <summary>
	/// The loop visits every worksheet in the context; each per-sheet method decides for itself
	/// whether to emit anything, so hidden sheets leave no entry.
	/// </summary>
	internal void WriteBody(HtmlDocumentWriter writer)
	{
		writer.WriteLine(StringTable.Get(-301207247));
		if (this.context.SaveOptions.IsMobileCompatible)
		{
			writer.WriteLine(StringTable.Get(-301207171));
			for (int i = 0; i < this.context.Worksheets.Length; i++)
			{
				this.WriteMobileSheetItem(i, writer);
			}
			writer.WriteLine(StringTable.Get(-301211322));
		}
		else
		{
			writer.WriteLine(StringTable.Get(-301207232));
			writer.WriteLine(StringTable.Get(-301205857));
			for (int i = 0; i < this.context.Worksheets.Length; i++)
			{
				this.WriteSheetTab(i, writer);
			}
			writer.WriteNewLine();
			writer.WriteLine(StringTable.Get(-301210035));
			writer.WriteLine(StringTable.Get(-301211401));
		}
		writer.WriteLine(StringTable.Get(-301229181));
	}
	/// <summary>
	/// The active sheet is found by comparing the sheet's own Index with its parent collection's
	/// ActiveSheetIndex.
	/// </summary>
	private void WriteSheetTab(int index, HtmlDocumentWriter writer)
	{
		Worksheet worksheet = this.context.Worksheets[index];
		if (!worksheet.IsVisible)
		{
			if (!this.context.SaveOptions.ExportHiddenWorksheet)
			{
				return;
			}
		}
		if (worksheet.Index == worksheet.ParentCollection.ActiveSheetIndex)
		{
			writer.Write(StringTable.Get(-301205877));
		}
		else
		{
			writer.Write(StringTable.Get(-301205787));
		}
		writer.Write(StringTable.Get(-301205954));
		if (this.context.SaveOptions.ExportSingleFile)
		{
			// In single-file output the link holds the zero-based loop index, so the third sheet
			// links with 2.
			writer.Write(StringTable.Get(-301205985) + index + StringTable.Get(-301205916));
		}
		else
		{
			// The separate file name uses index + 1 formatted by PadNumber with width 3, so the
			// first sheet is numbered from 1 while the single-file anchor starts at 0.
			string fileName = StringTable.Get(-301226494) + CssValueFormatter.PadNumber(index + 1, 3) + StringTable.Get(-301357703);
			string text = (string)this.context.LinkPaths[fileName];
			// The stored full path is used only when LinkPaths has an entry for this name and
			// IsFullPathLink is set; in any other case the bare file name is written.
			string value = (text != null && this.context.SaveOptions.IsFullPathLink) ? text : fileName;
			writer.Write(StringTable.Get(-301205935) + value + StringTable.Get(-301205951));
		}
		// The sheet name is HTML-encoded, so characters such as <, > and & in a name are written
		// as entities and cannot break the markup.
		writer.Write(StringTable.Get(-301205585) + global::System.Net.WebUtility.HtmlEncode(worksheet.Name) + StringTable.Get(-301205627));
	}
	private void WriteMobileSheetItem(int index, HtmlDocumentWriter writer)
	{
		Worksheet worksheet = this.context.Worksheets[index];
		if (!worksheet.IsVisible)
		{
			if (!this.context.SaveOptions.ExportHiddenWorksheet)
			{
				return;
			}
		}
		string text = "";
		// The mobile item compares the loop index with the workbook's ActiveSheetIndex; text stays
		// empty for every other sheet.
		if (index == this.context.Workbook.Worksheets.ActiveSheetIndex)
		{
			text = StringTable.Get(-301205548);
		}
		if (this.context.SaveOptions.ExportSingleFile)
		{
			writer.WriteLine(StringTable.Get(-301205715) + text + StringTable.Get(-301205756));
			writer.Write(StringTable.Get(-301205643) + index + StringTable.Get(-301205916));
		}
		else
		{
			// The multi-file item also writes the zero-based index into its opening line before
			// the link to the per-sheet file.
			writer.WriteLine(StringTable.Get(-301206350) + text + StringTable.Get(-301206390) + index + StringTable.Get(-301206296));
			string fileName = StringTable.Get(-301226494) + CssValueFormatter.PadNumber(index + 1, 3) + StringTable.Get(-301357703);
			string text2 = (string)this.context.LinkPaths[fileName];
			string value = (text2 != null && this.context.SaveOptions.IsFullPathLink) ? text2 : fileName;
			writer.Write(StringTable.Get(-301205935) + value + StringTable.Get(-301205951));
		}
		writer.Write(StringTable.Get(-301205585) + global::System.Net.WebUtility.HtmlEncode(worksheet.Name) + StringTable.Get(-301206305));
	}
}
