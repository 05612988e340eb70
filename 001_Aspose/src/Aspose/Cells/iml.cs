/*
 * Saves a Workbook as a zip archive built from a template archive that is read from an embedded
 * resource. Initialize resets the shared static state under a lock, wraps the output stream and
 * calls SaveArchive. SaveArchive has WriteParts decompress four named template entries into
 * ChartBook trees, which WritePart fills from the workbook. It then copies some entries unchanged,
 * parses the rest into the static parts table, and lets WriteSheets add cell content. Finally
 * WriteEntry encodes each part and writes it to the output. IdPairHeader, DefaultFontCollection
 * and ColorBrightener are small helpers: an 8-byte id record, font merging with defaults, and an
 * RGB brightener.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;

namespace Aspose.Cells
{
    /// <summary>
    /// The constructor only prepares state; the archive is produced when Close is called with the
    /// output stream.
    /// </summary>
    internal sealed class NumbersWorkbookSaver : IStreamFinalizer, IDisposable, ICountable
    {
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal RecordReader4 recordReader;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private NumbersSaveOptions saveOptions;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static System.Collections.Hashtable parts=null;
        /// <summary>
        /// Guards the static parts, nextId and defaultRowHeight for the whole length of a save.
        /// </summary>
        private static readonly object saveLock = new object();
		 [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		  internal ChartBook rootBook;
		 [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		  internal bool generated;
		 [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		  internal static long nextId=0;
		 [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		  internal static long defaultRowHeight=0;
		 [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		  internal SheetLayoutBuilder sheetBuilder;
		 [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		  internal WorkbookSerializer sheetIndexTable;
		 [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		  internal EntryBuilder styleWriter;
		 [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		  internal edb dataWriter;
       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		  internal ewa pivotWriter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Workbook workbook;
       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int initialSheetCount = 0;
       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ArchiveEntryStream archive;

        public NumbersWorkbookSaver(Workbook excel, SaveOptions options)
		{			
			this.workbook=excel;

            this.initialSheetCount = excel.Worksheets.Count;
			
			// This call receives this saver and the save format mapped through
			// FileFormatUtil.cfcl. The sheet count is compared with initialSheetCount afterwards
			// because the call may add sheets.
			excel.cirv.auxq(1024,FileFormatUtil.cfcl(options.SaveFormat, FileFormatType.Numbers35),this);

            // When sheets were added, one fixed cell on the last worksheet gets a 15-point font.
            // Its style is read, changed and written back, because SetStyle is what applies the
            // change.
            if (this.initialSheetCount != excel.Worksheets.Count)
            {
                Cell cell = this.workbook.Worksheets[this.workbook.Worksheets.Count - 1].Cells[StringTable.xjd(-301358813)];
                Style style = cell.GetStyle();
                style.Font.Size = 15;
                cell.SetStyle(style);
            }

            // A plain SaveOptions is wrapped in a new NumbersSaveOptions, so later code can treat
            // saveOptions as that type without checking.
            if (!(options is NumbersSaveOptions))
			{
				this.saveOptions=new NumbersSaveOptions(options);				
			}
			else
			{
                this.saveOptions = (NumbersSaveOptions)options;
			}		
		}
        /// <summary>
        /// The whole save runs here; the stream given is the output archive.
        /// </summary>
        public void Close(System.IO.Stream stream)
        {
            this.Initialize(stream);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int Count()
        {
            return 16777294;
        }


        #region IStreamFinalizer 成员
        /// <summary>
        /// Delegates to Dispose, which holds no resources and does nothing.
        /// </summary>
        public void Finish()
        {
            this.Dispose();
        }

        #endregion

        #region IDisposable 成员

        public void Dispose()
        {
        }

        #endregion

        #region 如果单个文档保存的话
        //生成当前文档中的固定不变的部分
        internal void WriteParts(ZipArchive key, ArchiveEntryStream kp)
        {           
            // Four fixed template entries are each decompressed, filled by WritePart with
            // needgenerate true, added to parts under their names, and their streams closed.
            // Because they are already in parts, SaveArchive's later parse loop skips them through
            // its ContainsKey check.
            System.IO.Stream stream = null;

            ArchiveEntry part = key.GetEntry(StringTable.xjd(-301323425));
            stream = key.OpenEntryStream(part);
            this.ImportPart(workbook, part.vqz(), stream, kp,true);
            stream.Close();

            ArchiveEntry part3 = key.GetEntry(StringTable.xjd(-301277871));
            stream = key.OpenEntryStream(part3);
            this.ImportPart(workbook, part3.vqz(), stream, kp, true);
            stream.Close();

            ArchiveEntry part5 = key.GetEntry(StringTable.xjd(-301281074));
            stream = key.OpenEntryStream(part5);
            this.ImportPart(workbook, part5.vqz(), stream, kp, true);
            stream.Close();

            ArchiveEntry part4 = key.GetEntry(StringTable.xjd(-301323450));
            stream = key.OpenEntryStream(part4);
            this.ImportPart(workbook, part4.vqz(), stream, kp, true);
            stream.Close();


        }

        /// <summary>
        /// 根据部件名生成该部件的数据
        /// </summary>
        internal void WritePart(Workbook iw, ChartBook b, ArchiveEntryStream kp, string partname, bool needgenerate)
        {

            // Each branch matches one template entry name. If needgenerate is false the method
            // returns early, which also skips the ChartBook.aicp call at the end.
            if (partname == StringTable.xjd(-301323425))
            {
                if (needgenerate == false)
                    return;

                // The serializer is local; InitializeParts writes its results into b from the
                // workbook.
                WorkbookSerializer serializer = new WorkbookSerializer();
                serializer.InitializeParts(b, iw);
            }

            if (partname == StringTable.xjd(-301277871))
            {
                if (needgenerate == false)
                    return;

                // Kept in a field so that AddRecord can build records with the same builder later.
                sheetBuilder = new SheetLayoutBuilder();

                sheetBuilder.BuildSheet(b, iw);
                
                ChartBook ar;
                // Starts at 1, so the records below are added only for the second and later
                // worksheets. A workbook with one sheet never runs this body.
                for (int cy = 1; cy < iw.Worksheets.Count; cy++)
                {

                    ChartFactory.mwt(b, WorkbookSerializer.biul[cy], 6000, StringTable.xjd(-301278418));
                    ChartBook ins1 = ChartBook.aici(b, StringTable.xjd(-301279014), WorkbookSerializer.biul[0]);
                    ar = b.aicn(new ChartBook(ins1.aicm().aich));

                    ((CellValueNode)(((ChildRecordSet)(((ChildRecordSet)ar.aich.avvy[0]).avvy[1])).avvx[0])).amsn = WorkbookSerializer.SheetIds[cy];

                    // Takes a new id, stores it as this sheet's RowIdList entry and writes it into
                    // the new record. The same y1 heads the styled sheet record further down.
                    long y1 = nextId = nextId + 1;
                    SheetLayoutBuilder.RowIdList[cy] = y1;
                    ((CellValueNode)((ChildRecordSet)ar.aich.avvy[1]).avvx[0]).amsn = y1;


                    // A fresh GUID pair is split across two value nodes of child 5. That child's
                    // size is computed again because its values changed, and this same pair is
                    // later passed to the Primary chart record.
                    CellRef range = ChartFactory.NewGuidPair();
                    ((CellValueNode)((ChildRecordSet)ar.aich.avvy[5]).avvx[0]).amsn = range.awwn;
                    ((CellValueNode)((ChildRecordSet)ar.aich.avvy[5]).avvx[1]).amsn = range.awwo;

                    ChildRecordSet start = ((ChildRecordSet)ar.aich.avvy[5]);
                    start.bcoc = start.ComputeSize();
                    


                    // Reserves two ids, y3 and y4, and a new sheet reference string. Each of the
                    // two blocks below uses one of these ids as its header.
                    long y3 = nextId = nextId + 1;
                    SheetLayoutBuilder.LabelIds.bgfz(y3);

                    long y4 = nextId = nextId + 1;
                    SheetLayoutBuilder.ScriptIds.bgfz(y4);

                    string reference = CellRef.awwp(ChartFactory.NewGuidPair());
                    SheetLayoutBuilder.SheetNames.Add(reference);

                    ChartFactory.mwt(b, y3, 6204, StringTable.xjd(- 301278418));
                    // The four values of the new empty record's first child are passed to
                    // AppendIndexRecord. The id it returns, c1, is used by the chart record that
                    // follows.
                    ChildRecordSet c = sheetBuilder.CreateEmptyRecord();
                    ChartBook.aici(b, new ChartBook(c));
                    uint num = (uint)((CellValueNode)(((ChildRecordSet)(((ChildRecordSet)c.avvy[0])).avvx[0]))).amsn;
                    uint num2 = (uint)((CellValueNode)(((ChildRecordSet)(((ChildRecordSet)c.avvy[0])).avvx[1]))).amsn;
                    uint num3 = (uint)((CellValueNode)(((ChildRecordSet)(((ChildRecordSet)c.avvy[0])).avvx[2]))).amsn;
                    uint num4 = (uint)((CellValueNode)(((ChildRecordSet)(((ChildRecordSet)c.avvy[0])).avvx[3]))).amsn;
                    long c1 = sheetBuilder.AppendIndexRecord(b, num, num2, num3, num4);

                    // Each chart record gets its own new id, registered through AppendChild and a
                    // 4008 header before the record is appended. This block uses range1 and
                    // ChartKind2.Secondary.
                    long y2 = nextId = nextId + 1;

                    ChildRecordSet gl = ChartFactory.mwt(y2, 6);
                    sheetBuilder.AppendChild(b,gl);

                    ChartFactory.mwt(b, y2, 4008, StringTable.xjd(- 301324116));

                    CellRef range1 = ChartFactory.NewGuidPair();
                    CellArea ca = new CellArea();


                    ChildRecordSet s4 = sheetBuilder.CreateChartRecord(b, c1, range1, 11, SheetLayoutBuilder.SheetNames[cy], ChartKind2.Secondary, ca);
                    ChartBook.aici(b, new ChartBook(s4));

                    // Same sequence under y4, but with the GUID pair written into child 5 above
                    // and ChartKind2.Primary.
                    ChartFactory.mwt(b, y4, 6204, StringTable.xjd(- 301278418));
                    c = sheetBuilder.CreateEmptyRecord();
                    ChartBook.aici(b, new ChartBook(c));
                    num = (uint)((CellValueNode)(((ChildRecordSet)(((ChildRecordSet)c.avvy[0])).avvx[0]))).amsn;
                    num2 = (uint)((CellValueNode)(((ChildRecordSet)(((ChildRecordSet)c.avvy[0])).avvx[1]))).amsn;
                    num3 = (uint)((CellValueNode)(((ChildRecordSet)(((ChildRecordSet)c.avvy[0])).avvx[2]))).amsn;
                    num4 = (uint)((CellValueNode)(((ChildRecordSet)(((ChildRecordSet)c.avvy[0])).avvx[3]))).amsn;
                    c1 = sheetBuilder.AppendIndexRecord(b, num, num2, num3, num4);

                    y2 = nextId = nextId + 1;

                    gl = ChartFactory.mwt(y2, 6);
                    sheetBuilder.AppendChild(b, gl);

                    
                    ChartFactory.mwt(b, y2, 4008, StringTable.xjd(- 301324116));

                    ChildRecordSet s5 = sheetBuilder.CreateChartRecord(b, c1, range,11, SheetLayoutBuilder.SheetNames[cy], ChartKind2.Primary, ca);
                    ChartBook.aici(b, new ChartBook(s5));

                    #region 对sheetContainer中的第一部分数据进行赋值

                    ChartFactory.mwt(b, y1, 6001, StringTable.xjd(-301324116));
                    // MaxRow and MaxColumn are zero-based last indices, so adding 1 gives counts.
                    // For example, MaxRow 9 gives 10 rows.
                    ChildRecordSet tmp = sheetBuilder.CreateStyledRecord(b, cy, reference, iw.Worksheets[cy].Cells.MaxRow + 1, iw.Worksheets[cy].Cells.MaxColumn + 1, range1, range);
                    ChartBook.aici(b, new ChartBook(tmp));

                    #endregion

                    #region 对dataTableContainer中的数据进行赋值

                    // Stores the id returned for this sheet's range record in SheetIndexMap. The
                    // same id is then passed to the name record below.
                    long dtid = sheetBuilder.AppendRangeRecord(b, SheetLayoutBuilder.SheetNames[cy]);
                    SheetLayoutBuilder.SheetIndexMap.lxu((int)dtid);

                    long y5 = nextId = nextId + 1;

                    gl = ChartFactory.mwt(y5, 6);
                    sheetBuilder.AppendChild(b, gl);

                    ChartFactory.mwt(b, y5, 4008, StringTable.xjd(- 301324116));
                    ChildRecordSet s6 = sheetBuilder.CreateNameRecord(b, dtid, SheetLayoutBuilder.SheetNames[cy], WorkbookSerializer.biul[cy], 0);
                    ChartBook.aici(b, new ChartBook(s6));

                    #endregion

                    // The header ids come from SheetLayoutBuilder's per-sheet ValidationIds and
                    // ProtectionIds lists, indexed by cy. Those lists must already hold an entry
                    // for every sheet.
                    ChartFactory.mwt(b, SheetLayoutBuilder.ValidationIds[cy], 6267, StringTable.xjd(- 301278418));
                    ChildRecordSet m1 = sheetBuilder.CreateGridRecord(iw.Worksheets[cy].Cells.MaxRow + 1, iw.Worksheets[cy].Cells.MaxColumn + 1);
                    ChartBook.aici(b, new ChartBook(m1));

                    ChartFactory.mwt(b, SheetLayoutBuilder.ProtectionIds[cy], 6305, StringTable.xjd(- 301278418));
                    m1 = sheetBuilder.CreateSizedRecord(iw.Worksheets[cy].Cells.MaxRow + 1, iw.Worksheets[cy].Cells.MaxColumn + 1);
                    ChartBook.aici(b, new ChartBook(m1));
                }

                // Covers every sheet, including the first. Bounds are updated only past zero-based
                // row 22 or column 7. For example, MaxRow 5 with MaxColumn 7 qualifies, but MaxRow
                // 21 with MaxColumn 6 does not.
                for (int x = 0; x < iw.Worksheets.Count; x++)
                {
                    Worksheet sheet = iw.Worksheets[x];

                    Cells cells = sheet.Cells;

                    if (cells.MaxRow >= 22 || cells.MaxColumn >= 7)
                    {
                        this.sheetBuilder.UpdateSheetBounds(b, sheet, cells, x);
                    }
                }

            }

            if (partname == StringTable.xjd(-301281074))
            {
                if (needgenerate == false)
                    return;
                // Receives this saver as well as the tree and the workbook.
                this.styleWriter = new EntryBuilder();
                this.styleWriter.BuildChartSheets(b, iw, this);					
            }

            if (partname == StringTable.xjd(-301323450))
            {
                if (needgenerate == false)
                    return;

                this.pivotWriter = new ewa();
                this.pivotWriter.aujo(b, iw, this);					
            }
            

            // Runs for any name not returned early, including names that match no branch.
            ChartBook.aicp(b);

        }

        #endregion
        #region 单个文档保存

        /// <summary>
        /// 将文档写入流
        /// </summary>
        internal void WriteEntry(ChartBook a, string fileName, Hashtable t)
        {
            // Every child tree of a is serialized into memory and encoded by kjh into dd. The
            // first kjh.bylw overload sizes the buffer, and the second returns the number of bytes
            // used.
            int i;

            using (MemoryStream stream = new MemoryStream())
            {
                NumberCodec a6 = NumberCodec.bgts(stream);
                foreach (ChartBook i1 in a.aice)
                    ChartBook.aici(i1, a6);
                a6.tro();

                byte[] data = stream.ToArray();

                kjh a2 = new kjh();
                byte[] dd = new byte[a2.bylw(data.Length)];
                i = a2.bylw(data, 0, data.Length, dd);

                // The count must fit in three bytes, because only three bytes of it are stored in
                // the header.
                if (i < 0 || i > 0xffffff)
                {
                    throw new CellsException(Aspose.Cells.ExceptionType.IO, StringTable.xjd(-301324129));
                }

                // Builds the 4-byte header: byte 0 stays zero and bytes 1 to 3 take the low three
                // bytes of the count. On a little-endian platform, i = 0x012345 gives 00 45 23 01.
                byte[] data1 = (BitConverter.GetBytes(i));
                byte[] preStream = new byte[4];
                Array.Copy(data1, 0, preStream, 1, 3);

                byte[] length = new byte[4 + i];
                Array.Copy(preStream, 0, length, 0, 4);
                Array.Copy(dd, 0, length, 4, i);

                // The entry is created and configured before Write so that the bytes go into this
                // entry.
                ArchiveEntry part = this.archive.CreateEntry(fileName);
                part.vqr(EntryTimestamps.Windows);
                part.vqr(true);
                part.vqr(CompressionLevel2.Level8);
                this.archive.Write(length, 0, length.Length);
                this.archive.Flush();
                
            }          
        }

        internal ChartBook ReadPart(System.IO.Stream stream)
        {
            // Decompresses the whole stream and parses it into a new root tree. Unlike ImportPart,
            // it neither generates content nor adds the result to parts.
            LzDecompressor tr = new LzDecompressor();
            byte[] p = tr.DecompressStream(stream);

            ChartBook obj = new ChartBook(null);
            FormulaRecordReader2.ReadSection(p, obj);
            return obj;
        }
        /// <summary>
        /// 内部对象的stream转cvr  并存入hashtable面
        /// </summary>
        internal ChartBook ImportPart(Workbook iw, string fileName, System.IO.Stream stream, ArchiveEntryStream kp, bool needgenerate)
        {

            // Same parsing as ReadPart, then WritePart fills the tree and it is stored in parts. A
            // second import of the same name throws from Hashtable.Add.
            LzDecompressor tr = new LzDecompressor();

            byte[] p = tr.DecompressStream(stream);

            ChartBook obj = new ChartBook(null);

            FormulaRecordReader2.ReadSection(p, obj);

            this.WritePart(iw, obj, kp, fileName, needgenerate);
            NumbersWorkbookSaver.parts.Add(fileName, obj);
            return obj;
        }

        /// <summary>
        /// 将流转化为byte[]
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private byte[] ReadAllBytes(System.IO.Stream stream)
        {
            // A seekable stream is rewound and read in full, and (int)stream.Length limits it to
            // int range. If Read returns 0 early, the rest of the buffer stays zero.
            if (stream.CanSeek)
            {


                stream.Seek(0, System.IO.SeekOrigin.Begin);
                byte[] getContent = new byte[(int)stream.Length];
                int offset = 0;
                int count;
                while (offset < getContent.Length && (count = stream.Read(getContent, offset, getContent.Length - offset)) > 0)
                {
                    offset += count;
                }
                return getContent;
            }
            else
                using (System.IO.MemoryStream mStream = new System.IO.MemoryStream())
                {
                    // A non-seekable stream is read from its current position in 8192-byte chunks
                    // until Read returns 0.
                    byte[] buffer = new byte[8192];
                    int bytesRead;
                    while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        mStream.Write(buffer, 0, bytesRead);
                    }
                    return mStream.ToArray();
                }
        }

        /// <summary>
        /// 将流保存到部件中
        /// </summary>
        /// <param name="part"></param>
        /// <param name="fileName"></param>
        /// <param name="stream"></param>
        private void CopyEntry(ArchiveEntryStream part, string fileName, System.IO.Stream stream)
        {   
			

			// Uses the same timestamp, flag and compression settings as WriteEntry, and copies the
			// bytes as they are.
			ArchiveEntry part1= part.CreateEntry(fileName);
		
			byte[] getConent =ReadAllBytes(stream);

			part1.vqr(EntryTimestamps.Windows);
			part1.vqr(true);			
			part1.vqr(CompressionLevel2.Level8);
			part.Write(getConent,0,getConent.Length);				
			part.Flush();
		}

        internal void WriteSheets(Workbook aw, System.Collections.Hashtable ht)
        {
            // Each part name is tested against every worksheet's ids as the fixed prefix plus the
            // id. A RowStartIds match gets string cells and a ChartIds match is handled by
            // asu.vwz. The continue statements only move on to the next worksheet.
            System.Collections.IDictionaryEnumerator myEnumerator4 = ht.GetEnumerator();
            while (myEnumerator4.MoveNext()) 
            {                
                ChartBook inf = (ChartBook)myEnumerator4.Value;			
				
                string FileName = myEnumerator4.Key.ToString();

                for(int k = 0; k < aw.Worksheets.Count; k ++ )
                {
                    Worksheet ws = aw.Worksheets[k];
                    if (FileName.Contains(StringTable.xjd(-301281193) + SheetLayoutBuilder.RowStartIds[k]) == true)
                    { 
                        SheetStringExporter.WriteStringCells(inf, ws);
                    }
                    else if (FileName.Contains(StringTable.xjd(-301281193) + SheetLayoutBuilder.ChartIds[k]) == true)
                    { 
                        asu a = new asu();
				
				        a.vwz(aw, this.saveOptions, inf, EntryBuilder.azod);
                    }
                    else if (FileName.Contains(StringTable.xjd(-301281193) + SheetLayoutBuilder.ColumnIds[k]) == true)
                    {
                        continue;
                    }
                    else if (FileName.Contains(StringTable.xjd(-301281193) + SheetLayoutBuilder.RowEndIds[k]) == true)
                    {
                        continue;
                    }                   
                }
            }
            // Clears the children of the second child of one fixed part before the per-sheet work
            // below rebuilds them.
            ChartBook b = (ChartBook)ht[StringTable.xjd(-301324049)];
            var d = b.aice[1].aich;
            if (d.avvy.Count > 0)
                d.avvy.Clear();


            // For each sheet, akle runs once and then four static counters on dfd are reset to
            // zero, so state does not carry into the chunk passes.
            dfd sd = new dfd(parts);
            for(int s = 0; s < aw.Worksheets.Count; s ++ )
            {
                sd.akle(this, aw.Worksheets[s], s, parts);
                dfd.akkw = 0;
                dfd.akkx = 0;
                dfd.aklb = 0;
                dfd.aklc = 0;

                // One chunk per 256 data rows plus 2. For example, MaxDataRow 600 gives 600/256 =
                // 2, so cnt is 4, and any value up to 255 gives 2.
                int cnt = (aw.Worksheets[s].Cells.MaxDataRow) / 256 + 2;

                // For the first sheet, chunk 0 uses the fixed part fetched above. Chunk 1 is
                // skipped, and later chunks are looked up by name from ContextList[0].
                if (s == 0)
                {
                    for (int x = 0; x < cnt; x++)
                    { 
                        if (x == 0)
                        {
                            dfd.akld = 0;
                            sd.akle(this, aw.Worksheets[0], 0, b, parts, x);
                        }
                        else if (x != 1)
                        {
                            dfd.akld = 0;
                            string FileName = StringTable.xjd(-301324085) + SheetLayoutBuilder.ContextList[0].ulr[x] + StringTable.xjd(-301280846);
                            b = (ChartBook)ht[FileName];
                            if (b != null)
                            {
                                sd = new dfd(parts);
                                sd.akle(this, aw.Worksheets[0], 0, b, parts, x);                        
                            }
                        }
                    }
                }
                else
                {
                    // For the other sheets every chunk except 1 is looked up by name. Names with
                    // no matching part return null from the Hashtable and are skipped.
                    for (int d2 = 0; d2 < cnt; d2++ )
                    {
                        if (d2 == 1)
                            continue;
                        string FileName = StringTable.xjd(-301324085) + SheetLayoutBuilder.ContextList[s].ulr[d2] + StringTable.xjd(-301280846);
                        b = (ChartBook)ht[FileName];
                        if (b != null)
                        {
                            sd = new dfd(parts);
                            dfd.akld = 0;
                            sd.akle(this, aw.Worksheets[s], s , b, parts, d2);
                        }
                    }
                }
            }         
        }

        /// <summary>
        /// 由模板生成文档的各部件并写入归档包
        /// </summary>
        /// <param name="part"></param>
        internal void SaveArchive(ArchiveEntryStream part)
        {
            ArchiveEntry ap;

            // The template archive is read from an embedded resource, and its four fixed entries
            // are generated first.
            System.IO.Stream stream = PlatformProbe.OpenManifestResource(StringTable.xjd(-301324238));
            using (stream)
            {
                ZipArchive te = ZipArchive.Open(stream);
                this.WriteParts(te,part);

                System.IO.Stream stream2;
                System.Collections.IDictionaryEnumerator myEnumerator2;

                System.Collections.IEnumerator myEnumerator1 = te.GetEnumerator();
                while (myEnumerator1.MoveNext())
                {
                    ap = (ArchiveEntry)myEnumerator1.Current;
                    // Entries matching these name tests are copied unchanged. The continue leaves
                    // the using block, so stream2 is still disposed.
                    if (ap.vqz().Contains(StringTable.xjd(-301324286))
                        || ap.vqz().EndsWith(StringTable.xjd(-301324183))
                        || ap.vqz().EndsWith(StringTable.xjd(-301357798)))
                    {
                        stream2 = te.OpenEntryStream(ap);
                        using (stream2)
                        {
                            this.CopyEntry(part, ap.vqz(), stream2);
                            continue;
                        }
                    }
                    // The remaining entries for which vrh() is false are parsed into parts unless
                    // already present. Any failure becomes a CellsException of type InvalidData
                    // that carries only the original message.
                    if (!(ap.vrh() == true))
                    {
                        try
                        {
                            stream2 = te.OpenEntryStream(ap);
                            using (stream2)
                            {
                                ChartBook obj = ReadPart(stream2);//将流转化为cvr对象
                                if (!NumbersWorkbookSaver.parts.ContainsKey(ap.vqz()))
                                    NumbersWorkbookSaver.parts.Add(ap.vqz(), obj);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, ex.Message);
                        }
                    }
                }

                // Cell content must be written into the parsed trees before they are encoded
                // below.
                this.WriteSheets(workbook,parts);

                // Hashtable enumeration order is unspecified, so entries are written in table
                // order rather than template order.
                myEnumerator2 = NumbersWorkbookSaver.parts.GetEnumerator();
                while (myEnumerator2.MoveNext())
                {
                    this.WriteEntry((ChartBook)myEnumerator2.Value, (string)myEnumerator2.Key, parts);
                }
                stream.Close();
            }
           
          
            // Finish runs after the using block, once every entry has been written.
            part.Finish();
        }

        //定义关系
        internal static ResourceLoader4 WriteMetadata(string relSourceUri, ArchiveEntryStream part, string relType)
        {
            // Creates an entry, sets its type to relType and its time to the current local time.
            // The ResourceLoader4 returned has no link to the entry.
            ArchiveEntry cPart= part.CreateEntry(relSourceUri);
            cPart.vqr(relType);
            cPart.vqt(System.DateTime.Now);            
            return new ResourceLoader4( );
           
        }

        /// <summary>
        /// 当保存单个文档时
        /// </summary>
        /// <param name="stream"></param>
        internal void Initialize(System.IO.Stream stream)
        {
            // The archive uses Deflate and the default format. SaveArchive then runs inside the
            // lock and finishes the archive itself.
            lock (saveLock)
            {
                // parts, nextId and defaultRowHeight are static, so they are reset here under
                // saveLock and saves run one at a time.
                NumbersWorkbookSaver.parts=new System.Collections.Hashtable();
                NumbersWorkbookSaver.nextId = 910000;
                NumbersWorkbookSaver.defaultRowHeight = 15;
                archive = new ArchiveEntryStream(stream);
                archive.SetCompressionMethod(CompressionMethod.Deflate);
                archive.SetArchiveFormat(ArchiveFormat.Default);
                this.SaveArchive(archive);
            }
        }

        #region 包关系

        internal void AddRecord(int index,string sFile, string sFileName, long t, int n, string p)
        {

            // Builds a new part named sFile + sFileName with a header from t, n and p. The record
            // type is chosen by the first id, for sheet index, that the name contains. Because
            // Contains matches substrings, branch order decides the result. A name that matches
            // nothing throws a CellsException of type IO.
            string FileName = sFile + sFileName;
            ChartBook Inafo = new ChartBook(null);
            ChartFactory.mwt(Inafo, t, n, p); 

            ChildRecordSet f = null;

            if (sFileName.Contains(StringTable.xjd(-301294869)))
            {
                f = sheetBuilder.CreateHeaderRecord();
            }
            else if (sFileName.Contains(SheetLayoutBuilder.RowStartIds[index].ToString()))
            {
                f = sheetBuilder.CreateIndexedRecord(1 , 1);
            }
            else if (sFileName.Contains(SheetLayoutBuilder.ChartIds[index].ToString()))
            {
                f = sheetBuilder.CreateIndexedRecord(2 , 1);
            }
            else if (sFileName.Contains(SheetLayoutBuilder.ColumnIds[index].ToString()))
            {
                f = sheetBuilder.CreateIndexedRecord(3 , 1);
            }
            else if (sFileName.Contains(SheetLayoutBuilder.MergeIds[index].ToString()))
            {
                f = sheetBuilder.CreateIndexedRecord(5 , 1);
            }
            else if (sFileName.Contains(SheetLayoutBuilder.RowEndIds[index].ToString()))
            {
                f = sheetBuilder.CreateIndexedRecord(4 , 1);
            }
            else if (sFileName.Contains(SheetLayoutBuilder.FilterIds[index].ToString()) || 
                     sFileName.Contains(SheetLayoutBuilder.SortIds[index].ToString()))
            {
                f = sheetBuilder.CreateRowRecord(1);
            }
            else if (sFileName.Contains(SheetLayoutBuilder.PictureIds[index].ToString()))
            {
                f = sheetBuilder.CreateIndexedRecord(8, 1);
            }
            else if (sFileName.Contains(SheetLayoutBuilder.HyperlinkIds[index].ToString()))
            {
                f = sheetBuilder.CreateIndexedRecord(9, 1);
            }
            else if (sFileName.Contains(SheetLayoutBuilder.CommentIds[index].ToString()))
            {
                f = sheetBuilder.CreateIndexedRecord(10, 1);
            }
            else if (sFileName.Contains(StringTable.xjd(-301324188)))
            {
                f = CreateHeaderRecord();
            }
            else
            {
                throw new CellsException(Aspose.Cells.ExceptionType.IO, StringTable.xjd(-301324222));                
            }

            ChartBook ins2 = ChartBook.aici(Inafo, new ChartBook(f));	 

            ChartBook.aicp(Inafo);
            // Hashtable.Add throws if the same full name is added twice.
            NumbersWorkbookSaver.parts.Add(FileName, Inafo);
        }

        internal ChildRecordSet CreateHeaderRecord()
        {
            // Takes the record layout by name from the shared catalog and adds one value node.
            // That node uses the layout's second field, a token of 1 in General format, and the
            // value 1.
            ChildRecordSet r = new ChildRecordSet(FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301323880)], true);

            CellValueNode s = FormulaRecordReader2.NewRecord(r.avvv.biby[1], new ParseToken(1, FormatCode.General), 1u);
            r.avvx.Add(s);
            return r;
        }
        #endregion
        #endregion
    }


    internal sealed class IdPairHeader : RecordBase
    {
        /// <summary>
        /// Record type 492 with an 8-byte payload: awjl fills bytes 0 to 3 and awjm fills bytes 4
        /// to 7, in BitConverter's native byte order.
        /// </summary>
        internal IdPairHeader(CacheGroupItem o)
        {
            base.syh = 492;
            base.syg = new byte[8];
            System.Array.Copy(BitConverter.GetBytes(o.awjl), 0, base.syg, 0, 4);
            System.Array.Copy(BitConverter.GetBytes(o.awjm), 0, base.syg, 4, 4);
        }
    }

    internal sealed class DefaultFontCollection : RegisteredState
    {
        /// <summary>
        /// Null until a Close method or CreateDefault supplies a record.
        /// </summary>
        internal NodeMergeRecord fontRecord = default(NodeMergeRecord);
        internal string name = string.Empty;
        /// <summary>
        /// An empty value means there is no base font to look up.
        /// </summary>
        internal string baseName = string.Empty;
        internal DefaultFontCollection()
            : base(ItemKind.Font)
        {
        }

        internal override void Close(Context3 o1)
        {
            // Returns at once when already closed, so closing twice has no further effect. With a
            // base name, the registered base is merged in, with false when this instance had no
            // record yet and true otherwise. Without a base, a missing record becomes a default,
            // and an existing one is merged with a fresh default using true.
            if (base.Closed)
                return;

            if (this.baseName != string.Empty)
            {
                NodeMergeRecord o2 = (NodeMergeRecord)RegisteredState.Lookup(this.baseName);
                if (this.fontRecord == default(NodeMergeRecord))
                {
                    this.fontRecord = CreateDefaultFont();
                    this.fontRecord.Close((RegisteredState)o2, false);
                }
                else
                    this.fontRecord.Close((RegisteredState)o2, true);
            }
            else if (this.fontRecord == default(NodeMergeRecord))
                this.fontRecord = CreateDefaultFont();
            else
            {
                NodeMergeRecord o3 = CreateDefaultFont();
                this.fontRecord.Close((RegisteredState)o3, true);
            }
            base.Closed = true;
        }

        internal override void Close(RegisteredState o1, bool o2)
        {
            // Ignores null and non-font states and acts only when the argument is a
            // DefaultFontCollection. It creates a default record first when none exists, and it
            // does not set Closed.
            if (o1 == null || o1.State != ItemKind.Font)
                return;

            DefaultFontCollection obj = o1 as DefaultFontCollection;
            if (obj != null)
            {
                if (this.fontRecord != default(NodeMergeRecord))
                    this.fontRecord.Close((RegisteredState)obj.fontRecord, o2);
                else
                {
                    this.fontRecord = CreateDefaultFont();
                    this.fontRecord.Close((RegisteredState)obj.fontRecord, false);
                }

            }
        }

        internal static DefaultFontCollection CreateDefault()
        {
            // The instance is already closed, so Close(Context3) leaves its default font
            // unchanged.
            return new DefaultFontCollection()
            {
                Closed = true,
                fontRecord = CreateDefaultFont()
            };
        }
        internal static NodeMergeRecord CreateDefaultFont()
        {
            // Both primary nodes of a fresh default record get the same string.
            NodeMergeRecord o1 = NodeMergeRecord.CreateDefault();
            ((StyleRecord2)o1.primaryNodes[0]).cben = StringTable.xjd(-301268079);
            ((StyleRecord2)o1.primaryNodes[1]).cben = StringTable.xjd(-301268079);
            return o1;
        }
    }

    internal sealed class ColorBrightener : ColorMapper
    {
        public ColorBrightener()
            : base()
        {
        }

        public override System.Drawing.Color MapColor(System.Drawing.Color color)
        {
            // Each channel is multiplied by 1.2, truncated and capped at 255, and alpha is kept.
            // For example, 101 becomes 121, 220 becomes 255 (from 264), and 0 stays 0.
            int r = System.Math.Min((int)(color.R * 1.2), 255);
            int g = System.Math.Min((int)(color.G * 1.2), 255);
            int b = System.Math.Min((int)(color.B * 1.2), 255);
            return System.Drawing.Color.FromArgb(color.A, r, g, b);
        }
    }
}
