/*
 * Converts a workbook's worksheets into Markdown tables written to a stream. The constructor
 * resolves the save options and works out where side files such as exported images should go.
 * Close is the entry point: it picks the sheets, either recalculates formulas or collects
 * hyperlinks, then gives each chosen sheet an access cache and a "--- Sheet:" heading before
 * calling WriteSheet. WriteSheet walks the rows from a sheet reader, fills row and column gaps
 * with empty or shape-only cells, formats and escapes each value, and ends with notes and
 * reference definitions. A per-sheet renderState holds column widths, comments, link names and
 * image data that every helper reads.
 */
using Aspose.Cells;
using Aspose.Cells.Rendering;
using Aspose.Cells.Drawing;
using Aspose.Cells.Markdown;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

/// <summary>
/// Close(Stream) fills a stream the caller supplies; Dispose and Finish only drop the workbook and
/// options references.
/// </summary>
internal sealed class MarkdownSaver : IStreamFinalizer, IDisposable, ICountable
{
	/// <summary>
	/// Passed with FileFormatType.Markdown to the script hook in Close and to the footer lookup at
	/// the end of WriteSheet.
	/// </summary>
	private const int MarkdownSaveFormat = 2048;

	/// <summary>
	/// Options must be built before InitializeOutput runs, because that method reads the output
	/// path and stream provider from them.
	/// </summary>
	internal MarkdownSaver(Workbook workbook, SaveOptions saveOptions)
	{
		this.Workbook = workbook;
		this.Options = MarkdownSaveOptions.cfwo(this.Workbook.Settings, saveOptions);
		this.InitializeOutput();
	}

	/// <summary>
	/// Handles three cases of the chpc path. A non-empty path sets OutputDirectory to its folder
	/// plus a separator and turns HasFolderPrefix off. A null path leaves OutputDirectory empty and
	/// sets ResourceBasePath to the workbook file name without its extension plus ".md", or
	/// "output.md" when the workbook has no name. For example, "Book1.xlsx" gives "Book1.md". An
	/// empty path sets neither field, and HasFolderPrefix keeps its initial true.
	/// </summary>
	public void InitializeOutput()
	{
		string outputPath = this.Options.chpc;
		this.StreamProvider = this.Options.StreamProvider;
		if (this.StreamProvider == null)
		{
			// Without a provider from the options, files such as exported images go through a
			// FileStreamProvider2 built on the output path.
			this.StreamProvider = new FileStreamProvider2(outputPath);
		}
		if (!string.IsNullOrEmpty(outputPath))
		{
			string directoryName = Path.GetDirectoryName(outputPath);
			if (string.IsNullOrEmpty(directoryName))
			{
				// A bare file name such as "report.md" has no directory part, so the application
				// base directory is used instead.
				directoryName = AppDomain.CurrentDomain.BaseDirectory;
			}
			this.OutputDirectory = directoryName + Path.DirectorySeparatorChar.ToString();
			this.HasFolderPrefix = false;
			return;
		}
		if (outputPath == null)
		{
			this.OutputDirectory = string.Empty;
			this.ResourceBasePath = ((string.IsNullOrEmpty(this.Workbook.FileName) ? "output" : Path.GetFileNameWithoutExtension(this.Workbook.FileName)) + ".md");
		}
	}

	public int Count()
	{
		return 16777289;
	}

