/*
 * Serializes one worksheet into a BIFF8 record stream. The sequence is BOF, the sheet settings,
 * the cell block, the trailing sheet features and then EOF. Write drives the whole sequence. It
 * reserves zero-filled INDEX and dimension records before the settings and cells are written. Once
 * the cell data is out, WriteDefColWidth and UpdateGatheredData seek back into those reserved
 * bytes and patch in real offsets and row/column bounds. The writer also swaps the Cells
 * column-style and column-width accessors and the row height model for the duration of the write,
 * and restores them in a finally block.
 */
namespace Aspose.Cells.Xls
{
	using System;
	using System.IO;
	using System.Collections;
	using Aspose.Cells.Record;
	using Aspose.Cells.Tables;
	using System.Drawing;

	using Aspose.Cells.Rendering;
	using Aspose.Cells.Pivot;
	using Aspose.Cells.CellsSs;

	using Aspose.Cells.Drawing;
	using Aspose.Cells.Properties;
	using Aspose.Cells.Internal;
	using Aspose.Cells.Internal.Porting;

	using System.Text;
	

	/// <summary>
	/// Writes the records of a single worksheet. Each instance is bound to one sheet and is driven
	/// through Write, which must be the entry point because the other writers depend on state that
	/// Write sets.
	/// </summary>
	internal class XlsWorksheetWriter
	{
	    [CXXRawPointerMember]
		
		private Worksheet _sheet;
        [CXXRawPointerMember]
		private Cells _cells;
        [CXXRawPointerMember]
		private Workbook _workbook;
        [CXXRawPointerMember]
		private WorksheetCollection _wss;
        [CXXRawPointerMember]
		private XlsCellsDataWriter _cellsData;
        [CXXRawPointerMember]
		private SaveOptions _SaveOptions;
        [CXXRawPointerMember]
		private System.IO.Stream ctlsStream;

		/// <summary>
		/// Supplied by the caller of Write and possibly null. WriteAfterCells creates one lazily if
		/// query tables need it.
		/// </summary>
		private Biff8OutStream _biff8OutStream;

		/// <summary>
		/// Version byte handed to XlsQueryTableWriter. Write replaces it with byte 13 of the BOF
		/// record data before any query table is written.
		/// </summary>
		private byte verLastXLSaved = (byte)3;

		/// <summary>
		/// Caches the sheet's Cells, Workbook and WorksheetCollection so later writers don't repeat
		/// the lookups. ctlsStream is only passed through to MsoDrawingWriter.
		/// </summary>
		internal XlsWorksheetWriter(Worksheet sheet, XlsCellsDataWriter cellsData, SaveOptions saveOptions, System.IO.Stream ctlsStream)
		{
			_sheet = sheet;
			_cells = _sheet.Cells;
			_workbook = sheet.InnerWorkbook;
			_wss = _workbook.Worksheets;
			_cellsData = cellsData;
			_SaveOptions = saveOptions;
			this.ctlsStream = ctlsStream;
		}

		/// <summary>
		/// Order matters here. The INDEX placeholder must exist before WriteBeforeCells, because
		/// WriteDefColWidth patches it. The dimension placeholder must sit directly before the cell
		/// data, because UpdateGatheredData finds it by stepping 14 bytes back from the cell start.
		/// If an exception escapes, the accessors are still restored, but no EOF is written.
		/// </summary>
		internal void Write(DataOutStream stream, Biff8OutStream biffOutStream)
		{
			_biff8OutStream = biffOutStream;

			//First output BOF
			BOFRecord bof_record = new BOFRecord(_sheet.Type);

			// Read from the freshly built BOF so that the query table writer later sees the same
			// version the BOF carries.
			verLastXLSaved = bof_record.Data[13]; // set version

			bof_record.WriteRecord(stream);
			// Captured once so that the try and finally blocks agree on whether the pixel-based
			// accessors were installed, even if shapes change during writing.
			bool hasShapes= _sheet.HasShapes;
		    try
            {
                // Temporarily replaces the column style accessor. RecoverColumnStyleAccessor in
                // the finally block puts the normal one back whether or not writing succeeds.
                _cells.ColumnStyleAccessor = new ColumnStyleAccessorImmutable(_cells, -1, 255);
                if (hasShapes)
                {
                    // Installed only for sheets with shapes. The pixel width accessor and pixel
                    // row height cache are undone in finally under the same hasShapes test.
                    _cells.ColumnWidthAccessor=new ColumnWidthAccessorImmutablePixelBased(_cells, 255);
                    _cells.Rows.BuildRowHeightCache(RowHeightModelUnitType.Pixel);
                }
                //Special for auditing formula ...
                if (_workbook.Settings.FormulaSettings.HasUnCalculated)
                {
                    // Raw, pre-encoded bytes written only when the formula settings report
                    // uncalculated formulas.
                    stream.WriteData(new byte[] {0x5E, 0x00, 0x02, 0x00, 0x00, 0x00 });
                }

                // Stream offset of the INDEX record header. WriteDefColWidth writes at this
                // position plus 16, and UpdateGatheredData writes at plus 8 and plus 20.
                long indexPosition = stream.GetCurStreamPos();
                 //First write a placeholder for INDEX. We'll recalculate the values after we know stream's offset
                WriteIndexPlaceholder(stream, _cellsData._dbcellPosList.Count);
                // Then output to the left of CELLS block.
                WriteBeforeCells(stream, indexPosition);

                //WriteData to underlining streams.
                // Output it centrally after CELLS block.
                // OK, then the beginning part of DBCELL and ROW blocks
                stream.WriteShort(0x0200);
                // The 14-byte payload is left zeroed here. UpdateGatheredData later seeks to
                // cellsPosition minus 14 and fills 12 of those bytes with the first row, last row
                // (ints), first column and last column (shorts); the last 2 bytes stay zero.
                stream.WriteShort(0x000E);
                //DBCELL
                for (int i = 0; i < 14; i++)
                {
                    stream.WriteByte(0);
                }

                // Start of the cell data. The DBCELL positions gathered by the cell writer are
                // relative to this point, and UpdateGatheredData adds it back to get stream
                // offsets.
                var cellsPosition = (int) stream.GetCurStreamPos();
                // Then write cells' (excludes (Note & hyperlinks)) offset point from stream start point

                _cellsData.WriteData(stream);
                //ReContinue write INDEX record;

                UpdateGatheredData(_cellsData, stream, indexPosition, cellsPosition);
                // Then output to the right of CELLS block.
                WriteAfterCells(stream); 
                // Clearing happens after every record for the sheet has been produced, so the cell
                // content is released only once it is no longer needed.
                if(_SaveOptions.ClearData)
                {
                    _cells.Clear();
                }
            }
            finally
		    {
                // Runs on both success and failure, so Cells always leaves this method with its
                // normal accessors again.
                _cells.RecoverColumnStyleAccessor();
                if (hasShapes)
		        {
                    _cells.RecoverColumnWidthAccessor();
                    _cells.Rows.RecoverRowHeightAccessor();
		        }
		    }
		    //The last EOF
		    EOFRecord eof_record = new EOFRecord();
		    // Written outside the finally block, so a failed write ends the stream without EOF.
		    eof_record.WriteRecord(stream);
		}

