/*
 * Writes one worksheet of a workbook as its own HTML page, plus any side files the page links to.
 * The constructor takes the workbook and the sheet from the shared ExportContext6 by index.
 * ExportSheet opens a named stream and, when ExportDataOptions is All, writes the head material:
 * links, the sheet name, head and CSS links, and optional worksheet properties. It then calls
 * WriteSheetBody and closes the stream. Side files for CSS, the background, the chart and
 * header/footer pictures go through the context's stream provider (Context.brzs) in
 * InitStream/CloseStream pairs. WriteSheetBody changes state on the sheet's Cells and rows and
 * undoes it in a finally block.
 */
using System.IO;
using System.Text;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Comments;
using System;
using System.Drawing;
using System.Drawing.Imaging;

internal sealed class HtmlSheetExporter
{
	/// <summary>
	/// Taken from context.brzc in the constructor; ExportSheet reads its flags and worksheet count
	/// before writing anything.
	/// </summary>
	[FieldFlag]
	internal Workbook SourceWorkbook;

	/// <summary>
	/// Taken from context.brzg at SheetIndex; every writer below reads its cells, page setup, panes
	/// and protection from this sheet.
	/// </summary>
	[FieldFlag]
	internal Worksheet SourceSheet;

	/// <summary>
	/// Position of the sheet in context.brzg, zero-based. ExportSheet returns null when it is -1.
	/// File names use SheetIndex + 1, so index 0 gives number 1.
	/// </summary>
	internal int SheetIndex;

	/// <summary>
	/// Replaced by the argument of each ExportSheet call. The helpers read this field rather than a
	/// parameter, so they see the options of the latest call.
	/// </summary>
	[FieldFlag]
	internal HtmlSaveOptions SaveOptions;

	/// <summary>
	/// Shared across sheets. Among other things, it holds the stream provider (brzs), the name
	/// lookup (brzt), the export options (brzr) and the sheet array (brzg).
	/// </summary>
	[FieldFlag]
	private ExportContext6 Context;

	/// <summary>
	/// Indexes context.brzg directly, so sheetIndex must lie inside that array's range when the
	/// object is built.
	/// </summary>
	internal HtmlSheetExporter(ExportContext6 context, int sheetIndex, HtmlSaveOptions saveOptions)
	{
		SaveOptions = saveOptions;
		Context = context;
		SheetIndex = sheetIndex;
		SourceWorkbook = context.brzc;
		SourceSheet = context.brzg[sheetIndex];
	}

	/// <summary>
	/// Returns the sheet's file name once the page has been written and its stream closed, or null
	/// when one of the early checks stops the export and nothing is written.
	/// </summary>
	internal string ExportSheet(HtmlSaveOptions options)
	{
		// Stored first so that every helper called below, which reads SaveOptions instead of
		// options, uses this call's options.
		SaveOptions = options;
		if (SourceWorkbook.cisg.aocx())
		{
			return null;
		}
		if (SheetIndex == -1)
		{
			return null;
		}
		if (Context.bsaa == SourceWorkbook.Worksheets.Count && new RandomSource2().avii(100, 1000) > 500 && !string.IsNullOrEmpty(SourceWorkbook.cirv.auxr(16, FileFormatUtil.cfcl(options.SaveFormat, FileFormatType.Html), (ICountable)null)))
		{
			return null;
		}
		// The same name is passed to Context.bsae, once to get the stream name and once to get the
		// writer. The method also returns it to the caller.
		string fileName = GetSheetFileName(SheetIndex);
		StreamProviderOptions streamProviderOptions = new StreamProviderOptions();
		streamProviderOptions.chxo = Context.bsae(fileName);
		// The user's stream provider is optional. When one is set, it receives the options before
		// the writer for the stream is created.
		if (options.StreamProvider != null)
		{
			options.StreamProvider.InitStream(streamProviderOptions);
		}
		HtmlDocumentWriter writer = Context.bsae(fileName, streamProviderOptions);
		// The head section is written only when ExportDataOptions is All. Otherwise the output
		// holds only what WriteSheetBody produces.
		if (SaveOptions.ExportDataOptions == HtmlExportDataOptions.All)
		{
			writer.Write(Context.bsaf() ? StringTable.xjd(-301234901) : StringTable.xjd(-301234915));
			writer.WriteNewLine();
			writer.WriteHeader(SourceSheet.DisplayRightToLeft, SourceWorkbook.Settings.CultureInfo.Name);
			writer.WriteNewLine();
			writer.WriteCloseBlock();
			writer.WriteGeneratorMeta(false);
			WriteHeadLinks(writer);
			WriteSheetName(writer);
			// Stays empty unless the CSS is exported separately. ExportSheetCss must run before
			// WriteHead so that the head can link to the file it created.
			string cssFileName = string.Empty;
			if (options.ExportWorksheetCSSSeparately)
			{
				cssFileName = ExportSheetCss(options);
			}
			WriteHead(writer, cssFileName, streamProviderOptions.chxo);
			// The sheet CSS and the conditional formats are enclosed by two fixed lines and are
			// written only when worksheet properties are exported.
			if (options.ExportWorksheetProperties)
			{
				writer.WriteLine(StringTable.xjd(-301228118));
				WriteSheetCss(writer);
				WriteConditionalFormats(writer);
				writer.WriteLine(StringTable.xjd(-301231412));
			}
			writer.WriteSeparator();
			writer.WriteNewLine();
		}
		// Runs whatever ExportDataOptions is set to.
		WriteSheetBody(writer, options);
		if (SaveOptions.ExportDataOptions == HtmlExportDataOptions.All)
		{
			writer.WriteNewLine();
			writer.WriteOpenBlock();
			writer.WriteNewLine();
		}
		// Flushes before CloseStream so that buffered text reaches the stream before the provider
		// closes it.
		writer.Flush();
		Context.brzs.CloseStream(streamProviderOptions);
		return fileName;
	}

	/// <summary>
	/// Passes sheetIndex + 1 and a width of 3 to PadNumber and puts the result between a fixed
	/// prefix and suffix. WriteHead rebuilds the same name to look it up, and ExportSheetCss uses
	/// the same prefix with another suffix.
	/// </summary>
	internal static string GetSheetFileName(int sheetIndex)
	{
		return StringTable.xjd(-301226494) + CssValueFormatter.PadNumber(sheetIndex + 1, 3) + StringTable.xjd(-301357703);
	}