	/// <summary>
	/// Writes every selected sheet to the stream. When the script hook returns true, only sheet 0
	/// is written. Otherwise the options' SheetSet, or SheetSet.All when none is given, is resolved
	/// to indexes through chgk.
	/// </summary>
	public void Close(Stream stream)
	{
		WorksheetCollection worksheets = this.Workbook.Worksheets;
		IndexList sheetIndexes = null;
		if (WorkbookInvoker.InvokeScript(this.Workbook, MarkdownSaveFormat, FileFormatType.Markdown))
		{
			sheetIndexes = new IndexList();
			sheetIndexes.Add(0);
		}
		else if (this.Options.SheetSet == null)
		{
			sheetIndexes = SheetSet.All.chgk(worksheets);
		}
		else
		{
			sheetIndexes = this.Options.SheetSet.chgk(worksheets);
		}
		int sheetCount = this.Workbook.Worksheets.Count;
		// One slot per worksheet index; the same array is given to both the ExportFontResolver and
		// the HyperlinkRecordHandler.
		this.HyperlinkCollections = new HyperlinkCollection[sheetCount];
		CalculationOptions calculationOptions = new CalculationOptions();
		calculationOptions.cbjc = new ExportFontResolver(this.HyperlinkCollections);
		ISheetReader reader;
		if (this.Options.CalculateFormula)
		{
			// The calculation chain is switched off only for this calculation, and the caller's
			// previous setting is written back afterwards.
			bool enableCalculationChain = this.Workbook.cirt.ciuu.EnableCalculationChain;
			this.Workbook.cirt.ciuu.EnableCalculationChain = false;
			this.Workbook.CalculateFormula(calculationOptions);
			this.Workbook.cirt.ciuu.EnableCalculationChain = enableCalculationChain;
		}
		else
		{
			// Without a full calculation, a non-recursive evaluation context is built. The handler
			// then visits sheets from last to first, and only sheets of type Worksheet are
			// processed.
			calculationOptions.Recursive = false;
			EvalContext3 evalContext = this.Workbook.cirv.auxq(calculationOptions);
			HyperlinkRecordHandler linkHandler = new HyperlinkRecordHandler(this.HyperlinkCollections, evalContext);
			linkHandler.lrt(ActionKind.Collect);
			for (int i = sheetCount - 1; i > -1; i--)
			{
				Worksheet worksheet = this.Workbook.Worksheets[i];
				if (worksheet.Type == SheetType.Worksheet)
				{
					linkHandler.lrt(worksheet);
					worksheet.Cells.cbmg.befe(linkHandler);
				}
			}
		}
		SheetReaderContext readerContext = null;
		WorksheetRefRemapper remapper = null;
		// When cfwa is true, the StreamWriter's default encoding (UTF-8 without a byte order mark)
		// is used; otherwise the options' Encoding is used.
		StreamWriter writer = this.Options.cfwa ? new StreamWriter(stream) : new StreamWriter(stream, this.Options.Encoding);
		for (int j = 0; j < sheetIndexes.Length(); j++)
		{
			int sheetIndex = sheetIndexes[j];
			Cells cells = worksheets[sheetIndex].Cells;
			// A plain RowReader is used when chpo is null or auxy returns false; every other sheet
			// goes through the shared reader context.
			if (this.Options.chpo == null || !this.Workbook.cirv.auxy())
			{
				reader = new RowReader(cells.cbmq);
			}
			else
			{
				// StartSheet receives the position j in the selected list, not the worksheet
				// index; a false result skips that sheet entirely.
				if (!this.Options.chpo.StartSheet(j))
				{
					continue;
				}
				// The remapper, the reader context and the registered filters are created once, on
				// the first sheet that takes this path, and reused for later sheets.
				if (readerContext == null)
				{
					remapper = new WorksheetRefRemapper(this.Workbook, SaveFormat.Csv);
					readerContext = new SheetReaderContext(remapper, this.Options.chpo);
					// The DisplayStyle strategy registers a CommentsDrawing, and any other
					// strategy registers a RawValueFilter. SheetNameRegistry is registered in both
					// cases.
					if (this.Options.FormatStrategy == CellValueFormatStrategy.DisplayStyle)
					{
						worksheets.cjef(new CommentsDrawing(readerContext));
					}
					else
					{
						worksheets.cjef(new RawValueFilter(remapper));
					}
					worksheets.cjef(new SheetNameRegistry(readerContext));
				}
				reader = readerContext.CreateSheetReader(cells.cbmq);
			}
			// The current cache settings are saved so the finally block can close the cache with
			// their complement.
			AccessCacheOptions cacheOptions = cells.cbmq.cixu.bvug();
			try
			{
				// If the CalcDependency cache is not already active, a RowLimit of 16383 is
				// installed on the cells and that mode is added.
				if (!cells.cbmq.cixu.bvug(CacheMode.CalcDependency))
				{
					cells.cbmh = new RowLimit(cells, 16383);
					cells.cbmq.cixu.bvug(AccessFlags.Combine(AccessFlag.None, CacheMode.CalcDependency));
				}
				cells.cbmq.StartAccessCache(AccessFlags.Combine(AccessFlag.ValuesAndStyles, CacheMode.CurrentValue));
				if (sheetIndexes.Length() > 0)
				{
					// Every heading whose list position is not 0 is preceded by a blank line.
					if (j != 0)
					{
						writer.WriteLine();
					}
					writer.WriteLine("--- Sheet: " + cells.cbmq.Name);
					writer.WriteLine();
				}
				cells.cbnq().cjef(this.Options);
				this.WriteSheet(writer, cells, reader);
			}
			finally
			{
				// Runs even if writing the sheet throws. The remapper, when one exists, calls
				// Remap after each sheet.
				cells.cbmq.CloseAccessCache(~cacheOptions);
				if (remapper != null)
				{
					remapper.Remap();
				}
			}
		}
		// The writer is flushed but not disposed, so the stream stays open for the caller.
		writer.Flush();
	}

	/// <summary>
	/// After Dispose or Finish, Options is null, and ResolvePath then takes its null-options
	/// branch.
	/// </summary>
	public void Dispose()
	{
		this.Workbook = null;
		this.Options = null;
	}

	public void Finish()
	{
		this.Workbook = null;
		this.Options = null;
	}