		/// <summary>
		/// Writes the calculation, print, outline, page setup, background, protection, column and
		/// filter/sort records that precede the cell block. Most simple records follow the pattern
		/// record id, payload length, payload. indexPosition is needed only so the default column
		/// width offset can be patched into INDEX.
		/// </summary>
		internal void WriteBeforeCells(DataOutStream stream, long indexPosition)
		{
			//CALCMODE
			FormulaSettings fs = _sheet.InnerWorkbook.m_settings.InnerFormulaSettings;

			// CALCMODE header: id, then a 2-byte payload length.
			stream.WriteShort(0x000D);
			stream.WriteShort(0x0002);

			// AutomaticExceptTable maps to 2 and Manual to 0. Every other mode, automatic
			// included, falls into default and is written as 1.
			switch(fs.CalculationMode)
			{
				case CalcModeType.AutomaticExceptTable:
					stream.WriteUShort(0x0002);
					break;
				case CalcModeType.Manual:
					stream.WriteShort(0x0000);
					break;
				default:
					stream.WriteShort(0x0001);
					break;
			}

			//CALCCOUNT
			stream.WriteShort(0x000C);
			stream.WriteShort(0x0002);
			// The cast keeps only the low 16 bits, so a MaxIteration above 65535 wraps rather than
			// failing.
			stream.WriteUShort((ushort)fs.MaxIteration);

			//REFMODE
			stream.WriteShort(0x000F);
			stream.WriteShort(0x0002);
			// The flag is inverted relative to the property: R1C1 style writes 0 and A1 style
			// writes 1.
			stream.WriteShort((fs.IsR1C1ReferenceStyle)?(short)0x0000:(short)0x0001);

			//ITERATION
			stream.WriteShort(0x0011);
			stream.WriteShort(0x0002);

			if (fs.EnableIterativeCalculation)
				stream.WriteShort(0x0001);
			else
				stream.WriteShort(0x0000);

			//DELTA
			stream.WriteShort(0x0010);
			// DELTA carries an 8-byte double, hence the length of 8.
			stream.WriteShort(0x0008);
			stream.WriteDouble(fs.MaxChange);

			//SAVERECALC
			stream.WriteShort(0x005F);
			stream.WriteShort(0x0002);

			if (fs.CalculateOnSave)
				stream.WriteShort(0x0001);
			else
				stream.WriteShort(0x0000);

            // The same PageSetup instance feeds every print-related record below, down to
            // HeaderFooterRecord.
            Cells cells = _sheet.Cells;
            PageSetup pageSetup = cells.PageSetup;

			//PRINTHEADERS
			stream.WriteShort(0x002A);
			stream.WriteShort(0x0002);
            if (pageSetup.PrintHeadings) stream.WriteShort(0x0001); else stream.WriteShort(0x0000);


			//PRINTGRIDLINES
			stream.WriteShort(0x002B);
			stream.WriteShort(0x0002);

			if (pageSetup.PrintGridlines)
				stream.WriteShort(0x0001);
			else
				stream.WriteShort(0x0000);			

			//GRIDSET
			stream.WriteShort(0x0082);
			stream.WriteShort(0x0002);
			// Always written with the value 1, independent of any sheet setting.
			stream.WriteShort(0x0001);

			// The outline gutter record is emitted only when rows or columns are grouped. Each
			// axis is filled in independently.
			if (cells.MaxGroupColumnsLevel > 0 || cells.MaxGroupRowsLevel > 0)
			{
				GutsRecord guts_record = new GutsRecord();
                if (cells.MaxGroupColumnsLevel > 0)
				{
                    // Gutter size grows by 12 pixels per outline level on top of 17. For example,
                    // MaxGroupColumnsLevel 2 gives 41 pixels and an outline level byte of 3.
                    guts_record.SetAbovePixel((ushort)(17 + cells.MaxGroupColumnsLevel * 12));
                    guts_record.SetColumnoutlineLevel((byte)(cells.MaxGroupColumnsLevel + 1));
				}
                if (cells.MaxGroupRowsLevel > 0)
				{
                    guts_record.SetLeftPixel((ushort)(17 + cells.MaxGroupRowsLevel * 12));
                    guts_record.SetRowoutlineLevel((byte)(cells.MaxGroupRowsLevel + 1));
				}
				guts_record.WriteRecord(stream);
			}

			//DEFROWHEIGHT
			WriteDefRowHeight(stream);

			//WSBOOL
			stream.WriteInt(131201);
			// Starts from the sheet's stored option bits, then forces the bits that this writer
			// derives from page setup, sheet type and outline settings, so those properties always
			// win over the stored bits.
			byte[] wsbb = BitConverter.GetBytes(_sheet.WsBoolOptions);
            // Bit 0 of the second byte is cleared for percent scaling and set otherwise, such as
            // for fit-to-pages scaling.
            if (pageSetup.IsPercentScale)
				wsbb[1] &=0xfe;
			else
				wsbb[1] |= 0x1;
			// Dialog sheets additionally get bit 0x10 of the first byte. Other sheet types keep
			// whatever that bit held in WsBoolOptions.
			if(_sheet.Type == SheetType.Dialog)
			{
				wsbb[0] |= 16;
			}
			// Bits 0x40 and 0x80 of the first byte are both set or cleared explicitly from the
			// outline summary directions, so stale values in WsBoolOptions are overwritten.
			if (_sheet.m_Outline._SummaryRowBelow)

				wsbb[0] |= 0x40;
			else
				wsbb[0] &= 0xbf;

			if (_sheet.m_Outline._SummaryColumnRight)
				wsbb[0] |= 0x80;
			else
				wsbb[0] &= 0x7f;

			stream.WriteData(wsbb);

			// Both page break writers emit nothing for empty collections.
			WriteHPageBreak(stream, _sheet.InnerHorizontalPageBreaks);

			WriteVPageBreak(stream, _sheet.InnerVerticalPageBreaks);    

			//HEADER ,FOOTER
			HeaderRecord headerRecord = new HeaderRecord(true);
            headerRecord.Set(pageSetup.headerScripts);
			headerRecord.WriteRecord(stream);
			HeaderRecord footerRecord = new HeaderRecord(false);
            footerRecord.Set(pageSetup.footerScripts);
			footerRecord.WriteRecord(stream);

			//HCENTER
			stream.WriteShort(0x0083);
			stream.WriteShort(0x0002);
            if (pageSetup.CenterHorizontally) stream.WriteShort(0x0001); else stream.WriteShort(0x0000);

			//VCENTER
			stream.WriteShort(0x0084);
			stream.WriteShort(0x0002);
            if (pageSetup.CenterVertically) stream.WriteShort(0x0001); else stream.WriteShort(0x0000);

			//LeftMargin
			if (pageSetup.LeftMargin >= 0)
			{
				stream.WriteShort(0x0026);
				stream.WriteShort(0x0008);
                stream.WriteDouble(pageSetup.LeftMarginInch);
			}

			//RightMargin
            if (pageSetup.RightMargin >= 0)
			{
				stream.WriteShort(0x0027);
				stream.WriteShort(0x0008);
                stream.WriteDouble(pageSetup.RightMarginInch);
			}

			//Top Margin
            if (pageSetup.TopMargin >= 0)
			{
				stream.WriteShort(0x0028);
				stream.WriteShort(0x0008);
                stream.WriteDouble(pageSetup.TopMarginInch);
			}

			//Bottom
            if (pageSetup.BottomMargin >= 0)
			{
				stream.WriteShort(0x0029);
				stream.WriteShort(0x0008);
                stream.WriteDouble(pageSetup.BottomMarginInch);
			}

			//PLS
			if (pageSetup.PrinterSettings != null)
			{
				PLSRecord pls_record = new PLSRecord();
                pls_record.SetPls(pageSetup.PrinterSettings);
				pls_record.WriteRecord(stream);
			}

			//SETUP
			SetupRecord setupRecord = new SetupRecord();
            setupRecord.SetData(pageSetup.CreateSetupData());
			setupRecord.WriteRecord(stream);
			
			//HeaderFooter
			HeaderFooterRecord hfRecord = new HeaderFooterRecord();
            // The main sheet passes null for the second argument. Custom views pass their GUID
            // bytes instead.
            hfRecord.SetPageSetup(pageSetup, null);
			hfRecord.WriteRecord(stream);
            
            //Extended Data 2007
			object background = _sheet.GetInternalBackground();
			// The background may be held as an ArrayList of pre-encoded byte arrays, which are
			// written verbatim, or as raw image bytes, which are wrapped in a BackgroundRecord.
			// Any other object type is silently skipped.
			if (background != null)
			{
				if (background is ArrayList)
				{
					ArrayList bgData = (ArrayList)background;
					foreach(byte[] dt in bgData)
					{
						stream.WriteData(dt);
					}
				}
				else if (background is byte[])
				{
					BackgroundRecord bgRecord = new BackgroundRecord();
					bgRecord.SetImageData((byte[])background);
					bgRecord.WriteRecord(stream);
				}
			}

			// Custom Po...
			if (_sheet.HasCustomProperties)
			{
				// One BigNameRecord is written per custom property, in collection order.
				for(int i = 0; i < _sheet.m_CustomProperties.Count; i++)
				{
					CustomProperty cp = _sheet.m_CustomProperties[i];
					BigNameRecord bnRecord = new BigNameRecord(cp);
					bnRecord.WriteRecord(stream);
				}
			}


			// Each editing permission that is denied gets its own 2-byte record with the value 1.
			// needProtect tracks whether at least one was written.
			if (_sheet.m_Protection != null)
			{
				bool needProtect = false;
                //content
                if (!_sheet.m_Protection.AllowEditingContent)
                {
                    stream.WriteShort(0x12);
                    stream.WriteShort(0x2);
                    stream.WriteShort(0x1);
                    needProtect = true;
                }
				//scenario
                if (!_sheet.m_Protection.AllowEditingScenario)
                {
                    stream.WriteShort(0xDD);
                    stream.WriteShort(0x2);
                    stream.WriteShort(0x1);
                    needProtect = true;
                }
				//oject
                if (!_sheet.m_Protection.AllowEditingObject)
                {
                    stream.WriteShort(0x63);
                    stream.WriteShort(0x2);
                    stream.WriteShort(0x1);
                    needProtect = true;
                }
				//protection
				if (needProtect && _sheet.m_Protection.XlsHashPassword!=0)
				{
					stream.WriteShort(0x13);
					stream.WriteShort(0x2);
					stream.WriteData(BitConverter.GetBytes((Int16)_sheet.m_Protection.HashPassword));
				}
			}

			//write default column width
			if (cells.Columns.DefaultWidth >= 0)
			{
				// The cast truncates indexPosition to 32 bits, matching the uint slot patched into
				// INDEX. If DefaultWidth is negative, the slot keeps the zero written by the
				// placeholder.
				WriteDefColWidth(stream, (uint)indexPosition);
			}

			//write col infos
            WriteColInfo(stream);

			// Scenarios
			if(_sheet.m_Scenarios != null && _sheet.m_Scenarios.Count > 0)
			{
				// One manager record precedes the individual scenario records, one per scenario,
				// in collection order.
				ScenarioManagerRecord mngrRecord = new ScenarioManagerRecord(_sheet.m_Scenarios);
				mngrRecord.WriteRecord(stream);
				for(int y = 0; y < _sheet.m_Scenarios.Count; y++)
				{
					ScenarioRecord sRecord = new ScenarioRecord(_sheet.m_Scenarios[y]);
					sRecord.WriteRecord(stream);
				}

			}

			// The auto filter block also writes its own sort records through WriteSort,
			// independently of the sheet-level sorter handled below.
			WriteAutoFilter(stream);

            //Sorter

			bool hasSortData = false;
            if (_sheet.m_sorter != null)
            {
                SortRecord sortrecord = new SortRecord();
                // The SortRecord is written only when SetDataSorter accepts the sorter. The
                // SortData/SortCond records depend separately on HasSortData, so they can appear
                // even when SetDataSorter returned false.
                if (sortrecord.SetDataSorter(_sheet.m_sorter))
                {
                    sortrecord.WriteRecord(stream);
                }
                hasSortData = sortrecord.HasSortData;
            }

			if(hasSortData)
			{
				WriteSort(_sheet.m_sorter, stream);
			}
        }


