/*
 * Exports worksheet cell values as delimited text through a StreamWriter. The public Write chooses
 * the sheets (only the first when the evaluation check returns true, every sheet when
 * ExportAllSheets is set, otherwise the active sheet). For each sheet, the private Write settles
 * the cell area and data wrapper, either from a light-cells provider or from a pre-scan of used
 * rows and columns, opens access caches, and passes control to WriteData. WriteData walks rows and
 * cells in order, fills gaps with blank lines and separators, renders and quotes each value, then
 * appends any watermark. The instance members hold a workbook and options for Save.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

using Aspose.Cells.CellsSs;
using Aspose.Cells.Converter;
using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells.CSV
{
	/*
	 * Export Cells Values to Text, using StreamWriter for better performance.
	 */
	internal class ExcelTextWriter : ICellsWriter, IDisposable
	{

		/// <summary>
		/// Write a workbook data as text file.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="workbook"></param>
		/// <param name="saveOptions"></param>
		internal static void Write(Stream stream, Workbook workbook, TxtSaveOptions saveOptions)
		{
			WorksheetCollection worksheets = workbook.Worksheets;
			// When this check returns true, only worksheets[0] is written, even if ExportAllSheets
			// is set.
			if (EvaHandler.IsEvaluation(workbook, CopyrightType.HandleText, FileFormatUtil.ConvertSaveFormatToFileFormat(saveOptions.SaveFormat, FileFormatType.Csv)))
			{
				Write(stream, worksheets[0].Cells, saveOptions);

				return;
			}

			if (saveOptions.ExportAllSheets)
			{
				// Each sheet is appended to the same stream in turn; every per-sheet call creates
				// and flushes its own StreamWriter.
				for (int i = 0; i < workbook.Worksheets.Count; i++)
				{
					Write(stream, worksheets[i].Cells, saveOptions);
				}

				return;
			}

			Write(stream, worksheets[worksheets.ActiveSheetIndex].Cells, saveOptions);
		}

		private static void Write(Stream stream, Cells cells, TxtSaveOptions saveOptions)
		{
			WorksheetCollection sheets = cells.Sheets;
			ICellsDataWrapper dataWrapper;
			GlobalExpData gExpData = null;
			CellArea ca;
			// WriteData recomputes this same condition as hasPreLookupBuffer, so both places must
			// stay in step.
			if (saveOptions.InnerLightCellsDataProvider != null
				&& cells.sheet.InnerWorkbook.AccessCache.ProcessAllowed)
			{
				// A false result skips the sheet completely: no writer is created and nothing is
				// written.
				if (!saveOptions.InnerLightCellsDataProvider.StartSheet(cells.sheet.Index))
					return;

				gExpData = new GlobalExpData(cells.sheet.InnerWorkbook, SaveFormat.Csv);
				LightCellsExpData expData = new LightCellsExpData(gExpData, saveOptions.InnerLightCellsDataProvider);
				if (saveOptions.FormatStrategy == CellValueFormatStrategy.DisplayStyle)
					sheets.StylePool = new StylePoolGather(expData);
				else
					sheets.StylePool = new StylePoolNoGather(gExpData);
				sheets.SetStringPool(new StringPoolGather(expData));

				dataWrapper = expData.GetDataWrapper(cells.sheet);
				// With no export area the whole grid (rows 0..1048575, columns 0..16383) is used,
				// and WriteData trims leading rows and trailing cells through trimTop and
				// trimTailing instead.
				if (saveOptions.ExportArea.IsEmpty)
					ca = CellArea.CreateCellArea(0, 0, 1048575, 16383);
				else
					ca = saveOptions.ExportArea;
			}
			else
			{
				if (!saveOptions.ExportArea.IsEmpty)
				{
					ca = saveOptions.ExportArea;
					dataWrapper = new CellsDataWrapperSheet(cells.sheet, ca);
				}
				else
				{
					// Property TrimLeadingBlankRowAndColumn and TrimTailingBlankCells expect trimming empty rows:
					// detecting empty rows requires reading entire cells.
					int startRow = -1;
					// defStartColumn starts one past the last column so any real column lowers it,
					// and defEndColumn stays -1 while nothing is found.
					int endRow = -1;
					int defStartColumn = 16384;
					int defEndColumn = -1;
					if (cells.Columns.Count > 0)
					{
						IEnumerator cle = cells.Columns.GetEnumerator();
						Column column;
						while (cle.MoveNext())
						{
							column = (Column)cle.Current;
							// Styled columns widen the column range; defEndColumn takes the index
							// of the last styled column in enumeration order.
							if (column.HasCustomStyle)
							{
								defEndColumn = column.Index;
								if (defStartColumn > defEndColumn)
								{
									defStartColumn = defEndColumn;
								}
							}
						}
					}
					dataWrapper = new CellsDataWrapperSheet(cells.sheet);
					Aspose.Cells.CellsSs.RowProperties rp = new Aspose.Cells.CellsSs.RowProperties();
					bool defaultRowHidden = cells.IsDefaultRowHidden;
					bool defaultRowHeightMatched = cells.IsDefaultRowHeightMatched;
					int defaultRowHeight = cells.DefRowHeightTwip;
					while (true)
					{
						// First pass over every row, used only to find the first and last rows and
						// columns that hold output.
						AbstractRow row = dataWrapper.NextRow();
						if (row == null)
							break;
						RowProperties exParams = row.ToRowProperties(rp, 11);
						// A row counts even with no cells when its style index is 16 or more or
						// its hidden flag, height-matched flag or height differs from the sheet
						// defaults.
						bool rowExists = (exParams.XfIndex >= 16)
							|| exParams.IsRowHidden != defaultRowHidden || exParams.IsRowHeightMatched != defaultRowHeightMatched
							|| exParams.RawHeight != defaultRowHeight;
						int rxf = exParams.XfIndex;
						while (true)
						{
							CellData cell = dataWrapper.NextCell();
							if (cell == null)
								break;
							// A null cell is ignored when it has no style or shares the row's
							// style; a null cell with its own style still extends the column
							// range.
							if (cell.RawType == RawCellValueType.Null && (cell.XfIndex < 0 || cell.XfIndex == rxf))
								continue;
							rowExists = true;
							int col = cell.Column;
							if (col < defStartColumn)
								defStartColumn = col;
							if (col > defEndColumn)
								defEndColumn = col;
						}
						if (rowExists)
						{
							if (startRow < 0)
							{
								startRow = exParams.RowIndex;
								endRow = startRow;
							}
							else
							{
								endRow = exParams.RowIndex;
							}
						}
					}
					// Example: values at B3 and D5 give rows 2..4 and columns 1..3 when trimming,
					// or rows 0..4 and columns 0..3 when not.
					if (defEndColumn > -1)
					{
						ca = saveOptions.TrimLeadingBlankRowAndColumn
							? CellArea.CreateCellArea(startRow, defStartColumn, endRow, defEndColumn)
							: CellArea.CreateCellArea(0, 0, endRow, defEndColumn);
						// A fresh wrapper is needed because the scan above consumed the previous
						// one.
						dataWrapper = new CellsDataWrapperSheet(cells.sheet, ca);
					}
					else
					{
						ca = CellArea.Empty;
						dataWrapper = new CellsDataWrapperSheet(cells.sheet);
					}
				}
			}

			// The writer is only flushed and never disposed, so the caller's stream is not closed
			// here.
			StreamWriter mWriter = saveOptions.IsDefaultEncoding ? new StreamWriter(stream) : new StreamWriter(stream, saveOptions.Encoding);

			// Saved before any cache is started here; the finally block passes its bitwise
			// complement to CloseAccessCache, so that call runs even when writing throws.
			AccessCacheOptions optionsOld = cells.sheet.AccessCache.CacheOptions;
			try
			{
				if (cells.sheet.ShowFormulas)
				{
					cells.sheet.StartAccessCache(AccessCacheUtil.BuildCacheOptions(AccessCacheType.GetFormula, AccessModelType.None));
				}
				else if (saveOptions.FormatStrategy != CellValueFormatStrategy.None)
				{
					// The character-based column width accessor is installed only when column
					// widths are not already read-only.
					if (!cells.sheet.AccessCache.IsReadOnly(AccessModelType.ColumnWidth))
					{
						cells.ColumnWidthAccessor = new Aspose.Cells.CellsSs.ColumnWidthAccessorImmutableCharBased(cells, 16383);
						cells.sheet.AccessCache.CacheForAccess(AccessCacheUtil.BuildCacheOptions(AccessCacheType.None, AccessModelType.ColumnWidth));
					}
					cells.sheet.StartAccessCache(AccessCacheUtil.BuildCacheOptions(
						saveOptions.FormatStrategy == CellValueFormatStrategy.DisplayStyle ? (AccessCacheType.AlignmentFormattingEnabled | AccessCacheType.CellStyleXF) : AccessCacheType.None
						, AccessModelType.ColumnStyle));
				}

				WriteData(mWriter, cells, dataWrapper, ca, saveOptions);
			}
			finally
			{
				cells.sheet.CloseAccessCache(~optionsOld);

				// gExpData is set only on the light-cells path.
				if (gExpData != null)
					gExpData.CleanUp();
			}

			mWriter.Flush();
		}


		private static void WriteData(StreamWriter mStream, Cells cells, ICellsDataWrapper dataWrapper, CellArea ca, TxtSaveOptions saveOptions)
		{
			CellValueFormatStrategy formatStrategy = saveOptions.FormatStrategy;
			bool formatValue = formatStrategy != CellValueFormatStrategy.None;

			WorkbookSettings settings = cells.sheet.InnerWorkbook.Settings;
			Aspose.Cells.Format.FormatRelInfo formatManager = settings.FormatRelInfo;
			Aspose.Cells.Format.FormatOptions formatOptions = formatManager.DefaultFormatOptions;
			bool showZeros = cells.sheet.DisplayZeros;
			bool formatFormula = cells.sheet.ShowFormulas;
			string separString = saveOptions.SeparatorString;
			// Under Always quoting, a skipped cell is written as an empty quoted field followed by
			// the separator.
			string separBlankString;
			if (saveOptions.QuoteType == TxtValueQuoteType.Always)
				separBlankString = "\"\"" + separString;
			else
				separBlankString = separString;

			// for write enhancement optimize
			bool emptySeparator = separString.Length == 0;
			bool singleSeparator = false;
			char separator = ',';
			if (!emptySeparator)
			{
				singleSeparator = separString.Length == 1;
				separator = separString[0];
			}
			// trimTop applies only on the light-cells path, where the area starts at row 0; the
			// pre-scan path already starts its area at the first used row.
			bool hasPreLookupBuffer = saveOptions.InnerLightCellsDataProvider != null
					&& cells.sheet.InnerWorkbook.AccessCache.ProcessAllowed;
			bool trimTop = hasPreLookupBuffer && saveOptions.TrimLeadingBlankRowAndColumn && saveOptions.ExportArea.IsEmpty;
			bool trimTailing = saveOptions.TrimTailingBlankCells || hasPreLookupBuffer && saveOptions.ExportArea.IsEmpty;
			TxtValueQuoteType quoteType = saveOptions.QuoteType;

			char[] specChars = null;
			// specChars is used only by Normal quoting; a multi-character separator is matched
			// separately with IndexOf in the quoting switch.
			if (!emptySeparator && quoteType == TxtValueQuoteType.Normal)
			{
				if (singleSeparator)
				{
					switch (separator)
					{
						case '\n':
						case '\r':
						case '"':
							specChars = new char[] { '\"', '\r', '\n' };
							break;
						case '\\':
							specChars = new char[] { '\"', '\r', '\n', '\\' };
							break;
						default:
							specChars = new char[] { '\"', '\r', '\n', separator };
							break;
					}
				}
				else
				{
					specChars = new char[] { '\"', '\r', '\n' };
				}
			}

			//writeData:
			int currentRowIndex = ca.StartRow;
			int startColumn = ca.StartColumn;
			int currentColumnIndex = startColumn;
			int maxIndex = ca.EndColumn;
			// Rows with no written cells and skipped rows use endLineString. Example: columns 0..3
			// with "," and KeepSeparatorsForBlankRow give ",,,\r\n", or "\"\",\"\",\"\",\"\"\r\n"
			// under Always.
			string endLineString = "\r\n";
			if ((!hasPreLookupBuffer || !trimTailing) && maxIndex > startColumn && saveOptions.KeepSeparatorsForBlankRow && separBlankString.Length > 0)
			{
				StringBuilder sbuf = new StringBuilder(separBlankString.Length * (maxIndex - startColumn + 1) + 2);
				for (int i = startColumn; i < maxIndex; i++)
				{
					sbuf.Append(separBlankString);
				}
				if (quoteType == TxtValueQuoteType.Always)
				{
					sbuf.Append("\"\"");
				}
				sbuf.Append("\r\n");
				endLineString = sbuf.ToString();
			}

			IStylePool stylePool = cells.Sheets.StylePool;
			Style refStyle = null;
			bool dataRowExists = false;
			Aspose.Cells.CellsSs.RowProperties rows = new Aspose.Cells.CellsSs.RowProperties();
			while (true)
			{
				AbstractRow row = dataWrapper.NextRow();
				if (row == null)
					break;
				int rowIndex;
				if (formatValue)
				{
					// Row properties are read only when formatting, to find a row style for cells
					// that carry a default style.
					RowProperties exParams = row.ToRowProperties(rows, 11);
					rowIndex = exParams.RowIndex;
					// An explicit row with a style index above 15 supplies refStyle for its cells
					// whose own style index is below 15.
					if (exParams.IsRowExplicit && exParams.XfIndex > 15)
					{
						refStyle = stylePool.GetRefStyle(exParams.XfIndex);
						dataRowExists = true;
					}
					else
					{
						dataRowExists = false;
					}
				}
				else
				{
					rowIndex = row.RowIndex;
				}

				#region add new row into file
				// The first returned row becomes the top of the output, so no blank lines are
				// written before it.
				if (trimTop)
				{
					trimTop = false;
					currentRowIndex = rowIndex;
				}
				else
				{
					// Example: currentRowIndex 2 and row 5 write three blank lines, for rows 2, 3
					// and 4.
					if (currentRowIndex < rowIndex)
					{
						while (true)
						{
							mStream.Write(endLineString);
							currentRowIndex++;
							if (currentRowIndex == rowIndex)
								break;
						}
					}
				}
				currentRowIndex++;
				currentColumnIndex = startColumn;
				#endregion

				while (true)
				{
					CellData cell = dataWrapper.NextCell();
					if (cell == null)
						break;
					// Null cells write nothing; the column gap they leave is filled by the
					// separator loop below.
					if (cell.RawType == RawCellValueType.Null)
						continue;

					if (currentColumnIndex > startColumn)
					{
						//meaning it is not first cell in this row.
						mStream.Write(separString);
					}

					//write more separator around passed column
					if (cell.Column > currentColumnIndex)
					{
						while (true)
						{
							mStream.Write(separBlankString);
							currentColumnIndex++;
							if (currentColumnIndex == cell.Column)
								break;
						}
					}

					string writeString = null;
					currentColumnIndex++;

					#region Write The Content
					// With ShowFormulas on, formula cells export their formula text and other
					// cells their export string.
					if (formatFormula)
					{
						if (cell.RawType == RawCellValueType.Formula)
						{
							writeString = dataWrapper.CurrentCellObject.InternalGetFormula();
						}
						else
						{
							writeString = cell.GetExportString(true, settings);
						}
					}
					else
					{
						CellData cellParams = cell.ToPlainData();
						TypeCode typeCode = TypeCode.String;

						switch (cellParams.RawType)
						{
							case RawCellValueType.Null:
								writeString = "";
								break;
							case RawCellValueType.String:
								typeCode = TypeCode.String;
								break;
							case RawCellValueType.RK:
								// When the sheet hides zeros, a zero value becomes an empty field.
								if (!showZeros && (int)cellParams.Value == 0)
								{
									writeString = "";
								}
								else
								{
									typeCode = TypeCode.Int32;
								}
								break;
							case RawCellValueType.Error:
								writeString = cells.sheet.Workbook.Settings.GlobalizationSettings.GetErrorValueString(cellParams.GetErrorString());
								break;
							case RawCellValueType.Meta:
								writeString = cells.sheet.Workbook.Settings.GlobalizationSettings.GetErrorValueString(cellParams.GetMetaString());
								break;
							case RawCellValueType.Double:
								if (!showZeros && NumberHelper.IsZero((double)cellParams.Value))
								{
									writeString = "";
								}
								else
								{
									typeCode = TypeCode.Double;
								}
								break;
							case RawCellValueType.Bool:
								typeCode = TypeCode.Boolean;
								break;
						}

						// A null writeString means the value still needs rendering, either through
						// the formatter or through ToString.
						if (writeString == null)
						{
							if (formatValue)
							{
								//first, we need to know what style used.
								// 0 format is useless for strings
								Style style;
								// A style index below 15 counts as default, so the row style is
								// used if present, otherwise the column style.
								if (cell.XfIndex < 15)
								{
									if (dataRowExists)
										style = refStyle;
									else
										style = stylePool.GetRefStyle(cells.ColumnStyleAccessor.GetColumnXF(cell.Column));
								}
								else
									style = stylePool.GetRefStyle(cell.XfIndex);

								Aspose.Cells.Format.FormattedInfo formattedInfo = formatManager.GetFormatter(style).Format(formatOptions, typeCode, cellParams.Value);
								if (formattedInfo.Displayable)
								{
									writeString = formattedInfo.GetFormattedStringWithPlaceHolder(0, true);
									if (saveOptions.m_ExportQuotePrefix && style.QuotePrefix)
										writeString = "'" + writeString;
								}
								else
								{
									// Values the formatter cannot display are written as 255 '#'
									// characters.
									writeString = new string('#', 255);
								}
							}
							else
							{
								// Without formatting, the raw value's ToString is written as is.
								writeString = cellParams.Value.ToString();
							}
						}
					}
					#endregion

					bool needQuota = false;

					switch (quoteType)
					{
						case TxtValueQuoteType.Always:
							needQuota = true;
							break;
						case TxtValueQuoteType.Normal:
							// Normal quoting never quotes an empty string.
							if (writeString.Length < 1)
								break;
							if ((!emptySeparator && writeString.IndexOfAny(specChars) > -1)
								|| (!emptySeparator && !singleSeparator && writeString.IndexOf(separString) > -1))
							{
								needQuota = true;
							}
							break;
						// Minimum quoting quotes only values that begin with a double quote,
						// contain a line feed or contain the separator; a lone carriage return is
						// not quoted.
						case TxtValueQuoteType.Minimum:
							if (writeString.Length > 0)
							{
								needQuota = writeString[0] == '"';
								if (!needQuota)
								{
									needQuota = writeString.IndexOf('\n') > -1;
									if (!needQuota)
									{
										needQuota = !emptySeparator && writeString.IndexOf(separString) > -1;
									}
								}
							}
							break;
					}

					if (needQuota)
					{
						// Embedded quotes are doubled: a"b is written as "a""b".
						string cnt = writeString.Replace("\"", "\"\"");
						cnt = "\"" + cnt + "\"";

						mStream.Write(cnt);
					}
					else
					{
						mStream.Write(writeString);
					}
				}
				#region if    done
				// No cell was written for this row, so the blank-row line is used.
				if (currentColumnIndex == startColumn)
				{
					mStream.Write(endLineString);
				}
				else
				{
					// Example: maxIndex 3 with cells at columns 0 and 1 leaves currentColumnIndex
					// 2, so one separator and one blank field are written, giving "x,y,," with
					// four fields.
					if ((!trimTailing) && currentColumnIndex <= maxIndex)
					{
						//add as many as spliter into file, cause could not found in cells stream
						//rule: last empty cell should not splited if quote type is always
						mStream.Write(separString);
						for (; currentColumnIndex < maxIndex; currentColumnIndex++)
							mStream.Write(separBlankString);
						if (quoteType == TxtValueQuoteType.Always)
							mStream.Write("\"\"");
					}
					// Rows that wrote cells always end with a plain CRLF, whether or not they were
					// padded.
					mStream.Write("\r\n");
				}
				#endregion
			}

			#region watermark

			// The watermark, when one is returned, is written once after the sheet's rows.
			string watermarkTxt = cells.Sheets.Workbook.AccessCache.GetWatermark(CopyrightType.HandleText
						, FileFormatUtil.ConvertSaveFormatToFileFormat(saveOptions.SaveFormat, FileFormatType.Csv));
			if (watermarkTxt != null)
			{
				mStream.Write(watermarkTxt);
			}

			#endregion


		}

		[CXXRawPointerMember]
		Workbook _workbook;
		[CXXRawPointerMember]
		SaveOptions saveOptions;

		internal ExcelTextWriter(Workbook workbook, SaveOptions options)
		{
			this._workbook = workbook;
			this.saveOptions = options;
		}

		public void Save(Stream stream)
		{
			// Generic save options are converted into TxtSaveOptions before the static export
			// runs.
			TxtSaveOptions options = TxtSaveOptions.Convert(_workbook.Settings, saveOptions.SaveFormat, saveOptions);
			Write(stream, _workbook, options);
		}

		/// <summary>
		/// Dispose and Close only drop the references; the stream passed to Save is never closed
		/// here.
		/// </summary>
		public void Dispose()
		{
			_workbook = null;
			saveOptions = null;
		}

		public void Close()
		{
			_workbook = null;
			saveOptions = null;
		}
	}
}