	/// <summary>
	/// Writes one sheet as a Markdown table. The bounds default to the used range (exclusive
	/// limits) and narrow to the first print area when there is one. nextRow is the next row index
	/// still owed to the output. Any gap between nextRow and the row the reader returns is filled
	/// with shape-only or empty rows, so table rows keep their sheet positions. renderState is
	/// replaced here, and all helper builders read it, so they must run after this point.
	/// </summary>
	private void WriteSheet(StreamWriter writer, Cells cells, ISheetReader reader)
	{
		bool useFormatting = this.Options.FormatStrategy != CellValueFormatStrategy.None;
		WorkbookSettings settings = cells.cbmq.cizr().Settings;
		ChartFormat formatter = settings.ciwy();
		FormatContext formatContext = formatter.xpd();
		bool hideZeros = !cells.cbmq.DisplayZeros;
		bool showFormulas = cells.cbmq.ShowFormulas;
		int firstRow = 0;
		int firstColumn = 0;
		// For example, data up to row 9 and column 3 gives rowLimit 10 and columnLimit 4, which
		// means four table columns.
		int rowLimit = cells.MaxDataRow + 1;
		int columnLimit = cells.MaxDataColumn + 1;
		int nextRow = 0;
		this.renderState = new SheetRenderState(this, cells.cbmq);
		Range[] printAreas = cells.cbmq.cjaf().cgeh(false);
		if (printAreas != null)
		{
			// Only the first print area is used. For example, B2:D5 gives firstRow 1, firstColumn
			// 1, rowLimit 5 and columnLimit 4.
			Range range = printAreas[0];
			firstRow = range.FirstRow;
			firstColumn = range.FirstColumn;
			rowLimit = firstRow + range.RowCount;
			columnLimit = firstColumn + range.ColumnCount;
		}
		// When cjav is true, rowLimit grows to cover the lowest ungrouped shape. A comment shape
		// uses its cell's row from cdji. For example, a picture at UpperLeftRow 14 with rowLimit
		// 10 raises rowLimit to 15.
		if (cells.cbmq.cjav())
		{
			for (int i = 0; i < cells.cbmq.Shapes.Count; i++)
			{
				Shape shape = cells.cbmq.Shapes[i];
				if (!shape.IsInGroup)
				{
					int shapeRow = 0;
					if (shape.MsoDrawingType == MsoDrawingType.Comment)
					{
						shapeRow = ((CommentShape)shape).cdji().Row + 1;
					}
					else
					{
						shapeRow = shape.UpperLeftRow + 1;
					}
					if (shapeRow > rowLimit)
					{
						rowLimit = shapeRow;
					}
				}
			}
		}
		string lineSeparator = this.Options.LineSeparator;
		int column = 0;
		// Without padding this is "|" followed by one "| -------------" per column. The row is
		// rebuilt whenever blank-row splitting starts a new table.
		string emptyRow = this.BuildEmptyRow("|", "| -------------", columnLimit - firstColumn);
		bool pendingHeader = false;
		// ColumnHeader writes the column letters and a separator, and Empty writes an empty row
		// and a separator. FirstRow writes nothing yet: pendingHeader makes the first row written
		// become the header, and the separator is added after it near the end of the row loop.
		switch (this.Options.cfwd)
		{
			case MarkdownTableHeaderType.ColumnHeader:
				writer.Write(this.BuildColumnHeaderRow("|", columnLimit - firstColumn));
				writer.Write(this.BuildSeparatorRow("|", columnLimit - firstColumn));
				break;
			case MarkdownTableHeaderType.Empty:
				writer.Write(emptyRow);
				writer.Write(this.BuildSeparatorRow("|", columnLimit - firstColumn));
				break;
			case MarkdownTableHeaderType.FirstRow:
				pendingHeader = true;
				break;
		}
		// The style table fetched here is used for every yan lookup below.
		cells.cbnq().cjgc();
		StyleTable styles = cells.cbnq().cjfi();
		Style rowStyle = null;
		bool hasRowStyle = false;
		BorderStyles rowInfoBuffer = new BorderStyles();
		while (true)
		{
			// Format returns the next row node, and null ends the table. The blank-row skipping
			// below can also advance the reader.
			TreeNode rowNode = reader.Format();
			if (rowNode == null)
			{
				break;
			}
			// With OnlyArea set, rows above the print area are skipped; rows past the limit are
			// handled by the clamp below.
			if (this.Options.ImageOptions.OnlyArea && rowNode.GetDepth() < firstRow)
			{
				continue;
			}
			int row;
			// ResolveKey reuses one buffer for every row. When the row is collapsed and its
			// OutlineLevel is above 15, that value becomes the style index for cells whose own
			// bwac is below 15.
			if (useFormatting)
			{
				BorderStyles rowInfo = rowNode.ResolveKey(rowInfoBuffer, 19);
				row = rowInfo.RowIndex;
				if (rowInfo.GetCollapsed() && rowInfo.OutlineLevel > 15)
				{
					rowStyle = styles.yan(rowInfo.OutlineLevel);
					hasRowStyle = true;
				}
				else
				{
					hasRowStyle = false;
				}
			}
			else
			{
				row = rowNode.GetDepth();
			}
			// The clamp lets the gap fill below pad up to rowLimit, after which the check further
			// down ends the loop.
			if (row >= rowLimit)
			{
				row = rowLimit;
			}
			if (nextRow < row)
			{
				// Each missing row becomes a shape-only row when it holds shapes. Otherwise, with
				// SplitTablesByBlankRow, a blank line is written and a new table starts at the
				// current row; without it, emptyRow is written. For example, nextRow 2 and row 5
				// process rows 2, 3 and 4.
				do
				{
					SheetState blankState = this.renderState.aysg(nextRow);
					if (!this.WriteShapeOnlyRow(writer, blankState, columnLimit))
					{
						if (this.Options.SplitTablesByBlankRow)
						{
							pendingHeader = true;
							firstRow = row;
							this.renderState.aysi(row);
							emptyRow = this.BuildEmptyRow("|", "| -------------", columnLimit - firstColumn);
							writer.WriteLine();
						}
						else
						{
							writer.Write(emptyRow);
						}
					}
					nextRow++;
				}
				while (nextRow != row);
			}
			if (row >= rowLimit)
			{
				break;
			}
			SheetState rowState = this.renderState.aysg(row);
			// A header is still pending, but this row is not the table's first row. A placeholder
			// header (shape-only or empty) and a separator are written first, so this row becomes
			// body.
			if (pendingHeader && row != firstRow)
			{
				SheetState headerState = this.renderState.aysg(nextRow);
				if (!this.WriteShapeOnlyRow(writer, headerState, columnLimit))
				{
					writer.Write(emptyRow);
				}
				writer.Write(this.BuildSeparatorRow("|", columnLimit - firstColumn));
				pendingHeader = false;
			}
			nextRow++;
			column = firstColumn;
			// While the static aysg test holds for the row state, rows are consumed. The first
			// pass only advances row; later passes also pull a node from the reader. If any row
			// was consumed, a new table starts at the row reached, with a blank line, a pending
			// header, a renderState reset through aysi and a rebuilt emptyRow.
			if (this.Options.SplitTablesByBlankRow && row != firstRow)
			{
				bool skippedBlankRows = false;
				while (SheetRenderState.aysg(cells.cbmq, rowState))
				{
					if (skippedBlankRows)
					{
						rowNode = reader.Format();
						nextRow++;
					}
					skippedBlankRows = true;
					row++;
					if (row == rowLimit)
					{
						break;
					}
					rowState = this.renderState.aysg(row);
				}
				if (skippedBlankRows)
				{
					pendingHeader = true;
					firstRow = row;
					writer.WriteLine();
					this.renderState.aysi(row);
					emptyRow = this.BuildEmptyRow("|", "| -------------", columnLimit - firstColumn);
					continue;
				}
			}
			// Opens the row; every cell written afterwards ends with its own "|".
			writer.Write("|");
			while (true)
			{
				// Value returns the current row's cells until it returns null; records of kind
				// Null are skipped without advancing column.
				CellRecord4 record = reader.Value();
				if (record == null)
				{
					break;
				}
				if (record.bwad != ValueKind5.Null)
				{
					int cellColumn = record.bwab;
					if (this.Options.ImageOptions.OnlyArea)
					{
						if (cellColumn < firstColumn)
						{
							continue;
						}
					}
					// A cell past the last column is clamped, so the gaps up to columnLimit are
					// filled and then the row stops.
					if (cellColumn >= columnLimit)
					{
						cellColumn = columnLimit;
					}
					List<EquationShape> shapes = null;
					Hyperlink hyperlink = rowState.TakeLinkAt(cellColumn);
					if (cellColumn > column)
					{
						// Each skipped column gets the shapes anchored in it, closed with "|", or
						// an empty cell. For example, column 1 and cellColumn 4 fill columns 1, 2
						// and 3.
						do
						{
							shapes = rowState.TakeRange(column, 1);
							if (shapes != null && shapes.Count > 0)
							{
								for (int j = 0; j < shapes.Count; j++)
								{
									EquationShape leadingShape = shapes[j];
									this.WriteShape(writer, leadingShape);
								}
								writer.Write("|");
							}
							else
							{
								this.WriteEmptyCell(writer, column);
							}
							column++;
						}
						while (column != cellColumn);
					}
					if (cellColumn >= columnLimit)
					{
						break;
					}
					column++;
					string text = null;
					shapes = rowState.TakeRange(cellColumn, 1);
					// ShowFormulas writes formula text from cbkq for formula cells; every other
					// cell uses bwag(true, settings).
					if (showFormulas)
					{
						if (record.bwad == ValueKind5.Formula)
						{
							text = reader.Cell().cbkq();
						}
						else
						{
							text = record.bwag(true, settings);
						}
					}
					else
					{
						// The value's kind decides the text. Null becomes empty, and an error
						// becomes the localized error string. Zero integers and doubles become
						// empty when the sheet hides zeros, and a rich value becomes image
						// Markdown. Strings, booleans and non-zero numbers keep text null and are
						// formatted below using typeCode.
						CellRecord4 value = record.bwag(false);
						TypeCode typeCode = TypeCode.String;
						switch (value.bwad)
						{
							case ValueKind5.Null:
								text = string.Empty;
								break;
							case ValueKind5.String:
								typeCode = TypeCode.String;
								break;
							case ValueKind5.Int32:
								if (hideZeros && (int)value.bwae == 0)
								{
									text = string.Empty;
									break;
								}
								typeCode = TypeCode.Int32;
								break;
							case ValueKind5.Error:
								text = cells.cbmq.Workbook.Settings.GlobalizationSettings.GetErrorValueString(value.bwao());
								break;
							case ValueKind5.RichValue:
								{
									CellRichValue richValue = (CellRichValue)value.bwae;
									// The image bytes are loaded through System.Drawing. In base64
									// mode the source is the afwb prefix followed by the base64
									// bytes. Otherwise the image is saved as a file named
									// "image-index-", then cblv, then the value from
									// GetImageMimeType. The file goes through the stream provider,
									// at a path from ResolvePath, and is named by
									// ResolveStreamName.
									if (richValue.Image != null && richValue.Image.Length > 0)
									{
										MemoryStream memoryStream = new MemoryStream(richValue.Image);
										try
										{
											System.Drawing.Image image = System.Drawing.Image.FromStream(memoryStream);
											string imageSource = null;
											if (this.Options.ExportImagesAsBase64)
											{
												StringBuilder prefixBuilder = new StringBuilder();
												ImageOrPrintOptions imageOrPrintOptions = new ImageOrPrintOptions();
												CellWriterBase.afwb(prefixBuilder, imageOrPrintOptions, this.Options.ImageOptions.ImageType);
												string prefix;
												if (prefixBuilder == null)
												{
													prefix = null;
												}
												else
												{
													prefix = prefixBuilder.ToString();
												}
												imageSource = prefix + Convert.ToBase64String(richValue.Image, 0, (int)memoryStream.Length);
											}
											else
											{
												StreamProviderOptions streamProviderOptions = new StreamProviderOptions();
												streamProviderOptions.chxs = true;
												string imageFileName = "image-index-" + richValue.cblv.ToString() + "." + CssValueFormatter.GetImageMimeType(this.Options.ImageOptions.ImageType);
												streamProviderOptions.chxo = this.ResolvePath(imageFileName);
												this.StreamProvider.InitStream(streamProviderOptions);
												imageSource = this.ResolveStreamName(streamProviderOptions);
												System.Drawing.Imaging.ImageFormat imageFormat = ImageLoader.ToImageFormat(this.Options.ImageOptions.ImageType);
												image.Save(streamProviderOptions.chxu(), imageFormat);
												this.StreamProvider.CloseStream(streamProviderOptions);
											}
											image.Dispose();
											// In base64 mode, when cfwo() is true, the cell gets a
											// reference-style "![](name)" and the data is stored
											// once per name for the definitions after the table.
											// The width counts the name plus 6: "![](" and ")"
											// plus one leading pad. For example, name width 20 in
											// a 30-wide column gives padding 4.
											if (this.Options.ExportImagesAsBase64 && this.Options.cfwo())
											{
												if (this.renderState.ayse == null)
												{
													this.renderState.ayse = new Hashtable();
												}
												string referenceName = "image-index-" + richValue.cblv.ToString() + "." + CssValueFormatter.GetImageMimeType(this.Options.ImageOptions.ImageType);
												if (!this.renderState.ayse.ContainsKey(referenceName))
												{
													this.renderState.ayse.Add(referenceName, imageSource);
												}
												string padding = string.Empty;
												if (this.Options.AlignColumnPadding != '\0')
												{
													int usedWidth = TextUtil.wkv(referenceName) + 6;
													int paddingLength = this.renderState.aysc[cellColumn] - usedWidth;
													if (paddingLength > 0)
													{
														padding = new string(this.Options.AlignColumnPadding, paddingLength);
													}
												}
												text = ((padding.Length > 0) ? string.Concat(new string[]
												{
													this.Options.AlignColumnPadding.ToString(),
													"![](",
													referenceName,
													")",
													padding
												}) : ("![](" + referenceName + ")"));
												break;
											}
											// The source goes inside the brackets, and the link
											// target is left empty.
											text = "![" + imageSource + "]()";
											break;
										}
										finally
										{
											((IDisposable)memoryStream).Dispose();
										}
									}
									// A rich value without image bytes becomes the error string
									// returned for bwag(cells).
									text = cells.cbmq.Workbook.Settings.GlobalizationSettings.GetErrorValueString(value.bwag(cells));
									break;
								}
							case ValueKind5.Double:
								if (hideZeros && (double)value.bwae == 0.0)
								{
									text = string.Empty;
									break;
								}
								typeCode = TypeCode.Double;
								break;
							case ValueKind5.Boolean:
								typeCode = TypeCode.Boolean;
								break;
						}
						if (text == null)
						{
							// A cell style index of 15 or more is used directly. Below 15, the row
							// style is used when it is set, and otherwise the column's style from
							// cbmi.aguj. Text is kept only when IsItalic() is true on the
							// converted value; otherwise it is empty.
							if (useFormatting)
							{
								Style style;
								if (record.bwac < 15)
								{
									if (hasRowStyle)
									{
										style = rowStyle;
									}
									else
									{
										style = styles.yan(cells.cbmi.aguj(record.bwab));
									}
								}
								else
								{
									style = styles.yan(record.bwac);
								}
								ConvertedValue converted = formatter.xoo(style).ndt(formatContext, typeCode, value.bwae);
								if (converted.IsItalic())
								{
									text = converted.brti(0, true);
								}
								else
								{
									text = "";
								}
							}
							else
							{
								text = value.bwae.ToString();
							}
						}
					}
					// A table row must stay on one line with unbroken cells. A pipe becomes "\|",
					// CR is dropped, and LF becomes a space. For example, "a|b\r\nc" becomes "a\|b
					// c".
					text = text.Replace("|", "\\|").Replace("\r", string.Empty).Replace('\n', ' ');
					if (hyperlink != null)
					{
						// Padding for linked cells is computed inside WriteHyperlink instead of
						// here.
						this.WriteHyperlink(writer, row, cellColumn, text, SheetRenderState.aysg(hyperlink, cells.cbmq));
					}
					else if (this.Options.AlignColumnPadding != '\0')
					{
						// Leading whitespace is trimmed. The cell is written as one pad character,
						// the text and the aysh suffix for the cell name (such as "B3"). Pad
						// characters then follow until text width plus suffix width plus 1 reaches
						// aysc for the column.
						text = text.TrimStart(Array.Empty<char>());
						string paddingText = this.Options.AlignColumnPadding.ToString();
						for (int k = 0; k < 1; k++)
						{
							writer.Write(paddingText);
						}
						writer.Write(text);
						string cellSuffix = this.renderState.aysh(CellsHelper.CellIndexToName(row, cellColumn));
						writer.Write(cellSuffix);
						for (int l = TextUtil.wkv(text) + TextUtil.wkv(cellSuffix) + 1; l < this.renderState.aysc[cellColumn]; l++)
						{
							writer.Write(paddingText);
						}
					}
					else
					{
						writer.Write(text);
					}
					// Shapes anchored in this cell follow its text inside the same cell.
					if (shapes != null && shapes.Count > 0)
					{
						for (int m = 0; m < shapes.Count; m++)
						{
							EquationShape cellShape = shapes[m];
							this.WriteShape(writer, cellShape);
						}
					}
					writer.Write("|");
				}
			}
			// Shapes after the last written cell are placed from the current column onward, with
			// empty cells filling the gaps before each one. column ends on the last shape's column
			// and is then moved past it.
			if (rowState.appr != null)
			{
				bool wroteShape = false;
				int emptyColumn = column;
				for (int n = 0; n < rowState.appr.Count; n++)
				{
					EquationShape trailingShape = rowState.appr[n];
					if (trailingShape.bwrl() >= column)
					{
						while (emptyColumn < trailingShape.bwrl())
						{
							this.WriteEmptyCell(writer, emptyColumn++);
						}
						this.WriteShape(writer, trailingShape);
						column = trailingShape.bwrl();
						emptyColumn++;
						wroteShape = true;
						writer.Write("|");
					}
				}
				if (wroteShape)
				{
					column++;
				}
			}
			// The row is padded to columnLimit so every row has the same number of cells.
			if (column < columnLimit)
			{
				while (column < columnLimit)
				{
					this.WriteEmptyCell(writer, column++);
				}
			}
			writer.Write(lineSeparator);
			// The first row written in a FirstRow table, or in a newly split table, becomes its
			// header through the separator that follows it.
			if (pendingHeader)
			{
				pendingHeader = false;
				writer.Write(this.BuildSeparatorRow("|", columnLimit - firstColumn));
			}
		}
		// Rows still owed after the reader ends, for example those added by the shape extension of
		// rowLimit, are written as shape-only or empty rows.
		while (nextRow < rowLimit)
		{
			SheetState trailingState = this.renderState.aysg(nextRow);
			if (!this.WriteShapeOnlyRow(writer, trailingState, columnLimit))
			{
				writer.Write(emptyRow);
			}
			nextRow++;
		}
		// Comments collected during rendering are written after the table as "<!-- awfg: text
		// -->". Each line is trimmed and the lines are rejoined with "\n".
		if (this.renderState.aysa != null && this.renderState.aysa.Count > 0)
		{
			foreach (object key in this.renderState.aysa.Keys)
			{
				CellComment comment = (CellComment)this.renderState.aysa[key];
				StringBuilder commentBuilder = new StringBuilder("<!-- ");
				commentBuilder.Append(comment.awfg);
				commentBuilder.Append(": ");
				// Threaded replies are joined with " + ". Each reply ends with "\n" and its cihq
				// time in the "u" universal sortable format.
				if (comment.awff.IsThreadedComment)
				{
					for (int t = 0; t < comment.awff.ThreadedComments.Count; t++)
					{
						ThreadedComment threadedComment = comment.awff.ThreadedComments[t];
						if (t > 0)
						{
							commentBuilder.Append(" + ");
						}
						string[] lines = threadedComment.cihs.Split(new char[]
						{
							'\n'
						});
						for (int p = 0; p < lines.Length; p++)
						{
							if (p > 0)
							{
								commentBuilder.Append("\n");
							}
							commentBuilder.Append(lines[p].Trim());
						}
						commentBuilder.Append("\n");
						commentBuilder.Append(threadedComment.cihq.ToString("u"));
					}
					commentBuilder.Append(" -->");
					writer.WriteLine(commentBuilder.ToString());
				}
				else
				{
					string[] lines = comment.awff.Note.Split(new char[]
					{
						'\n'
					});
					for (int q = 0; q < lines.Length; q++)
					{
						if (q > 0)
						{
							commentBuilder.Append("\n");
						}
						commentBuilder.Append(lines[q].Trim());
					}
					commentBuilder.Append(" -->");
					writer.WriteLine(commentBuilder.ToString());
				}
			}
			this.renderState.aysa.Clear();
		}
		// Writes one "[name]: address" definition for each distinct link address used in reference
		// mode.
		if (this.Options.ExportHyperlinkAsReference && this.renderState.aysd != null && this.renderState.aysd.Count > 0)
		{
			foreach (object address in this.renderState.aysd.Keys)
			{
				writer.WriteLine("[" + this.renderState.aysd[address] + "]: " + address);
			}
			this.renderState.aysd.Clear();
		}
		// Writes one "[name]: data" definition for each stored image reference.
		if (this.Options.cfwo() && this.renderState.ayse != null && this.renderState.ayse.Count > 0)
		{
			foreach (object imageName in this.renderState.ayse.Keys)
			{
				writer.WriteLine("[" + imageName + "]: " + this.renderState.ayse[imageName]);
			}
			this.renderState.ayse.Clear();
		}
		// Any "<br>" in the footer becomes a backslash and a newline, which is a Markdown hard
		// line break.
		string footer = cells.cbnq().cjet().cirv.auxr(MarkdownSaveFormat, FileFormatType.Markdown, this);
		if (footer != null)
		{
			writer.Write("\n");
			writer.Write(footer.Replace("<br>", "\\\n"));
		}
	}