		/// <summary>
		/// Writes everything that follows the cell block, in a fixed record order: drawings, notes,
		/// pivot tables, views, widths, custom views, merges, conditional formats, hyperlinks,
		/// validations, phonetic info, query tables, code name, XML maps, protection, tables, error
		/// checks, edit ranges and tab color.
		/// </summary>
		internal void WriteAfterCells(DataOutStream stream)
		{
			//MsoDrawing - 加载图形(Shape)
			if (_sheet.HasShapes)
			{
                // Shape drawing data goes first among the trailing records. The pixel width and
                // height accessors that Write installed for sheets with shapes are still active at
                // this point.
                MsoDrawingWriter msoDrawWriter = new MsoDrawingWriter(_wss, _sheet,  _sheet.m_Shapes, stream, _SaveOptions, ctlsStream);
				msoDrawWriter.WriteData(_SaveOptions);
			}

            if (_sheet.Cells.PageSetup.GetInternalShapes() != null && _sheet.Cells.PageSetup.GetInternalShapes().Count != 0)
			{
				HFPictureRecord hfPicture = new HFPictureRecord();
                hfPicture.SetMsoDrawing(_cells.PageSetup.GetInternalShapes());
				hfPicture.WriteMsoDrawing(stream);
			}	


			//Comment(s)
			CommentCollection comments = _sheet.m_Comments;
			// Only comments flagged HasNote produce a NOTE record. Row is cast to ushort and
			// column to byte, so values beyond those ranges are truncated.
			if (_sheet.m_Comments.Count > 0)
			{
				foreach(Comment comment in comments)
				{
					if(!comment.HasNote)
						continue;
					NoteRecord note = new NoteRecord();
					note.SetNote(
						(ushort)comment.Row, 
						(byte)comment.Column, 
						(ushort)comment.CommentShape.DrawingId, 
						comment.IsVisible, 
						comment._Author);
					note.WriteRecord(stream);
				}

			}

			if (_sheet.HasPivotTable)
			{
				//Write Pivot Tables' records
                foreach(Aspose.Cells.Pivot.PivotTable pt in _sheet.m_PivotTables)
				{
                    // Each pivot table is serialized by its own writer, in collection order.
                    PivotTableWriter ptWriter = new PivotTableWriter(pt);
					ptWriter.Write(stream);
				}
            }


            WorksheetViewCollection views = _sheet.Views;
            // Every sheet view gets its own Window2, optional zoom, optional page layout, optional
            // pane and selection records, written in that order.
            foreach (WorksheetView wsv in views)
            {
                //Window2 record
                Window2Record window2Record = new Window2Record();
                window2Record.SetOption(wsv);
                window2Record.WriteRecord(stream);

                //CA 2007
                if (wsv.Zoom != 100)
                {
                    SCLRecord sclRecord = new SCLRecord(wsv.Zoom);
                    sclRecord.WriteRecord(stream);
                }

                if (wsv.ViewType == ViewType.PageLayoutView)
                {
                    PLVRecord plvRecord = new PLVRecord();
                    plvRecord.SetOptions(wsv);
                    plvRecord.WriteRecord(stream);
                }

                if(wsv._Panes != null)
                {
                    PaneRecord paneRecord = new PaneRecord();
                    // The same Panes data is encoded as frozen panes or as a split, depending on
                    // IsPaneFrozen.
                    if (wsv.IsPaneFrozen)
                    {
                        paneRecord.SetPanes(wsv._Panes);
                    }
                    else
                    {
                        paneRecord.SetSplit(wsv._Panes);
                    }
                    paneRecord.WriteRecord(stream);
                }

                SelectionCollection selections = wsv._Selections;
                if (selections != null && selections.Count > 0)
                {
                    foreach (Selection slt in selections)
                    {
                        SelectionRecord srec = new SelectionRecord();
                        srec.SetSelection(slt);
                        srec.WriteRecord(stream);
                    }
                }
            }
            // Written after all the view records, so the GCW and standard width records follow the
            // last selection.
            WriteWidthRecords(stream);

            //Write CustomSheetView data...
            if (_sheet.m_CViews != null)
            {
                WriteCustomView(stream);
            }


			//WriteData merge cell records
			WriteMergeCellRecord(stream);

			//CF
		    WriteConditionalFormatttings(stream);

            //HLINK
			WriteHLinkRecord(stream);


			// Each validation is converted first. Only those whose CreateData succeeds are kept,
			// so the DVAL count and the DV records agree.
			ArrayList dvRecordList = new ArrayList();
            if (_sheet.m_Validations.Count != 0)
			{
				int areaCount = 0;
			    for (int i = 0; i < _sheet.m_Validations.Count; i++)
			    {
			        Validation validation = _sheet.m_Validations[i];
			        DVRecord dvRec = new DVRecord(_sheet);
			        if (dvRec.CreateData(validation))
			        {
			            dvRecordList.Add(dvRec);
			            // Counts how many area batches each validation needs, rounding up. For
			            // example, AreaCount 10 with MaxAreaCount 4 adds 2, and the remainder of 2
			            // adds 1 more, giving 3.
			            areaCount += dvRec.AreaCount/dvRec.MaxAreaCount;
			            if (dvRec.AreaCount%dvRec.MaxAreaCount != 0)
			            {
			                areaCount++;
			            }
			        }
			    }
			    // If no validation produced data, neither DVAL nor any DV record is written.
			    if (areaCount > 0)
				{
					//WriteData dvalRecord
					DVALRecord dvalRec = new DVALRecord();
					dvalRec.CreateData(_sheet.m_Validations, areaCount);
					dvalRec.WriteRecord(stream);

					//WriteData dvRecords
					for (int i = 0; i < dvRecordList.Count; i++) 
					{
						DVRecord dvRec = (DVRecord)dvRecordList[i];
						// A DV record is written again for each time SetAreas returns true, so one
						// validation can span several records.
						while(dvRec.SetAreas())
						{
							dvRec.WriteRecord(stream);
						}
					}
				}
			}

			if (_cellsData._PhoneticInfo != null)
			{
				PhoneticInfoRecord phoneticInfoRecord = new PhoneticInfoRecord();
				phoneticInfoRecord.WriteRecord(_cellsData._PhoneticInfo, stream);
			}

			// Query Tables
			if(_sheet.m_QueryTables != null && _sheet.m_QueryTables.Count > 0)
			{
				for(int i = 0; i < _sheet.m_QueryTables.Count; i++)
				{
					QueryTable qTable = _sheet.m_QueryTables[i];
					// Created lazily over the same DataOutStream when the caller passed no BIFF8
					// stream. Later query tables reuse it.
					if (_biff8OutStream == null)
					{
						_biff8OutStream = new Biff8OutStream(stream, 8224); 
					}
					XlsQueryTableWriter wkrQueryTable = new XlsQueryTableWriter(_workbook,qTable, _biff8OutStream, verLastXLSaved);
					wkrQueryTable.Write();
				}
			}

            //Codename
            if (!string.IsNullOrEmpty(_sheet.m_CodeName))
            {
                CodeNameRecord codeNameRecord = new CodeNameRecord();
                codeNameRecord.SetName(_sheet.m_CodeName);
                codeNameRecord.WriteRecord(stream);
            }

			//Extened Data
            if (_sheet.XmlMapList != null)
			{
                foreach (byte[] dt in _sheet.XmlMapList)
				{
					stream.WriteData(dt);
				}
			}

			if (_sheet.m_Protection != null)
			{
                Record0867 prorecord = new Record0867();
                prorecord.SetProtection(_sheet.m_Protection);
                prorecord.WriteRecord(stream);

			}
            //Write 12 recorgs for list... 
            WriteTables(stream);
            //Write error checking records for Worksheet...
            if (_sheet.m_ErrorCheckOptions != null && _sheet.m_ErrorCheckOptions.Count > 0)
            {
                for (int i = 0; i < _sheet.m_ErrorCheckOptions.Count; i++)
                {
                    FeatRecord cek = new FeatRecord();
                    cek.Set(_sheet.m_ErrorCheckOptions[i]);
                    cek.WriteRecord(stream);
                }
            }


			if (_sheet.AllowEditRanges != null)
			{
			    ProtectedRangeCollection protectedRanges = _sheet.AllowEditRanges;
			    for(int i =0; i < protectedRanges.Count; i++)
				{
				    ProtectedRange protectedRange = protectedRanges[i];
				    Record0868 record868 = new Record0868();
				    record868.SetEditRange(protectedRange);
				    record868.WriteRecord(stream);
				}					
			}

            // Tab color is written only when it is not automatic. Index 64 is handled separately:
            // the display color is matched to the nearest palette entry, and both that index and
            // the palette entry's ARGB value go into the record.
            if (!_sheet.TabInternalColor.InnerAuto) 
            {
                int colorIndex = _sheet.TabColorIndex;
                if (colorIndex!=64)
                {
                    SheetExtRecord sheetExt =new SheetExtRecord(colorIndex,_sheet.TabInternalColor);
                    sheetExt.WriteRecord(stream);
                }
                else if (colorIndex == 64)
                {
                    Color color = _sheet.TabInternalColor.GetDisplayColor(_sheet.InnerWorkbook);
                    int match = _sheet.Sheets.Palette.MatchColor(color);
                    int value = _sheet.Sheets.Palette.GetColor(match).ToArgb();

                    SheetExtRecord sheetExt =new SheetExtRecord(match,value,_sheet.TabInternalColor);
                    sheetExt.WriteRecord(stream);
                }
            }

        }