	/// <summary>
	/// Joins areas[start] up to but not including areas[end] with commas and no trailing comma. For
	/// start 0 and end 3 it gives "a0,a1,a2", where aN is cbll() of each area. When start &gt;= end
	/// it returns an empty string.
	/// </summary>
	internal string JoinCellAreas(CellAreaList areas, int start, int end)
	{
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = start; i < end; i++)
		{
			if (i > start)
			{
				stringBuilder.Append(',');
			}
			CellArea cellArea = areas[i];
			stringBuilder.Append(cellArea.cbll());
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Does nothing when cjbi() is false. Each non-empty collection in cizf gets one block, which
	/// holds its areas and then one entry per condition. Empty collections are skipped entirely.
	/// </summary>
	internal void WriteConditionalFormats(HtmlDocumentWriter writer)
	{
		if (!SourceSheet.cjbi())
		{
			return;
		}
		foreach (FormatConditionCollection conditions in SourceSheet.cizf)
		{
			if (conditions.Count == 0)
			{
				continue;
			}
			writer.WriteLine(StringTable.xjd(-301206472));
			// The areas line is written only when the collection has at least one area, so
			// JoinCellAreas is never asked for an empty range here.
			if (conditions.cfhz != null && conditions.cfhz.bzle() > 0)
			{
				string areas = JoinCellAreas(conditions.cfhz, 0, conditions.cfhz.bzle());
				writer.WriteLine(StringTable.xjd(-301206499) + areas + StringTable.xjd(-301206527));
			}
			for (int i = 0; i < conditions.Count; i++)
			{
				FormatCondition formatCondition = conditions[i];
				writer.WriteLine(StringTable.xjd(-301206416));
				// The operator line is written only for CellValue conditions with an operator
				// other than None, and only when GetConditionOperatorText returns text.
				if (formatCondition.Type == FormatConditionType.CellValue && formatCondition.cfgq != OperatorType.None)
				{
					string operatorText = CssValueFormatter.GetConditionOperatorText(formatCondition);
					if (operatorText != null)
					{
						writer.WriteLine(StringTable.xjd(-301206440) + operatorText + StringTable.xjd(-301206457));
					}
				}
				// Formula1 is written for every condition type.
				writer.WriteLine(StringTable.xjd(-301206102) + CssValueFormatter.FormatFormulaOrText(formatCondition.Formula1) + StringTable.xjd(-301206116));
				// Formula2 is written only when the operator's numeric value is 0 or when it is
				// NotBetween. Other operators produce only the Formula1 line.
				if ((int)formatCondition.cfgq == 0 || formatCondition.cfgq == OperatorType.NotBetween)
				{
					writer.WriteLine(StringTable.xjd(-301206142) + CssValueFormatter.FormatFormulaOrText(formatCondition.Formula2) + StringTable.xjd(-301206028));
				}
				// The style CSS is computed here but written after the data bar block, so for data
				// bar conditions the bar details come before the style line.
				string styleCss = CssValueFormatter.GetConditionalStyleCss(formatCondition, Context.brzr);
				if (formatCondition.Type == FormatConditionType.DataBar)
				{
					DataBar dataBar = formatCondition.DataBar;
					writer.WriteLine(StringTable.xjd(-301206054));
					// ShowValue chooses one of two fixed strings. Direction and BarFillType are
					// written as their integer enum values, and the color as its ARGB integer.
					writer.WriteLine(StringTable.xjd(-301206068) + (dataBar.ShowValue ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666)) + StringTable.xjd(-301206230));
					writer.WriteLine(StringTable.xjd(-301206243) + ((int)dataBar.Direction).ToString() + StringTable.xjd(-301206149));
					writer.WriteLine(StringTable.xjd(-301206162) + dataBar.MaxCfvo.Value + StringTable.xjd(-301206190));
					writer.WriteLine(StringTable.xjd(-301206205) + dataBar.MinCfvo.Value + StringTable.xjd(-301217097));
					writer.WriteLine(StringTable.xjd(-301217120) + ((int)dataBar.BarFillType).ToString() + StringTable.xjd(-301217137));
					writer.WriteLine(StringTable.xjd(-301217037) + dataBar.Color.ToArgb() + StringTable.xjd(-301217051));
					writer.WriteLine(StringTable.xjd(-301217068));
				}
				string styleText = StringTable.xjd(-301217219) + styleCss + StringTable.xjd(-301217233);
				writer.WriteLine(StringTable.xjd(-301217243) + styleText);
				writer.WriteLine(StringTable.xjd(-301217265));
			}
			writer.WriteLine(StringTable.xjd(-301217162));
		}
	}

	/// <summary>
	/// Writes nothing when auxr returns null or when this sheet is the last one in the workbook.
	/// Otherwise it writes a fixed line, then the text, then a closing string.
	/// </summary>
	internal void WriteSheetCssLink(HtmlDocumentWriter writer)
	{
		string text = SourceSheet.cizr().cirv.auxr(16, FileFormatUtil.cfcl(SaveOptions.SaveFormat, FileFormatType.Html), (ICountable)null);
		if (text == null || SourceSheet.Index == SourceSheet.cizr().Worksheets.Count - 1)
		{
			return;
		}
		writer.WriteLine(StringTable.xjd(-301217206));
		writer.Write(text);
		writer.Write(StringTable.xjd(-301211322));
	}

	/// <summary>
	/// The sheet name line is written only when bsae() or bsaf() is true.
	/// </summary>
	private void WriteSheetName(HtmlDocumentWriter writer)
	{
		if (Context.bsae() || Context.bsaf())
		{
			writer.WriteLine(StringTable.xjd(-301229059) + SourceSheet.Name + StringTable.xjd(-301229073));
		}
	}

