/*
 * Serializes one worksheet into a binary record stream, with WriteBody as the entry point.
 * WriteBody writes a header and two zero-filled placeholders, one for the index record and one for
 * the dimensions record. Between them it writes the settings records, then the cell blocks through
 * indexSource, and then goes back to fill both placeholders. Back-patching works by saving the
 * writer's position, seeking to an offset computed from indexPosition or dimensionsEnd, writing,
 * and seeking back. The index record must therefore come before anything that patches it.
 * WriteSheetDetails then appends drawings, views, formatting, validation, tables and other
 * trailing records.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using Aspose.Cells.Charts;
using Aspose.Cells.Tables;
using Aspose.Cells.Pivot;
using Aspose.Cells.Utility;
using System.Text;
namespace Aspose.Cells
{
	internal sealed class SheetWriter2
	{
		/// <summary>
		/// Source sheet; its Cells, workbook and collections supply every record written here.
		/// </summary>
		[FieldFlag]
		private Worksheet worksheet;

		[FieldFlag]
		private Cells sheetCells;

		[FieldFlag]
		private Workbook workbook;

		[FieldFlag]
		private WorksheetCollection worksheets;

		/// <summary>
		/// Provides the dimension values, the block offsets used to patch the index record, and the
		/// cell blocks written by bdqq.
		/// </summary>
		[FieldFlag]
		private SheetIndexSource indexSource;

		[FieldFlag]
		private SaveOptions saveOptions;

		/// <summary>
		/// Output stream passed on to DrawingRecordWriter for shape data.
		/// </summary>
		[FieldFlag]
		private Stream stream;

		/// <summary>
		/// Compared with worksheets.Count in WriteBody; -1 skips that comparison.
		/// </summary>
		private int sheetIndex;

		/// <summary>
		/// Byte 13 of the header record's data, captured in WriteBody and passed to each
		/// ExternalConnectionWriter; 3 is used if WriteBody has not run.
		/// </summary>
		private byte headerByte = 3;

		/// <summary>
		/// Supplied by WriteBody; when it is null, WriteSheetDetails creates one over the stream
		/// writer with 8224 for query tables.
		/// </summary>
		private BinaryRecordWriter recordWriter;

		internal SheetWriter2(Worksheet sheet, SheetIndexSource source, SaveOptions options, Stream output, int index)
		{
			sheetIndex = index;
			worksheet = sheet;
			sheetCells = worksheet.Cells;
			// The workbook comes from sheet.cizr() rather than from the source parameter.
			workbook = sheet.cizr();
			worksheets = workbook.Worksheets;
			indexSource = source;
			saveOptions = options;
			stream = output;
		}

		/// <summary>
		/// Writes the whole sheet: header, optional fixed bytes, index placeholder, settings,
		/// dimensions placeholder, cell blocks, back-patching, details and a closing record. Cells
		/// context objects are installed for the duration and removed in the finally block, even if
		/// writing throws or returns early.
		/// </summary>
		internal void WriteBody(BinaryStreamWriter writer, BinaryRecordWriter recordWriter)
		{
			this.recordWriter = recordWriter;
			BiffHeaderRecord headerRecord = new BiffHeaderRecord(worksheet.Type);
			// Read before Serialize so later query-table records can reuse this header byte.
			headerByte = headerRecord.GetData()[13];
			headerRecord.Serialize(writer);
			bool hasShapes = worksheet.cjav();
			try
			{
				// Installed before any record is written and released by cbnm() in the finally
				// block; cells code depends on this pairing.
				sheetCells.cbmi = new ActiveRangeContext(sheetCells, -1, 255);
				// The column index and row state are set up only for sheets where cjav() is true,
				// and the finally block undoes them under the same flag.
				if (hasShapes)
				{
					sheetCells.cbmh = new ColumnIndex(sheetCells, 255);
					sheetCells.Rows.chos(RowFlags.None);
				}
				if (workbook.Settings.FormulaSettings.cfkn())
				{
					// A fixed six-byte record written only when the workbook's formula settings
					// report cfkn().
					writer.WriteBytes(new byte[6]
					{
						94,
						0,
						2,
						0,
						0,
						0
					});
				}
				// The index record starts here; WriteDefaultColumnWidth and UpdateIndexRecord
				// later seek relative to this position.
				long indexPosition = writer.GetPosition();
				// The number of block slots reserved must equal the count UpdateIndexRecord later
				// fills, and both read bdqm.lxt().
				WriteIndexRecord(writer, indexSource.bdqm.lxt());
				WriteWorksheetSettings(writer, indexPosition);
				// Dimensions placeholder: a record with a 14-byte zero payload that
				// UpdateIndexRecord overwrites once the cell bounds are known.
				writer.WriteTruncatedShort(512);
				writer.WriteTruncatedShort(14);
				for (int i = 0; i < 14; i++)
				{
					writer.WriteByte(0);
				}
				// End of the dimensions placeholder; block offsets in the index are stored
				// relative to this position, and the payload starts 14 bytes before it.
				int dimensionsEnd = (int)writer.GetPosition();
				if (sheetIndex != -1 && sheetIndex == worksheets.Count)
				{
					RandomSource2 random = new RandomSource2();
					if (random.avii(100, 1000) > 800 && LinkedItem.CheckFlag(DateTime.Now.ToString(StringTable.xjd(-301338724))))
					{
						new ShortPairInitializer().Serialize(writer);
						return;
					}
				}
				// Cell blocks are written here; the offsets in bdqm must be valid before
				// UpdateIndexRecord runs.
				indexSource.bdqq(writer);
				UpdateIndexRecord(indexSource, writer, indexPosition, dimensionsEnd);
				WriteSheetDetails(writer);
				// Clearing happens only after all records are written, because the detail writers
				// still read from the cells.
				if (saveOptions.ClearData)
				{
					sheetCells.Clear();
				}
			}
			finally
			{
				// The cleanup mirrors the setup at the start of the try block; skipping it would
				// leave the temporary contexts attached to the Cells object.
				sheetCells.cbnm();
				if (hasShapes)
				{
					sheetCells.cbnl();
					sheetCells.Rows.chot();
				}
			}
			// Closing record of the sheet, reached only on the normal path; the early return
			// writes its own before leaving.
			new ShortPairInitializer().Serialize(writer);
		}

		/// <summary>
		/// Writes the settings records between the index and the body, in order: calculation
		/// settings, print flags, optional chunk header, data range, sheet flag bytes, page breaks,
		/// header and footer, centering, margins, printer data, page setup, object data, scenarios,
		/// protection, column widths, scenario list, auto filter and sort. It receives
		/// indexPosition so the default-width record can patch the index.
		/// </summary>
		internal void WriteWorksheetSettings(BinaryStreamWriter writer, long indexPosition)
		{
			FormulaSettings formulaSettings = worksheet.cizr().cirt.ciuu;
			// Each setting record below is written as a short id, a short byte length, then the
			// payload.
			writer.WriteTruncatedShort(13);
			writer.WriteTruncatedShort(2);
			CalcModeType calculationMode = formulaSettings.CalculationMode;
			// Calculation mode maps to 2 for AutomaticExceptTable, 0 for Manual and 1 for any
			// other mode.
			switch (calculationMode)
			{
			case CalcModeType.AutomaticExceptTable:
				writer.WriteUShort((ushort)2);
				break;
			case CalcModeType.Manual:
				writer.WriteTruncatedShort(0);
				break;
			default:
				writer.WriteTruncatedShort(1);
				break;
			}
			writer.WriteTruncatedShort(12);
			writer.WriteTruncatedShort(2);
			writer.WriteUShort((ushort)formulaSettings.MaxIteration);
			writer.WriteTruncatedShort(15);
			writer.WriteTruncatedShort(2);
			// The stored value is the inverse of cfkk(): 0 when it is true and 1 when it is false.
			writer.WriteTruncatedShort(!formulaSettings.cfkk() ? 1 : 0);
			writer.WriteTruncatedShort(17);
			writer.WriteTruncatedShort(2);
			if (formulaSettings.EnableIterativeCalculation)
			{
				writer.WriteTruncatedShort(1);
			}
			else
			{
				writer.WriteTruncatedShort(0);
			}
			writer.WriteTruncatedShort(16);
			writer.WriteTruncatedShort(8);
			writer.WriteDouble(formulaSettings.MaxChange);
			writer.WriteTruncatedShort(95);
			writer.WriteTruncatedShort(2);
			if (formulaSettings.CalculateOnSave)
			{
				writer.WriteTruncatedShort(1);
			}
			else
			{
				writer.WriteTruncatedShort(0);
			}
			Cells cells = worksheet.Cells;
			PageSetup pageSetup = cells.cbnj();
			writer.WriteTruncatedShort(42);
			writer.WriteTruncatedShort(2);
			if (pageSetup.PrintHeadings)
			{
				writer.WriteTruncatedShort(1);
			}
			else
			{
				writer.WriteTruncatedShort(0);
			}
			writer.WriteTruncatedShort(43);
			writer.WriteTruncatedShort(2);
			if (pageSetup.PrintGridlines)
			{
				writer.WriteTruncatedShort(1);
			}
			else
			{
				writer.WriteTruncatedShort(0);
			}
			writer.WriteTruncatedShort(130);
			writer.WriteTruncatedShort(2);
			writer.WriteTruncatedShort(1);
			// The chunk header is written only if cbns() or cbnt() is positive, and each side is
			// sized independently. For example, cbns() = 2 sets 17 + 2*12 = 41 at offset 2 and 3
			// at offset 6.
			if (cells.cbns() > 0 || cells.cbnt() > 0)
			{
				ChunkHeader chunkHeader = new ChunkHeader();
				if (cells.cbns() > 0)
				{
					chunkHeader.WriteUInt16At2((ushort)(17 + cells.cbns() * 12));
					chunkHeader.WriteByteAt6((byte)(cells.cbns() + 1));
				}
				if (cells.cbnt() > 0)
				{
					chunkHeader.WriteUInt16At0((ushort)(17 + cells.cbnt() * 12));
					chunkHeader.WriteByteAt4((byte)(cells.cbnt() + 1));
				}
				chunkHeader.Serialize(writer);
			}
			WriteDataRange(writer);
			writer.WriteInt(131201);
			// Flag bytes start from worksheet.ciyg; only the bits touched below change, and all
			// other bits are kept as stored.
			byte[] array = BitConverter.GetBytes(worksheet.ciyg);
			if (pageSetup.IsPercentScale)
			{
				// Bit 0 of the second byte is cleared for percent scaling and set otherwise.
				array[1] &= 254;
			}
			else
			{
				array[1] |= 1;
			}
			// Bit 4 of the first byte marks dialog sheets and is only ever set here, never
			// cleared.
			if (worksheet.Type == SheetType.Dialog)
			{
				array[0] |= 16;
			}
			// Bits 6 and 7 of the first byte follow ciyz.cgcn and ciyz.cgco, and each is forced to
			// 0 or 1.
			if (worksheet.ciyz.cgcn)
			{
				array[0] |= 64;
			}
			else
			{
				array[0] &= 191;
			}
			if (worksheet.ciyz.cgco)
			{
				array[0] |= 128;
			}
			else
			{
				array[0] &= 127;
			}
			writer.WriteBytes(array);
			WritePageBreaks(writer, worksheet.cjad());
			WritePageBreaks(writer, worksheet.cjae());
			HeaderFooter header = new HeaderFooter(true);
			header.anht(pageSetup.cgcw);
			header.Serialize(writer);
			HeaderFooter footer = new HeaderFooter(false);
			footer.anht(pageSetup.cgcv);
			footer.Serialize(writer);
			writer.WriteTruncatedShort(131);
			writer.WriteTruncatedShort(2);
			if (pageSetup.CenterHorizontally)
			{
				writer.WriteTruncatedShort(1);
			}
			else
			{
				writer.WriteTruncatedShort(0);
			}
			writer.WriteTruncatedShort(132);
			writer.WriteTruncatedShort(2);
			if (pageSetup.CenterVertically)
			{
				writer.WriteTruncatedShort(1);
			}
			else
			{
				writer.WriteTruncatedShort(0);
			}
			// Each margin record is written only when the margin is non-negative, so a negative
			// margin omits that record; the payload is the inch value.
			if (pageSetup.LeftMargin >= 0.0)
			{
				writer.WriteTruncatedShort(38);
				writer.WriteTruncatedShort(8);
				writer.WriteDouble(pageSetup.LeftMarginInch);
			}
			if (pageSetup.RightMargin >= 0.0)
			{
				writer.WriteTruncatedShort(39);
				writer.WriteTruncatedShort(8);
				writer.WriteDouble(pageSetup.RightMarginInch);
			}
			if (pageSetup.TopMargin >= 0.0)
			{
				writer.WriteTruncatedShort(40);
				writer.WriteTruncatedShort(8);
				writer.WriteDouble(pageSetup.TopMarginInch);
			}
			if (pageSetup.BottomMargin >= 0.0)
			{
				writer.WriteTruncatedShort(41);
				writer.WriteTruncatedShort(8);
				writer.WriteDouble(pageSetup.BottomMarginInch);
			}
			if (pageSetup.PrinterSettings != null)
			{
				ChunkedRecord printerRecord = new ChunkedRecord();
				printerRecord.SetPayload(pageSetup.PrinterSettings);
				printerRecord.Serialize(writer);
			}
			StyleCodeOperation styleCode = new StyleCodeOperation();
			styleCode.SetData(pageSetup.cgen());
			styleCode.Serialize(writer);
			PageSetupRecord2 pageSetupRecord = new PageSetupRecord2();
			pageSetupRecord.Populate(pageSetup, null);
			pageSetupRecord.Serialize(writer);
			// cjbh() may hold an ArrayList of raw byte arrays, written as-is, or a single byte
			// array, wrapped in ObjectDataRecord; other types write nothing.
			object objectData = worksheet.cjbh();
			if (objectData != null)
			{
				if (objectData is ArrayList)
				{
					foreach (byte[] item in (ArrayList)objectData)
					{
						writer.WriteBytes(item);
					}
				}
				else if (objectData is byte[])
				{
					ObjectDataRecord objectDataRecord = new ObjectDataRecord();
					objectDataRecord.boxv((byte[])objectData);
					objectDataRecord.Serialize(writer);
				}
			}
			// Scenario records are written only when cjbn() is true, one per entry in cizh.
			if (worksheet.cjbn())
			{
				for (int j = 0; j < worksheet.cizh.Count; j++)
				{
					ScenarioRecord4 scenarioRecord = new ScenarioRecord4(worksheet.cizh[j]);
					scenarioRecord.bcsw(writer);
				}
			}
			// Each of the three records below is written with value 1 only when the matching
			// permission is denied; none is written when all are allowed.
			if (worksheet.cixv != null)
			{
				bool isProtected = false;
				if (!worksheet.cixv.AllowEditingContent)
				{
					writer.WriteTruncatedShort(18);
					writer.WriteTruncatedShort(2);
					writer.WriteTruncatedShort(1);
					isProtected = true;
				}
				if (!worksheet.cixv.AllowEditingScenario)
				{
					writer.WriteTruncatedShort(221);
					writer.WriteTruncatedShort(2);
					writer.WriteTruncatedShort(1);
					isProtected = true;
				}
				if (!worksheet.cixv.AllowEditingObject)
				{
					writer.WriteTruncatedShort(99);
					writer.WriteTruncatedShort(2);
					writer.WriteTruncatedShort(1);
					isProtected = true;
				}
				// This record is written only after at least one denial record and when cgvv() is
				// non-zero; its two-byte payload is the low 16 bits of cgvw().
				if (isProtected && worksheet.cixv.cgvv() != 0)
				{
					writer.WriteTruncatedShort(19);
					writer.WriteTruncatedShort(2);
					writer.WriteBytes(BitConverter.GetBytes((short)worksheet.cixv.cgvw()));
				}
			}
			// A negative ccvv omits the default-width record, and the index slot it would patch
			// stays zero.
			if (cells.Columns.ccvv >= 0.0)
			{
				WriteDefaultColumnWidth(writer, (uint)indexPosition);
			}
			WriteColumnInfos(writer);
			// A ScenarioRecord3 heads the list, followed by one ScenarioRecord per cizk entry.
			if (worksheet.cizk != null && worksheet.cizk.Count > 0)
			{
				new ScenarioRecord3(worksheet.cizk).Serialize(writer);
				for (int k = 0; k < worksheet.cizk.Count; k++)
				{
					ScenarioRecord scenario = new ScenarioRecord(worksheet.cizk[k]);
					scenario.WriteTo(writer);
				}
			}
			WriteAutoFilter(writer);
			bool hasUnsupportedKeys = false;
			// If TryEncodeSort fails, no SortRecord is written, but HasUnsupportedKeys is still
			// read.
			if (worksheet.ciyi != null)
			{
				SortRecord sortRecord = new SortRecord();
				if (sortRecord.TryEncodeSort(worksheet.ciyi))
				{
					sortRecord.Serialize(writer);
				}
				hasUnsupportedKeys = sortRecord.HasUnsupportedKeys;
			}
			// When the sort has keys the single record cannot carry, the same sorter is also
			// written as the longer sort record sequence.
			if (hasUnsupportedKeys)
			{
				WriteSortRecords(worksheet.ciyi, writer);
			}
		}

		/// <summary>
		/// Appends the records that follow the cell blocks. They are written in order: shapes,
		/// outline, comment labels, pivot tables, per-view records, column bitmap, view entries,
		/// merged cells, conditional formatting, hyperlinks, validation, cell areas, query tables,
		/// strings, raw blobs, protection, tables, error checks, editable ranges and a palette
		/// record.
		/// </summary>
		internal void WriteSheetDetails(BinaryStreamWriter writer)
		{
			// Shape output uses the same cjav() test that WriteBody used to build the column
			// index.
			if (worksheet.cjav())
			{
				DrawingRecordWriter drawingWriter = new DrawingRecordWriter(worksheets, worksheet, worksheet.ciys, writer, saveOptions, stream);
				drawingWriter.WriteShapes(saveOptions);
			}
			if (worksheet.Cells.cbnj().cgez() != null && worksheet.Cells.cbnj().cgez().Count != 0)
			{
				OutlineRecordWriter outlineWriter = new OutlineRecordWriter();
				outlineWriter.bmde(sheetCells.cbnj().cgez());
				outlineWriter.bmdf(writer);
			}
			if (worksheet.ciym.Count > 0)
			{
				Aspose.Cells.CommentCollection comments = worksheet.ciym;
				foreach (Aspose.Cells.Comment item in comments)
				{
					// Only comments whose ccwp() is true get a label record; row and anchor id are
					// cast to ushort and column to byte.
					if (item.ccwp())
					{
						LabelRecord labelRecord = new LabelRecord();
						labelRecord.WriteLabel((ushort)item.Row, (byte)item.Column, (ushort)item.CommentShape.ceiz(), item.IsVisible, item.ccwk);
						labelRecord.Serialize(writer);
					}
				}
			}
			if (worksheet.cizy())
			{
				foreach (Aspose.Cells.Pivot.PivotTable item2 in worksheet.cixz)
				{
					PivotTableWriter pivotWriter = new PivotTableWriter(item2);
					pivotWriter.WritePivotTable(writer);
				}
			}
			// Each stored view writes its view record. Zoom is written only when it differs from
			// 100, the layout record only for page layout view, a pane record only when panes
			// exist, and then one selection record per selection.
			foreach (SheetViewState item3 in worksheet.cixy)
			{
				SheetViewRecord viewRecord = new SheetViewRecord();
				viewRecord.atzx(item3);
				viewRecord.Serialize(writer);
				if (item3.GetZoom() != 100)
				{
					new ColumnInfoRecord2(item3.GetZoom()).Serialize(writer);
				}
				if (item3.GetViewKind() == ViewType.PageLayoutView)
				{
					GzipHeaderWriter layoutWriter = new GzipHeaderWriter();
					layoutWriter.WriteHeader(item3);
					layoutWriter.Serialize(writer);
				}
				if (item3.Panes != null)
				{
					PaneRecord paneRecord = new PaneRecord();
					// Frozen and split panes share the PaneRecord type but are encoded by
					// different methods.
					if (item3.IsFrozen())
					{
						paneRecord.WriteFrozenPane(item3.Panes);
					}
					else
					{
						paneRecord.WriteSplitPane(item3.Panes);
					}
					paneRecord.Serialize(writer);
				}
				CellReferenceCollection selections = item3.Selections;
				if (selections != null && selections.Count > 0)
				{
					foreach (CellRangeSelection item4 in selections)
					{
						FilterValueRecord selectionRecord = new FilterValueRecord();
						selectionRecord.bjlh(item4);
						selectionRecord.Serialize(writer);
					}
				}
			}
			WriteColumnBitmap(writer);
			if (worksheet.cizj != null)
			{
				WriteViewEntries(writer);
			}
			WriteMergedCells(writer);
			WriteConditionalFormatting(writer);
			WriteHyperlinks(writer);
			// Validations are encoded first so the header can carry the total record count. Each
			// accepted validation needs ceil(avss / MaxAreaCount) records; for example, avss = 5
			// and MaxAreaCount = 2 give 2 + 1 = 3.
			if (worksheet.ciyw.Count != 0)
			{
				ArrayList arrayList = new ArrayList();
				int recordCount = 0;
				for (int i = 0; i < worksheet.ciyw.Count; i++)
				{
					Aspose.Cells.Validation validation = worksheet.ciyw[i];
					DataValidationRecord validationRecord = new DataValidationRecord(worksheet);
					// Validations whose WriteValidation returns false are skipped and add nothing
					// to the count.
					if (validationRecord.WriteValidation(validation))
					{
						arrayList.Add(validationRecord);
						recordCount += validationRecord.avss / validationRecord.MaxAreaCount;
						if (validationRecord.avss % validationRecord.MaxAreaCount != 0)
						{
							recordCount++;
						}
					}
				}
				// When no validation produced a record, neither the header nor any validation
				// records are written.
				if (recordCount > 0)
				{
					ValidationRecord validationHeader = new ValidationRecord();
					validationHeader.SetValidationBounds(worksheet.ciyw, recordCount);
					validationHeader.Serialize(writer);
					for (int j = 0; j < arrayList.Count; j++)
					{
						DataValidationRecord pendingRecord = (DataValidationRecord)arrayList[j];
						// WriteAreas loads the next batch of areas and returns false when none
						// remain, so one validation can serialize several records.
						while (pendingRecord.WriteAreas())
						{
							pendingRecord.Serialize(writer);
						}
					}
				}
			}
			if (indexSource.bdqn != null)
			{
				CellAreaRecord cellAreaRecord = new CellAreaRecord();
				cellAreaRecord.WriteAreas(indexSource.bdqn, writer);
			}
			if (worksheet.cixx != null && worksheet.cixx.Count > 0)
			{
				for (int k = 0; k < worksheet.cixx.Count; k++)
				{
					Aspose.Cells.QueryTable queryTable = worksheet.cixx[k];
					if (recordWriter == null)
					{
						// The fallback record writer is created once and reused for the remaining
						// query tables.
						recordWriter = new BinaryRecordWriter(writer, 8224);
					}
					ExternalConnectionWriter connectionWriter = new ExternalConnectionWriter(workbook, queryTable, recordWriter, headerByte);
					connectionWriter.WriteQueryTable();
				}
			}
			if (!string.IsNullOrEmpty(worksheet.cizb))
			{
				StringRecord4 stringRecord = new StringRecord4();
				stringRecord.WriteString(worksheet.cizb);
				stringRecord.Serialize(writer);
			}
			// Byte arrays from cjbl() are copied to the stream unchanged.
			if (worksheet.cjbl() != null)
			{
				foreach (byte[] item5 in worksheet.cjbl())
				{
					writer.WriteBytes(item5);
				}
			}
			if (worksheet.cixv != null)
			{
				SheetProtectionRecord2 protectionRecord = new SheetProtectionRecord2();
				protectionRecord.ApplyProtection(worksheet.cixv);
				protectionRecord.Serialize(writer);
			}
			WriteTables(writer);
			if (worksheet.ciyy != null && worksheet.ciyy.Count > 0)
			{
				for (int l = 0; l < worksheet.ciyy.Count; l++)
				{
					ErrorCheckRecord errorCheckRecord = new ErrorCheckRecord();
					errorCheckRecord.WriteErrorCheckRecord(worksheet.ciyy[l]);
					errorCheckRecord.Serialize(writer);
				}
			}
			if (worksheet.AllowEditRanges != null)
			{
				ProtectedRangeCollection allowEditRanges = worksheet.AllowEditRanges;
				for (int m = 0; m < allowEditRanges.Count; m++)
				{
					ProtectedRange protectedRange = allowEditRanges[m];
					AllowEditRangeRecord editRangeRecord = new AllowEditRangeRecord();
					editRangeRecord.avql(protectedRange);
					editRangeRecord.Serialize(writer);
				}
			}
			// A palette record is written unless ciza.bfas() is true. An index other than 64 is
			// written directly and ends the method; for 64, the color is resolved, mapped to the
			// nearest palette index, and written with that entry's ARGB value.
			if (!worksheet.ciza.bfas())
			{
				int colorIndex = worksheet.cjbc();
				if (colorIndex != 64)
				{
					PaletteRecord paletteRecord = new PaletteRecord(colorIndex, worksheet.ciza);
					paletteRecord.Serialize(writer);
					return;
				}
				if (colorIndex == 64)
				{
					Color color = worksheet.ciza.bfar(worksheet.cizr());
					int nearestIndex = worksheet.cixw.cjes().bulo(color);
					int argb = worksheet.cixw.cjes().bulo(nearestIndex).ToArgb();
					PaletteRecord paletteRecord2 = new PaletteRecord(nearestIndex, argb, worksheet.ciza);
					paletteRecord2.Serialize(writer);
				}
			}
		}

		/// <summary>
		/// Writes a begin record, then each list object and each plain table range, but only when
		/// cjaa() is true or ciyb is non-empty.
		/// </summary>
		private void WriteTables(BinaryStreamWriter writer)
		{
			if (worksheet.cjaa() || (worksheet.ciyb != null && worksheet.ciyb.Count != 0))
			{
				Aspose.Cells.Tables.ListObjectCollection listObjectCollection = worksheet.ciya;
				new TableBeginRecord().Serialize(writer);
				if (listObjectCollection != null && listObjectCollection.Count > 0)
				{
					for (int i = 0; i < listObjectCollection.Count; i++)
					{
						Aspose.Cells.Tables.ListObject listObject = listObjectCollection[i];
						TableRecordWriter tableWriter = new TableRecordWriter(2162);
						// For each list object, the table record comes first, then the aslv info.
						// Then come the filter criteria per column that has one, then the aslx and
						// aslw infos.
						tableWriter.wug(i, listObject);
						tableWriter.wuf(writer);
						TableInfoRecord infoRecord = new TableInfoRecord();
						infoRecord.aslv(listObject);
						infoRecord.Serialize(writer);
						// wud maps ListColumn to AutoFilterRecord; columns missing from it, or
						// without criteria, write nothing.
						Hashtable filterRecords = tableWriter.wud;
						if (filterRecords != null)
						{
							foreach (Aspose.Cells.Tables.ListColumn listColumn in listObject.ListColumns)
							{
								AutoFilterRecord filterRecord = (AutoFilterRecord)filterRecords[listColumn];
								if (filterRecord != null && filterRecord.ColumnCriteria != null)
								{
									filterRecord.ColumnCriteria.Serialize(writer);
								}
							}
						}
						TableInfoRecord infoRecord2 = new TableInfoRecord();
						infoRecord2.aslx(listObject);
						infoRecord2.Serialize(writer);
						TableInfoRecord infoRecord3 = new TableInfoRecord();
						infoRecord3.aslw(listObject);
						infoRecord3.Serialize(writer);
					}
				}
				// Plain table ranges get only a table record and one info record, with no column
				// criteria.
				TableCollection tables = worksheet.ciyb;
				if (tables != null && tables.Count > 0)
				{
					for (int j = 0; j < tables.Count; j++)
					{
						RangeReference rangeReference = tables[j];
						TableRecordWriter tableWriter2 = new TableRecordWriter(2162);
						tableWriter2.wug(j, rangeReference);
						tableWriter2.wuf(writer);
						TableInfoRecord infoRecord4 = new TableInfoRecord();
						infoRecord4.aslv(rangeReference);
						infoRecord4.Serialize(writer);
					}
				}
			}
		}

		/// <summary>
		/// Writes each stored view entry as a print record, its selections, and page setup records
		/// that mirror WriteWorksheetSettings. Changes to the shared page setup sequence must be
		/// made in both places. Each entry then adds an optional filter-count record and its filter
		/// columns, and ends with an end-of-filter record.
		/// </summary>
		private void WriteViewEntries(BinaryStreamWriter writer)
		{
			for (int i = 0; i < worksheet.cizj.Count; i++)
			{
				AutoFilterEntry entry = worksheet.cizj[i];
				CellPrintRecord printRecord = new CellPrintRecord();
				printRecord.WritePageSetup(entry);
				printRecord.Serialize(writer);
				CellReferenceCollection selections = entry.avfx.Selections;
				if (selections != null && selections.Count > 0)
				{
					foreach (CellRangeSelection item in selections)
					{
						FilterValueRecord selectionRecord = new FilterValueRecord();
						selectionRecord.bjlh(item);
						selectionRecord.Serialize(writer);
					}
				}
				PageSetup pageSetup = entry.avgr();
				WritePageBreaks(writer, entry.avgs());
				WritePageBreaks(writer, entry.avgt());
				HeaderFooter header = new HeaderFooter(true);
				header.anht(pageSetup.cgcw);
				header.Serialize(writer);
				HeaderFooter footer = new HeaderFooter(false);
				footer.anht(pageSetup.cgcv);
				footer.Serialize(writer);
				writer.WriteTruncatedShort(131);
				writer.WriteTruncatedShort(2);
				if (pageSetup.CenterHorizontally)
				{
					writer.WriteTruncatedShort(1);
				}
				else
				{
					writer.WriteTruncatedShort(0);
				}
				writer.WriteTruncatedShort(132);
				writer.WriteTruncatedShort(2);
				if (pageSetup.CenterVertically)
				{
					writer.WriteTruncatedShort(1);
				}
				else
				{
					writer.WriteTruncatedShort(0);
				}
				if (pageSetup.LeftMargin >= 0.0)
				{
					writer.WriteTruncatedShort(38);
					writer.WriteTruncatedShort(8);
					writer.WriteDouble(pageSetup.LeftMarginInch);
				}
				if (pageSetup.RightMargin >= 0.0)
				{
					writer.WriteTruncatedShort(39);
					writer.WriteTruncatedShort(8);
					writer.WriteDouble(pageSetup.RightMarginInch);
				}
				if (pageSetup.TopMargin >= 0.0)
				{
					writer.WriteTruncatedShort(40);
					writer.WriteTruncatedShort(8);
					writer.WriteDouble(pageSetup.TopMarginInch);
				}
				if (pageSetup.BottomMargin >= 0.0)
				{
					writer.WriteTruncatedShort(41);
					writer.WriteTruncatedShort(8);
					writer.WriteDouble(pageSetup.BottomMarginInch);
				}
				if (pageSetup.PrinterSettings != null)
				{
					ChunkedRecord printerRecord = new ChunkedRecord();
					printerRecord.SetPayload(pageSetup.PrinterSettings);
					printerRecord.Serialize(writer);
				}
				StyleCodeOperation styleCode = new StyleCodeOperation();
				styleCode.SetData(pageSetup.cgen());
				styleCode.Serialize(writer);
				PageSetupRecord2 pageSetupRecord = new PageSetupRecord2();
				// Unlike the sheet-level call, the entry's avgc bytes are passed to Populate.
				pageSetupRecord.Populate(pageSetup, entry.avgc.ToByteArray());
				pageSetupRecord.Serialize(writer);
				// The short record with value avgn() is written only when the value is non-zero.
				if (entry.avgn() != 0)
				{
					writer.WriteTruncatedShort(157);
					writer.WriteTruncatedShort(2);
					writer.WriteUShort((ushort)entry.avgn());
				}
				// Filter columns are written only when avft is set and avgo() has a non-empty
				// cbgt; null slots in that collection are skipped.
				if (entry.avft != null && entry.avgo().cbgt != null && entry.avgo().cbgt.Count > 0)
				{
					Aspose.Cells.FilterColumnCollection filterColumns = entry.avgo().cbgt;
					for (int j = 0; j < filterColumns.Count; j++)
					{
						Aspose.Cells.FilterColumn byIndex = filterColumns.GetByIndex(j);
						if (byIndex != null)
						{
							AutoFilterRecord filterRecord = new AutoFilterRecord();
							filterRecord.ApplyFilter(byIndex);
							filterRecord.Serialize(writer);
						}
					}
				}
				new EndOfFilterRecord().Serialize(writer);
			}
		}

		/// <summary>
		/// A page-break record is written only when the collection has at least one break; the
		/// overload for vertical breaks follows the same rule.
		/// </summary>
		private void WritePageBreaks(BinaryStreamWriter writer, HorizontalPageBreakCollection breaks)
		{
			if (breaks.Count > 0)
			{
				HorizontalPageBreakRecord breakRecord = new HorizontalPageBreakRecord();
				breakRecord.WriteBreaks(breaks);
				breakRecord.Serialize(writer);
			}
		}

		private void WritePageBreaks(BinaryStreamWriter writer, VerticalPageBreakCollection breaks)
		{
			if (breaks.Count > 0)
			{
				VerticalPageBreakRecord breakRecord = new VerticalPageBreakRecord();
				breakRecord.WritePageBreaks(breaks);
				breakRecord.Serialize(writer);
			}
		}

		/// <summary>
		/// Writes the default column width record and stores its stream offset in the index
		/// record's slot at indexPosition + 16. The position is saved and restored so writing
		/// continues where it left off. Both offsets are cast to uint, so positions must fit in 32
		/// bits.
		/// </summary>
		private void WriteDefaultColumnWidth(BinaryStreamWriter writer, uint indexPosition)
		{
			long position = writer.GetPosition();
			writer.SetPosition((long)(indexPosition + 16));
			writer.WriteUInt((uint)position);
			writer.SetPosition(position);
			// ccvv is truncated to ushort, so a fractional width loses its fraction.
			new UInt16Record((ushort)sheetCells.Columns.ccvv).Serialize(writer);
		}

		private void WriteColumnInfos(BinaryStreamWriter writer)
		{
			// Every item from ccwf() must be a ColumnInfoRecord; the cast throws otherwise.
			foreach (object item in sheetCells.Columns.ccwf())
			{
				((ColumnInfoRecord)item).Serialize(writer);
			}
		}

		private void WriteDataRange(BinaryStreamWriter writer)
		{
			DataRangeRecord dataRangeRecord = new DataRangeRecord();
			// A negative cbnc() leaves the record at its defaults.
			if (sheetCells.cbnc() >= 0)
			{
				dataRangeRecord.SetCodeAndValue(sheetCells.cbnd(), (ushort)sheetCells.cbnc());
			}
			dataRangeRecord.Serialize(writer);
		}

		/// <summary>
		/// Reserves the index record: id 523, a length of 16 + 4 * blockCount, four zero ints, then
		/// one zero int per block. For example, 3 blocks give a length of 28 and 32 bytes in total.
		/// UpdateIndexRecord and WriteDefaultColumnWidth fill these zeros later.
		/// </summary>
		private void WriteIndexRecord(BinaryStreamWriter writer, int blockCount)
		{
			writer.WriteShort((short)523);
			writer.WriteShort((short)(16 + 4 * blockCount));
			writer.WriteInt(0);
			writer.WriteInt(0);
			writer.WriteInt(0);
			writer.WriteInt(0);
			for (int i = 0; i < blockCount; i++)
			{
				writer.WriteInt(0);
			}
		}

		/// <summary>
		/// Fills both placeholders after the cell blocks are written. The dimensions payload at
		/// dimensionsEnd - 14 gets two ints and two shorts, and the last 2 bytes stay zero. The
		/// index gets the same two ints at offsets 8 and 12, and block offsets from offset 20. Each
		/// stored offset is bdqm[j] + dimensionsEnd, so bdqm holds offsets relative to the end of
		/// the dimensions record.
		/// </summary>
		private void UpdateIndexRecord(SheetIndexSource source, BinaryStreamWriter writer, long indexPosition, int dimensionsEnd)
		{
			int position = (int)writer.GetPosition();
			writer.SetPosition((long)(dimensionsEnd - 14));
			writer.WriteInt(source.bdqi);
			writer.WriteInt(source.bdqj);
			writer.WriteShort((short)indexSource.bdqk);
			writer.WriteShort((short)indexSource.bdql);
			writer.SetPosition(indexPosition + 8);
			writer.WriteInt(source.bdqi);
			writer.WriteInt(source.bdqj);
			writer.SetPosition(indexPosition + 20);
			int blockCount = source.bdqm.lxt();
			for (int j = 0; j < blockCount; j++)
			{
				writer.WriteInt(source.bdqm[j] + dimensionsEnd);
			}
			// Restores the end-of-stream position so later records are appended rather than
			// overwriting the index.
			writer.SetPosition((long)position);
		}

		/// <summary>
		/// Starts with a bitmap, clears the bit for each existing column's index (cast to byte),
		/// and writes it. A column range record is added when ccvu is set.
		/// </summary>
		private void WriteColumnBitmap(BinaryStreamWriter writer)
		{
			ExcludedIndexBitmap bitmap = new ExcludedIndexBitmap();
			Aspose.Cells.ColumnCollection columns = sheetCells.Columns;
			for (int i = 0; i < columns.Count; i++)
			{
				Aspose.Cells.Column columnByIndex = columns.GetColumnByIndex(i);
				bitmap.ClearIndexBit((byte)columnByIndex.Index);
			}
			bitmap.Serialize(writer);
			if (sheetCells.Columns.ccvu)
			{
				new ColumnRangeRecord3(sheetCells.Columns.ccwa(), ColumnWidthConverter.PixelsToWidthUnits(worksheets)).Serialize(writer);
			}
		}

		/// <summary>
		/// Merged areas are split into records of at most 1024. For example, 2500 areas produce
		/// calls with (0, 1024), (1024, 2048) and (2048, 2500); exactly 1024 areas produce a single
		/// record.
		/// </summary>
		private void WriteMergedCells(BinaryStreamWriter writer)
		{
			int count = sheetCells.cbmu.Count;
			if (count <= 0)
			{
				return;
			}
			if (count <= 1024)
			{
				new MergeCellsRecord(sheetCells.cbmu).Serialize(writer);
				return;
			}
			int start = 0;
			int end = 1024;
			while (true)
			{
				if (start < count)
				{
					new MergeCellsRecord(sheetCells.cbmu, start, end).Serialize(writer);
					start = end;
					// The last chunk's end is clamped to count; the next pass finds start == count
					// and leaves the loop.
					if (end + 1024 >= count)
					{
						end = count;
						continue;
					}
					end += 1024;
					continue;
				}
				break;
			}
		}

		/// <summary>
		/// Writes conditional formatting, but only when cjbi() is true and the collection is not
		/// empty. Collections with more than 1026 ranges are first split into extra collections.
		/// Each collection's conditions are then ordered by priority. Depending on whether any rule
		/// is applicable, a collection gets a header and per-condition records right away, or its
		/// entries are left for the final loop.
		/// </summary>
		private void WriteConditionalFormatting(BinaryStreamWriter writer)
		{
			if (!worksheet.cjbi())
			{
				return;
			}
			ConditionalFormattingCollection formattings = worksheet.cizf;
			int count = formattings.Count;
			if (count < 1)
			{
				return;
			}
			// Copy options used to clone a collection for each extra chunk of ranges.
			CopyOptions copyOptions = new CopyOptions(CopyMode.None, formattings.ccwy, formattings.ccwy, null);
			int maxRanges = 1026;
			int entryCount = 0;
			for (int i = 0; i < count; i++)
			{
				FormatConditionCollection formatConditionCollection = formattings[i];
				entryCount += formatConditionCollection.Count;
				int rangeCount = formatConditionCollection.RangeCount;
				if (rangeCount <= maxRanges)
				{
					continue;
				}
				// Each extra chunk is a clone with every range outside j to j + chunk passed to
				// cfhz.bzld. For 2500 ranges, the chunk at 1026 gets (2052, 448) and then (0,
				// 1026), and the chunk at 2052 gets only (0, 2052). The original then gets (1026,
				// 1474).
				for (int j = maxRanges; j < rangeCount; j += maxRanges)
				{
					int chunk = rangeCount - j;
					if (chunk > maxRanges)
					{
						chunk = maxRanges;
					}
					FormatConditionCollection formatConditionCollection2 = new FormatConditionCollection(formattings);
					formatConditionCollection2.cfie(formatConditionCollection, copyOptions);
					if (j + chunk < rangeCount)
					{
						formatConditionCollection2.cfhz.bzld(j + chunk, rangeCount - (j + chunk));
					}
					formatConditionCollection2.cfhz.bzld(0, j);
					formattings.ccxb(formatConditionCollection2);
				}
				formatConditionCollection.cfhz.bzld(maxRanges, rangeCount - maxRanges);
			}
			// Sized from the condition counts summed above; entryCount is then reused as the fill
			// position.
			FormatConditionEntry[] entries = new FormatConditionEntry[entryCount];
			entryCount = 0;
			for (int k = 0; k < count; k++)
			{
				FormatConditionCollection formatConditionCollection3 = formattings[k];
				int ruleCount = 0;
				int start = entryCount;
				int conditionCount = formatConditionCollection3.Count;
				// Insertion sort by priority (adns.cfgy) within one collection; entries with equal
				// priority keep their original order. While earlier entries shift right, their
				// adnt counters (when not -1) go up by one, and the new entry takes adnt 0 or the
				// previous entry's adnt + 1. For example, priorities 3, 1, 2 end up ordered 1, 2,
				// 3.
				for (int l = 0; l < conditionCount; l++)
				{
					FormatConditionEntry entry = new FormatConditionEntry(k, formatConditionCollection3[l], ruleCount);
					if (l == 0)
					{
						entries[entryCount++] = entry;
					}
					else
					{
						int priority = entry.adns.cfgy;
						FormatConditionEntry previous = entries[start + l - 1];
						if (priority < previous.adns.cfgy)
						{
							if (previous.adnt > -1)
							{
								previous.adnt++;
							}
							int position = l - 2;
							while (position > -1)
							{
								previous = entries[start + position];
								if (priority >= previous.adns.cfgy)
								{
									break;
								}
								if (previous.adnt > -1)
								{
									previous.adnt++;
								}
								position--;
							}
							if (position < 0)
							{
								position = 0;
								if (entry.adnt > -1)
								{
									entry.adnt = 0;
								}
							}
							else
							{
								position++;
								if (entry.adnt > -1)
								{
									entry.adnt = previous.adnt + 1;
								}
							}
							// Shifts the tail of this collection's entries one slot right to open
							// the insertion slot.
							Array.Copy(entries, start + position, entries, start + position + 1, entryCount - (start + position));
							entries[start + position] = entry;
							entryCount++;
						}
						else
						{
							entries[entryCount++] = entry;
						}
					}
					if (entry.IsRuleApplicable())
					{
						ruleCount++;
					}
				}
				// Collections with at least one applicable rule get a header and one icon record
				// per applicable entry. Their entries stay for the final loop unless every entry
				// is applicable and none is data-required, in which case they are dropped.
				if (ruleCount >= 1)
				{
					ConditionalFormatRecord2 formatRecord = new ConditionalFormatRecord2();
					formatRecord.WriteRecord(formatConditionCollection3, ruleCount, k);
					formatRecord.Serialize(writer);
					bool allDataRequired = true;
					for (int m = 0; m < conditionCount; m++)
					{
						FormatConditionEntry current = entries[start + m];
						if (current.IsRuleApplicable())
						{
							FormatIconRecord iconRecord = new FormatIconRecord();
							iconRecord.bbym(current);
							iconRecord.Serialize(writer);
							if (allDataRequired && current.IsDataRequired())
							{
								allDataRequired = false;
							}
						}
						else
						{
							allDataRequired = false;
						}
					}
					if (allDataRequired)
					{
						entryCount = start;
					}
				}
				else
				{
					// With no applicable rule, a collection is written directly, except when its
					// first condition is a custom icon set. Its entries are removed from the final
					// list in either case.
					if (formatConditionCollection3[0].Type != FormatConditionType.IconSet || formatConditionCollection3[0].IconSet.Type != IconSetType.CustomSet)
					{
						ConditionalFormatRecordWriter recordWriter = new ConditionalFormatRecordWriter();
						recordWriter.WriteConditionalFormats(formatConditionCollection3, formatConditionCollection3.Count, k);
						recordWriter.Serialize(writer);
						for (int n = 0; n < conditionCount; n++)
						{
							ConditionalFormatWriter3 conditionWriter = new ConditionalFormatWriter3();
							conditionWriter.WriteConditionRecord(entries[start + n]);
							conditionWriter.Serialize(writer);
						}
					}
					entryCount = start;
				}
			}
			// Entries kept from the loops above get a trailing record. Applicable ones carry the
			// condition itself; the rest carry their index and then a condition record.
			for (int index = 0; index < entryCount; index++)
			{
				FormatConditionEntry remaining = entries[index];
				BiffFormatRecord biffRecord = new BiffFormatRecord();
				if (remaining.IsRuleApplicable())
				{
					biffRecord.SerializeFormatCondition(remaining);
					biffRecord.Serialize(writer);
					continue;
				}
				biffRecord.SerializeIndex(remaining.index);
				biffRecord.Serialize(writer);
				ConditionalFormatWriter3 conditionWriter2 = new ConditionalFormatWriter3();
				conditionWriter2.WriteConditionRecord(remaining);
				conditionWriter2.Serialize(writer);
			}
		}

		/// <summary>
		/// Only hyperlinks with a non-empty address are written, and a screen tip record follows
		/// only when the tip text is non-empty.
		/// </summary>
		private void WriteHyperlinks(BinaryStreamWriter writer)
		{
			if (worksheet.ciyd == null || worksheet.ciyd.Count == 0)
			{
				return;
			}
			for (int i = 0; i < worksheet.ciyd.Count; i++)
			{
				Aspose.Cells.Hyperlink hyperlink = worksheet.ciyd[i];
				if (!string.IsNullOrEmpty(hyperlink.Address))
				{
					new HyperlinkRecord(hyperlink.Area, hyperlink.cfps, hyperlink.Address, hyperlink).Serialize(writer);
					if (!string.IsNullOrEmpty(hyperlink.ScreenTip))
					{
						CellRangeTextRecord screenTipRecord = new CellRangeTextRecord();
						screenTipRecord.WriteRangeText(hyperlink.Area, hyperlink.ScreenTip);
						screenTipRecord.Serialize(writer);
					}
				}
			}
		}

		/// <summary>
		/// For sheets with an auto filter, writes an optional int value when cbhe() is true, then a
		/// short record holding cbhg(). Then come the filter column records, skipping null slots,
		/// and the filter's sort records.
		/// </summary>
		private void WriteAutoFilter(BinaryStreamWriter writer)
		{
			if (!worksheet.HasAutofilter)
			{
				return;
			}
			if (worksheet.AutoFilter.cbhe())
			{
				writer.WriteInt(155);
			}
			writer.WriteTruncatedShort(157);
			writer.WriteTruncatedShort(2);
			writer.WriteUShort((ushort)worksheet.AutoFilter.cbhg());
			if (worksheet.AutoFilter.cbgt != null && worksheet.AutoFilter.cbgt.Count > 0)
			{
				// When cbgs is set, Refresh runs before the filter columns are read, so the
				// records come from the refreshed filter.
				if (worksheet.AutoFilter.cbgs)
				{
					worksheet.AutoFilter.Refresh();
				}
				Aspose.Cells.FilterColumnCollection filterColumns = worksheet.AutoFilter.cbgt;
				for (int i = 0; i < filterColumns.Count; i++)
				{
					Aspose.Cells.FilterColumn byIndex = filterColumns.GetByIndex(i);
					if (byIndex != null)
					{
						AutoFilterRecord filterRecord = new AutoFilterRecord();
						filterRecord.ApplyFilter(byIndex);
						filterRecord.Serialize(writer);
					}
				}
			}
			WriteSortRecords(worksheet.AutoFilter.cbha(), writer);
		}

		/// <summary>
		/// Writes nothing for a null sorter or one without keys. Otherwise it writes a header for
		/// the whole sort area and then one record per key, each limited to that key's row or
		/// column. For example, a top-to-bottom sort over rows 2–10 and key index 3 gives rows 2–10
		/// of column 3.
		/// </summary>
		private void WriteSortRecords(Aspose.Cells.DataSorter sorter, BinaryStreamWriter writer)
		{
			if (sorter == null || sorter.Keys.Count <= 0)
			{
				return;
			}
			CellArea sortArea = sorter.cddd();
			SortRecordWriter sortWriter = new SortRecordWriter();
			sortWriter.WriteSortRecord(sorter, sortArea);
			sortWriter.Serialize(writer);
			foreach (Aspose.Cells.DataSorterKey key in sorter.Keys)
			{
				SortRecordBuilder builder = new SortRecordBuilder();
				CellArea keyArea = default(CellArea);
				// When sorting left to right, the key index is a row spanning the sort columns;
				// otherwise it is a column spanning the sort rows.
				if (sorter.SortLeftToRight)
				{
					keyArea.StartRow = key.Index;
					keyArea.EndRow = key.Index;
					keyArea.StartColumn = sortArea.StartColumn;
					keyArea.EndColumn = sortArea.EndColumn;
				}
				else
				{
					keyArea.StartRow = sortArea.StartRow;
					keyArea.EndRow = sortArea.EndRow;
					keyArea.StartColumn = key.Index;
					keyArea.EndColumn = key.Index;
				}
				builder.BuildSortRecord(key, keyArea);
				builder.Serialize(writer);
			}
		}
	}
}