        /// <summary>
        /// Writes table-related feature records. One Record0871 precedes all of them, and it is
        /// written only if the sheet has list objects or single XML cells. Each list object
        /// produces a Feature11 record, a block-level List12, any per-column filter records, then
        /// style and display-name List12 records.
        /// </summary>
        private void WriteTables(DataOutStream stream)
        {
            if (_sheet.HasListObject || (_sheet.mTableSingleCells != null && _sheet.mTableSingleCells.Count != 0))
            {
                ListObjectCollection listObjects = _sheet.m_ListObjects;
                Record0871 record0871 = new Record0871();
                record0871.WriteRecord(stream);

                if (listObjects != null && listObjects.Count > 0)
                {
                    for (int i = 0; i < listObjects.Count; i++)
                    {
                        ListObject listObject = listObjects[i];

                        // Each list object's feature record is built before its filter records.
                        // The per-column AutoFilterRecord objects are read back from this record's
                        // FilterColumnData once it has been written.
                        Feature11Record feat11Record = new Feature11Record(2162);
                        feat11Record.SetListObject(i, listObject);
                        feat11Record.WriteRecord(stream);

                        List12Record list12Record = new List12Record();
                        list12Record.SetBlockLevel(listObject);
                        list12Record.WriteRecord(stream);

                        Hashtable filterColumnData = feat11Record.FilterColumnData;
                        if (filterColumnData != null)
                        {
                            foreach(ListColumn col in listObject.ListColumns)
                            {
                                // Columns with no filter entry, or whose entry has no record12,
                                // are skipped without writing anything.
                                AutoFilterRecord autoFilterRecord = (AutoFilterRecord)filterColumnData[col];
                                if(autoFilterRecord == null || autoFilterRecord.record12 == null)
                                    continue;


                                autoFilterRecord.record12.WriteRecord(stream);

                            }
                        }
                        list12Record = new List12Record();
                        list12Record.SetTableStyle(listObject);
                        list12Record.WriteRecord(stream);

                        list12Record = new List12Record();
                        list12Record.SetDisplayName(listObject);
                        list12Record.WriteRecord(stream);
                    }
                }

                TableSingleCellCollection singleCells = _sheet.mTableSingleCells;
                if (singleCells != null && singleCells.Count > 0)
                {
                    for (int i = 0; i < singleCells.Count; i++)
                    {
                        SingleXmlCell singleCell = singleCells[i];
                        // Single XML cells get a Feature11 and a List12 record each. Their index i
                        // restarts at 0, independent of the list object loop.
                        Feature11Record feat11Record = new Feature11Record(2162);
                        feat11Record.SetListObject(i, singleCell);
                        feat11Record.WriteRecord(stream);

                        List12Record list12Record = new List12Record();
                        list12Record.Set(singleCell);
                        list12Record.WriteRecord(stream);
                    }
                }
            }
        }