	/// <summary>
	/// Builds the opening line, runs the renderer or writes the chart image, then adds the comment,
	/// style-name and custom-property scripts. The cell and row state set at the start is restored
	/// in the finally block, even when rendering throws.
	/// </summary>
	internal void WriteSheetBody(HtmlDocumentWriter writer, HtmlSaveOptions options)
	{
		// Read once, so that the finally block calls chot only when chos was called, even if
		// cjav() would answer differently later.
		bool hasShapes = SourceSheet.cjav();
		Cells cells = SourceSheet.Cells;
		cells.cbmi = new ActiveRangeContext(cells, -1, -1);
		cells.cbmh = new ColumnCollection2(cells, 16383);
		// ciga here is paired with cigb in the finally block under the same cjaa() test.
		if (SourceSheet.cjaa())
		{
			SourceSheet.ciya.ciga();
		}
		if (hasShapes)
		{
			cells.Rows.chos(RowFlags.Export);
		}
		try
		{
			// The opening line is assembled in one StringBuilder. It holds a start that differs
			// for HTML5, optional background, column and scale parts, and a closing '>'.
			if (SaveOptions.ExportDataOptions == HtmlExportDataOptions.All)
			{
				StringBuilder stringBuilder = new StringBuilder(100);
				if (writer.IsHtml5())
				{
					stringBuilder.Append(StringTable.xjd(-301216885));
				}
				else
				{
					stringBuilder.Append(StringTable.xjd(-301216890));
				}
				if (SourceSheet.BackgroundImage != null)
				{
					StreamProviderOptions streamProviderOptions = new StreamProviderOptions();
					int imageNumber = 0;
					// The number is 1 when cjav() is false, otherwise ciys.Count + 1. For example,
					// 3 entries give image number 4.
					imageNumber = ((!SourceSheet.cjav()) ? 1 : (SourceSheet.ciys.Count + 1));
					string imageName = StringTable.xjd(-301216802) + SourceSheet.Index.ToString() + StringTable.xjd(-301353922) + EnumStringConverter.adba(imageNumber) + StringTable.xjd(-301356944) + CssValueFormatter.GetImageTypeExtension(options.ImageOptions);
					streamProviderOptions.chxo = Context.bsae(imageName);
					Context.brzs.InitStream(streamProviderOptions);
					try
					{
					// A BMP background is re-encoded as PNG. Only for other formats with an SVG
					// image type is the background rendered through a Picture. Every remaining
					// case is also saved as PNG.
					using (Image image = Image.FromStream(new MemoryStream(SourceSheet.BackgroundImage)))
					{
						if (image.RawFormat.Equals(ImageFormat.Bmp))
						{
							image.Save(streamProviderOptions.chxq, ImageFormat.Png);
						}
						else if (SaveOptions.ImageOptions.ImageType == Aspose.Cells.Drawing.ImageType.Svg)
						{
							Picture picture = new Picture(SourceSheet.cjaw());
							picture.Width = image.Width;
							picture.Height = image.Height;
							picture.ceds(SourceSheet.BackgroundImage);
							picture.ToImage(streamProviderOptions.chxq, SaveOptions.ImageOptions);
						}
						else
						{
							image.Save(streamProviderOptions.chxq, ImageFormat.Png);
						}
					}
					}
					finally
					{
						Context.brzs.CloseStream(streamProviderOptions);
					}
					// With a single sheet, the reference uses the provider's chxp when set and
					// otherwise its DefaultPath, instead of the generated name.
					if (Context.brzg.Length == 1)
					{
						imageName = ((streamProviderOptions.chxp == null) ? streamProviderOptions.DefaultPath : streamProviderOptions.chxp);
					}
					stringBuilder.Append(StringTable.xjd(-301216824)).Append(imageName).Append(StringTable.xjd(-301210051));
				}
				// The default column value is emitted only when cfow returns false, a default
				// column exists (otherwise the value is -1), and the value is not 15.
				if (!options.cfow(SourceSheet))
				{
					Column defaultColumn = SourceSheet.Cells.Columns.ccvt;
					int columnValue = ((defaultColumn == null) ? (-1) : defaultColumn.ccvm());
					if (columnValue != 15 && columnValue != -1)
					{
						stringBuilder.Append(StringTable.xjd(-301216963)).Append(EnumStringConverter.adba(columnValue)).Append('\'');
					}
				}
				if (options.WorksheetScalable)
				{
					stringBuilder.Append(StringTable.xjd(-301216978));
					// Zoom is a percentage, so a zoom of 75 writes a scale of 0.75.
					double scale = (double)SourceSheet.Zoom / 100.0;
					stringBuilder.Append(EnumStringConverter.adaz(scale));
					stringBuilder.Append(StringTable.xjd(-301217011));
				}
				stringBuilder.Append('>');
				writer.WriteLine(stringBuilder.ToString());
				stringBuilder = null;
				writer.WriteNewLine();
				// The active sheet line is written only when the export is limited to the active
				// worksheet and brzb is set.
				if (Context.brzr.ExportActiveWorksheetOnly && Context.brzb != null)
				{
					string activeSheetLine = StringTable.xjd(-301216916) + Context.brzb + StringTable.xjd(-301217664);
					writer.WriteLine(activeSheetLine);
				}
			}
			// Written even when ExportDataOptions is not All.
			WriteSheetCssLink(writer);
			SheetHtmlExporter sheetExporter = null;
			// Worksheets get a SheetHtmlExporter and a renderer, and chart sheets get an image.
			// For any other sheet type sheetExporter stays null, so the two scripts below write
			// nothing.
			if (SourceSheet.Type == SheetType.Worksheet)
			{
				sheetExporter = new SheetHtmlExporter(Context, SourceSheet, options);
				// cfoy() chooses between a plain StreamedSheetRenderer and HtmlSheetExporter2. The
				// cast shows that the latter derives from StreamedSheetRenderer, so both are
				// driven by the same Export call.
				StreamedSheetRenderer renderer = (options.cfoy() ? new StreamedSheetRenderer(Context, sheetExporter, writer, options) : ((StreamedSheetRenderer)new HtmlSheetExporter2(Context, sheetExporter, writer, options)));
				renderer.Export();
			}
			else if (SourceSheet.Type == SheetType.Chart)
			{
				WriteChartImage(writer);
			}
			writer.WriteNewLine();
			// Both scripts read sheetExporter, so they must run before it is disposed.
			WriteCommentScript(writer, sheetExporter);
			WriteStyleNameScript(writer, sheetExporter);
			if (sheetExporter != null)
			{
				sheetExporter.Dispose();
			}
			if (SaveOptions.ExportDataOptions == HtmlExportDataOptions.All)
			{
				writer.WriteLine(StringTable.xjd(-301229181));
			}
			// The custom-property block needs the option enabled, CSS not disabled, and either
			// brzw set or entries in bryu. Each entry is written between fixed strings.
			if (options.EnableCssCustomProperties && !options.DisableCss && (Context.brzw != null || Context.bryu.Count > 0))
			{
				writer.WriteLine(StringTable.xjd(-301229447));
				writer.WriteLine(StringTable.xjd(-301217540));
				if (Context.brzw != null)
				{
					foreach (string key in Context.bsag().Keys)
					{
						writer.WriteLine(StringTable.xjd(-301217553));
						writer.Write(key);
						writer.Write(StringTable.xjd(-301217562));
						writer.Write((string)Context.bsag()[key]);
						writer.Write(StringTable.xjd(-301217733));
					}
				}
				if (Context.bryu != null)
				{
					foreach (string key2 in Context.bryu.Keys)
					{
						writer.WriteLine(StringTable.xjd(-301217553));
						// Keys of bryu are cut at their first '.', so a key "name.x" is written as
						// "name". A key without a dot is written whole.
						writer.Write(key2.Split('.')[0]);
						writer.Write(StringTable.xjd(-301217562));
						writer.Write((string)Context.bryu[key2]);
						writer.Write(StringTable.xjd(-301217733));
					}
				}
				writer.WriteLine(StringTable.xjd(-301353898));
				writer.WriteLine(StringTable.xjd(-301229474));
			}
		}
		finally
		{
			// Undoes the per-export state set at the start: cbnm and cbnl for the cells, chot for
			// the rows when chos ran, and cigb when cjaa() holds.
			cells.cbnm();
			cells.cbnl();
			if (hasShapes)
			{
				cells.Rows.chot();
			}
			if (SourceSheet.cjaa())
			{
				SourceSheet.ciya.cigb();
			}
			writer.Flush();
		}
		// Reached only when no exception escaped the try block.
		writer.WriteNewLine();
		writer.Flush();
	}

	/// <summary>
	/// Writes a fixed script only for worksheets (sheetExporter not null) and only when
	/// ExportCommentsType has numeric value 0. IsJsBrowserCompatible adds one line after the
	/// opening and one before the closing.
	/// </summary>
	private void WriteCommentScript(HtmlDocumentWriter writer, SheetHtmlExporter sheetExporter)
	{
		if (sheetExporter != null)
		{
			if ((int)Context.brzr.ExportCommentsType == 0)
			{
				writer.WriteLine(StringTable.xjd(-301217743));
				if (Context.brzr.IsJsBrowserCompatible)
				{
					writer.WriteLine(StringTable.xjd(-301229461));
				}
				writer.WriteLine(StringTable.xjd(-301217677));
				writer.WriteLine(StringTable.xjd(-301353930));
				writer.WriteLine(StringTable.xjd(-301217714));
				writer.WriteLine(StringTable.xjd(-301217390));
				writer.WriteLine(StringTable.xjd(-301217339));
				writer.WriteLine(StringTable.xjd(-301217427));
				writer.WriteLine(StringTable.xjd(-301216072));
				writer.WriteLine(StringTable.xjd(-301216016));
				writer.WriteLine(StringTable.xjd(-301353898));
				writer.WriteLine(StringTable.xjd(-301216215));
				writer.WriteLine(StringTable.xjd(-301353930));
				writer.WriteLine(StringTable.xjd(-301217714));
				writer.WriteLine(StringTable.xjd(-301216243));
				writer.WriteLine(StringTable.xjd(-301353898));
				if (Context.brzr.IsJsBrowserCompatible)
				{
					writer.WriteLine(StringTable.xjd(-301234784));
				}
				writer.WriteLine(StringTable.xjd(-301231744));
			}
		}
	}