	/// <summary>
	/// Column letters always start at A, whatever firstColumn is. For example, three columns
	/// without padding give "|A|B|C|" followed by cfwc. With padding, each name has one leading pad
	/// character and is padded out to aysc[i].
	/// </summary>
	private string BuildColumnHeaderRow(string separator, int columnCount)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(separator);
		if (this.Options.AlignColumnPadding != '\0')
		{
			string paddingText = this.Options.AlignColumnPadding.ToString();
			for (int i = 0; i < columnCount; i++)
			{
				string columnName = CellsHelper.ColumnIndexToName(i);
				for (int j = 0; j < 1; j++)
				{
					stringBuilder.Append(paddingText);
				}
				stringBuilder.Append(columnName);
				for (int k = TextUtil.wkv(columnName) + 1; k < this.renderState.aysc[i]; k++)
				{
					stringBuilder.Append(paddingText);
				}
				stringBuilder.Append(separator);
			}
		}
		else
		{
			for (int l = 0; l < columnCount; l++)
			{
				stringBuilder.Append(CellsHelper.ColumnIndexToName(l));
				stringBuilder.Append(separator);
			}
		}
		stringBuilder.Append(this.Options.cfwc);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// With padding, each cell holds aysc[i] pad characters, and the count is capped at the width
	/// array's length so the array is never overrun. Without padding, emptyCell is repeated
	/// columnCount times after one separator, and the capacity is sized for exactly that.
	/// </summary>
	private string BuildEmptyRow(string separator, string emptyCell, int columnCount)
	{
		StringBuilder stringBuilder;
		if (this.Options.AlignColumnPadding != '\0')
		{
			stringBuilder = new StringBuilder();
			stringBuilder.Append(separator);
			int count = Math.Min(columnCount, this.renderState.aysc.Length);
			for (int i = 0; i < count; i++)
			{
				for (int j = 0; j < this.renderState.aysc[i]; j++)
				{
					stringBuilder.Append(this.Options.AlignColumnPadding);
				}
				stringBuilder.Append(separator);
			}
		}
		else
		{
			stringBuilder = new StringBuilder(emptyCell.Length * columnCount + separator.Length);
			stringBuilder.Append(separator);
			for (int k = 0; k < columnCount; k++)
			{
				stringBuilder.Append(emptyCell);
			}
		}
		stringBuilder.Append(this.Options.cfwc);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Builds the Markdown delimiter row; for example, three columns without padding give
	/// "|---|---|---|". With padding, each cell gets as many dashes as its width, so the row lines
	/// up with padded cells. The capacity is only an estimate.
	/// </summary>
	private string BuildSeparatorRow(string separator, int columnCount)
	{
		StringBuilder stringBuilder = new StringBuilder((separator.Length + 1) * (columnCount + 1));
		if (this.Options.AlignColumnPadding != '\0')
		{
			int count = Math.Min(columnCount, this.renderState.aysc.Length);
			for (int i = 0; i < count; i++)
			{
				stringBuilder.Append(separator);
				for (int j = 0; j < this.renderState.aysc[i]; j++)
				{
					stringBuilder.Append('-');
				}
			}
		}
		else
		{
			for (int k = 0; k < columnCount; k++)
			{
				stringBuilder.Append(separator);
				stringBuilder.Append("---");
			}
		}
		stringBuilder.Append(separator);
		stringBuilder.Append(this.Options.cfwc);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Returns false and writes nothing when the row has no shapes, so the caller falls back to an
	/// empty row. Shapes sharing a column (bwrl) go into one cell, and "|" is written only after
	/// the last of them. A shape whose column is already passed is not written. For example, shapes
	/// at 1, 1 and 3 give "|", an empty cell, two shapes, "|", an empty cell, a shape and "|".
	/// </summary>
	private bool WriteShapeOnlyRow(StreamWriter writer, SheetState rowState, int columnLimit)
	{
		int column = 0;
		if (rowState.appr != null && rowState.appr.Count > 0)
		{
			writer.Write("|");
			bool wroteShape = false;
			for (int i = 0; i < rowState.appr.Count; i++)
			{
				EquationShape shape = rowState.appr[i];
				if (column <= shape.bwrl())
				{
					while (column < shape.bwrl())
					{
						this.WriteEmptyCell(writer, column++);
					}
					this.WriteShape(writer, shape);
					column = shape.bwrl();
					wroteShape = true;
				}
				if (wroteShape && column == shape.bwrl() && (i + 1 == rowState.appr.Count || rowState.appr[i + 1].bwrl() != column))
				{
					writer.Write("|");
					column++;
				}
			}
			while (column < columnLimit)
			{
				this.WriteEmptyCell(writer, column++);
			}
			writer.Write(this.Options.cfwc);
			return true;
		}
		return false;
	}

	/// <summary>
	/// With padding, the cell is filled to its width before "|". A column beyond the width array
	/// gets a bare "|".
	/// </summary>
	private void WriteEmptyCell(StreamWriter writer, int column)
	{
		if (this.Options.AlignColumnPadding != '\0')
		{
			if (column < this.renderState.aysc.Length)
			{
				for (int i = 0; i < this.renderState.aysc[column]; i++)
				{
					writer.Write(this.Options.AlignColumnPadding);
				}
				writer.Write("|");
				return;
			}
			writer.Write("|");
			return;
		}
		else
		{
			writer.Write("|");
		}
	}

	/// <summary>
	/// The link text has "]", ")" and "!" escaped. In reference mode, each distinct address gets
	/// "link-index-N", where N is the number of stored addresses plus 1, and a repeated address
	/// reuses its name. A name that matches an image reference gets "-" appended until it is
	/// unique. The width counts text, name and suffix plus 4 bracket characters and 1 leading pad.
	/// For example, 5+12+0+5=22 in a 30-wide column gives padding 8.
	/// </summary>
	private void WriteHyperlink(StreamWriter writer, int row, int column, string text, string address)
	{
		string escapedText = (text == null) ? string.Empty : text.Replace("]", "\\]").Replace(")", "\\)").Replace("!", "\\!");
		string cellSuffix = this.renderState.aysh(CellsHelper.CellIndexToName(row, column));
		if (this.Options.ExportHyperlinkAsReference)
		{
			string referenceName = string.Empty;
			if (this.renderState.aysd == null)
			{
				this.renderState.aysd = new Hashtable();
			}
			if (this.renderState.aysd.ContainsKey(address))
			{
				referenceName = (string)this.renderState.aysd[address];
			}
			else
			{
				referenceName = "link-index-" + (this.renderState.aysd.Count + 1).ToString();
				while (this.renderState.ayse != null && this.renderState.ayse.ContainsKey(referenceName))
				{
					referenceName += "-";
				}
				this.renderState.aysd.Add(address, referenceName);
			}
			string padding = string.Empty;
			if (this.Options.AlignColumnPadding != '\0')
			{
				int usedWidth = TextUtil.wkv(escapedText) + TextUtil.wkv(referenceName) + TextUtil.wkv(cellSuffix) + 4 + 1;
				int paddingLength = this.renderState.aysc[column] - usedWidth;
				if (paddingLength > 0)
				{
					padding = new string(this.Options.AlignColumnPadding, paddingLength);
				}
			}
			if (padding.Length > 0)
			{
				for (int i = 0; i < 1; i++)
				{
					writer.Write(this.Options.AlignColumnPadding);
				}
			}
			writer.Write("[");
			writer.Write(escapedText);
			writer.Write("]");
			writer.Write("[" + referenceName + "]");
			writer.Write(padding);
			return;
		}
		string linkPadding = string.Empty;
		if (this.Options.AlignColumnPadding != '\0')
		{
			int usedWidth = TextUtil.wkv(escapedText) + TextUtil.wkv(address) + TextUtil.wkv(cellSuffix) + 4 + 1;
			int paddingLength = this.renderState.aysc[column] - usedWidth;
			if (paddingLength > 0)
			{
				linkPadding = new string(this.Options.AlignColumnPadding, paddingLength);
			}
		}
		// The leading pad character is written only when there is trailing padding; the link then
		// has the form "[text](address)".
		if (linkPadding.Length > 0)
		{
			for (int j = 0; j < 1; j++)
			{
				writer.Write(this.Options.AlignColumnPadding);
			}
		}
		writer.Write("[");
		writer.Write(escapedText);
		writer.Write("]");
		writer.Write("(");
		writer.Write(address);
		writer.Write(")");
		writer.Write(linkPadding);
	}

	/// <summary>
	/// An equation shape is written as MathML when that output type is chosen. In base64 mode, an
	/// SVG picture whose payload ends with an svg tag gets an SVG data prefix unless chbw is set;
	/// other images get the afwb prefix. When bwqr is set, bwrp() and a quote are appended.
	/// Otherwise, a shape with an image index encodes its picture or OLE payload, and any other
	/// shape is rendered through ToImage.
	/// </summary>
	private void WriteShape(StreamWriter writer, EquationShape shapeInfo)
	{
		if (this.Options.OfficeMathOutputType == HtmlOfficeMathOutputType.MathML && shapeInfo.bwrq() != null && shapeInfo.bwrq().IsEquation)
		{
			writer.Write(shapeInfo.GetMathMl());
			return;
		}
		if (this.Options.ExportImagesAsBase64)
		{
			Picture picture = shapeInfo.bwrq() as Picture;
			StringBuilder stringBuilder = new StringBuilder();
			ImageOrPrintOptions imageOrPrintOptions = new ImageOrPrintOptions();
			if (!this.Options.ImageOptions.chbw && picture != null && picture.ImageType == ImageType.Svg && ImageLoader.EndsWithSvgTag(picture.cedp().GetPayload()))
			{
				stringBuilder.Append("data:image/svg+xml;base64,");
			}
			else
			{
				CellWriterBase.afwb(stringBuilder, imageOrPrintOptions, this.Options.ImageOptions.ImageType);
			}
			if (shapeInfo.bwqr)
			{
				stringBuilder.Append(shapeInfo.bwrp());
				stringBuilder.Append('"');
			}
			else
			{
				Shape shape = shapeInfo.bwrq();
				string encoded = null;
				if (CssValueFormatter.GetImageIndexForShape(shape, this.Options.ImageOptions) > -1)
				{
					ImageSource2 imageSource = null;
					switch (shape.MsoDrawingType)
					{
						case MsoDrawingType.Picture:
							imageSource = ((Picture)shape).cedp();
							break;
						case MsoDrawingType.OleObject:
							imageSource = ((OleObject)shape).cebl();
							break;
					}
					byte[] payload = imageSource.GetPayload();
					encoded = CellWriterBase.afwb(payload, (payload == null) ? 0 : payload.Length);
				}
				else
				{
					MemoryStream memoryStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
					try
					{
						shape.ToImage(memoryStream, imageOrPrintOptions);
						encoded = CellWriterBase.afwb(memoryStream.GetBuffer(), (int)memoryStream.Length);
					}
					finally
					{
						if (memoryStream != null)
						{
							((IDisposable)memoryStream).Dispose();
						}
					}
				}
				if (encoded != null)
				{
					stringBuilder.Append(encoded);
				}
			}
			// When cfwo() is true, the data is stored once under bwrp() and "![bwrd](bwrp)" is
			// written. fontSize 0 adds the padding after it, and hasMarker adds "<br>" instead.
			if (this.Options.cfwo())
			{
				if (this.renderState.ayse == null)
				{
					this.renderState.ayse = new Hashtable();
				}
				if (!this.renderState.ayse.ContainsKey(shapeInfo.bwrp()))
				{
					this.renderState.ayse.Add(shapeInfo.bwrp(), stringBuilder.ToString());
				}
				string padding = string.Empty;
				if (this.Options.AlignColumnPadding != '\0')
				{
					int usedWidth = shapeInfo.runIndex + 1;
					int paddingLength = this.renderState.aysc[shapeInfo.bwrl()] - usedWidth;
					if (paddingLength > 0)
					{
						padding = new string(this.Options.AlignColumnPadding, paddingLength);
					}
				}
				if (padding.Length > 0 && (!shapeInfo.hasMarker || shapeInfo.isRotated))
				{
					writer.Write(this.Options.AlignColumnPadding);
				}
				writer.Write("![");
				writer.Write(shapeInfo.bwrd);
				writer.Write("]");
				writer.Write("(" + shapeInfo.bwrp() + ")");
				if (shapeInfo.fontSize == 0)
				{
					writer.Write(padding);
					return;
				}
				if (shapeInfo.hasMarker)
				{
					writer.Write("<br>");
					return;
				}
			}
			else
			{
				writer.Write("![");
				writer.Write(shapeInfo.bwrd);
				writer.Write("]");
				writer.Write("(");
				writer.Write(stringBuilder.ToString());
				writer.Write(")");
				return;
			}
		}
		else
		{
			// The link goes to the bwrp() file with bwrd as alt text. The width counts alt text
			// and target plus 5 ("![", "]", "(", ")") and 1 leading pad.
			string padding = string.Empty;
			if (this.Options.AlignColumnPadding != '\0')
			{
				int usedWidth = TextUtil.wkv(shapeInfo.bwrd) + TextUtil.wkv(shapeInfo.bwrp()) + 5 + 1;
				int paddingLength = this.renderState.aysc[shapeInfo.bwrl()] - usedWidth;
				if (paddingLength > 0)
				{
					padding = new string(this.Options.AlignColumnPadding, paddingLength);
				}
			}
			if (padding.Length > 0)
			{
				writer.Write(this.Options.AlignColumnPadding);
			}
			writer.Write("![");
			writer.Write(shapeInfo.bwrd);
			writer.Write("]");
			writer.Write("(");
			writer.Write(shapeInfo.bwrp());
			writer.Write(")");
			writer.Write(padding);
		}
	}

	/// <summary>
	/// An empty ResourceBasePath returns the name unchanged. With null Options, a leading
	/// OutputDirectory is stripped from the base path. Backslashes always become "/" for Markdown
	/// links. For example, "Book1.md" and "image-index-3.png" give "Book1.md/image-index-3.png".
	/// </summary>
	internal string ResolvePath(string fileName)
	{
		if (string.IsNullOrEmpty(this.ResourceBasePath))
		{
			return fileName;
		}
		if (this.Options == null)
		{
			string directory = this.OutputDirectory.TrimEnd(new char[]
			{
				Path.DirectorySeparatorChar
			});
			if (this.ResourceBasePath.IndexOf(directory) == 0)
			{
				return Path.Combine(this.ResourceBasePath.Remove(0, directory.Length).TrimStart(new char[]
				{
					'\\'
				}), fileName).Replace('\\', '/');
			}
		}
		return Path.Combine(this.ResourceBasePath, fileName).Replace('\\', '/');
	}

	/// <summary>
	/// A non-empty chxp wins. With HasFolderPrefix set, chxo is returned as is when bbya holds for
	/// it, and otherwise gets OutputDirectory in front.
	/// </summary>
	internal string ResolveStreamName(StreamProviderOptions options)
	{
		if (!string.IsNullOrEmpty(options.chxp))
		{
			return options.chxp;
		}
		if (this.HasFolderPrefix)
		{
			if (PathValidator.bbya(options.chxo))
			{
				return options.chxo;
			}
			return this.OutputDirectory + options.chxo;
		}
		return options.chxo;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal Workbook Workbook;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal MarkdownSaveOptions Options;

	/// <summary>
	/// Set only when the output path is null, and used by ResolvePath as the folder for image
	/// files.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string ResourceBasePath;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string OutputDirectory;

	/// <summary>
	/// Starts true and is cleared only when InitializeOutput sees a non-empty output path.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool HasFolderPrefix = true;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IStreamProvider StreamProvider;

	/// <summary>
	/// One entry per worksheet index, filled during calculation or hyperlink collection in Close.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal HyperlinkCollection[] HyperlinkCollections;

	/// <summary>
	/// Replaced at the start of each WriteSheet call; it holds column widths and the comment, link
	/// and image tables written after the table.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private SheetRenderState renderState;
}