		/// <summary>
		/// For each custom sheet view, writes a begin record, then that view's own selection, page
		/// break, header/footer, centering, margin, printer, setup, header-footer, filter count and
		/// filter column records, then an end record. Each view's records are nested between its
		/// begin and end record.
		/// </summary>
		private void WriteCustomView(DataOutStream stream)
		{
			for (int j = 0; j < _sheet.m_CViews.Count; j++)
			{
				CustomSheetView csv = _sheet.m_CViews[j];
				UsersViewBeginRecord u =  new UsersViewBeginRecord();
				u.CreateData(csv);
				u.WriteRecord(stream);

				SelectionCollection selections = csv.WorksheetView._Selections;
				if (selections != null && selections.Count > 0)
				{
					foreach(Selection slt in selections)
					{
						SelectionRecord srec = new SelectionRecord();
						srec.SetSelection(slt);
						srec.WriteRecord(stream);
					}
				}

				PageSetup ps = csv.PageSetup;
				WriteHPageBreak(stream, csv.HBreaks);
				WriteVPageBreak(stream, csv.VBreaks);

				//WriteData header record
				HeaderRecord headerRecord = new HeaderRecord(true);
				headerRecord.Set(ps.headerScripts);
				headerRecord.WriteRecord(stream);
				HeaderRecord footerRecord = new HeaderRecord(false);
				footerRecord.Set(ps.footerScripts);
				footerRecord.WriteRecord(stream);

				//WriteData HCENTERE
				stream.WriteShort(0x0083);
				stream.WriteShort(0x0002);
				if (ps.CenterHorizontally) stream.WriteShort(0x0001); else stream.WriteShort(0x0000);

				//WriteData VCENTERE
				stream.WriteShort(0x0084);
				stream.WriteShort(0x0002);
				if (ps.CenterVertically) stream.WriteShort(0x0001); else stream.WriteShort(0x0000);

				//WriteData LeftMargin
				if (ps.LeftMargin >= 0)
				{
					stream.WriteShort(0x0026);
					stream.WriteShort(0x0008);
					stream.WriteDouble(ps.LeftMarginInch);
				}

				//WriteData RightMargin
				if (ps.RightMargin >= 0)
				{
					stream.WriteShort(0x0027);
					stream.WriteShort(0x0008);
					stream.WriteDouble(ps.RightMarginInch);
				}

				//WriteData Top Margin
				if (ps.TopMargin >= 0)
				{
					stream.WriteShort(0x0028);
					stream.WriteShort(0x0008);
					stream.WriteDouble(ps.TopMarginInch);
				}

				//WriteData Bottom
				if (ps.BottomMargin >= 0)
				{
					stream.WriteShort(0x0029);
					stream.WriteShort(0x0008);
					stream.WriteDouble(ps.BottomMarginInch);
				}

				//PLS
				if (ps.PrinterSettings != null)
				{
					PLSRecord pls_record = new PLSRecord();
					pls_record.SetPls(ps.PrinterSettings);
					pls_record.WriteRecord(stream);
				}

				SetupRecord setupRecord = new SetupRecord();
				setupRecord.SetData(ps.CreateSetupData());
				setupRecord.WriteRecord(stream);

				HeaderFooterRecord hfRecord = new HeaderFooterRecord();
				// Unlike the main sheet's call, this passes the view's GUID bytes so the
				// header-footer record is tied to this custom view.
				hfRecord.SetPageSetup (ps, csv._Guid.ToByteArray()); 
				hfRecord.WriteRecord (stream);

				// The filter count record is skipped for views with no auto filter count.
				if (csv.AutoFilterCount != 0)
				{
					stream.WriteShort (0x9D);
					stream.WriteShort (0x2);
					stream.WriteUShort ((ushort)csv.AutoFilterCount);
				}

				if (csv.m_AutoFilter != null)
				{
					if (csv.AutoFilter.m_FilterColumns != null && csv.AutoFilter.m_FilterColumns.Count > 0)
					{
						FilterColumnCollection filterCols = csv.AutoFilter.m_FilterColumns;
						for (int i = 0; i < filterCols.Count; i++)
						{
							FilterColumn filterCol = filterCols.GetByIndex (i);
							if (filterCol != null)
							{
								AutoFilterRecord autofilterRecord = new AutoFilterRecord ();
								autofilterRecord.SetFilterColumn (filterCol);
								autofilterRecord.WriteRecord (stream);
							}
						}
					}
				}

				UsersViewEndRecord uEndRecord = new UsersViewEndRecord();
				uEndRecord.WriteRecord(stream);

			}
		}

