/*
 * Turns a workbook into a Word-processing (DOCX) package. RenderSheets paginates each selected
 * sheet with SheetRender. Each page is either stored as a picture or captured as a
 * SheetBandBuilder of row bands, and the page's drawings and charts are written as package parts
 * along the way. WriteDocumentBody then writes header and footer parts and the main document part,
 * as one table or one inline picture per page, followed by section properties. The resourceMap,
 * imageCount and the relationship ids held in headerFooterState are filled during rendering and
 * read while the document XML is written, so rendering must finish first.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering;
using Aspose.Cells.Saving;

internal sealed class DocxHtmlExporter : ExporterBase {
	/// <summary>
	/// Maps an image id string (the decimal imageCount value at the time it was assigned) to extent
	/// text: width and height, converted by UnitConverter3.PixelsToEmu and joined so that splitting
	/// on '_' yields width then height. ExportDrawing and StoreImage fill it; WriteDrawing and the
	/// page-picture loop read it.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected System.Collections.Hashtable resourceMap;

	/// <summary>
	/// Next image id. ExportDrawing and StoreImage share this counter, so every resourceMap key is
	/// distinct; Hashtable.Add would throw on a repeated key.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected int imageCount;

	/// <summary>
	/// One SheetBandBuilder per rendered page, in sheet order and then page order. It is filled
	/// only when pages are not exported as pictures, and it is set to null by ReleasePages.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private System.Collections.ArrayList bandBuilders;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Aspose.Cells.DocxSaveOptions saveOptions;

	/// <summary>
	/// Starts from DocxSaveOptions.IsImageMode. CheckImageMode can switch it on but never off. It
	/// chooses page pictures over tables, and it also decides whether header and footer parts and
	/// their references are written.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool exportAsImages;

	/// <summary>
	/// Created by CollectHeaderFooters for the first rendered sheet that has any header or footer
	/// text. Its six reference slots hold the even, odd and first-page headers and footers, in the
	/// mapping that SetHeaderFooters applies.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private CellFormatState2 headerFooterState;

	/// <summary>
	/// The options must be DocxSaveOptions, or the cast throws InvalidCastException. The export
	/// context is built for the Docx format and sized by the workbook's sheet count.
	/// </summary>
	public DocxHtmlExporter(Aspose.Cells.Workbook book, Aspose.Cells.SaveOptions options) : base(book) {
		this.resourceMap = new System.Collections.Hashtable() ;
		this.bandBuilders = new System.Collections.ArrayList() ;
		this.saveOptions = (Aspose.Cells.DocxSaveOptions)options ;
		this.exportAsImages = this.saveOptions.IsImageMode ;
		this.headerFooterState = null ;
		partFolder = StringTable.Get(-301949335) ;
		documentPartPath = StringTable.Get(-301949362) ;
		exportContext = new ExportContext7(book, null, false, Aspose.Cells.FileFormatType.Docx, this.saveOptions, book.Worksheets.Count) ;
	}

	/// <summary>
	/// Calls Finish and then drops the page builders, so the builders are not available after this
	/// call.
	/// </summary>
	public void ReleasePages() {
		this.Finish() ;
	this.bandBuilders = null ;
	}

	/// <summary>
	/// With UseIntermediateStream set, the whole package is built in a MemoryStream. PackageCopier
	/// then copies it, together with the collected content types, into the caller's stream, which
	/// is flushed. Only the memory stream is closed; the caller's stream stays open.
	/// </summary>
	public override void WriteToStream(System.IO.Stream stream) {
		System.IO.Stream memoryStream = stream;
		if (saveOptions.UseIntermediateStream) {
			memoryStream = new System.IO.MemoryStream() ;
		}
		this.outputArchive = new ArchiveEntryStream(memoryStream) ;
		WriteParts() ;
		if (saveOptions.UseIntermediateStream) {
			PackageCopier copier = new PackageCopier(this.contentTypes, memoryStream) ;
			copier.CopyTo(stream) ;
			stream.Flush() ;
			memoryStream.Close() ;
		}
	}

	/// <summary>
	/// Picture-mode documents get a fixed set of 13 namespace attributes. Table documents get the
	/// full 33 from WriteAllNamespaces.
	/// </summary>
	private void WriteNamespaces(XmlStreamWriter writer) {
		if (this.exportAsImages) {
			writer.WriteEscapedAttribute(StringTable.Get(-301949002), StringTable.Get(-301081445));
			writer.WriteEscapedAttribute(StringTable.Get(-301949017), StringTable.Get(-301167486));
			writer.WriteEscapedAttribute(StringTable.Get(-301104747), StringTable.Get(-301082292));
			writer.WriteEscapedAttribute(StringTable.Get(-301130797), StringTable.Get(-301130834));
			writer.WriteEscapedAttribute(StringTable.Get(-301153748), StringTable.Get(-301167442));
			writer.WriteEscapedAttribute(StringTable.Get(-301949039), StringTable.Get(-301949055));
			writer.WriteEscapedAttribute(StringTable.Get(-301948963), StringTable.Get(-301948978));
			writer.WriteEscapedAttribute(StringTable.Get(-301949063), StringTable.Get(-301949077));
			writer.WriteEscapedAttribute(StringTable.Get(-301949784), StringTable.Get(-301949800));
			writer.WriteEscapedAttribute(StringTable.Get(-301949723), StringTable.Get(-301949739));
			writer.WriteEscapedAttribute(StringTable.Get(-301087034), StringTable.Get(-301087184));
			writer.WriteEscapedAttribute(StringTable.Get(-301949934), StringTable.Get(-301949950));
			writer.WriteEscapedAttribute(StringTable.Get(-301110923), StringTable.Get(-301104939));
			} else {
			this.WriteAllNamespaces(writer) ;
		}
	}

	/// <summary>
	/// Writes 33 namespace attribute pairs. Header and footer parts always use this full set,
	/// whatever the mode.
	/// </summary>
	private void WriteAllNamespaces(XmlStreamWriter writer) {
		writer.WriteEscapedAttribute(StringTable.Get(-301949885), StringTable.Get(-301949517));
		writer.WriteEscapedAttribute(StringTable.Get(-301106122), StringTable.Get(-301129724));
		writer.WriteEscapedAttribute(StringTable.Get(-301949462), StringTable.Get(-301949478));
		writer.WriteEscapedAttribute(StringTable.Get(-301949665), StringTable.Get(-301949681));
		writer.WriteEscapedAttribute(StringTable.Get(-301949630), StringTable.Get(-301952334));
		writer.WriteEscapedAttribute(StringTable.Get(-301952265), StringTable.Get(-301952281));
		writer.WriteEscapedAttribute(StringTable.Get(-301952485), StringTable.Get(-301952501));
		writer.WriteEscapedAttribute(StringTable.Get(-301952433), StringTable.Get(-301952065));
		writer.WriteEscapedAttribute(StringTable.Get(-301952013), StringTable.Get(-301952029));
		writer.WriteEscapedAttribute(StringTable.Get(-301952217), StringTable.Get(-301952233));
		writer.WriteEscapedAttribute(StringTable.Get(-301081430), StringTable.Get(-301081445));
		writer.WriteEscapedAttribute(StringTable.Get(-301952181), StringTable.Get(-301952838));
		writer.WriteEscapedAttribute(StringTable.Get(-301107071), StringTable.Get(-301082365));
		writer.WriteEscapedAttribute(StringTable.Get(-301949017), StringTable.Get(-301167486));
		writer.WriteEscapedAttribute(StringTable.Get(-301087034), StringTable.Get(-301087184));
		writer.WriteEscapedAttribute(StringTable.Get(-301104747), StringTable.Get(-301082292));
		writer.WriteEscapedAttribute(StringTable.Get(-301130797), StringTable.Get(-301130834));
		writer.WriteEscapedAttribute(StringTable.Get(-301153748), StringTable.Get(-301167442));
		writer.WriteEscapedAttribute(StringTable.Get(-301952889), StringTable.Get(-301952778));
		writer.WriteEscapedAttribute(StringTable.Get(-301948963), StringTable.Get(-301948978));
		writer.WriteEscapedAttribute(StringTable.Get(-301949039), StringTable.Get(-301949055));
		writer.WriteEscapedAttribute(StringTable.Get(-301949063), StringTable.Get(-301949077));
		writer.WriteEscapedAttribute(StringTable.Get(-301949723), StringTable.Get(-301949739));
		writer.WriteEscapedAttribute(StringTable.Get(-301952980), StringTable.Get(-301952996));
		writer.WriteEscapedAttribute(StringTable.Get(-301952935), StringTable.Get(-301952946));
		writer.WriteEscapedAttribute(StringTable.Get(-301952625), StringTable.Get(-301952516));
		writer.WriteEscapedAttribute(StringTable.Get(-301952707), StringTable.Get(-301952723));
		writer.WriteEscapedAttribute(StringTable.Get(-301952662), StringTable.Get(-301952680));
		writer.WriteEscapedAttribute(StringTable.Get(-301951329), StringTable.Get(-301951345));
		writer.WriteEscapedAttribute(StringTable.Get(-301951289), StringTable.Get(-301951433));
		writer.WriteEscapedAttribute(StringTable.Get(-301949784), StringTable.Get(-301949800));
		writer.WriteEscapedAttribute(StringTable.Get(-301951383), StringTable.Get(-301951399));
		writer.WriteEscapedAttribute(StringTable.Get(-301122392), StringTable.Get(-301951087));
	}

	/// <summary>
	/// Order matters. RenderSheets creates the builders, page pictures, drawing parts and their
	/// relationships. WriteHeaderFooterParts then stores relationship ids on the header and footer
	/// references, which WriteSectionProperties reads. Only after both does the main document part
	/// get opened.
	/// </summary>
	internal override void WriteDocumentBody() {
		this.RenderSheets() ;
		if (!this.exportAsImages) {
			this.WriteHeaderFooterParts() ;
		}
		LabelData label;
label = new LabelData(false, StringTable.Get(-301950994), StringTable.Get(-301403881), (string) null);
		this.contentTypes.Add(label);
		XmlStreamWriter writer;
// The entry uses the same path key that the constructor stores in documentPartPath.
writer = StreamHelper.CreateEntryWriter(StringTable.Get(-301949362), this.outputArchive, true);
		// A fixed raw string comes first, then the root element, its namespace attributes and the
		// body element; the two end elements after the section properties close body and root.
		writer.WriteRawString(StringTable.Get(-301412461));
		writer.WriteSimpleElement(StringTable.Get(-301951019));
		this.WriteNamespaces(writer);
		writer.WriteSimpleElement(StringTable.Get(-301951036));
		SheetBandBuilder lastBuilder = null;
		if (!exportAsImages) {
			// isLast is true only for the final builder, so WriteTable adds no page break after
			// the last table.
			for (int i = 0; i < bandBuilders.Count; i++) {
				SheetBandBuilder builder;
builder = (SheetBandBuilder) this.bandBuilders[i];
				lastBuilder = builder;
				this.WriteTable(writer, builder, builder.SourceSheet, ((i == (this.bandBuilders.Count - 1)) ? true : false));
			}
		} else {
			// Page-image ids are looked up in map order. Each one found becomes a paragraph
			// holding one inline picture of its stored size. Ids start at 0, and image i has
			// relationship id i + 6, after the five package parts.
			for (int i = 0; i < imageCount; i++) {
				string imageId;
imageId = NumberFormatter.Format(i);
				string relationshipId;
relationshipId = StringTable.Get(-301383331) + NumberFormatter.Format(i + 6);
				string size;
size = (string) this.resourceMap[(object) imageId];
				if (size != null) {
					string [] sizeParts = size.Split(new char[] {'_'});
					string width = sizeParts[0];
					string height = sizeParts[1];
					writer.WriteSimpleElement(StringTable.Get(-301951177));
					writer.WriteSimpleElement(StringTable.Get(-301951187));
					writer.WriteRawString(StringTable.Get(-301951205));
					writer.WriteSimpleElement(StringTable.Get(-301951111));
					writer.WriteSimpleElement(StringTable.Get(-301951127));
					writer.WriteEscapedAttribute(StringTable.Get(-301951143), StringTable.Get(-301355666));
					writer.WriteEscapedAttribute(StringTable.Get(-301951147), StringTable.Get(-301355666));
					writer.WriteEscapedAttribute(StringTable.Get(-301951167), StringTable.Get(-301355666));
					writer.WriteEscapedAttribute(StringTable.Get(-301951811), StringTable.Get(-301355666));
					writer.WriteSimpleElement(StringTable.Get(-301951831));
					writer.WriteEscapedAttribute(StringTable.Get(-301136309), width);
					writer.WriteEscapedAttribute(StringTable.Get(-301408356), height);
					writer.WriteFullEndElement();
					writer.WriteRawString(StringTable.Get(-301951847));
					writer.WriteSimpleElement(StringTable.Get(-301951768));
					writer.WriteEscapedAttribute(StringTable.Get(-301379500), imageId);
					writer.WriteEscapedAttribute(StringTable.Get(-301357850), StringTable.Get(-301379246) + imageId);
					writer.WriteFullEndElement();
					writer.WriteRawString(StringTable.Get(-301951783));
					writer.WriteSimpleElement(StringTable.Get(-301109608));
					writer.WriteSimpleElement(StringTable.Get(-301109624));
					writer.WriteEscapedAttribute(StringTable.Get(-301081109), StringTable.Get(-301949950));
					writer.WriteSimpleElement(StringTable.Get(-301951996));
					System.Text.StringBuilder stringBuilder;
stringBuilder = new System.Text.StringBuilder(StringTable.Get(-301951882));
					stringBuilder.Append(imageId).Append(StringTable.Get(-301951925)).Append(StringTable.Get(-301951932)).Append(imageId).Append(StringTable.Get(-301951561));
					writer.WriteRawString(stringBuilder.ToString());
					stringBuilder = new System.Text.StringBuilder(StringTable.Get(-301951608));
					stringBuilder.Append(relationshipId).Append(StringTable.Get(-301951518));
					writer.WriteRawString(stringBuilder.ToString());
					stringBuilder = new System.Text.StringBuilder(StringTable.Get(-301951699));
					stringBuilder.Append(width).Append(StringTable.Get(-301951627)).Append(height).Append(StringTable.Get(-301951648));
					writer.WriteRawString(stringBuilder.ToString());
					writer.WriteFullEndElement();
					writer.WriteFullEndElement();
					writer.WriteFullEndElement();
					writer.WriteFullEndElement();
					writer.WriteFullEndElement();
					writer.WriteFullEndElement();
					writer.WriteFullEndElement();
				}
			}
		}
		// Widths[0] is the width and Widths[1] the height. When no builder exists (picture mode or
		// no pages), the largest first-page size across the rendered sheets is used instead.
		this.WriteSectionProperties(writer, ((lastBuilder == null) ? this.pageWidth : lastBuilder.Widths[0]), ((lastBuilder == null) ? this.pageHeight : lastBuilder.Widths[1]), null);
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
		writer.Flush();
	}

	/// <summary>
	/// Writes the section properties. In table mode the header and footer references come first,
	/// then the page size in twentieths of a point: if the conversion yields 612 points, 612*20+0.5
	/// truncates to 12240. Resolution is the ImageOptions horizontal resolution, or CellsHelper.DPI
	/// when ImageOptions is null. Two fixed raw strings follow the size element.
	/// </summary>
	private void WriteSectionProperties(XmlStreamWriter writer, double width, double height, Aspose.Cells.PageSetup pageSetup) {
		writer.WriteSimpleElement(StringTable.Get(-301929837));
		if (!this.exportAsImages) {
			this.WriteHeaderFooterReferences(writer) ;
		}
		writer.WriteSimpleElement(StringTable.Get(-301929844));
		double resolution;
		if (saveOptions.ImageOptions == null) {
			resolution = Aspose.Cells.CellsHelper.DPI ;
		} else {
			resolution = saveOptions.ImageOptions.HorizontalResolution ;
		}
		writer.WriteEscapedAttribute(StringTable.Get(-301929729), EnumStringConverter.FormatInteger((int) (UnitConverter3.ScaleToPoints(width, resolution) * 20.0D + 0.5D)));
		writer.WriteEscapedAttribute(StringTable.Get(-301929739), EnumStringConverter.FormatInteger((int) (UnitConverter3.ScaleToPoints(height, resolution) * 20.0D + 0.5D)));
		writer.WriteFullEndElement();
		writer.WriteRawString(StringTable.Get(-301929757));
		writer.WriteRawString(StringTable.Get(-301929872));
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Forces picture mode when any worksheet in the workbook renders at a scale below 30, or any
	/// of its pages spans more than 64 columns (EndColumn minus StartColumn above 63; columns 0
	/// through 64 give 64). It stops at the first hit. Every SheetRender is disposed on each exit
	/// path. All worksheets are checked, not only those in the SheetSet.
	/// </summary>
	private void CheckImageMode() {
		for (int i = 0; i < this.sourceWorkbook.Worksheets.Count; i++) {
			Aspose.Cells.Rendering.SheetRender sheetRender;
sheetRender = new Aspose.Cells.Rendering.SheetRender(this.sourceWorkbook.Worksheets[i], saveOptions.ImageOptions) ;
			int pageCount;
pageCount = sheetRender.PageCount ;
			if (sheetRender.GetScale() < 30) {
				this.exportAsImages = true ;
				sheetRender.Dispose();
				return;
			}
			for (int j = 0; j < pageCount; j++) {
				Aspose.Cells.CellArea area;
area = sheetRender.GetPageArea(j) ;
				if (((area.EndColumn - area.StartColumn) > 63)) {
					this.exportAsImages = true ;
					sheetRender.Dispose();
					return;
				}
			}
			sheetRender.Dispose();
		}
	}

	/// <summary>
	/// A null state does nothing, and an empty string leaves its slot untouched. Even header goes
	/// to LeftBorder, even footer to RightBorder, odd header to TopBorder, odd footer to
	/// BottomBorder, first header to DiagonalBorder and first footer to FillPattern.
	/// </summary>
	private void SetHeaderFooters(string evenHeader, string evenFooter, string oddHeader, string oddFooter, string firstHeader, string firstFooter, CellFormatState2 state, Aspose.Cells.Worksheet sheet) {
		Aspose.Cells.PageSetup pageSetup;
pageSetup = sheet.GetPageSetup();
		if (state == null)
		return;
		if (evenHeader.Length > 0) {
			state.LeftBorder = new SheetReference(evenHeader, pageSetup.EvenHeaderSettings, sheet) ;
		}
		if (evenFooter.Length > 0) {
			state.RightBorder = new SheetReference(evenFooter, pageSetup.EvenFooterSettings, sheet) ;
		}
		if (oddHeader.Length > 0) {
			state.TopBorder = new SheetReference(oddHeader, pageSetup.OddHeaderSettings, sheet) ;
		}
		if (oddFooter.Length > 0) {
			state.BottomBorder = new SheetReference(oddFooter, pageSetup.OddFooterSettings, sheet) ;
		}
		if (firstHeader.Length > 0) {
			state.DiagonalBorder = new SheetReference(firstHeader, pageSetup.FirstHeaderSettings, sheet) ;
		}
		if (firstFooter.Length > 0) {
			state.FillPattern = new SheetReference(firstFooter, pageSetup.FirstFooterSettings, sheet) ;
		}
	}

	/// <summary>
	/// Reads all six header and footer texts and does nothing when every one is empty. Only the
	/// first sheet with any text creates the shared state; later sheets with text leave it
	/// unchanged. The four page-setup flags are copied into IsLocked, IsHidden, IsWrapped and
	/// IsShrinkToFit as they stand.
	/// </summary>
	private void CollectHeaderFooters(Aspose.Cells.Worksheet sheet) {
		Aspose.Cells.PageSetup pageSetup;
pageSetup = sheet.GetPageSetup();
		string evenHeader;
evenHeader = pageSetup.GetHeaderFooterText(true, HeaderFooterPart.Even);
		string evenFooter;
evenFooter = pageSetup.GetHeaderFooterText(false, HeaderFooterPart.Even);
		string oddHeader;
oddHeader = pageSetup.GetHeaderFooterText(true, HeaderFooterPart.Odd);
		string oddFooter;
oddFooter = pageSetup.GetHeaderFooterText(false, HeaderFooterPart.Odd);
		string firstHeader;
firstHeader = pageSetup.GetHeaderFooterText(true, HeaderFooterPart.First);
		string firstFooter;
firstFooter = pageSetup.GetHeaderFooterText(false, HeaderFooterPart.First);
		if (((evenHeader.Length > 0 || evenFooter.Length > 0) || oddHeader.Length > 0) || oddFooter.Length > 0 || firstHeader.Length > 0 || firstFooter.Length > 0) {
			if (this.headerFooterState == null) {
				this.headerFooterState = new CellFormatState2() ;
				this.headerFooterState.IsLocked = pageSetup.IsHFDiffOddEven ;
				this.headerFooterState.IsHidden = pageSetup.IsHFDiffFirst ;
				this.headerFooterState.IsWrapped = pageSetup.IsHFScaleWithDoc ;
				this.headerFooterState.IsShrinkToFit = pageSetup.IsHFAlignMargins ;
				this.headerFooterState.Worksheet = sheet ;
				this.SetHeaderFooters(evenHeader, evenFooter, oddHeader, oddFooter, firstHeader, firstFooter, this.headerFooterState, sheet);
			}
		}
	}

	/// <summary>
	/// saveOptions.ImageOptions is dereferenced here for its SheetSet, so it must be set before
	/// rendering.
	/// </summary>
	internal void RenderSheets() {
		this.CheckImageMode() ;
		IndexList sheetIndexes;
// Only sheets in the SheetSet are rendered, in the order GetIndexes returns them.
sheetIndexes = saveOptions.ImageOptions.SheetSet.GetIndexes(sourceWorkbook.Worksheets) ;
		for (int i = 0; i < sheetIndexes.GetCount(); i++) {
			Aspose.Cells.Rendering.SheetRender sheetRender;
			float[] pageSize;
Aspose.Cells.Worksheet worksheet;
			worksheet = sourceWorkbook.Worksheets[sheetIndexes[i]] ;
			SheetSaveWriter sheetWriter;
			// Each rendered sheet gets a SheetSaveWriter registered in exportContext. Its
			// DrawingExporter is the exporter passed to ExportDrawing for that sheet's drawings.
			sheetWriter = new SheetSaveWriter(exportContext, worksheet) ;
			exportContext.SheetWriters.Add(sheetWriter);
			sheetWriter.FormControls = new DrawingExporter(sheetWriter, false) ;
			sheetRender = new Aspose.Cells.Rendering.SheetRender(worksheet, saveOptions.ImageOptions, true) ;
			int pageCount = sheetRender.PageCount;
			// pageSize is filled from page 0 only, and the same array is assigned to every builder
			// of this sheet, so all pages of a sheet share one size. pageWidth and pageHeight keep
			// the largest first-page width and height seen so far.
			pageSize = new float [2] ;
			for (int j = 0; j < pageCount; j++) {
				if ((j == 0)) {
					float[] firstPageSize;
firstPageSize = this.GetPageSize(sheetRender, saveOptions.ImageOptions, j) ;
					pageSize[0] = firstPageSize[0] ;
					pageSize[1] = firstPageSize[1] ;
					if (((pageSize[0])>(this.pageWidth))) {
						this.pageWidth = pageSize[0] ;
					}
					if (((pageSize[1])>(this.pageHeight))) {
						this.pageHeight = pageSize[1] ;
					}
				}
				// In picture mode each page is rendered to an image and stored at the sheet's
				// first-page size, and no builder is created.
				if (this.exportAsImages) {
					using (System.IO.MemoryStream memoryStream = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream()) {
						sheetRender.ToImage(j, memoryStream);
						this.StoreImage(memoryStream, (int) pageSize[0], (int) pageSize[1]);
					}
					continue;
				}
				using (System.IO.MemoryStream stream = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream()) {
					SheetBandBuilder builder;
builder = new SheetBandBuilder(worksheet) ;
					// IsDirty marks the sheet's last page. WriteTable and WriteCharts use it to
					// end a section after that page.
					builder.IsDirty = (j == pageCount - 1) ;
					builder.Widths = pageSize ;
					sheetRender.RenderPage(j, stream, builder);
					this.bandBuilders.Add(builder);
					// Drawings found on the page are exported now, so their ids, sizes and
					// relationship ids exist before any document XML is written.
					foreach (DrawingItem item in builder.Entries) {
						this.ExportDrawing(item, sheetWriter.FormControls);
					}
				}
			}
			sheetRender.Dispose();
			// Header and footer text is collected only in table mode, matching WriteDocumentBody,
			// which writes those parts only then.
			if (!this.exportAsImages) {
				this.CollectHeaderFooters(worksheet);
			}
		}
	}

	/// <summary>
	/// Adds a top row carrying the license evaluation message. A null or empty message leaves the
	/// builder unchanged. The row is 12.75 high and holds one red, bold, italic, size-10 cell
	/// spanning the page's columns: FirstColumn 0 and LastColumn 7 give a span of 8. Its TextColor
	/// is Empty, so WriteCell writes no shading. Inserting at index 0 makes it the first row of the
	/// page's table.
	/// </summary>
	private void AddEvaluationBand(SheetBandBuilder builder) {
		string message;
message = this.sourceWorkbook.LicenseState.GetEvaluationMessage(512, Aspose.Cells.FileFormatType.Docx, null);
		if (string.IsNullOrEmpty(message)) {
			return;
		}
		SegmentCollection band;
band = new SegmentCollection(0, 12.75F) ;
		CellFormatSnapshot cell;
		cell = new CellFormatSnapshot() ;
		band.Segments.Add(cell);
		Aspose.Cells.Style style;
style = new Aspose.Cells.Style(this.sourceWorkbook.Worksheets) ;
		style.Font.Name = StringTable.Get(-301358822);
		style.Font.Size = 10;
		style.Font.Color = System.Drawing.Color.Red;
		style.Font.IsBold = true;
		style.Font.IsItalic = true;
		cell.RichTextRuns = new System.Collections.ArrayList() ;
		RichTextRun run;
		run = new RichTextRun() ;
		cell.RichTextRuns.Add(run);
		run.Text = message;
		cell.ColumnSpan = builder.Context.LastColumn - builder.Context.FirstColumn + 1;
		run.Font = style.Font;
		cell.TextColor = System.Drawing.Color.Empty;
		builder.Bands.Insert(0, band);
	}

	/// <summary>
	/// In chart-only save mode the page is handed to WriteCharts and no table is written. Otherwise
	/// the bands are rebalanced and the table properties are written, with gridline borders only
	/// when PrintGridlines is set. Then come a grid of two identical raw entries and one row per
	/// band.
	/// </summary>
	private void WriteTable(XmlStreamWriter writer, SheetBandBuilder builder, Aspose.Cells.Worksheet sheet, bool isLast) {
		if (saveOptions.SaveElementType == Aspose.Cells.Saving.SaveElementType.Chart) {
			this.WriteCharts(writer, builder, isLast) ;
			return;
		}
		builder.RebalanceBands();
		writer.WriteSimpleElement(StringTable.Get(-301929540));
		writer.WriteSimpleElement(StringTable.Get(-301929560));
		writer.WriteRawString(StringTable.Get(-301929574));
		if (sheet.GetPageSetup().PrintGridlines) {
			writer.WriteSimpleElement(StringTable.Get(-301929476));
			writer.WriteRawString(StringTable.Get(-301929503));
			writer.WriteRawString(StringTable.Get(-301929689));
			writer.WriteRawString(StringTable.Get(-301929628));
			writer.WriteRawString(StringTable.Get(-301930337));
			writer.WriteRawString(StringTable.Get(-301930285));
			writer.WriteRawString(StringTable.Get(-301930475));
			writer.WriteFullEndElement();
		}
		writer.WriteRawString(StringTable.Get(-301930417));
		writer.WriteRawString(StringTable.Get(-301930077));
		writer.WriteRawString(StringTable.Get(-301930193));
		writer.WriteFullEndElement();
		writer.WriteSimpleElement(StringTable.Get(-301930162));
		writer.WriteRawString(StringTable.Get(-301928770));
		writer.WriteRawString(StringTable.Get(-301928770));
		writer.WriteFullEndElement();
		// The evaluation band is inserted after RebalanceBands, so it takes no part in the
		// rebalancing.
		this.AddEvaluationBand(builder);
		foreach (SegmentCollection band in builder.Bands) {
			this.WriteRow(writer, band, builder);
		}
		writer.WriteFullEndElement();
		// Every table except the last is followed by a page break. On the sheet's last page that
		// break also closes a section sized to the sheet's page.
		if (!isLast) {
			this.WritePageBreak(writer, builder, builder.IsDirty) ;
		}
	}

	/// <summary>
	/// Writes a paragraph whose run holds a fixed break string. With withSection, the paragraph
	/// properties carry section properties sized to the builder's page, which ends the section for
	/// the content before it.
	/// </summary>
	private void WritePageBreak(XmlStreamWriter writer, SheetBandBuilder builder, bool withSection) {
		writer.WriteSimpleElement(StringTable.Get(-301951177));
		if (withSection) {
			writer.WriteSimpleElement(StringTable.Get(-301928808));
			this.WriteSectionProperties(writer, (double) builder.Widths[0], (double) builder.Widths[1], null);
			writer.WriteFullEndElement();
		}
		writer.WriteSimpleElement(StringTable.Get(-301951187));
		writer.WriteRawString(StringTable.Get(-301928812));
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// A band without segments writes nothing. The row height is 20 when Scale is 0. Otherwise the
	/// cast applies to Scale before the multiply, so 15.0 gives 300 and 12.75 gives 240.
	/// </summary>
	private void WriteRow(XmlStreamWriter writer, SegmentCollection band, SheetBandBuilder builder) {
		if ((band.Segments.Count <= 0)) {
			return;
		}
		band.ComputeLengths();
		writer.WriteSimpleElement(StringTable.Get(-301928720));
		writer.WriteSimpleElement(StringTable.Get(-301928723));
		writer.WriteSimpleElement(StringTable.Get(-301928744));
		int height;
height = ((band.Scale == 0.0F) ? 20 : ((int) band.Scale * 20)) ;
		writer.WriteEscapedAttribute(StringTable.Get(-301928753), NumberFormatter.Format(height));
		writer.WriteEscapedAttribute(StringTable.Get(-301928901), StringTable.Get(-301928907));
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		// nextColumn is the first column not yet covered by a written cell. WriteCell advances it
		// across the row.
		int nextColumn = 0;
		foreach (CellFormatSnapshot cell in band.Segments) {
			this.WriteCell(writer, cell, builder, ref nextColumn);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one border side, and only when the style marks that side as modified. Size starts at
	/// 4, becomes 8 for the Medium styles and SlantedDashDot, and 12 for Thick. Dash, dot and
	/// double styles replace the default line value, and styles not listed keep both defaults.
	/// </summary>
	private void WriteBorder(XmlStreamWriter writer, Aspose.Cells.Style style, Aspose.Cells.StyleModifyFlag flag, Aspose.Cells.BorderType borderType, string elementName) {
		if (!style.IsModified(flag)) {
			return;
		}
		Aspose.Cells.Border border;
		border = style.Borders[borderType] ;
		writer.WriteSimpleElement(elementName);
		double size = 4.0d;
		string lineValue = StringTable.Get(-301365076);
		switch (border.LineStyle) {
		case Aspose.Cells.CellBorderType.Hair :
			size = 4.0d ;
			break;
		case Aspose.Cells.CellBorderType.Thick :
			size = 12.0d ;
			break;
		case Aspose.Cells.CellBorderType.Thin :
			size = 4.0d ;
			break;
		case Aspose.Cells.CellBorderType.Medium :
			size = 8.0d ;
			break;
		case Aspose.Cells.CellBorderType.DashDot :
			lineValue = StringTable.Get(-301188404);
			break;
		case Aspose.Cells.CellBorderType.DashDotDot :
			lineValue = StringTable.Get(-301188573);
			break;
		case Aspose.Cells.CellBorderType.Dashed :
			lineValue = StringTable.Get(-301360926);
			break;
		case Aspose.Cells.CellBorderType.Dotted :
			lineValue = StringTable.Get(-301360905);
			break;
		case Aspose.Cells.CellBorderType.MediumDashDot :
			size = 8.0d ;
			lineValue = StringTable.Get(-301188404);
			break;
		case Aspose.Cells.CellBorderType.MediumDashDotDot :
			size = 8.0d ;
			lineValue = StringTable.Get(-301188573);
			break;
		case Aspose.Cells.CellBorderType.MediumDashed :
			size = 8.0d ;
			lineValue = StringTable.Get(-301360926);
			break;
		case Aspose.Cells.CellBorderType.SlantedDashDot :
			size = 8.0d ;
			lineValue = StringTable.Get(-301188404);
			break;
		case Aspose.Cells.CellBorderType.Double :
			lineValue = StringTable.Get(-301365089);
			break;
		}
		writer.WriteEscapedAttribute(StringTable.Get(-301928753), lineValue);
		writer.WriteEscapedAttribute(StringTable.Get(-301928927), NumberFormatter.FormatDecimal(size));
		writer.WriteEscapedAttribute(StringTable.Get(-301928930), StringTable.Get(-301355666));
		System.Drawing.Color color = border.Color;
		if (!color.IsEmpty) {
			// Masking with 0xFFFFFF drops the alpha byte: 0xFF336699 becomes 0x336699 before hex
			// formatting.
			int argb = border.Color.ToArgb() & 16777215;
			writer.WriteEscapedAttribute(StringTable.Get(-301928952), NumberFormatter.FormatHex(argb));
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// A cell starting before nextColumn lies under an earlier cell's span and is skipped entirely.
	/// A cell at column 2 spanning 3 sets nextColumn to 5, so cells at columns 3 and 4 are not
	/// written.
	/// </summary>
	private void WriteCell(XmlStreamWriter writer, CellFormatSnapshot cell, SheetBandBuilder builder, ref int nextColumn) {
		if ((nextColumn > cell.Column)) {
			return;
		}
		nextColumn = cell.Column + cell.ColumnSpan;
		writer.WriteSimpleElement(StringTable.Get(-301928838));
		writer.WriteSimpleElement(StringTable.Get(-301928841));
		// Widths are the value truncated to an integer and multiplied by 20: 48.6 gives 960. A
		// spanned cell also gets an element holding its column count.
		if ((cell.ColumnSpan > 1)) {
			int width;
width = (int) cell.Height * 20;
			writer.WriteSimpleElement(StringTable.Get(-301928862));
			writer.WriteEscapedAttribute(StringTable.Get(-301929729), NumberFormatter.Format(width));
			writer.WriteEscapedAttribute(StringTable.Get(-301928866), StringTable.Get(-301928887));
			writer.WriteFullEndElement();
			writer.WriteSimpleElement(StringTable.Get(-301928889));
			writer.WriteEscapedAttribute(StringTable.Get(-301928753), NumberFormatter.Format(cell.ColumnSpan));
			writer.WriteFullEndElement();
		} else {
			int width;
width = (int) cell.Width * 20;
			writer.WriteSimpleElement(StringTable.Get(-301928862));
			writer.WriteEscapedAttribute(StringTable.Get(-301929729), NumberFormatter.Format(width));
			writer.WriteEscapedAttribute(StringTable.Get(-301928866), StringTable.Get(-301928887));
			writer.WriteFullEndElement();
		}
		if ((cell.Style != null && cell.Style.HasBorders)) {
			writer.WriteSimpleElement(StringTable.Get(-301928522));
			this.WriteBorder(writer, cell.Style, Aspose.Cells.StyleModifyFlag.TopBorder, Aspose.Cells.BorderType.TopBorder, StringTable.Get(-301928540));
			this.WriteBorder(writer, cell.Style, Aspose.Cells.StyleModifyFlag.LeftBorder, Aspose.Cells.BorderType.LeftBorder, StringTable.Get(-301928560));
			this.WriteBorder(writer, cell.Style, Aspose.Cells.StyleModifyFlag.BottomBorder, Aspose.Cells.BorderType.BottomBorder, StringTable.Get(-301928573));
			this.WriteBorder(writer, cell.Style, Aspose.Cells.StyleModifyFlag.RightBorder, Aspose.Cells.BorderType.RightBorder, StringTable.Get(-301928452));
			writer.WriteFullEndElement();
		}
		// IsSkipped marks a continuation cell of a vertical merge. A RowSpan above 1 starts a
		// merge. Each case writes its own fixed value.
		if ((cell.RowSpan > 1 || cell.IsSkipped)) {
			writer.WriteSimpleElement(StringTable.Get(-301928466));
			if (cell.IsSkipped) {
				writer.WriteEscapedAttribute(StringTable.Get(-301928753), StringTable.Get(-301331277));
			} else {
				writer.WriteEscapedAttribute(StringTable.Get(-301928753), StringTable.Get(-301928481));
			}
			writer.WriteFullEndElement();
		}
		writer.WriteSimpleElement(StringTable.Get(-301928503));
		writer.WriteEscapedAttribute(StringTable.Get(-301928753), EnumTextConverter.VerticalAlignmentName(cell.VerticalAlignment));
		writer.WriteFullEndElement();
		// Shading is written only when TextColor is set, and WriteShading uses that color as the
		// fill.
		if (!cell.TextColor.IsEmpty) {
			this.WriteShading(writer, cell) ;
		}
		writer.WriteFullEndElement();
		System.Collections.Generic.List<System.Collections.Generic.List<RichTextRun>> lines;
		// BuildLines splits the cell's runs into lines, and each line becomes one paragraph.
		// nextColumn and a first-line flag are passed along so drawings are placed once.
		lines = cell.BuildLines() ;
		for (int j = 0; j < lines.Count; j++) {
			this.WriteParagraph(writer, builder, nextColumn, cell, lines[j], j == 0) ;
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// Writes one paragraph per chart entry on the page and ignores other entries. Consecutive
	/// charts are separated by page breaks without a section. After the last chart a break follows
	/// unless this is the last builder, with a section on the sheet's last page. A page with no
	/// chart writes nothing at all.
	/// </summary>
	private void WriteCharts(XmlStreamWriter writer, SheetBandBuilder builder, bool isLast) {
		bool hasChart = false;
		foreach (DrawingItem item in builder.Entries) {
			if ((item.Shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Chart)) {
				if (hasChart) {
					this.WritePageBreak(writer, builder, false);
				}
				hasChart = true;
				writer.WriteSimpleElement(StringTable.Get(-301951177));
				writer.WriteSimpleElement(StringTable.Get(-301951187));
				this.WriteDrawing(writer, item);
				writer.WriteFullEndElement();
				writer.WriteFullEndElement();
			}
		}
		if ((!isLast && hasChart)) {
			this.WritePageBreak(writer, builder, builder.IsDirty) ;
		}
	}

	/// <summary>
	/// Each paragraph carries the cell's horizontal alignment. A line with no runs still gets one
	/// run, which holds the cell's drawings.
	/// </summary>
	private void WriteParagraph(XmlStreamWriter writer, SheetBandBuilder builder, int column, CellFormatSnapshot cell, System.Collections.Generic.List<RichTextRun> runs, bool isFirstLine) {
		writer.WriteSimpleElement(StringTable.Get(-301951177));
		writer.WriteSimpleElement(StringTable.Get(-301928808));
		writer.WriteSimpleElement(StringTable.Get(-301928646));
		writer.WriteEscapedAttribute(StringTable.Get(-301928753), EnumTextConverter.HorizontalAlignmentName(cell.HorizontalAlignment));
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		if ((runs.Count == 0)) {
			writer.WriteSimpleElement(StringTable.Get(-301951187));
			this.WriteCellDrawings(writer, cell, builder, column);
			writer.WriteFullEndElement();
		} else {
			for (int j = 0; j < runs.Count; j++) {
				RichTextRun run;
run = (RichTextRun) runs[j] ;
				writer.WriteSimpleElement(StringTable.Get(-301951187));
				writer.WriteSimpleElement(StringTable.Get(-301928649));
				this.WriteRunProperties(writer, run.Font);
				writer.WriteFullEndElement();
				// Continuation cells of a vertical merge keep their run properties but write no
				// text, so merged text appears only once.
				if (!cell.IsSkipped) {
					writer.WriteSimpleElement(StringTable.Get(-301928669));
					writer.WriteText(run.Text);
					writer.WriteFullEndElement();
				}
				// Drawings are attached inside the first run of the first line, so each drawing
				// is written once.
				if (isFirstLine && j == 0) {
					this.WriteCellDrawings(writer, cell, builder, column) ;
				}
				writer.WriteFullEndElement();
			}
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// The pattern and color attributes take fixed values, and the fill comes from the cell's
	/// TextColor through EnumStringConverter.FormatColor.
	/// </summary>
	private void WriteShading(XmlStreamWriter writer, CellFormatSnapshot cell) {
		writer.WriteSimpleElement(StringTable.Get(-301928679));
		writer.WriteEscapedAttribute(StringTable.Get(-301928753), StringTable.Get(-301203206));
		writer.WriteEscapedAttribute(StringTable.Get(-301928952), StringTable.Get(-301210936));
		string fill;
fill = EnumStringConverter.FormatColor(cell.TextColor) ;
		writer.WriteEscapedAttribute(StringTable.Get(-301928683), fill);
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// The font size is doubled because WordprocessingML run sizes are in half-points: 11 gives 22.
	/// Bold and italic are written with the same fixed value. Underline is written only when
	/// non-zero, and color only when set, with the alpha byte masked off.
	/// </summary>
	private void WriteRunProperties(XmlStreamWriter writer, Aspose.Cells.Font font) {
		writer.WriteSimpleElement(StringTable.Get(-301928704));
		writer.WriteEscapedAttribute(StringTable.Get(-301928591), font.Name);
		writer.WriteFullEndElement();
		writer.WriteSimpleElement(StringTable.Get(-301928927));
		int size;
size = font.Size * 2 ;
		writer.WriteEscapedAttribute(StringTable.Get(-301928753), NumberFormatter.Format(size));
		writer.WriteFullEndElement();
		if (font.IsBold) {
			writer.WriteSimpleElement(StringTable.Get(-301928605));
			writer.WriteEscapedAttribute(StringTable.Get(-301928753), StringTable.Get(-301417433));
			writer.WriteFullEndElement();
		}
		if (font.IsItalic) {
			writer.WriteSimpleElement(StringTable.Get(-301928615));
			writer.WriteEscapedAttribute(StringTable.Get(-301928753), StringTable.Get(-301417433));
			writer.WriteFullEndElement();
		}
		if (((int) font.Underline != 0)) {
			writer.WriteSimpleElement(StringTable.Get(-301928617));
			writer.WriteEscapedAttribute(StringTable.Get(-301928753), EnumTextConverter.UnderlineName(font.Underline));
			writer.WriteFullEndElement();
		}
		if (font.IsColorSet()) {
			writer.WriteSimpleElement(StringTable.Get(-301928952));
			int argb = font.Color.ToArgb() & 16777215;
			writer.WriteEscapedAttribute(StringTable.Get(-301928753), NumberFormatter.FormatHex(argb));
			writer.WriteFullEndElement();
		}
	}

	internal void ReportChart(Aspose.Cells.Charts.Chart chart, string name) {}

	/// <summary>
	/// Writes a chart as its own package parts. Support decides the relationship type, content type
	/// and data-source class. Style and color parts are written only when their data exists. Each
	/// of those adds a relationship to the chart's resolver, as does the embedded workbook when
	/// EmbedChartWorkbook is set. Both chartIndex and embeddingIndex advance on every call, the
	/// latter even when nothing is embedded.
	/// </summary>
	private void ExportChart(DrawingItem item, DrawingExporter exporter) {
		ChartExportContext context;
Aspose.Cells.Charts.Chart chart;
bool isSupported;

		isSupported = false;
		chart = ((Aspose.Cells.Drawing.ChartShape) item.Shape).Chart;
		if (ChartWriter3.IsChartSupported(chart, chart.Type))
		isSupported = true;

		context = new ChartExportContext(exporter.sheetRef, chart, false) ;

		string file;
file = StringTable.Get(-300967973) + NumberFormatter.Format((int) this.chartIndex) + StringTable.Get(-301373174) ;
		var relationship = this.relationships.AddRelationship((isSupported == true) ? StringTable.Get(-301104323) : StringTable.Get(-301087249), StringTable.Get(-300967973) + this.chartIndex.ToString() + StringTable.Get(-301373174), null) ;
		// The relationship id is kept on the item. WriteGraphic later copies it into the shape
		// context for the native chart.
		item.RelationshipId = relationship.Id;
		AddOverrideContentType(StringTable.Get(-301928627) + file, (isSupported == true) ? StringTable.Get(-301098117) : StringTable.Get(-301098045));
		RelationshipItem partWriter;
partWriter = null ;
		if (chart.ChartStyleData != null) {
			context.resolver.AddRelationship(StringTable.Get(-301103991), StringTable.Get(-301208447) + NumberFormatter.Format((int) this.chartIndex) + StringTable.Get(-301373174), null) ;
			AddOverrideContentType(StringTable.Get(-301929288) + NumberFormatter.Format((int) this.chartIndex) + StringTable.Get(-301373174), StringTable.Get(-301104086));
partWriter = new PackageWriter3(chart.ChartStyleData);
			partWriter.PartName = StringTable.Get(-301929305) + NumberFormatter.Format((int) this.chartIndex) + StringTable.Get(-301373174) ;
			partWriter.Write(this.outputArchive);
		}
		if ((chart.ChartColorData != null)) {
			context.resolver.AddRelationship(StringTable.Get(-301104019), StringTable.Get(-301432167) + NumberFormatter.Format((int) this.chartIndex) + StringTable.Get(-301373174), null) ;
			AddOverrideContentType(StringTable.Get(-301929329) + NumberFormatter.Format((int) this.chartIndex) + StringTable.Get(-301373174), StringTable.Get(-301103744));
partWriter = new PackageWriter3(chart.ChartColorData);
			partWriter.PartName = StringTable.Get(-301929227) + NumberFormatter.Format((int) this.chartIndex) + StringTable.Get(-301373174) ;
			partWriter.Write(this.outputArchive);
		}
		Aspose.Cells.Workbook dataBook = new Aspose.Cells.Workbook() ;
		if (isSupported)
		partWriter = new SeriesSheetBuilder(dataBook, context, this.saveOptions.EmbedChartWorkbook);
		else partWriter = new ChartSeriesDataSource(dataBook, context, this.saveOptions.EmbedChartWorkbook);

		string embeddingName;
embeddingName = StringTable.Get(-300968092) + NumberFormatter.Format((int) this.embeddingIndex) + StringTable.Get(-301402783) ;
		if (this.saveOptions.EmbedChartWorkbook) {
			context.ChartTitle = context.resolver.Add(StringTable.Get(-301087457), StringTable.Get(-301100659) + embeddingName).Id;
			context.SourceBook = dataBook;
		}
		partWriter.PartName = StringTable.Get(-301929252) + file ;
		partWriter.Write(this.outputArchive);
		// The relationships part is written only after every relationship has been added to
		// context.resolver, so it lists the style, color and embedding targets.
		partWriter = new EntryListWriter(context.resolver);
		partWriter.PartName = StringTable.Get(-301929272) + NumberFormatter.Format((int) this.chartIndex) + StringTable.Get(-301098843) ;
		partWriter.Write(this.outputArchive);
		if (this.saveOptions.EmbedChartWorkbook) {
			using (System.IO.MemoryStream memoryStream = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream()) {
				AddDefaultContentType(StringTable.Get(-300968804), StringTable.Get(-301413422));
				dataBook.Save(memoryStream, Aspose.Cells.SaveFormat.Xlsx);
				// GetBuffer can return more bytes than were written, so memoryStream.Length bounds
				// the copy. dataBook is saved after the chart part writer has used it.
				memoryStream.Seek(((long) 0), System.IO.SeekOrigin.Begin);
				PackageWriter3.WriteBytes(this.outputArchive, StringTable.Get(-301929430) + embeddingName, memoryStream.GetBuffer(), 0, (int) memoryStream.Length);
			}
		}
		this.embeddingIndex = this.embeddingIndex + (1) ;
		this.chartIndex = this.chartIndex + ((uint) 1) ;
	}

	/// <summary>
	/// Gives a drawing its image id, which is the current imageCount. When ExportChartsNatively is
	/// set and the shape is a chart, a ShapeContext is built and ExportChart writes native chart
	/// parts. Otherwise a picture is written: a PNG rendered from the shape, or the item's stored
	/// ImageData when there is no shape. Picture file names come from imageIndex, a counter
	/// separate from imageCount.
	/// </summary>
	private void ExportDrawing(DrawingItem item, DrawingExporter exporter) {
		using (System.IO.MemoryStream memoryStream = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream()) {
			string text = NumberFormatter.Format(this.imageCount);
			item.ImageId = text;
			bool flag = true;
			if (this.saveOptions.ExportChartsNatively && item.Shape != null && item.Shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Chart) {
				flag = false;
				item.ShapeContext = new ShapeContext(exporter, item.Shape, item.Shape.GetAnchor());
				this.ExportChart(item, exporter);
			}
			if (flag) {
				if (item.Shape != null) {
					item.Shape.ToImage(memoryStream, Aspose.Cells.Drawing.ImageType.Png);
					memoryStream.Seek(((long) 0), System.IO.SeekOrigin.Begin);
					string result = StringTable.Get(-301379246) + NumberFormatter.Format(this.imageIndex) + StringTable.Get(-301357779);
					this.imageIndex = this.imageIndex + ((uint) 1);
					// Length bounds the bytes taken from GetBuffer, which may be longer than the
					// PNG data.
					PackageWriter3.WriteBytes(this.outputArchive, StringTable.Get(-301929453) + result, memoryStream.GetBuffer(), 0, (int) memoryStream.Length);
					var relationship = this.relationships.AddRelationship(StringTable.Get(-301431865), StringTable.Get(-301100593) + result, null);
					item.RelationshipId = relationship.Id;
				} else {
					string text2 = StringTable.Get(-301379246) + NumberFormatter.Format(this.imageIndex) + StringTable.Get(-301357779);
					this.imageIndex = this.imageIndex + ((uint) 1);
					PackageWriter3.WriteBytes(this.outputArchive, StringTable.Get(-301929453) + text2, item.ImageData, 0, item.ImageData.Length);
					var relationship2 = this.relationships.AddRelationship(StringTable.Get(-301431865), StringTable.Get(-301100593) + text2, null);
					item.RelationshipId = relationship2.Id;
				}
			}
			int width = item.Width;
			int height = item.Height;
			// Every item, chart or picture, gets a size entry under its id, and imageCount then
			// advances, so WriteDrawing can find it.
			this.resourceMap.Add(text, NumberFormatter.Format((long) UnitConverter3.PixelsToEmu((double) width)) + StringTable.Get(-301353922) + NumberFormatter.Format((long) UnitConverter3.PixelsToEmu((double) height)));
			this.imageCount = this.imageCount + (1);
		}
	}

	/// <summary>
	/// Writes each drawing anchored at exactly this cell's row and column. A drawing whose Row and
	/// Column match no written cell's start is not placed here.
	/// </summary>
	private void WriteCellDrawings(XmlStreamWriter writer, CellFormatSnapshot cell, SheetBandBuilder builder, int column) {
		foreach (DrawingItem item in builder.Entries) {
			if ((item.Row == cell.Row && item.Column == cell.Column)) {
				this.WriteDrawing(writer, item) ;
			}
		}
	}

	/// <summary>
	/// An item with no resourceMap entry is skipped. A supported chart is wrapped in opening raw
	/// strings, chosen for a Map chart or one with geo data, a Funnel chart, or any other type,
	/// with matching closing strings after. Table mode writes an anchored element with z-order and
	/// offsets, and chart-only mode writes an inline element. Both then write the extent, a
	/// properties element whose id and name come from the image id, and the graphic.
	/// </summary>
	private void WriteDrawing(XmlStreamWriter writer, DrawingItem item) {
		string text = item.ImageId;
		string text2 = (string)this.resourceMap[text];
		if (text2 == null) {
			return;
		}
		string[] array = text2.Split(new char[]
		{
			'_'
		});
		string width = array[0];
		string height = array[1];
		Chart chart = item.GetChart();
		bool flag = chart != null && ChartWriter3.IsChartSupported(chart, chart.Type);
		if (flag) {
			bool flag2 = chart.GetGeoData() != null && chart.GetGeoData().Count != 0;
			writer.WriteRawString(StringTable.Get(-301110773));
			if (chart.Type == Aspose.Cells.Charts.ChartType.Map | flag2) {
				writer.WriteRawString(StringTable.Get(-301105274));
			}
			else if (chart.Type == Aspose.Cells.Charts.ChartType.Funnel) {
				writer.WriteRawString(StringTable.Get(-301105389));
			}
			else {
				writer.WriteRawString(StringTable.Get(-301106001));
			}
		}
		writer.WriteSimpleElement(StringTable.Get(-301951111));
		if (this.saveOptions.SaveElementType != Aspose.Cells.Saving.SaveElementType.Chart) {
			writer.WriteSimpleElement(StringTable.Get(-301929471));
			writer.WriteEscapedAttribute(StringTable.Get(-301951143), StringTable.Get(-301355666));
			writer.WriteEscapedAttribute(StringTable.Get(-301951147), StringTable.Get(-301355666));
			writer.WriteEscapedAttribute(StringTable.Get(-301951167), StringTable.Get(-301355666));
			writer.WriteEscapedAttribute(StringTable.Get(-301951811), StringTable.Get(-301355666));
			writer.WriteEscapedAttribute(StringTable.Get(-301929359), StringTable.Get(-301355666));
			// The z-order attribute is (ZOrder + 10) * 5, so ZOrder 2 gives 60.
			int count = (item.ZOrder + 10) * 5;
			writer.WriteEscapedAttribute(StringTable.Get(-301929375), NumberFormatter.Format(count));
			writer.WriteEscapedAttribute(StringTable.Get(-301929388), StringTable.Get(-301355666));
			writer.WriteEscapedAttribute(StringTable.Get(-301163811), StringTable.Get(-301355666));
			writer.WriteEscapedAttribute(StringTable.Get(-301929404), StringTable.Get(-301362082));
			writer.WriteEscapedAttribute(StringTable.Get(-301929047), StringTable.Get(-301362082));
			writer.WriteSimpleElement(StringTable.Get(-301929058));
			writer.WriteEscapedAttribute(StringTable.Get(-301208323), StringTable.Get(-301355666));
			writer.WriteEscapedAttribute(StringTable.Get(-301255337), StringTable.Get(-301355666));
			writer.WriteFullEndElement();
			// Offsets held in EMU are converted by EmuToPoints and written between two fixed raw
			// strings.
			int offsetX = UnitConverter3.EmuToPoints(item.OffsetX);
			writer.WriteSimpleElement(StringTable.Get(-301929085));
			writer.WriteEscapedAttribute(StringTable.Get(-301928976), StringTable.Get(-301928987));
			writer.WriteRawString(StringTable.Get(-301929014) + NumberFormatter.Format(offsetX) + StringTable.Get(-301929155));
			writer.WriteFullEndElement();
			int offsetY = UnitConverter3.EmuToPoints(item.OffsetY);
			writer.WriteSimpleElement(StringTable.Get(-301929177));
			writer.WriteEscapedAttribute(StringTable.Get(-301928976), StringTable.Get(-301928987));
			writer.WriteRawString(StringTable.Get(-301929014) + NumberFormatter.Format(offsetY) + StringTable.Get(-301929155));
			writer.WriteFullEndElement();
		}
		else {
			writer.WriteSimpleElement(StringTable.Get(-301951127));
			writer.WriteEscapedAttribute(StringTable.Get(-301951143), StringTable.Get(-301355666));
			writer.WriteEscapedAttribute(StringTable.Get(-301951147), StringTable.Get(-301355666));
			writer.WriteEscapedAttribute(StringTable.Get(-301951167), StringTable.Get(-301355666));
			writer.WriteEscapedAttribute(StringTable.Get(-301951811), StringTable.Get(-301355666));
		}
		writer.WriteSimpleElement(StringTable.Get(-301951831));
		writer.WriteEscapedAttribute(StringTable.Get(-301136309), width);
		writer.WriteEscapedAttribute(StringTable.Get(-301408356), height);
		writer.WriteFullEndElement();
		writer.WriteRawString(StringTable.Get(-301951847));
		writer.WriteRawString(StringTable.Get(-301929196));
		writer.WriteSimpleElement(StringTable.Get(-301951768));
		writer.WriteEscapedAttribute(StringTable.Get(-301379500), text);
		writer.WriteEscapedAttribute(StringTable.Get(-301357850), StringTable.Get(-301379246) + text);
		writer.WriteFullEndElement();
		writer.WriteRawString(StringTable.Get(-301929089));
		this.WriteGraphic(writer, item, text, width, height);
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		if (flag) {
			writer.WriteRawString(StringTable.Get(-301110572));
			writer.WriteRawString(StringTable.Get(-301111061));
			writer.WriteRawString(StringTable.Get(-301110727));
		}
	}

	/// <summary>
	/// For a native chart this needs the ShapeContext that ExportDrawing created for the same item
	/// under the same options. The relationship id is copied in before ShapeWriter runs. Otherwise
	/// a picture graphic is written whose image reference is the item's RelationshipId and whose
	/// extent is the given width and height.
	/// </summary>
	private void WriteGraphic(XmlStreamWriter writer, DrawingItem item, string imageId, string width, string height) {
		if (saveOptions.ExportChartsNatively && item.Shape != null && item.Shape.MsoDrawingType== Aspose.Cells.Drawing.MsoDrawingType.Chart) {
			ShapeContext shapeContext = item.ShapeContext ;
			
			shapeContext.RelationshipId = item.RelationshipId;
			
			ShapeWriter shapeWriter = new ShapeWriter(shapeContext, false) ;
			shapeWriter.WriteShape(writer);
		} else {
			writer.WriteSimpleElement(StringTable.Get(-301109608));
			writer.WriteEscapedAttribute(StringTable.Get(-301087034), StringTable.Get(-301087184));
			writer.WriteSimpleElement(StringTable.Get(-301109624));
			writer.WriteEscapedAttribute(StringTable.Get(-301081109), StringTable.Get(-301949950));
			writer.WriteSimpleElement(StringTable.Get(-301951996));
			writer.WriteEscapedAttribute(StringTable.Get(-301949934), StringTable.Get(-301949950));
			System.Text.StringBuilder stringBuilder;
			stringBuilder = new System.Text.StringBuilder(StringTable.Get(-301951882));
			stringBuilder.Append(imageId).Append(StringTable.Get(-301951925)).Append(StringTable.Get(-301951932)).Append(imageId).Append(StringTable.Get(-301951561));
			writer.WriteRawString(stringBuilder.ToString());
			stringBuilder = new System.Text.StringBuilder(StringTable.Get(-301951608));
			stringBuilder.Append(item.RelationshipId).Append(StringTable.Get(-301951518));
			writer.WriteRawString(stringBuilder.ToString());
			stringBuilder = new System.Text.StringBuilder(StringTable.Get(-301951699));
			stringBuilder.Append(width).Append(StringTable.Get(-301951627)).Append(height).Append(StringTable.Get(-301951648));
			writer.WriteRawString(stringBuilder.ToString());
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Stores one page picture as a media part named from a new id, and registers a relationship
	/// whose id is not kept. The picture loop in WriteDocumentBody derives that id from the image
	/// number instead. The size entry goes into resourceMap under the same id.
	/// </summary>
	internal override void StoreImage(System.IO.MemoryStream stream, int width, int height) {
		string text = NumberFormatter.Format(this.imageCount);
		this.imageCount = this.imageCount + (1);
		string text2 = StringTable.Get(-301379246) + text + StringTable.Get(-301418786);
		PackageWriter3.WriteBytes(this.outputArchive, StringTable.Get(-301929453) + text2, stream.GetBuffer(), 0, (int) stream.Length);
		this.relationships.AddRelationship(StringTable.Get(-301431865), StringTable.Get(-301100593) + text2, null);
		this.resourceMap.Add(text, UnitConverter3.PixelsToEmu((double) width).ToString() + StringTable.Get(-301353922) + UnitConverter3.PixelsToEmu((double) height).ToString());
	}

	/// <summary>
	/// Registers five default content types and opens the template archive from an embedded
	/// resource. It then copies four template parts, each with its content type and relationship.
	/// WriteAuxiliaryPart runs between the third and fourth copies, so the relationships are added
	/// in that order.
	/// </summary>
	internal override void Initialize() {
		LabelData label;
label = null ;
		label = new LabelData(true, null, StringTable.Get(-301380750), StringTable.Get(-301380767));
		this.contentTypes.Add(label);
		label = new LabelData(true, null, StringTable.Get(-301380770), StringTable.Get(-301380786));
		this.contentTypes.Add(label);
		label = new LabelData(true, null, StringTable.Get(-301427823), StringTable.Get(-301261853));
		this.contentTypes.Add(label);
		label = new LabelData(true, null, StringTable.Get(-301380796), StringTable.Get(-301381499));
		this.contentTypes.Add(label);
		label = new LabelData(true, null, StringTable.Get(-301381390), StringTable.Get(-301381404));
		this.contentTypes.Add(label);
		System.IO.Stream resourceStream = ResourceLoader3.GetStream(StringTable.Get(-301931814));
		this.templateArchive = ZipArchive.Open(resourceStream) ;
		this.AddPackagePart(StringTable.Get(-301931828), StringTable.Get(-301931978), StringTable.Get(-301380632), StringTable.Get(-301104405), StringTable.Get(-301310148));
		this.AddPackagePart(StringTable.Get(-301931930), StringTable.Get(-301931954), StringTable.Get(-300949294), StringTable.Get(-301931524), StringTable.Get(-301316022));
		this.AddPackagePart(StringTable.Get(-301931743), StringTable.Get(-301931762), StringTable.Get(-301077765), StringTable.Get(-301932367), StringTable.Get(-301932325));
		this.WriteAuxiliaryPart() ;
		this.AddPackagePart(StringTable.Get(-301932339), StringTable.Get(-301932492), StringTable.Get(-300946649), StringTable.Get(-301932455), StringTable.Get(-301932147));
	}

	/// <summary>
	/// Writes a part produced by ChartPartWriter over the export context and registers it in
	/// exportContext. It then adds its content-type override and a package relationship with a
	/// fixed id.
	/// </summary>
	private void WriteAuxiliaryPart() {
		string text = StringTable.Get(-301932047);
		RelationshipItem partWriter = new ChartPartWriter(this.exportContext);
		this.exportContext.AddPart(text, partWriter);
		partWriter.Write(this.outputArchive);
		LabelData label = new LabelData(false, StringTable.Get(-301932067), StringTable.Get(-301079659), null);
		this.contentTypes.Add(label);
		this.relationships.Add(StringTable.Get(-300947055), StringTable.Get(-301102106), StringTable.Get(-300946660), null);
	}

	/// <summary>
	/// Copies partName unchanged from the template to the output, registers an override content
	/// type for the prefixed part name, and adds a relationship with the given type, target and id.
	/// </summary>
	internal void AddPackagePart(string partName, string contentType, string relationType, string target, string relationId) {
		WorkbookWriter2.TryCopyParts(this.templateArchive, this.outputArchive, partName, partName, false);
		LabelData label = new LabelData(false, StringTable.Get(-301357307) + partName, contentType, null);
		this.contentTypes.Add(label);
		this.relationships.Add(relationType, target, relationId, null);
	}

	/// <summary>
	/// Header indexes are assigned 1, 2, 3 in the order odd, first, even (the TopBorder,
	/// DiagonalBorder and LeftBorder slots), counting only slots that are set. Footer numbering
	/// restarts at 1 in the same order. With only odd and even headers, odd gets 1 and even gets 2.
	/// </summary>
	private void WriteHeaderFooterParts() {
		if(this.headerFooterState == null)
		{
			return;
		}
		int index = 0;
		if (this.HasReference(this.headerFooterState.TopBorder))
		{
			this.WriteHeaderPart(this.headerFooterState.TopBorder, ++index);
		}
		if (this.HasReference(this.headerFooterState.DiagonalBorder))
		{
			this.WriteHeaderPart(this.headerFooterState.DiagonalBorder, ++index);
		}
		if (this.HasReference(this.headerFooterState.LeftBorder))
		{
			this.WriteHeaderPart(this.headerFooterState.LeftBorder, ++index);
		}
		index = 0;
		if (this.HasReference(this.headerFooterState.BottomBorder))
		{
			this.WriteFooterPart(this.headerFooterState.BottomBorder, ++index);
		}
		if (this.HasReference(this.headerFooterState.FillPattern))
		{
			this.WriteFooterPart(this.headerFooterState.FillPattern, ++index);
		}
		if (this.HasReference(this.headerFooterState.RightBorder))
		{
			this.WriteFooterPart(this.headerFooterState.RightBorder, ++index);
		}
	}

	/// <summary>
	/// True whenever the reference is not null.
	/// </summary>
	private bool HasReference(SheetReference reference) {
		bool result = false;
		if (reference != null) {
			result = true ;
		}
		return result;
	}

	/// <summary>
	/// Stores the index on the reference and writes the header XML under a part name built from the
	/// index. It registers the content type and keeps the new relationship id for
	/// WriteHeaderFooterReferences.
	/// </summary>
	private void WriteHeaderPart(SheetReference reference, int index) {
		reference.Index = index;
		string text = StringTable.Get(-301241481) + NumberFormatter.Format(index) + StringTable.Get(-301373174);
		this.WriteHeaderXml(text, reference);
		LabelData label = new LabelData(false, StringTable.Get(-301928627) + text, StringTable.Get(-301932232), null);
		this.contentTypes.Add(label);
		reference.RelationshipId = this.relationships.AddRelationship(StringTable.Get(-301932184), text, null).Id;
	}

	/// <summary>
	/// Same steps as WriteHeaderPart, with footer part names, content type and relationship type.
	/// </summary>
	private void WriteFooterPart(SheetReference reference, int index) {
		reference.Index = index;
		string text = StringTable.Get(-301241570) + NumberFormatter.Format(index) + StringTable.Get(-301373174);
		this.WriteFooterXml(text, reference);
		LabelData label = new LabelData(false, StringTable.Get(-301928627) + text, StringTable.Get(-301930849), null);
		this.contentTypes.Add(label);
		reference.RelationshipId = this.relationships.AddRelationship(StringTable.Get(-301930801), text, null).Id;
	}

	/// <summary>
	/// Writes a header part: a fixed raw string, the root element with the full namespace set, and
	/// a first paragraph with fixed properties. The section runs go inside that same paragraph.
	/// </summary>
	private void WriteHeaderXml(string partName, SheetReference reference) {
		XmlStreamWriter writer = StreamHelper.CreateEntryWriter(StringTable.Get(-301929252) + partName, this.outputArchive, true);
		writer.WriteRawString(StringTable.Get(-301412461));
		writer.WriteSimpleElement(StringTable.Get(-301930882));
		this.WriteAllNamespaces(writer);
		writer.WriteSimpleElement(StringTable.Get(-301951177));
		writer.WriteSimpleElement(StringTable.Get(-301928808));
		writer.WriteRawString(StringTable.Get(-301930902));
		writer.WriteFullEndElement();
		this.WriteHeaderFooterParagraphs(writer, reference);
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		writer.Flush();
	}

	/// <summary>
	/// The footer counterpart of WriteHeaderXml, differing only in the root element and the fixed
	/// paragraph properties.
	/// </summary>
	private void WriteFooterXml(string partName, SheetReference reference) {
		XmlStreamWriter writer = StreamHelper.CreateEntryWriter(StringTable.Get(-301929252) + partName, this.outputArchive, true);
		writer.WriteRawString(StringTable.Get(-301412461));
		writer.WriteSimpleElement(StringTable.Get(-301930935));
		this.WriteAllNamespaces(writer);
		writer.WriteSimpleElement(StringTable.Get(-301951177));
		writer.WriteSimpleElement(StringTable.Get(-301928808));
		writer.WriteRawString(StringTable.Get(-301930939));
		writer.WriteFullEndElement();
		this.WriteHeaderFooterParagraphs(writer, reference);
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		writer.Flush();
	}

	/// <summary>
	/// Null Sections writes nothing. Each section becomes one run element filled with prebuilt raw
	/// runs, and its position selects the leading run in BuildHeaderFooterRuns.
	/// </summary>
	private void WriteHeaderFooterParagraphs(XmlStreamWriter writer, SheetReference reference) {
		string[] sections = reference.Sections;
		if(sections == null)
		{
			return;
		}
		for (int i = 0; i < sections.Length; i++)
		{
			writer.WriteSimpleElement(StringTable.Get(-301951187));
			string text = this.BuildHeaderFooterRuns(sections[i], reference.Worksheet, i);
			writer.WriteRawString(text);
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Parses a section into commands and returns null when there are none. Positions 1 and 2 get a
	/// leading fixed run; position 0 gets none. A text command equal to either of two fixed strings
	/// is held and prefixed to the next text written. CurrentPage writes the sheet's Index plus 1,
	/// so sheet index 0 gives "1" on every page. Other command types are ignored.
	/// </summary>
	private string BuildHeaderFooterRuns(string section, Aspose.Cells.Worksheet sheet, int position) {
		Aspose.Cells.HeaderFooterCommand[] commands = sheet.GetPageSetup().GetCommands(section);
		if (commands == null || commands.Length == 0)
		{
			return null;
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		switch (position)
		{
		case 1:
			stringBuilder.Append(StringTable.Get(-301930588));
			stringBuilder.Append(StringTable.Get(-301930608));
			stringBuilder.Append(StringTable.Get(-301930547));
			break;
		case 2:
			stringBuilder.Append(StringTable.Get(-301930588));
			stringBuilder.Append(StringTable.Get(-301930696));
			stringBuilder.Append(StringTable.Get(-301930547));
			break;
		}
		string text = string.Empty;
		foreach (Aspose.Cells.HeaderFooterCommand headerFooterCommand in commands) {
			switch (headerFooterCommand.Type) {
			case Aspose.Cells.HeaderFooterCommandType.Text:
				if (headerFooterCommand.Text.Equals(StringTable.Get(-301373166)) || headerFooterCommand.Text.Equals(StringTable.Get(-301352363))) {
					text = headerFooterCommand.Text;
					continue;
				}
				stringBuilder.Append(StringTable.Get(-301930588));
				this.AppendRunProperties(headerFooterCommand.TextFont, stringBuilder);
				text = this.AppendText(headerFooterCommand.Text, text, stringBuilder);
				stringBuilder.Append(StringTable.Get(-301930547));
				break;
			case Aspose.Cells.HeaderFooterCommandType.CurrentPage:
				stringBuilder.Append(StringTable.Get(-301930588));
				this.AppendRunProperties(headerFooterCommand.TextFont, stringBuilder);
				text = this.AppendText(NumberFormatter.Format(sheet.Index + 1), text, stringBuilder);
				stringBuilder.Append(StringTable.Get(-301930547));
				break;
			default:
				break;
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Prepends any held prefix, escapes the text with SecurityElement.Escape, which replaces &lt;,
	/// &gt;, &amp;, double quote and apostrophe, and wraps it in fixed strings. It returns an empty
	/// string to clear the held prefix.
	/// </summary>
	private string AppendText(string value, string prefix, System.Text.StringBuilder builder) {
		string text = value;
		if (prefix != string.Empty)
		{
			text = prefix + text;
		}
		builder.Append(StringTable.Get(-301930634) + System.Security.SecurityElement.Escape(text) + StringTable.Get(-301930654));
		return string.Empty;
	}

	/// <summary>
	/// A null font writes nothing. The name is skipped when empty or equal to one fixed string;
	/// otherwise its escaped form is written three times. A positive size is doubled and written
	/// twice: 12 gives 24. Bold and italic each add two fixed strings, and underline is written
	/// through StyleParser when non-zero.
	/// </summary>
	private void AppendRunProperties(Aspose.Cells.Font font, System.Text.StringBuilder builder) {
		if (font != null)
		{
			builder.Append(StringTable.Get(-301930659));
			string name = font.Name;
			if (!string.IsNullOrEmpty(name) && !name.Equals(StringTable.Get(-301378435)))
			{
				string escapedName = System.Security.SecurityElement.Escape(name);
				builder.Append(StringTable.Get(-301930673) + escapedName + StringTable.Get(-301931339) + escapedName + StringTable.Get(-301931365) + escapedName + StringTable.Get(-301226311));
			}
			int size = font.Size;
			if (size > 0)
			{
				builder.Append(StringTable.Get(-301931372) + NumberFormatter.Format(size * 2) + StringTable.Get(-301226311));
				builder.Append(StringTable.Get(-301931272) + NumberFormatter.Format(size * 2) + StringTable.Get(-301226311));
			}
			if (font.IsBold)
			{
				builder.Append(StringTable.Get(-301931294));
				builder.Append(StringTable.Get(-301931299));
			}
			if (font.IsItalic)
			{
				builder.Append(StringTable.Get(-301931314));
				builder.Append(StringTable.Get(-301931463));
			}
			if ((int)font.Underline != 0)
			{
				builder.Append(StringTable.Get(-301931478) + StyleParser.UnderlineToString(font.Underline) + StringTable.Get(-301226311));
			}
			builder.Append(StringTable.Get(-301931489));
		}
	}

	/// <summary>
	/// Writes one reference for each slot that is set, using the relationship id stored by
	/// WriteHeaderPart or WriteFooterPart, so those must run first. In WriteDocumentBody they do,
	/// since WriteHeaderFooterParts runs before the document part is written.
	/// </summary>
	private void WriteHeaderFooterReferences(XmlStreamWriter writer) {
		if(this.headerFooterState == null)
		{
			return;
		}
		if (this.HasReference(this.headerFooterState.TopBorder))
		{
			writer.WriteRawString(StringTable.Get(-301931512) + this.headerFooterState.TopBorder.RelationshipId + StringTable.Get(-301226311));
		}
		if (this.HasReference(this.headerFooterState.DiagonalBorder))
		{
			writer.WriteRawString(StringTable.Get(-301931430) + this.headerFooterState.DiagonalBorder.RelationshipId + StringTable.Get(-301226311));
		}
		if (this.HasReference(this.headerFooterState.LeftBorder))
		{
			writer.WriteRawString(StringTable.Get(-301931095) + this.headerFooterState.LeftBorder.RelationshipId + StringTable.Get(-301226311));
		}
		if (this.HasReference(this.headerFooterState.BottomBorder))
		{
			writer.WriteRawString(StringTable.Get(-301931014) + this.headerFooterState.BottomBorder.RelationshipId + StringTable.Get(-301226311));
		}
		if (this.HasReference(this.headerFooterState.FillPattern))
		{
			writer.WriteRawString(StringTable.Get(-301931052) + this.headerFooterState.FillPattern.RelationshipId + StringTable.Get(-301226311));
		}
		if (this.HasReference(this.headerFooterState.RightBorder))
		{
			writer.WriteRawString(StringTable.Get(-301931237) + this.headerFooterState.RightBorder.RelationshipId + StringTable.Get(-301226311));
		}
	}
}