	/// <summary>
	/// Writes a script only when the worksheet exporter collected at least one style name. Each
	/// name is written between two fixed strings, and bsaf() picks the opening line.
	/// </summary>
	private void WriteStyleNameScript(HtmlDocumentWriter writer, SheetHtmlExporter sheetExporter)
	{
		if (sheetExporter != null && sheetExporter.StyleNames.Count != 0)
		{
			if (Context.bsaf())
			{
				writer.WriteLine(StringTable.xjd(-301231533));
			}
			else
			{
				writer.WriteLine(StringTable.xjd(-301217743));
			}
			writer.WriteLine(StringTable.xjd(-301216156));
			writer.WriteLine(StringTable.xjd(-301215845));
			writer.WriteLine(StringTable.xjd(-301215747));
			writer.WriteLine(StringTable.xjd(-301215942));
			writer.WriteLine(StringTable.xjd(-301215997));
			writer.WriteLine(StringTable.xjd(-301215908));
			writer.WriteLine(StringTable.xjd(-301216605));
			writer.WriteLine(StringTable.xjd(-301216528));
			writer.WriteLine(StringTable.xjd(-301216720));
			writer.WriteLine(StringTable.xjd(-301216651));
			writer.WriteLine(StringTable.xjd(-301216361));
			writer.WriteLine(StringTable.xjd(-301233580));
			foreach (string item in sheetExporter.StyleNames)
			{
				writer.WriteLine(StringTable.xjd(-301216299));
				writer.Write(item);
				writer.Write(StringTable.xjd(-301217733));
			}
			writer.WriteLine(StringTable.xjd(-301216464));
			writer.WriteLine(StringTable.xjd(-301231744));
		}
	}

	/// <summary>
	/// Returns without writing when both names and indexes are null or empty. Names are written
	/// through their alias when aliases holds one. Indexes are written as a key list and a value
	/// list.
	/// </summary>
	private void WriteSheetScript(HtmlDocumentWriter writer, ArrayList names, Hashtable indexes, Hashtable aliases)
	{
		if ((names == null || names.Count <= 0) && (indexes == null || indexes.Count <= 0))
		{
			return;
		}
		writer.WriteLine(StringTable.xjd(-301217743));
		writer.WriteLine(StringTable.xjd(-301216466));
		writer.WriteLine(StringTable.xjd(-301207982));
		writer.WriteLine(StringTable.xjd(-301216508));
		if (names != null)
		{
			// Every entry is appended with a trailing string, and the last character of the
			// finished text is cut off with Substring. With an empty names list, only the
			// builder's starting text remains, and it still loses its last character.
			StringBuilder stringBuilder = new StringBuilder(StringTable.xjd(-301216407));
			for (int j = 0; j < names.Count; j++)
			{
				string name = (string)names[j];
				if (aliases != null && aliases[name] != null)
				{
					stringBuilder.Append(StringTable.xjd(-301352431) + (string)aliases[name] + StringTable.xjd(-301216418));
				}
				else
				{
					stringBuilder.Append(StringTable.xjd(-301352431) + name + StringTable.xjd(-301216418));
				}
			}
			string nameList = stringBuilder.ToString();
			stringBuilder = null;
			writer.WriteLine(StringTable.xjd(-301367953) + nameList.Substring(0, nameList.Length - 1) + StringTable.xjd(-301216427));
			writer.WriteLine(StringTable.xjd(-301216436));
			writer.WriteLine(StringTable.xjd(-301219172));
			writer.WriteLine(StringTable.xjd(-301219191));
			writer.WriteLine(StringTable.xjd(-301219119));
			writer.WriteLine(StringTable.xjd(-301219278));
			writer.WriteLine(StringTable.xjd(-301219293));
			writer.WriteLine(StringTable.xjd(-301235364));
			writer.WriteLine(StringTable.xjd(-301233569));
		}
		if (indexes != null)
		{
			StringBuilder keyBuilder = new StringBuilder(StringTable.xjd(-301219207));
			StringBuilder valueBuilder = new StringBuilder(StringTable.xjd(-301219223));
			// Keys and values are appended in the same loop, so the two lists stay in the same
			// order even though Hashtable order is unspecified. Each value is cast to int.
			foreach (string key in indexes.Keys)
			{
				keyBuilder.Append(StringTable.xjd(-301352431) + key + StringTable.xjd(-301216418));
				valueBuilder.Append(StringTable.xjd(-301352431) + ((int)indexes[key]).ToString() + StringTable.xjd(-301216418));
			}
			string keyList = keyBuilder.ToString();
			keyBuilder = null;
			writer.WriteLine(StringTable.xjd(-301367953) + keyList.Substring(0, keyList.Length - 1) + StringTable.xjd(-301216427));
			string valueList = valueBuilder.ToString();
			valueBuilder = null;
			writer.WriteLine(StringTable.xjd(-301367953) + valueList.Substring(0, valueList.Length - 1) + StringTable.xjd(-301216427));
			writer.WriteLine(StringTable.xjd(-301219233));
			writer.WriteLine(StringTable.xjd(-301219172));
			writer.WriteLine(StringTable.xjd(-301218902));
			writer.WriteLine(StringTable.xjd(-301219119));
			writer.WriteLine(StringTable.xjd(-301219278));
			writer.WriteLine(StringTable.xjd(-301218817));
			writer.WriteLine(StringTable.xjd(-301235364));
			writer.WriteLine(StringTable.xjd(-301233569));
		}
		writer.WriteLine(StringTable.xjd(-301221748));
		writer.WriteLine(StringTable.xjd(-301218857));
		writer.WriteLine(StringTable.xjd(-301231744));
	}