		/// <summary>
		/// Writes nothing for an empty collection. Otherwise all breaks go into a single record.
		/// </summary>
		private void WriteHPageBreak(DataOutStream stream, HorizontalPageBreakCollection hPageBreaks)
		{
			if (hPageBreaks.Count > 0)
			{
				HPageBreakRecord hPbreakRec = new HPageBreakRecord();
				hPbreakRec.AddHPageBreaks(hPageBreaks);
				hPbreakRec.WriteRecord(stream);
			}
		}

		/// <summary>
		/// Mirrors WriteHPageBreak for vertical breaks. An empty collection writes nothing.
		/// </summary>
		private void WriteVPageBreak(DataOutStream stream, VerticalPageBreakCollection vPageBreaks)
		{
			if (vPageBreaks.Count > 0)
			{
				VPageBreakRecord vPbreakRec = new VPageBreakRecord();
				vPbreakRec.AddVPageBreaks(vPageBreaks);
				vPbreakRec.WriteRecord(stream);
			}
		}

		//This method writes the default column width...
		private void WriteDefColWidth(DataOutStream stream, uint indexPosition)
		{
			//Change index stream data "Column dimension and Default column attribution's offset."
			long curPos = stream.GetCurStreamPos();
			// Patches the INDEX slot 16 bytes past the INDEX header with the current position. It
			// then seeks back, so the stored offset points exactly at the DEFCOLWIDTH record
			// written next.
			stream.Seek(indexPosition+16);
			stream.WriteUInt((uint)curPos);

			//stream ...
			stream.Seek(curPos);
			
			//Last, write the real record...
			DefColWidthRecord defcolwidth_record = new DefColWidthRecord((ushort)_cells.Columns.DefaultWidth);
			defcolwidth_record.WriteRecord(stream);
		}

		//This method writes the col info
		private void WriteColInfo(DataOutStream stream)
		{
			// Column info records come ready-made from the column collection and are written in
			// the order returned.
			ArrayList infoRecordList = _cells.Columns.CreateColInfoRecordList();
			foreach (ColInfoRecord colinforec in infoRecordList)
			{
				colinforec.WriteRecord(stream);
			}
		}

		//This method writes the default row height record...
		private void WriteDefRowHeight(DataOutStream stream)
		{
			DefRowHeightRecord defRecord = new DefRowHeightRecord();
			// A negative default height leaves the record with whatever defaults
			// DefRowHeightRecord has. The record itself is always written.
			if (_cells.DefRowHeightTwip >=0)
				defRecord.SetDefHeight(_cells.DefaultRowFlag, (ushort)_cells.DefRowHeightTwip);
			defRecord.WriteRecord(stream);
		}


		
		//This method writes a placeholder of INDEX record in the beginning of the file
		private void WriteIndexPlaceholder(DataOutStream stream, int dbcellCount)
		{
			// Reserves INDEX with a length of 16 plus 4 bytes per DBCELL. For example, 3 DBCELLs
			// give a payload of 28 bytes. All fields are zero until WriteDefColWidth and
			// UpdateGatheredData patch them.
			stream.WriteShort((short)0x020B);
			stream.WriteShort((short)(16 + 4 * dbcellCount));
			stream.WriteInt(0); //Not used
			stream.WriteInt(0); // First row
			stream.WriteInt(0); // last row
			stream.WriteInt(0); // Calc
			for (int i = 0; i < dbcellCount; i++)
			{
			    stream.WriteInt(0);
			}
		}

		/// <summary>
		/// Back-patches the dimension and INDEX placeholders once the cell data is written, then
		/// returns to the end of the stream so that later records append normally. offsetIndex is
		/// the start of the cell data, and DBCELL positions are stored relative to it.
		/// </summary>
		private void UpdateGatheredData(XlsCellsDataWriter dataWriter, DataOutStream stream, long indexPos, int offsetIndex)
		{
			int lastpos = (int)stream.GetCurStreamPos();

			//write dimension...
			stream.Seek(offsetIndex-14);

			stream.WriteInt(dataWriter._firstRow);
			stream.WriteInt(dataWriter._lastRow);
			stream.WriteShort((short)_cellsData._firstCol);
			stream.WriteShort((short)_cellsData._lastCol);

			//write Index ...
			stream.Seek(indexPos + 8);
			stream.WriteInt(dataWriter._firstRow);
			stream.WriteInt(dataWriter._lastRow);

			//Then each db-cell offset.
			stream.Seek(indexPos+20);
			for (int i = 0, count = dataWriter._dbcellPosList.Count; i < count; i++)
			{
				stream.WriteInt((int)(dataWriter._dbcellPosList[i] + offsetIndex));
			}
			//Seek to the stream end again.
			stream.Seek((long) lastpos);
		}

			
		/// <summary>
		/// Builds the GCW record by setting one flag per existing column index. Column indexes are
		/// cast to byte. The standard width record follows only when a standard width has been set
		/// explicitly.
		/// </summary>
		private void WriteWidthRecords(DataOutStream stream)
		{
			GCWRecord gcw_record = new GCWRecord();
			ColumnCollection cols = _cells.Columns;
			
			for (int i = 0; i < cols.Count; i++)
			{				
                Column col = cols.GetColumnByIndex(i);
				gcw_record.SetFlag((byte)col.Index);
			}

			gcw_record.WriteRecord(stream);

			//StandardWidth Record
			if (_cells.Columns.IsStandardSet)
			{
				StandardWidthRecord std_w_record = new StandardWidthRecord(_cells.Columns.Width, ColumnHelper.GetFontConst(_wss));
				std_w_record.WriteRecord(stream);
			}
		}

	    /// <summary>
	    /// Writes merged areas in MergeCellsRecord batches of up to 1024. For example, 2500 areas
	    /// produce three records with start/end pairs 0/1024, 1024/2048 and 2048/2500, after which
	    /// start reaches the count and the loop breaks.
	    /// </summary>
	    private void WriteMergeCellRecord(DataOutStream stream)
		{
			//first to write merge cells record
			if (_cells.mergeAreaList.Count > 0) 
			{
				if (_cells.mergeAreaList.Count <= 1024)
				{
					MergeCellsRecord mc_record = new MergeCellsRecord(_cells.mergeAreaList);
					mc_record.WriteRecord(stream);
				}
				else
				{
					int start = 0;
					int end = 1024; 
					while(true)
					{
						if (start < _cells.mergeAreaList.Count)
						{
							MergeCellsRecord mc_record = new MergeCellsRecord(_cells.mergeAreaList, start, end);
							mc_record.WriteRecord(stream);

							start = end;
							// The last batch is capped at the list count rather than growing by a
							// full 1024.
							if (end+1024 < _cells.mergeAreaList.Count)
							{
								end += 1024;
							}
							else
							{
								end = _cells.mergeAreaList.Count;
							}
						}
						else
						{
							break;
						}
					}
				}
			}
		}

	    /// <summary>
	    /// Writes conditional formats in three stages. First, any collection with more than 1026
	    /// ranges is split. Next, each collection's conditions are sorted by priority and written
	    /// as CondFmt/CF records, or as CondFmt12/CF12 records when none can be exported as CF.
	    /// Finally, CFEx records are written for the conditions that still need them. The split
	    /// changes the sheet's own collection: copies are added and the original is trimmed.
	    /// </summary>
	    private void WriteConditionalFormatttings(DataOutStream stream)
	    {
		    if (!_sheet.HasConditionalFormattings)
		        return;

		    ConditionalFormattingCollection cfs = _sheet.m_ConditionalFormattings;
		    int count = cfs.Count;
		    if (count < 1)
		    {
		        return;
		    }

		    // Copy options used only to clone a collection when it is split.
		    CopyOptions co = new CopyOptions(CopyType.Workbook, cfs._sheet, cfs._sheet, null);
		    int copyLimited = 1026;
		    int extracount = 0;

		    // The bound is re-read on each pass, so split copies appended to cfs are visited too.
		    // Their range count never exceeds 1026, so they are not split again, but their
		    // conditions are still added to extracount.
		    for (int i = 0; i < cfs.Count; i++)
		    {
		        FormatConditionCollection fcs = cfs[i];
		        extracount += fcs.Count;

		        int areaCount = fcs.RangeCount;
		        if (areaCount > copyLimited)
		        {
		            // Each copy keeps one window of up to 1026 ranges. For example, 2500 ranges
		            // give one copy holding ranges 1026 to 2051 and another holding ranges 2052 to
		            // 2499, while the original is trimmed to its first 1026.
		            for (int k = copyLimited; k < areaCount; )
		            {
		                int cnt = areaCount - k;
		                if (cnt > copyLimited)
		                {
		                    cnt = copyLimited;
		                }

		                FormatConditionCollection fcsNew = new FormatConditionCollection(cfs);
		                fcsNew.Copy(fcs, co);
		                if (k + cnt < areaCount)
		                {
		                    // The tail is removed before the head so that the k+cnt index still
		                    // refers to the original range positions.
		                    fcsNew.mAreas.RemoveAt(k + cnt, areaCount - (k + cnt));
		                }
		                fcsNew.mAreas.RemoveAt(0, k);
		                cfs.Add(fcsNew);

		                k += cnt;
		            }
		            fcs.mAreas.RemoveAt(copyLimited, areaCount - copyLimited);
		        }
		    }
		    count = cfs.Count;

            // infos holds one entry per condition of every collection, split-off ones included.
            // Within a collection the entries are kept in ascending m_priority order by insertion,
            // and items marks where that collection's entries begin.
            FormatConditionInfo[] infos = new FormatConditionInfo[extracount];
		    extracount = 0;
		    for (int m = 0; m < count; m++)
		    {
		        FormatConditionCollection fcs = cfs[m];
		        int cfCount = 0;

		        int items = extracount;
		        int ls = fcs.Count;
		        int x;
		        for (x = 0; x < ls; x++)
		        {
		            // cfCount is the number of CF-exportable conditions seen so far in this
		            // collection, and it seeds this entry's cfIndex.
		            FormatConditionInfo info = new FormatConditionInfo(m, fcs[x], cfCount);
		            if (x == 0)
		            {
		                infos[extracount++] = info;
		            }
		            else
		            {
		                int priority = info.fc.m_priority;
                        FormatConditionInfo other = infos[items + x - 1];

		                // Insertion sort: a condition with a lower priority value moves ahead of
		                // earlier entries. Equal priorities keep insertion order because the scan
		                // stops at the first entry that is not larger.
		                if (priority < other.fc.m_priority)
		                {
		                    // Every entry shifted one place later gets its CF index increased by
		                    // one, but only if it has one, meaning cfIndex is above -1.
		                    if (other.cfIndex > -1)
		                    {
		                        other.cfIndex++;
		                    }

		                    int y;
		                    for (y = x - 2; y > -1; y--)
		                    {
		                        other = infos[items + y];

		                        if (priority >= other.fc.m_priority)
		                        {
		                            break;
		                        }

		                        if (other.cfIndex > -1)
		                        {
		                            other.cfIndex++;
		                        }
		                    }

		                    // When the scan passes the front, the new entry becomes first.
		                    // Otherwise it goes right after the entry where the scan stopped and
		                    // takes that entry's CF index plus one.
		                    if (y < 0)
		                    {
		                        y = 0;
		                        if (info.cfIndex > -1)
		                        {
		                            info.cfIndex = 0;
		                        }
		                    }
		                    else
		                    {
		                        y++;
		                        if (info.cfIndex > -1)
		                        {
		                            info.cfIndex = other.cfIndex + 1;
		                        }
		                    }

		                    // Shifts this collection's entries from the insertion point onward one
		                    // slot to the right before the new entry is placed.
		                    Array.Copy(infos, items + y, infos, items + y + 1, extracount - (items + y));
		                    infos[items + y] = info;
		                    extracount++;
		                }
		                else
		                {
		                    infos[extracount++] = info;
		                }
		            }

		            if (info.ExportCF)
		            {
		                cfCount++;
		            }
		        }

		        // No condition in this collection is CF-exportable, so it is written in the
		        // CondFmt12/CF12 form instead.
		        if (cfCount < 1)
		        {
		            // A custom icon set as the first condition causes the whole collection to be
		            // skipped. Resetting extracount also drops its entries from the later CFEx
		            // pass.
		            if ((fcs[0].Type == FormatConditionType.IconSet && fcs[0].IconSet.Type == IconSetType.CustomSet))
		            {
		                extracount = items;
		                continue;
		            }

		            CondFmt12Record record = new CondFmt12Record();
		            record.SetFormatConditions(fcs, fcs.Count, m);
		            record.WriteRecord(stream);

		            for (x = 0; x < ls; x++)
		            {
		                CF12Record rec = new CF12Record();
		                rec.Set(infos[items + x]);
		                rec.WriteRecord(stream);
		            }
		            // Everything for this collection has already been written as CF12, so its
		            // entries are removed from the CFEx pass.
		            extracount = items;
		        }
		        else
		        {
		            CondFmtRecord record = new CondFmtRecord();
		            record.SetFormatConditions(fcs, cfCount, m);
		            record.WriteRecord(stream);

		            // isPure stays true only if every condition was written as CF and none needs a
		            // CFEx extension. In that case the entries are dropped from the CFEx pass.
		            bool isPure = true;
		            for (x = 0; x < ls; x++)
		            {
		                FormatConditionInfo info = infos[items + x];
		                if (info.ExportCF)
		                {
		                    CFRecord rec = new CFRecord();
		                    rec.SetCondition(info);
		                    rec.WriteRecord(stream);

		                    if (isPure && info.HasCFEx)
		                    {
		                        isPure = false;
		                    }
		                }
		                else
		                {
		                    isPure = false;
		                }
		            }

		            if (isPure)
		            {
		                extracount = items;
		            }
		        }
		    }

		    // The entries left over are written as CFEx records. Exported conditions get CFEx
		    // built from the info. Non-exported ones get a CFEx carrying only nId, followed by a
		    // CF12 record with the full condition.
		    for (int n = 0; n < extracount; n++)
		    {
		        FormatConditionInfo info = infos[n];
		        CFExRecord rec = new CFExRecord();
		        if (info.ExportCF)
		        {
		            rec.Set(info);
		            rec.WriteRecord(stream);
		        }
		        else
		        {
		            rec.Set(info.nId);
		            rec.WriteRecord(stream);

		            CF12Record rec2 = new CF12Record();
		            rec2.Set(info);
		            rec2.WriteRecord(stream);
		        }
		    }
	    }