	/// <summary>
	/// Exports only the first chart of a chart sheet and writes nothing when there is none. It
	/// either embeds the image as Base64 or saves it to its own stream and references that stream.
	/// </summary>
	private void WriteChartImage(HtmlDocumentWriter writer)
	{
		if (SourceSheet.ciyl.Count == 0)
		{
			return;
		}
		Chart chart = SourceSheet.ciyl[0];
		if (chart == null)
		{
			return;
		}
		if (Context.brzr.ExportImagesAsBase64)
		{
			StringBuilder stringBuilder = new StringBuilder(StringTable.xjd(-301219019));
			stringBuilder.Append(StringTable.xjd(-301219036));
			using (MemoryStream memoryStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream())
			{
				chart.ToImage(memoryStream, SaveOptions.ImageOptions);
				// GetBuffer can return a buffer longer than the data, so only Length bytes are
				// encoded.
				string value = Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
				stringBuilder.Append(value);
				stringBuilder.Append('"');
				stringBuilder.Append(StringTable.xjd(-301219065));
			}
			writer.WriteLine(stringBuilder.ToString());
			return;
		}
		try
		{
			// A chart area with no formatting is given a white custom fill for rendering, and the
			// flag lets the original setting be restored afterwards.
			bool formattingChanged = false;
			if (chart.ChartArea.Area.Formatting == FormattingType.None)
			{
				chart.ChartArea.Area.Formatting = FormattingType.Custom;
				chart.ChartArea.Area.ForegroundColor = Color.White;
				formattingChanged = true;
			}
			// The stream name is built from the sheet name, URL-encoded by EncodeUrlPart, and then
			// mapped through Context.bsae.
			string imageName = StringTable.xjd(-301218955) + SourceSheet.Name + StringTable.xjd(-301357798);
			imageName = CssValueFormatter.EncodeUrlPart(imageName);
			string streamName = Context.bsae(imageName);
			StreamProviderOptions streamProviderOptions = new StreamProviderOptions();
			streamProviderOptions.chxs = true;
			streamProviderOptions.chxo = streamName;
			Context.brzs.InitStream(streamProviderOptions);
			chart.ToImage(streamProviderOptions.chxq, SaveOptions.ImageOptions);
			Context.brzs.CloseStream(streamProviderOptions);
			// After the stream is closed, the name in the tag comes from Context.bsae applied to
			// the provider options, not from the name requested.
			imageName = Context.bsae(streamProviderOptions);
			string imageTag = StringTable.xjd(-301219019) + imageName + StringTable.xjd(-301219065);
			writer.WriteLine(imageTag);
			if (formattingChanged)
			{
				chart.ChartArea.Area.Formatting = FormattingType.None;
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Writes the brzd link when it is set. It then writes the link found in brzt under a fixed key
	/// when full-path links are on, or else a fixed line. Each link ends with an extra string that
	/// depends on HTML5 or bsaf(), then a closing string.
	/// </summary>
	private void WriteHeadLinks(HtmlDocumentWriter writer)
	{
		if (Context.brzd != null)
		{
			writer.WriteLine(StringTable.xjd(-301204149) + Context.brzd + StringTable.xjd(-301352431));
			if (!writer.IsHtml5())
			{
				writer.Write(StringTable.xjd(-301357307));
			}
			writer.Write(StringTable.xjd(-301382549));
		}
		string linkPath = (string)Context.brzt[StringTable.xjd(-301226358)];
		if (linkPath != null && Context.brzr.IsFullPathLink)
		{
			writer.WriteLine(StringTable.xjd(-301228349) + linkPath + StringTable.xjd(-301352431));
		}
		else
		{
			writer.WriteLine(StringTable.xjd(-301218975));
		}
		if (!Context.bsaf())
		{
			writer.Write(StringTable.xjd(-301357307));
		}
		writer.Write(StringTable.xjd(-301382549));
		writer.WriteLine(StringTable.xjd(-301219663));
		if (!Context.bsaf())
		{
			writer.Write(StringTable.xjd(-301357307));
		}
		writer.Write(StringTable.xjd(-301382549));
	}

	/// <summary>
	/// Writes three lines with location in the middle. WriteHead calls this for MHtml output with
	/// bryt.vbb followed by the stream name.
	/// </summary>
	internal void WriteSheetContainerStart(HtmlDocumentWriter writer, string location)
	{
		writer.WriteLine(StringTable.xjd(-301219708));
		writer.WriteLine(StringTable.xjd(-301228320) + location + StringTable.xjd(-301376888));
		writer.WriteLine(StringTable.xjd(-301231632));
	}

	/// <summary>
	/// Writes the fixed head lines, which differ for HTML5. It then writes the MHtml container
	/// start, the stylesheet links or inline CSS, and a script block that depends on brzd.
	/// </summary>
	private void WriteHead(HtmlDocumentWriter writer, string cssFileName, string streamName)
	{
		writer.WriteLine(StringTable.xjd(-301219605));
		if (writer.IsHtml5())
		{
			writer.WriteLine(StringTable.xjd(-301229447));
		}
		else
		{
			writer.WriteLine(StringTable.xjd(-301219618));
		}
		writer.WriteLine(StringTable.xjd(-301219777));
		writer.WriteLine(StringTable.xjd(-301219819));
		writer.WriteLine(StringTable.xjd(-301219741));
		writer.WriteLine(StringTable.xjd(-301219399));
		writer.WriteLine(StringTable.xjd(-301229474));
		writer.WriteLine(StringTable.xjd(-301219434));
		if (Context.brzr.SaveFormat == SaveFormat.MHtml)
		{
			WriteSheetContainerStart(writer, Context.bryt.vbb + streamName);
		}
		if (!SaveOptions.DisableCss)
		{
			// Rebuilds the name GetSheetFileName produces so that brzt can be searched for the
			// sheet's full path.
			string sheetFileName = StringTable.xjd(-301226494) + CssValueFormatter.PadNumber(SheetIndex + 1, 3) + StringTable.xjd(-301357703);
			string sheetPath = (string)Context.brzt[sheetFileName];
			if (sheetPath != null && Context.brzr.IsFullPathLink)
			{
				// Keeps the part of sheetPath before the file name and appends a fixed string. If
				// sheetPath is "dir/F" with F the sheet file name, the result is "dir/" plus that
				// string. sheetPath must contain the file name, because IndexOf returning -1 would
				// make Substring throw.
				string stylePath = sheetPath.Substring(0, sheetPath.IndexOf(sheetFileName)) + StringTable.xjd(-301428144);
				writer.WriteLine(StringTable.xjd(-301229531) + stylePath + StringTable.xjd(-301352431));
				if (!Context.bsaf())
				{
					writer.Write(StringTable.xjd(-301357307));
				}
				writer.Write(StringTable.xjd(-301382549));
			}
			else
			{
				// Azw3 output gets its own stylesheet link line.
				if (SaveOptions.SaveFormat == SaveFormat.Azw3)
				{
					writer.WriteLine(StringTable.xjd(-301219333));
				}
				else
				{
					writer.WriteLine(StringTable.xjd(-301219544));
				}
				if (!Context.bsaf())
				{
					writer.Write(StringTable.xjd(-301357307));
				}
				writer.Write(StringTable.xjd(-301382549));
			}
			// When the CSS is separate, the head links to the file from ExportSheetCss, rewritten
			// onto the sheet's directory for full-path links. Otherwise the table CSS is written
			// inline.
			if (Context.brzr.ExportWorksheetCSSSeparately)
			{
				if (sheetPath != null && Context.brzr.IsFullPathLink)
				{
					cssFileName = ReplaceFileName(cssFileName, sheetFileName, sheetPath);
				}
				writer.WriteLine(StringTable.xjd(-301229531) + cssFileName + StringTable.xjd(-301352431));
				if (!Context.bsaf())
				{
					writer.Write(StringTable.xjd(-301357307));
				}
				writer.Write(StringTable.xjd(-301382549));
			}
			else
			{
				WriteInlineTableStyle(writer);
			}
		}
		// The script block is written only when brzd is set and neither bsae() nor bsaf() holds.
		// Unless DisableDownlevelRevealedComments is set, it is enclosed by an extra opening and
		// closing line.
		if (Context.brzd != null && !Context.bsae() && !Context.bsaf())
		{
			if (!Context.brzr.DisableDownlevelRevealedComments && !Context.bsaf())
			{
				writer.WriteLine(StringTable.xjd(-301231573));
			}
			writer.WriteLine(StringTable.xjd(-301231540));
			if (Context.brzr.IsJsBrowserCompatible)
			{
				writer.WriteLine(StringTable.xjd(-301229461));
			}
			if (Context.brzr.IsIECompatible)
			{
				writer.WriteLine(StringTable.xjd(-301219459));
				writer.WriteLine(StringTable.xjd(-301207982));
				writer.WriteLine(StringTable.xjd(-301219489));
				writer.WriteLine(StringTable.xjd(-301218122));
				writer.WriteLine(StringTable.xjd(-301218054));
				// SheetIndex is written zero-based here, unlike the one-based number in file
				// names.
				writer.WriteLine(StringTable.xjd(-301218244) + EnumStringConverter.adba(SheetIndex) + StringTable.xjd(-301218286));
				writer.WriteLine(StringTable.xjd(-301218295));
				writer.WriteLine(StringTable.xjd(-301218300));
				writer.WriteLine(StringTable.xjd(-301221748));
				writer.WriteLine(StringTable.xjd(-301353898));
			}
			writer.WriteLine(string.Empty);
			writer.WriteLine(StringTable.xjd(-301218231));
			writer.WriteLine(StringTable.xjd(-301217873) + Context.brzd + StringTable.xjd(-301217733));
			if (Context.brzr.IsIECompatible)
			{
				writer.WriteLine(StringTable.xjd(-301207367));
				writer.WriteLine(StringTable.xjd(-301217917));
			}
			if (Context.brzr.IsJsBrowserCompatible)
			{
				writer.WriteLine(StringTable.xjd(-301234784));
			}
			writer.WriteLine(StringTable.xjd(-301231744));
			if (!Context.brzr.DisableDownlevelRevealedComments && !Context.bsaf())
			{
				writer.WriteLine(StringTable.xjd(-301231632));
			}
		}
	}

	/// <summary>
	/// Keeps everything in fullPath before the first occurrence of oldFileName and appends
	/// newFileName. "a/b/s.htm" with old "s.htm" and new "s.css" gives "a/b/s.css". fullPath must
	/// contain oldFileName, or Substring throws.
	/// </summary>
	private static string ReplaceFileName(string newFileName, string oldFileName, string fullPath)
	{
		string text = fullPath.Substring(0, fullPath.IndexOf(oldFileName));
		return text + newFileName;
	}

	/// <summary>
	/// Writes the inline table style only for non-HTML5 output. For HTML5 it writes nothing.
	/// </summary>
	private void WriteInlineTableStyle(HtmlDocumentWriter writer)
	{
		if (!writer.IsHtml5())
		{
			writer.WriteLine(StringTable.xjd(-301217804));
			writer.WriteLine(StringTable.xjd(-301229461));
			WriteTableCss(writer);
			writer.WriteLine(StringTable.xjd(-301229472));
			writer.WriteLine(StringTable.xjd(-301229474));
		}
	}

	private void WriteTableCss(HtmlDocumentWriter writer)
	{
		// An empty or null TableCssId writes a fixed selector. Otherwise a prefix is written
		// followed by the id.
		if (string.IsNullOrEmpty(Context.brzr.TableCssId))
		{
			writer.Write(StringTable.xjd(-301234788));
		}
		else
		{
			writer.Write(StringTable.xjd(-301229096) + Context.brzr.TableCssId);
		}
		// The page setup CSS goes only into non-HTML5 output.
		if (!writer.IsHtml5())
		{
			writer.WriteLine(StringTable.xjd(-301234808));
			writer.WriteLine(StringTable.xjd(-301234726));
			WritePageSetupCss(writer);
		}
		// The gridline CSS is added only when the sheet shows gridlines and ExportGridLines is on.
		if (SourceSheet != null && SourceSheet.IsGridlinesVisible && Context.brzr.ExportGridLines)
		{
			new CssWriter(Context).lme(writer, SourceSheet);
		}
	}

	private string ExportSheetCss(HtmlSaveOptions options)
	{
		// The name follows GetSheetFileName's pattern with another suffix, so sheet 0 uses number
		// 1 in both names.
		string cssFileName = StringTable.xjd(-301226494) + CssValueFormatter.PadNumber(SheetIndex + 1, 3) + StringTable.xjd(-301357776);
		StreamProviderOptions streamProviderOptions = new StreamProviderOptions();
		// The table CSS goes to a separate stream, which is flushed and closed before the name is
		// returned to ExportSheet.
		HtmlDocumentWriter cssWriter = Context.bsae(cssFileName, streamProviderOptions);
		WriteTableCss(cssWriter);
		cssWriter.Flush();
		Context.brzs.CloseStream(streamProviderOptions);
		return cssFileName;
	}

	/// <summary>
	/// Returns an empty string for null or empty input. It drops '\r' and replaces '\n' and '"'
	/// with fixed strings, so "a\r\nb" becomes "a", the newline replacement, then "b".
	/// </summary>
	private string EscapeHeaderFooter(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return string.Empty;
		}
		char[] array = text.ToCharArray();
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < array.Length; i++)
		{
			switch (array[i])
			{
			default:
				stringBuilder.Append(array[i]);
				break;
			case '\r':
				break;
			case '\n':
				stringBuilder.Append(StringTable.xjd(-301217834));
				break;
			case '"':
				stringBuilder.Append(StringTable.xjd(-301217854));
				break;
			}
		}
		return stringBuilder.ToString();
	}

	internal void WritePageSetupCss(HtmlDocumentWriter writer)
	{
		PageSetup pageSetup = SourceSheet.cjaf();
		writer.WriteLine(StringTable.xjd(-301217986));
		writer.WriteLine(StringTable.xjd(-301207982));
		// Both texts are wrapped in the same fixed string on each side, then trimmed. Each is
		// written only when it is non-empty after trimming.
		string header = StringTable.xjd(-301352431) + EscapeHeaderFooter(pageSetup.cgeg(true, HeaderFooterPart.Full)) + StringTable.xjd(-301352431);
		string footer = StringTable.xjd(-301352431) + EscapeHeaderFooter(pageSetup.cgeg(false, HeaderFooterPart.Full)) + StringTable.xjd(-301352431);
		header = header.Trim();
		footer = footer.Trim();
		if (header.Length > 0)
		{
			writer.WriteLine(StringTable.xjd(-301218006) + header + StringTable.xjd(-301351693));
		}
		if (footer.Length > 0)
		{
			writer.WriteLine(StringTable.xjd(-301218030) + footer + StringTable.xjd(-301351693));
		}
		// The margins are written in inches in top, right, bottom, left order, with fixed
		// separators and a closing string.
		string margins = EnumStringConverter.adaz(pageSetup.TopMarginInch) + StringTable.xjd(-301217926) + EnumStringConverter.adaz(pageSetup.RightMarginInch) + StringTable.xjd(-301217926) + EnumStringConverter.adaz(pageSetup.BottomMarginInch) + StringTable.xjd(-301217926) + EnumStringConverter.adaz(pageSetup.LeftMarginInch) + StringTable.xjd(-301217936);
		writer.WriteLine(StringTable.xjd(-301217938) + margins);
		writer.WriteLine(StringTable.xjd(-301217953) + EnumStringConverter.adaz(pageSetup.HeaderMarginInch) + StringTable.xjd(-301217936));
		writer.WriteLine(StringTable.xjd(-301217979) + EnumStringConverter.adaz(pageSetup.FooterMarginInch) + StringTable.xjd(-301217936));
		// The first page number is written only when automatic numbering is off.
		if (!pageSetup.IsAutoFirstPageNumber)
		{
			writer.WriteLine(StringTable.xjd(-301218653) + EnumStringConverter.adba(pageSetup.FirstPageNumber) + StringTable.xjd(-301351693));
		}
		// An orientation with numeric value 0 chooses one string, and every other value chooses
		// the second.
		string orientation = (((int)pageSetup.Orientation == 0) ? StringTable.xjd(-301218563) : StringTable.xjd(-301218676));
		writer.WriteLine(StringTable.xjd(-301218579) + orientation + StringTable.xjd(-301351693));
		if (pageSetup.CenterHorizontally)
		{
			writer.WriteLine(StringTable.xjd(-301218616));
		}
		if (pageSetup.CenterVertically)
		{
			writer.WriteLine(StringTable.xjd(-301218777));
		}
		writer.WriteLine(StringTable.xjd(-301221748));
	}

	internal void WriteSheetCss(HtmlDocumentWriter writer)
	{
		// The standard width in pixels is passed through ScaleBy32 before it is written.
		long standardWidth = CssValueFormatter.ScaleBy32(SourceSheet.Cells.StandardWidthPixels);
		writer.WriteLine(StringTable.xjd(-301218696));
		writer.WriteLine(StringTable.xjd(-301218715) + standardWidth + StringTable.xjd(-301218740));
		if (!SourceSheet.cjaf().IsPercentScale)
		{
			writer.WriteLine(StringTable.xjd(-301218389));
		}
		WritePrintSettings(writer);
		WriteZoom(writer);
		if (SourceSheet.IsSelected)
		{
			writer.WriteLine(StringTable.xjd(-301218403));
		}
		if (!SourceSheet.IsVisible)
		{
			writer.WriteLine(StringTable.xjd(-301218432));
		}
		if (!SourceSheet.IsGridlinesVisible)
		{
			writer.WriteLine(StringTable.xjd(-301218338));
		}
		if (!SourceSheet.IsRowColumnHeadersVisible)
		{
			writer.WriteLine(StringTable.xjd(-301218500));
		}
		// The first visible column and row are written only when they are non-zero.
		if (SourceSheet.FirstVisibleColumn != 0)
		{
			writer.WriteLine(StringTable.xjd(-301218541) + EnumStringConverter.adba(SourceSheet.FirstVisibleColumn) + StringTable.xjd(-301218434));
		}
		if (SourceSheet.FirstVisibleRow != 0)
		{
			writer.WriteLine(StringTable.xjd(-301218471) + EnumStringConverter.adba(SourceSheet.FirstVisibleRow) + StringTable.xjd(-301218496));
		}
		WritePanes(writer);
		// The protection lines are added only when the sheet has a protection object (cixv).
		if (SourceSheet.cixv != null)
		{
			WriteProtection(writer);
		}
		writer.WriteLine(StringTable.xjd(-301213009));
	}

	/// <summary>
	/// Each editing flag writes one of two lines. The selection flags write one line when both are
	/// false, another when exactly one is false, and nothing when both are true. Every other Allow
	/// flag writes its line only when it is true.
	/// </summary>
	private void WriteProtection(HtmlDocumentWriter writer)
	{
		Aspose.Cells.Protection protection = SourceSheet.cixv;
		if (!protection.AllowEditingContent)
		{
			writer.WriteLine(StringTable.xjd(-301213045));
		}
		else
		{
			writer.WriteLine(StringTable.xjd(-301212968));
		}
		if (!protection.AllowEditingObject)
		{
			writer.WriteLine(StringTable.xjd(-301213140));
		}
		else
		{
			writer.WriteLine(StringTable.xjd(-301213069));
		}
		if (!protection.AllowEditingScenario)
		{
			writer.WriteLine(StringTable.xjd(-301213119));
		}
		else
		{
			writer.WriteLine(StringTable.xjd(-301212780));
		}
		if (!protection.AllowSelectingLockedCell || !protection.AllowSelectingUnlockedCell)
		{
			if (!protection.AllowSelectingLockedCell && !protection.AllowSelectingUnlockedCell)
			{
				writer.WriteLine(StringTable.xjd(-301212706));
			}
			else
			{
				writer.WriteLine(StringTable.xjd(-301212892));
			}
		}
		if (protection.AllowFormattingCell)
		{
			writer.WriteLine(StringTable.xjd(-301212832));
		}
		if (protection.AllowFormattingColumn)
		{
			writer.WriteLine(StringTable.xjd(-301212861));
		}
		if (protection.AllowFormattingRow)
		{
			writer.WriteLine(StringTable.xjd(-301213527));
		}
		if (protection.AllowInsertingColumn)
		{
			writer.WriteLine(StringTable.xjd(-301213545));
		}
		if (protection.AllowInsertingRow)
		{
			writer.WriteLine(StringTable.xjd(-301213453));
		}
		if (protection.AllowInsertingHyperlink)
		{
			writer.WriteLine(StringTable.xjd(-301213473));
		}
		if (protection.AllowDeletingColumn)
		{
			writer.WriteLine(StringTable.xjd(-301213635));
		}
		if (protection.AllowDeletingRow)
		{
			writer.WriteLine(StringTable.xjd(-301213671));
		}
		if (protection.AllowSorting)
		{
			writer.WriteLine(StringTable.xjd(-301213691));
		}
		if (protection.AllowFiltering)
		{
			writer.WriteLine(StringTable.xjd(-301213585));
		}
		if (protection.AllowUsingPivotTable)
		{
			writer.WriteLine(StringTable.xjd(-301213609));
		}
	}

	private void WritePanes(HtmlDocumentWriter writer)
	{
		// srg() returns null when there is nothing to write. Otherwise its elements are written in
		// the order 2, 0, 3, 1, so the array needs at least four entries.
		int[] panes = SourceSheet.cizw().srg();
		if (panes != null)
		{
			writer.WriteLine(StringTable.xjd(-301213257));
			writer.WriteLine(StringTable.xjd(-301213281));
			writer.WriteLine(StringTable.xjd(-301213307) + panes[2] + StringTable.xjd(-301213214));
			writer.WriteLine(StringTable.xjd(-301213233) + panes[0] + StringTable.xjd(-301213397));
			writer.WriteLine(StringTable.xjd(-301213417) + panes[3] + StringTable.xjd(-301213314));
			writer.WriteLine(StringTable.xjd(-301213339) + panes[1] + StringTable.xjd(-301213370));
		}
	}

	private void WritePrintSettings(HtmlDocumentWriter writer)
	{
		writer.WriteLine(StringTable.xjd(-301211993));
		PageSetup pageSetup = SourceSheet.cjaf();
		// Fit-to-page values are written only when they differ from 1, and print zoom only when it
		// differs from 100.
		if (pageSetup.FitToPagesWide != 1)
		{
			writer.WriteLine(StringTable.xjd(-301212010) + EnumStringConverter.adba(pageSetup.FitToPagesWide) + StringTable.xjd(-301211911));
		}
		if (pageSetup.FitToPagesTall != 1)
		{
			writer.WriteLine(StringTable.xjd(-301211923) + EnumStringConverter.adba(pageSetup.FitToPagesTall) + StringTable.xjd(-301211945));
		}
		if (pageSetup.Order == PrintOrderType.OverThenDown)
		{
			writer.WriteLine(StringTable.xjd(-301212102));
		}
		if (pageSetup.BlackAndWhite)
		{
			writer.WriteLine(StringTable.xjd(-301212127));
		}
		if (pageSetup.PrintDraft)
		{
			writer.WriteLine(StringTable.xjd(-301212146));
		}
		writer.WriteLine(StringTable.xjd(-301212044));
		writer.WriteLine(StringTable.xjd(-301212074) + EnumStringConverter.adba((int)pageSetup.cgej()) + StringTable.xjd(-301211725));
		if (pageSetup.Zoom != 100)
		{
			writer.WriteLine(StringTable.xjd(-301211751) + EnumStringConverter.adba(pageSetup.Zoom) + StringTable.xjd(-301211761));
		}
		// PrintQuality is written twice, each time between a different pair of fixed strings.
		writer.WriteLine(StringTable.xjd(-301211650) + EnumStringConverter.adba(pageSetup.PrintQuality) + StringTable.xjd(-301211683));
		writer.WriteLine(StringTable.xjd(-301211843) + EnumStringConverter.adba(pageSetup.PrintQuality) + StringTable.xjd(-301211874));
		if (pageSetup.PrintHeadings)
		{
			writer.WriteLine(StringTable.xjd(-301211784));
		}
		// PrintSheetEnd and the numeric value 0 each write a line. Any other comments setting
		// writes none.
		if (pageSetup.PrintComments == PrintCommentsType.PrintSheetEnd)
		{
			writer.WriteLine(StringTable.xjd(-301211804));
		}
		else if ((int)pageSetup.PrintComments == 0)
		{
			writer.WriteLine(StringTable.xjd(-301212498));
		}
		// PrintErrorsNA, PrintErrorsDash and the numeric value 0 each have their own line. Other
		// values write nothing.
		if (pageSetup.PrintErrors == PrintErrorsType.PrintErrorsNA)
		{
			writer.WriteLine(StringTable.xjd(-301212431));
		}
		else if (pageSetup.PrintErrors == PrintErrorsType.PrintErrorsDash)
		{
			writer.WriteLine(StringTable.xjd(-301212465));
		}
		else if ((int)pageSetup.PrintErrors == 0)
		{
			writer.WriteLine(StringTable.xjd(-301212645));
		}
		if (pageSetup.PrintGridlines)
		{
			writer.WriteLine(StringTable.xjd(-301212554));
		}
		// Header and footer pictures are written as files only when images are not embedded as
		// Base64, headers before footers.
		if (!Context.brzr.ExportImagesAsBase64)
		{
			WriteHeaderFooterPictures(writer, pageSetup, true);
			WriteHeaderFooterPictures(writer, pageSetup, false);
		}
		writer.WriteLine(StringTable.xjd(-301212577));
	}

	/// <summary>
	/// Checks the three positions 0 to 2. For each picture that has data, when the format is not
	/// MHtml, it writes the bytes to a new stream and then describes the picture. Positions without
	/// data are skipped.
	/// </summary>
	private void WriteHeaderFooterPictures(HtmlDocumentWriter writer, PageSetup pageSetup, bool isHeader)
	{
		Picture picture = null;
		StreamProviderOptions streamProviderOptions = null;
		int i = 0;
		byte[] data = null;
		string imageName = string.Empty;
		data = null;
		for (i = 0; i < 3; i++)
		{
			picture = pageSetup.GetPicture(isHeader, i);
			data = ((picture != null) ? picture.cedt() : null);
			if (data != null && SaveOptions.SaveFormat != SaveFormat.MHtml)
			{
				// The name joins a fixed prefix, the sheet index, a separator, cehz() of the
				// picture, its Name and a type name from ceeg().
				imageName = StringTable.xjd(-301216802) + SourceSheet.Index.ToString() + StringTable.xjd(-301353922) + EnumStringConverter.adba(picture.cehz()) + picture.Name + ImageLoader.GetImageTypeName(picture.ceeg());
				streamProviderOptions = new StreamProviderOptions();
				streamProviderOptions.chxs = true;
				streamProviderOptions.chxo = Context.bsae(imageName);
				Context.brzs.InitStream(streamProviderOptions);
				streamProviderOptions.chxq.Write(data, 0, data.Length);
				Context.brzs.CloseStream(streamProviderOptions);
				WriteHeaderFooterPicture(writer, picture, i, imageName, isHeader);
			}
		}
	}

	/// <summary>
	/// The open and close lines depend on isHeader. Size, brightness-like value (cdzk), contrast
	/// and crop lines are written only when the value is non-zero.
	/// </summary>
	private void WriteHeaderFooterPicture(HtmlDocumentWriter writer, Picture picture, int position, string imageName, bool isHeader)
	{
		if (isHeader)
		{
			writer.WriteLine(StringTable.xjd(-301212595));
		}
		else
		{
			writer.WriteLine(StringTable.xjd(-301212245));
		}
		writer.WriteLine(StringTable.xjd(-301212271) + GetPicturePosition(position) + StringTable.xjd(-301212165));
		if (!string.IsNullOrEmpty(imageName))
		{
			writer.WriteLine(StringTable.xjd(-301212177) + imageName + StringTable.xjd(-301212205));
		}
		if (IsNonZero((double)picture.Height))
		{
			writer.WriteLine(StringTable.xjd(-301212223) + picture.Height + StringTable.xjd(-301212363));
		}
		if (IsNonZero((double)picture.Width))
		{
			writer.WriteLine(StringTable.xjd(-301212389) + picture.Width + StringTable.xjd(-301212408));
		}
		if (picture.IsLockAspectRatio)
		{
			writer.WriteLine(StringTable.xjd(-301212289));
		}
		if (IsNonZero(picture.FormatPicture.cdzk()))
		{
			writer.WriteLine(StringTable.xjd(-301212327) + picture.FormatPicture.cdzk() + StringTable.xjd(-301212351));
		}
		if (IsNonZero(picture.FormatPicture.Contrast))
		{
			writer.WriteLine(StringTable.xjd(-301215061) + picture.FormatPicture.Contrast + StringTable.xjd(-301215075));
		}
		// Gray alone and gray with bi-level each get their own line. Neither flag, with both cdzk
		// and Contrast non-zero, gets a third. Everything else, including bi-level without gray,
		// gets the fourth line.
		if (picture.FormatPicture.IsGray && !picture.FormatPicture.IsBiLevel)
		{
			writer.WriteLine(StringTable.xjd(-301215103));
		}
		else if (picture.FormatPicture.IsBiLevel && picture.FormatPicture.IsGray)
		{
			writer.WriteLine(StringTable.xjd(-301215021));
		}
		else if (!picture.FormatPicture.IsGray && !picture.FormatPicture.IsBiLevel && IsNonZero(picture.FormatPicture.cdzk()) && IsNonZero(picture.FormatPicture.Contrast))
		{
			writer.WriteLine(StringTable.xjd(-301215199));
		}
		else
		{
			writer.WriteLine(StringTable.xjd(-301215117));
		}
		if (IsNonZero(picture.FormatPicture.BottomCrop))
		{
			writer.WriteLine(StringTable.xjd(-301215155) + picture.FormatPicture.BottomCrop + StringTable.xjd(-301214795));
		}
		if (IsNonZero(picture.FormatPicture.LeftCrop))
		{
			writer.WriteLine(StringTable.xjd(-301214817) + picture.FormatPicture.LeftCrop + StringTable.xjd(-301214847));
		}
		if (IsNonZero(picture.FormatPicture.TopCrop))
		{
			writer.WriteLine(StringTable.xjd(-301214731) + picture.FormatPicture.TopCrop + StringTable.xjd(-301214760));
		}
		if (IsNonZero(picture.FormatPicture.RightCrop))
		{
			writer.WriteLine(StringTable.xjd(-301214771) + picture.FormatPicture.RightCrop + StringTable.xjd(-301214922));
		}
		if (isHeader)
		{
			writer.WriteLine(StringTable.xjd(-301214951));
		}
		else
		{
			writer.WriteLine(StringTable.xjd(-301214970));
		}
	}

	/// <summary>
	/// Positions 0, 1 and 2 map to fixed strings, and any other value returns an empty string.
	/// </summary>
	private string GetPicturePosition(int position)
	{
		string result = string.Empty;
		switch (position)
		{
		case 0:
			result = StringTable.xjd(-301214877);
			break;
		case 1:
			result = StringTable.xjd(-301214888);
			break;
		case 2:
			result = StringTable.xjd(-301214901);
			break;
		}
		return result;
	}

	/// <summary>
	/// True for any positive or negative value. False for 0, -0 and NaN, because every comparison
	/// with NaN is false.
	/// </summary>
	private bool IsNonZero(double value)
	{
		if (!(value > 0.0))
		{
			return value < 0.0;
		}
		return true;
	}

	/// <summary>
	/// Writes a line when page break preview is on, and writes the sheet zoom only when it differs
	/// from 100.
	/// </summary>
	private void WriteZoom(HtmlDocumentWriter writer)
	{
		int zoom = SourceSheet.Zoom;
		int pageBreakZoom = 60;
		if (SourceSheet.IsPageBreakPreview)
		{
			writer.WriteLine(StringTable.xjd(-301214905));
		}
		if (zoom != 100)
		{
			writer.WriteLine(StringTable.xjd(-301215583) + EnumStringConverter.adba(zoom) + StringTable.xjd(-301215599));
		}
		if (pageBreakZoom != 60)
		{
			writer.WriteLine(StringTable.xjd(-301215615) + EnumStringConverter.adba(pageBreakZoom) + StringTable.xjd(-301215512));
		}
	}
}