	    /// <summary>
	    /// Each hyperlink with a non-empty address produces an HLINK record, optionally followed by
	    /// a screen tip record for the same area. Links with no address are skipped entirely.
	    /// </summary>
	    private void WriteHLinkRecord(DataOutStream stream)
		{
			if (_sheet.m_Hyperlinks == null || _sheet.m_Hyperlinks.Count == 0)
			{
				return;
			}
			else
			{
				for (int i = 0; i < _sheet.m_Hyperlinks.Count; i++)
				{
					Hyperlink hyperLink = _sheet.m_Hyperlinks[i];
					if (!String.IsNullOrEmpty(hyperLink.Address))
					{
						HLinkRecord hLinkRecord = new HLinkRecord(hyperLink.Area, hyperLink.m_TextToDisplay, hyperLink.Address, hyperLink);
						hLinkRecord.WriteRecord(stream);

						if (!String.IsNullOrEmpty(hyperLink.ScreenTip))
						{
							Record0800 sreenTipRecord = new Record0800();
							sreenTipRecord.SetScreenTip(hyperLink.Area, hyperLink.ScreenTip);
							sreenTipRecord.WriteRecord(stream);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the auto filter block when the sheet has one. This is an optional marker when
		/// filter columns exist, the filter count record, one AutoFilterRecord per non-null filter
		/// column, and then the filter's own sort records.
		/// </summary>
		private void WriteAutoFilter(DataOutStream stream)
		{
			if (_sheet.HasAutofilter == false)
				return;

            if (_sheet.AutoFilter.HasFilterColumns)
            {
                stream.WriteInt(0x9B);              
            }
       
			stream.WriteShort(0x9D);
			stream.WriteShort(0x2);
			stream.WriteUShort((System.UInt16)(_sheet.AutoFilter.Count));

            if (_sheet.AutoFilter.m_FilterColumns != null && _sheet.AutoFilter.m_FilterColumns.Count > 0)
            {
                // Custom filters are refreshed before their column records are built, so the
                // written criteria come from the refreshed state.
                if (_sheet.AutoFilter.m_customFilter)
                {
                    _sheet.AutoFilter.Refresh();
                }

                FilterColumnCollection filterCols = _sheet.AutoFilter.m_FilterColumns;
                for (int i = 0; i < filterCols.Count; i++)
                {
                    FilterColumn filterCol = filterCols.GetByIndex(i);
                    if (filterCol != null)
                    {
                        AutoFilterRecord autofilterRecord = new AutoFilterRecord();
                        autofilterRecord.SetFilterColumn(filterCol);
                        autofilterRecord.WriteRecord(stream);
                    }
                }
            }


            // Called even without filter columns. WriteSort itself writes nothing when the sorter
            // is null or has no keys.
            WriteSort(_sheet.AutoFilter.GetInnerDataSorter(), stream);
		}

		/// <summary>
		/// Writes one SortData record for the sorter's area, then one SortCond record per key. Each
		/// key's range is a single row or a single column inside that area.
		/// </summary>
		private void WriteSort(DataSorter sorter, DataOutStream stream)
		{
			if (sorter != null && sorter.Keys.Count > 0)
			{
				CellArea area = sorter.Area;

				SortDataRecord sortdataRecord= new SortDataRecord();
				sortdataRecord.SetSorter(sorter, area);
				sortdataRecord.WriteRecord(stream);

				foreach(DataSorterKey key in sorter.Keys)
				{
					SortCondRecord scRecord = new SortCondRecord();
					CellArea tarea;
					tarea=new CellArea();
					// Left-to-right sorting gives each key one row across the area's columns.
					// Otherwise each key gets one column down the area's rows. For example, an
					// area covering rows 2 to 10 and columns 1 to 4, with key Index 3, sorted top
					// to bottom, gives rows 2 to 10 in column 3.
					if (sorter.SortLeftToRight)
					{
						tarea.StartRow = key.Index;
						tarea.EndRow = key.Index;
						tarea.StartColumn = area.StartColumn;
						tarea.EndColumn = area.EndColumn;
					}
					else
					{
						tarea.StartRow = area.StartRow;
						tarea.EndRow = area.EndRow;
						tarea.StartColumn = key.Index;
						tarea.EndColumn = key.Index;
					}
					scRecord.SetDataSorterKey(key, tarea);
					scRecord.WriteRecord(stream);
				}
			}
		}


	}
}
