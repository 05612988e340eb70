/*
 * Combines several BIFF8 workbook files into one compound file in two passes over the same file
 * list. ReadGlobal and MergeGlobal fold each file's sheets, defined names, fonts, XFs and shared
 * strings into one target Workbook and record old-to-new index maps per file. Write emits the
 * merged globals, then CopyCellsToCachedFile streams each file's sheet records after them,
 * rewriting references through those maps and back-patching stream offsets. Entry n of every map
 * list belongs to files[n], so both passes need the same order. NameCommonInfo packs a name's
 * flags and cached results into one Option integer, NameSorter reorders names, and
 * WorkbookProtection holds lock and password settings.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Excelization.SpecialFixing;
using Aspose.Ss;
using Style = Aspose.Cells.CellsSs.Style;
using Aspose.Cells.CellsSs.Interface;
using Aspose.Cells.Data;
using Aspose.Cells.Encryption;
using Aspose.Cells.Properties;
using Aspose.Cells.Sorting;
using Aspose.Cells.Settings;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aspose.Cells.SaveOptionProcessor;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Csv;
using Aspose.Cells.DataValidation;
using Aspose.Cells.FormatConditions;
using Aspose.Cells.Xlsb;
using Aspose.Cells.Xls;
using Aspose.Cells.Xml;
using Aspose.Cells.Rendering;
using Aspose.Cells.Concats;
using Aspose.Cells.Ods;
using Aspose.Cells.Html;
using Aspose.Cells.Drawing;
using Aspose.Cells.Pictures;
using Aspose.Cells.OleObjects;
using Aspose.Cells.Charts;
using Aspose.Cells.Commons;
using Aspose.Cells.Conversion;
using Aspose.Cells.Helpers;
using Aspose.Cells.FileFormats;
using Aspose.Cells.LowCode;
using Aspose.Cells.Utility;

namespace Aspose.Cells
{
    /// <summary>
    /// This is a helper class which merge some book to one Biff8 book
    /// </summary>
    class MergedWorkbook
    {
        /// <summary>
        /// Id of the record being copied in CopyCellsToCachedFile; CheckRecordLength puts it in its
        /// error text.
        /// </summary>
        private int id;

        /// <summary>
        /// Total size, header included, of the record last read by ReadRecord or ReadWholeRecord: a
        /// length field of 10 gives 14. The skip loop for 0x00B0 and 0x00EC reuses it as a bare
        /// body length.
        /// </summary>
        private int length;

        /// <summary>
        /// Save options passed to PrepareSave and to the worksheet writer; the constructor sets it
        /// to XlsSaveOptions.
        /// </summary>
        private SaveOptions _saveOptions;

        /// <summary>
        /// Two-byte scratch buffer for reading record ids and length fields.
        /// </summary>
        private byte[] temp = null;

        /// <summary>
        /// Last record read whole, including its four-byte header, so byte offsets into it in
        /// CopyCellsToCachedFile are four higher than body offsets: offset 8 is body byte 4.
        /// </summary>
        private byte[] data = null;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Workbook global = null;

        /// <summary>
        /// One boxed long per source file, giving the position where ReadGlobal stopped in that
        /// file's Workbook stream; CopyCellsToCachedFile resumes copying records from there.
        /// </summary>
        ArrayList cachedPos = new ArrayList();

        /// <summary>
        /// Merged sst indexes.
        /// </summary>
        ArrayList MergedSstList = new ArrayList();

        /// <summary>
        /// Merged xf indexes.
        /// </summary>
        ArrayList MergedXfList = new ArrayList();

        /// <summary>
        /// Merged define name indexes.
        /// </summary>
        ArrayList MergedNames = new ArrayList();

        /// <summary>
        /// Store ixti -> sheet index for relative name
        /// </summary>
        ArrayList RefSheetIndexes = new ArrayList();

        /// <summary>
        /// Starts from an empty Excel97To2003 workbook, so the sheets of the first source file get
        /// merged indexes from 0.
        /// </summary>
        public MergedWorkbook()
        {
            _saveOptions = new XlsSaveOptions();
            temp = new byte[2];
            global = new Workbook(FileFormatType.Excel97To2003);
            global.Worksheets.Clear();
            //Clear external link.
            global.Worksheets.ExternSheets.RemoveSheet(0, 0);
        }

        /// <summary>
        /// Actually combine some book to one files
        /// </summary>
        /// <param name="files">The disk files to be combined</param>
        /// <param name="cachedFile">Cached disk file.</param>
        /// <param name="destFile">Destination file.</param>
        public void Combine(String[] files, string cachedFile, string destFile)
        {
            // Declared outside the try so the finally block can close whatever Write returned,
            // even if saving the compound file fails.
            Stream ms = null;
            try
            {
                // ReadGlobal must run first, because it fills cachedPos and the per-file maps that
                // Write and the record copy read by file index.
                ReadGlobal(files);
                ms = Write(files, cachedFile, destFile);
                // Write leaves the stream positioned at its end, so it is rewound before being
                // stored as the Workbook entry of a new compound file saved to destFile.
                ms.Seek(0, SeekOrigin.Begin);
                FileSystem fs = new FileSystem(GuidConstants.Spreadsheet);
                fs.Root.Add("Workbook", ms);
                fs.Save(destFile);
            }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                }

                // The cache file is removed whether or not the merge succeeded. A failed delete is
                // ignored, so it never replaces an exception raised in the try block.
                if (!String.IsNullOrEmpty(cachedFile))
                {
                    try
                    {
                        File.Delete(cachedFile);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Adds a watermark to the merged workbook through EvaHandler. Write calls it before
        /// PrepareSave, so whatever it adds is counted in the global records and in the offset
        /// array.
        /// </summary>
        private void AddWatermark()
        {
            EvaHandler.AddWatermark(global, 0x10000, FileFormatType.Excel97To2003);
        }

        /// <summary>
        /// Returns the output stream positioned at its end, holding the merged globals followed by
        /// every source file's sheet records; the caller owns the stream. If the copy fails, the
        /// stream is closed before rethrowing, because Combine never receives it in that case.
        /// </summary>
        private Stream Write(String[] files, String cachedFile, String destFile)
        {
            OpenXML.XlsxCharsUtil xcu = new OpenXML.XlsxCharsUtil();

            // Only bit 0 of the returned flags decides whether the watermark is added and written.
            bool hasWatermark = (xcu.GetEvalFlags(global, 0x10000, FileFormatType.Excel97To2003) & 1) != 0;

            Stream ms;
            // With a cache path the merged stream goes to that file; otherwise it is built in
            // memory.
            if (!String.IsNullOrEmpty(cachedFile))
            {
                ms = File.Create(cachedFile);
            }
            else
            {
                ms = new MemoryStream(0x10000);
            }

            DataOutStream nrOut = new DataOutStream(ms);
            Biff8OutStream biffOut = new Biff8OutStream(nrOut, 0x2020);
            if (hasWatermark)
            {
                AddWatermark();
            }
            Converter.GlobalExpData expData = global.Worksheets.PrepareSave(_saveOptions);
            XlsExpData e = new XlsExpData(expData, global, _saveOptions);
            // One slot per worksheet of global, passed to BIFF8GlobalWriter and afterwards read as
            // absolute positions of four-byte fields that receive each sheet's start position. The
            // record copy consumes slots from the front, and the watermark branch uses the last
            // one.
            int[] offsetToWriteBOFAbsPos = new int[global.Worksheets.Count];
            BIFF8GlobalWriter c = new BIFF8GlobalWriter(global, e);
            c.Write(nrOut, biffOut, offsetToWriteBOFAbsPos);

            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            try
            {
                CopyCellsToCachedFile(files, ms, destFile, offsetToWriteBOFAbsPos);
            }
            catch
            {
                ms.Close();
                throw;
            }

            // The watermark sheet has no source file. The current end position is written into the
            // last offset slot, and the last worksheet of global is then written there by an
            // XlsWorksheetWriter.
            if (hasWatermark)
            {
                long savedPos = ms.Position;
                long xfPos = offsetToWriteBOFAbsPos[offsetToWriteBOFAbsPos.Length - 1];
                ms.Seek(xfPos, SeekOrigin.Begin);
                ms.Write(BitConverter.GetBytes((uint)savedPos), 0, 4);
                ms.Seek(savedPos, SeekOrigin.Begin);

                Worksheet sheet = global.Worksheets[global.Worksheets.Count - 1];
                XlsWorksheetWriter wsWriter = new XlsWorksheetWriter(sheet, new XlsCellsDataWriter(e, global.Worksheets.Count - 1), _saveOptions, null);
                wsWriter.Write(nrOut, biffOut);
            }

            return ms;
        }

        /// <summary>
        /// Read global information from the files.
        /// </summary>
        /// <param name="files">Disk files.</param>
        private void ReadGlobal(String[] files)
        {
            // Files are read one at a time, and each temporary workbook is dropped after merging,
            // so only the merged globals stay in memory.
            for (int n = 0; n < files.Length; n++)
            {
                Workbook tempBook = new Workbook();
                using (FileStream msIn = File.OpenRead(files[n]))
                {
                    FileSystem fs = new FileSystem(msIn);
                    XlsWorkbookReader reader = new XlsWorkbookReader(tempBook, null, 8);

                    // The workbook stream is looked up under two spellings of its name; if neither
                    // exists, the file is reported as corrupted.
                    MemoryStream ms = fs.Root.GetStream("Workbook");
                    if (ms == null)
                    {
                        ms = fs.Root.GetStream("WORKBOOK");
                        fs.Root.Remove("WORKBOOK");
                        if (ms == null)
                        {
                            throw new CellsException(ExceptionType.FileCorrupted, "Corrupted file: " + files[n]);
                        }
                    }
                    else
                    {
                        fs.Root.Remove("Workbook");
                    }

                    DataInStream nrIn = new DataInStream(ms);
                    // InitRead prepares the temporary book before its global records are parsed
                    // from the start of the stream.
                    tempBook.Worksheets.InitRead();
                    reader.ReadGlobal(nrIn);

                    // Position where global parsing stopped; CopyCellsToCachedFile later seeks
                    // back here in the same file to copy the sheet records.
                    cachedPos.Add(ms.Position);
                    nrIn = null;
                    fs = null;
                    reader = null;

                    //Avoid most memory usage!
                    ms.Close();
                    ms = null;

                    // Appends one map to each of RefSheetIndexes, MergedNames, MergedXfList and
                    // MergedSstList, keeping list index n tied to files[n].
                    MergeGlobal(tempBook);

                    // The first file's sheets take merged indexes from 0, so its active index can
                    // be used unchanged; CopyCellsToCachedFile later sets the selected flag from
                    // it.
                    if (n == 0)
                    {
                        //Use first file's active sheet index for cached file.
                        global.Worksheets.ActiveSheetIndex = tempBook.Worksheets.ActiveSheetIndex;
                    }
                    tempBook = null;
                }
            }
        }

        /// <summary>
        /// Appends one source workbook's globals to global. For this file it records maps from
        /// source indexes to merged indexes of extern sheet entries, names, XFs and shared strings,
        /// which CopyCellsToCachedFile applies to the copied records.
        /// </summary>
        private void MergeGlobal(Workbook workbook)
        {
            CopyOptions opt = new CopyOptions(CopyType.Combine, workbook, global.Worksheets.Workbook);

            // Counts are taken before anything is added. count is the number of sheets merged so
            // far, used to shift name sheet indexes; nameCount is where this file's names are
            // looked up again after adding.
            int count = global.Worksheets.Count;
            int nameCount = global.Worksheets.m_Names.Count;
            Hashtable refSheetIndex = new Hashtable();
            RefSheetIndexes.Add(refSheetIndex);

            for (int s = 0; s < workbook.Worksheets.Count; s++)
            {
                // Exactly one merged sheet is added per source sheet, even on a name clash, so
                // source sheet s becomes merged sheet count + s.
                if (global.Worksheets[workbook.Worksheets[s].Name] != null)
                {
                    //Merged book have worksheet with same name, add a special one.
                    global.Worksheets.Add();
                }
                else
                {
                    global.Worksheets.Add(workbook.Worksheets[s].Name);
                }

                // Extern sheet index of source sheet s within the internal supbook, or -1 when
                // there is none. It is mapped to the extern index of the sheet just added, and
                // only the first mapping for a key is kept.
                int si = workbook.Worksheets.ExternSheets.FindIndex(workbook.Worksheets.InternalSupbook, s, s, false);
                if (si != -1)
                {
                    int ri = global.Worksheets.ExternSheets.FindIndex(global.Worksheets.InternalSupbook,
                        global.Worksheets.Count - 1, global.Worksheets.Count - 1, false);
                    if (refSheetIndex[si] == null)
                        refSheetIndex.Add(si, ri); //Add ixti <-> refsheet mapping.
                }
            }

            Hashtable nameIndex = new Hashtable();
            MergedNames.Add(nameIndex);

            for (int s = 0; s < workbook.Worksheets.m_Names.Count; s++)
            {
                Name name = workbook.Worksheets.m_Names[s];
                Name newName = new Name(global.Worksheets);
                newName.Copy(name, opt);

                // SheetIndex 0 marks a workbook-level name. If its text already exists in global,
                // the copy becomes local to the merged sheet it refers to: with 3 sheets merged
                // before and FirstRefSheetIndex 0, it gets SheetIndex 4. Local names are shifted
                // by count, so SheetIndex 2 becomes 5.
                if (name.SheetIndex == 0)
                {
                    if (global.Worksheets.m_Names[name.GetInternalText()] != null)
                        newName.SheetIndex = name.FirstRefSheetIndex + 1 + count;
                }
                else
                    newName.SheetIndex = name.SheetIndex + count;

                // The name map records the index returned here, not the loop position.
                int newIndex = global.Worksheets.m_Names.InnerAddName(newName, true);
                nameIndex.Add(s, newIndex);
            }

            //Fix the extern link in define name setting.
            for (int i = 0; i < workbook.Worksheets.m_Names.Count; i++)
            {
                // Runs only after all names are added, because a formula may refer to a name that
                // comes later in the source list. Formulas are rewritten through this file's
                // extern sheet and name maps.
                Name nm = global.Worksheets.m_Names[i + nameCount];
                if (nm.BinaryFormula != null)
                    FormulaModel.Formula2003.XlsFormulaHelper1.ChangeMergedName(nm.BinaryFormula, -1, -1, refSheetIndex, nameIndex);
            }

            Hashtable xfIndex = new Hashtable();
            MergedXfList.Add(xfIndex);
            //Basic first
            Hashtable fontIndex = new Hashtable();
            // Fonts from the fifth on are keyed by i + 1, so key 4 never occurs and source font 4
            // is stored under 5. FindRichText looks these keys up with the font numbers stored in
            // format runs.
            for (int i = 0; i < workbook.Worksheets.Fonts.Count; i++)
            {
                Font font = workbook.Worksheets.Fonts[i];
                int p = global.Worksheets.Fonts.FindFontIndex(font, null);
                if (i < 4)
                    fontIndex.Add(i, p);
                else
                    fontIndex.Add(i + 1, p);
            }
            //Then xf..
            IStylePool refPool = (IStylePool)workbook.Worksheets.StylePool;
            // XFs are walked from the highest down to 16. XFs 0 to 15, styles carrying an internal
            // name, and empty slots get no entry.
            int k = refPool.CeilingXF - 1;
            while (k > 15)
            {
                Style refStyle = refPool.GetRefStyle(k);
                if (refStyle == null || refStyle.GetInernalName() != null)
                {
                    k--;
                    continue;
                }
                // The parent link is cleared on the source style before FindXFIndex looks for or
                // adds a matching XF in global.
                refStyle.ParentXFIndex = -1;
                int dstIndex = global.Worksheets.FindXFIndex(refStyle);
                xfIndex.Add(k, dstIndex);
                k--;
            }

            //SST
            Hashtable sstIndex = new Hashtable();
            MergedSstList.Add(sstIndex);
            // Shared strings are mapped by source index. Empty slots get no key, which the copy of
            // 0x00FD records turns into merged index 0.
            IStringPool refStrings = (IStringPool)workbook.Worksheets.StringTable;
            int length = refStrings.CeilingSST;
            for (int i = 0; i < length; i++)
            {
                RefString refStr = refStrings.GetBySST(i);
                if (refStr == null)
                {
                    continue;
                }

                // Rich text needs its font ids remapped before it can be added; plain text is
                // added by value.
                if (refStr.IsRichText)
                {
                    RichText rt = (RichText)refStr;
                    int sst = FindRichText(rt, fontIndex);
                    sstIndex.Add(i, sst);
                }
                else
                {
                    refStr = ((StringPool)global.Worksheets.StringTable).AddString(refStr.Value);
                    sstIndex.Add(i, refStr.Index);
                }
            }
        }

        /// <summary>
        /// Rewrites the font ids of rt's format runs in place through fontIndex, then adds the text
        /// and runs to global's string table and returns the new string index. Each run is four
        /// bytes with the font id in the last two: a run at pos 4 with font 5 in bytes 6 and 7 and
        /// fontIndex[5] = 9 gets 9 written there. Ids missing from the map stay as they are.
        /// </summary>
        private int FindRichText(Aspose.Cells.RichText rt, Hashtable fontIndex)
        {
            byte[] runs = rt.FormatRuns;
            for (int pos = 0; pos < runs.Length; pos += 4)
            {
                int fontid = BitConverter.ToUInt16(runs, pos + 2);
                object destIndex = fontIndex[fontid];
                if (destIndex != null)
                {
                    int idx = (int)destIndex;
                    if (idx != fontid)
                        Array.Copy(BitConverter.GetBytes((UInt16)idx), 0, runs, pos + 2, 2);
                }
            }

            return ((StringPool)global.Worksheets.StringTable).AddRichText(rt.Value, runs).Index;
        }

        /// <summary>
        /// Expects the stream just past a record's two-byte id. It reads the length field, steps
        /// back four bytes to the record start, reads header and body into data, and writes them
        /// unchanged to to.
        /// </summary>
        private void ReadRecord(Stream ms, Stream to)
        {
            ms.Read(temp, 0, 2);
            length = BitConverter.ToUInt16(temp,0) + 4;
            data = new byte[length];
            ms.Seek(-4, SeekOrigin.Current);
            ms.Read(data, 0, length);
            to.Write(data, 0, length);
        }

        /// <summary>
        /// Same read as ReadRecord, but nothing is written, so the caller can patch data before
        /// writing it.
        /// </summary>
        private void ReadWholeRecord(Stream ms)
        {
            ms.Read(temp, 0, 2);
            length = BitConverter.ToUInt16(temp, 0) + 4;
            data = new byte[length];
            ms.Seek(-4, SeekOrigin.Current);
            ms.Read(data, 0, length);
        }

        /// <summary>
        /// Throws FileCorrupted, naming the current record id, when data is shorter than minLength.
        /// A negative minLength always throws, which the XF list cases use for an inconsistent
        /// entry count.
        /// </summary>
        private void CheckRecordLength(int minLength)
        {
            if (minLength < 0 || data.Length < minLength)
            {
                throw new CellsException(ExceptionType.FileCorrupted, "Corrupted record: 0x" + id.ToString("X4"));
            }
        }

        /// <summary>
        /// Copies ms from its current position to a new file in 4096-byte chunks, flushing every
        /// tenth chunk, and returns the file stream rewound to its start; the caller must close it.
        /// </summary>
        private Stream ConvertMemoryStreamToFile(Stream ms, String file)
        {
            FileStream fs = File.Create(file);
            byte[] temp = new byte[4096];
            int count = 0, readLen;
            while ((readLen = ms.Read(temp, 0, 4096)) > 0)
            {
                fs.Write(temp, 0, readLen);
                if (++count % 10 == 0)
                {
                    fs.Flush();
                }
            }
            fs.Seek(0, SeekOrigin.Begin);
            return fs;
        }

        /// <summary>
        /// Second pass: for each source file, seeks to the position saved by ReadGlobal and copies
        /// every remaining record to cachedStream. Along the way it remaps XF, string, name and
        /// extern sheet references through that file's maps and writes stream positions into fields
        /// reserved earlier.
        /// </summary>
        private void CopyCellsToCachedFile(String[] files, Stream cachedStream, string cachedFile, int[] arrOffsetToWriteBOFAbsPos)
        {
            // n1 counts top-level substream starts across all files and selects the next offset
            // slot. pos1 is where the latest 0x020B record was written and is not reset per sheet.
            // n2 counts 0x00D7 records since the last top-level start. pos2 saves the write
            // position while patching.
            int n1 = 0;
            long pos1 = 0;
            int n2 = 0;
            long pos2 = 0;
            for (int n = 0; n < files.Length; n++)
            {
                //Now, we start to copy worksheets.
                using (FileStream msIn = File.OpenRead(files[n]))
                {
                    FileSystem fs = new FileSystem(msIn);

                    Stream ms = fs.Root.GetStream("Workbook");
                    if (ms == null)
                    {
                        ms = fs.Root.GetStream("WORKBOOK");
                        fs.Root.Remove("WORKBOOK");
                    }
                    else
                    {
                        fs.Root.Remove("Workbook");
                    }

                    fs = null;

                    // Each file's stream is reopened here, so it must be moved back to the
                    // position where global parsing ended.
                    ms.Seek((long)cachedPos[n], SeekOrigin.Begin);
                    int flag = 0;
                    Hashtable sstIndex = (Hashtable)MergedSstList[(n)];
                    Hashtable xfIndex = (Hashtable)MergedXfList[(n)];
                    Hashtable refSheet = (Hashtable)RefSheetIndexes[(n)];
                    Hashtable nameIndex = (Hashtable)MergedNames[(n)];
                    // Every branch must consume exactly one whole record, or the next two bytes
                    // would not be a record id. flag tracks the nesting depth of substreams.
                    while (ms.Position < ms.Length)
                    {
                        ms.Read(temp, 0, 2);
                        id = BitConverter.ToUInt16(temp, 0);
                        switch (id)
                        {
                            // At depth 0 this starts a sheet, and its output position goes into
                            // the slot reserved for sheet n1: the second sheet overall fills slot
                            // 1. Nested starts are copied as they are.
                            case 0x0809:
                                if (flag == 0)
                                {
                                    pos2 = cachedStream.Position;
                                    long pos = arrOffsetToWriteBOFAbsPos[n1++];
                                    cachedStream.Seek(pos, SeekOrigin.Begin);
                                    cachedStream.Write(BitConverter.GetBytes((uint)pos2), 0, 4);
                                    cachedStream.Seek(pos2, SeekOrigin.Begin);
                                    n2 = 0;
                                }
                                flag++;
                                ReadRecord(ms, cachedStream);
                                break;
                            // Remembered so that later records can write their positions into this
                            // record's fields at pos1 + 16 and beyond.
                            case 0x020B://Index
                                pos1 = cachedStream.Position;
                                ReadRecord(ms, cachedStream);
                                break;
                            // Writes the current output position into the four bytes at pos1 + 16,
                            // then moves back to the end.
                            case 0x0055:
                                if (pos1 != 0)
                                {
                                    pos2 = cachedStream.Position;
                                    cachedStream.Seek(pos1 + 16, SeekOrigin.Begin);
                                    cachedStream.Write(BitConverter.GetBytes((uint)pos2), 0, 4);
                                    cachedStream.Seek(pos2, SeekOrigin.Begin);
                                }
                                ReadRecord(ms, cachedStream);
                                break;
                            // The n2-th such record since the sheet start has its position written
                            // at pos1 + 16 + 4 * n2: the first goes to pos1 + 20, the second to
                            // pos1 + 24.
                            case 0x00D7:
                                n2++;
                                if (pos1 != 0)
                                {
                                    pos2 = cachedStream.Position;
                                    cachedStream.Seek(pos1 + 16 + 4 * n2, SeekOrigin.Begin);
                                    cachedStream.Write(BitConverter.GetBytes((uint)pos2), 0, 4);
                                    cachedStream.Seek(pos2, SeekOrigin.Begin);
                                }
                                ReadRecord(ms, cachedStream);
                                break;
                            // When bit 0x80 of byte 16 is set, the low 12 bits of bytes 18 and 19
                            // hold an XF index. It is remapped while the top four bits are kept:
                            // bytes 0x12 0x10 give old index 0x012, and a new index 0x28 gives
                            // 0x28 0x10.
                            case 0x0208:
                                ReadWholeRecord(ms);
                                CheckRecordLength(20);
                                if ((data[16] & 0x80) != 0)
                                {
                                    int oldIndex = BitConverter.ToUInt16(data, 18) & 0xFFF;
                                    // Index 15 is written back unchanged; any other index is
                                    // replaced from this file's XF map.
                                    if (oldIndex != 15)
                                    {
                                        int newIndex = (int)xfIndex[oldIndex];
                                        byte[] newIndexData = BitConverter.GetBytes((UInt16)newIndex);
                                        //Get the high four bit.
                                        newIndexData[1] |= (byte)((int)data[19] & 0xF0);
                                        Array.Copy(newIndexData, 0, data, 18, 2);
                                    }
                                }
                                cachedStream.Write(data, 0, data.Length);
                                break;
                            // These records carry one XF index at bytes 8 and 9.
                            case 0x0201:
                            case 0x0203:
                            case 0x0204:
                            case 0x0205:
                            case 0x027E:
                                ReadWholeRecord(ms);
                                CheckRecordLength(10);
                                int oldIndex2 = BitConverter.ToUInt16(data, 8);
                                if (oldIndex2 != 15)
                                {
                                    int newIndex = (int)xfIndex[oldIndex2];
                                    Array.Copy(BitConverter.GetBytes((UInt16)newIndex), 0, data, 8, 2);
                                }
                                cachedStream.Write(data, 0, data.Length);
                                break;
                            // XF index at bytes 8 and 9, followed from byte 24 by a formula whose
                            // extern sheet and name references are rewritten through this file's
                            // maps. The rewritten bytes are copied back over the same length.
                            case 0x0006:
                            case 0x0206:
                                ReadWholeRecord(ms);
                                CheckRecordLength(24);
                                int oldIndex3 = BitConverter.ToUInt16(data, 8);
                                if (oldIndex3 != 15)
                                {
                                    int newIndex = (int)xfIndex[oldIndex3];
                                    Array.Copy(BitConverter.GetBytes((UInt16)newIndex), 0, data, 8, 2);
                                }
                                //Is there extern link?
                                int len = data.Length - 24;
                                byte[] formula = new byte[len];
                                Array.Copy(data, 24, formula, 0, len);
                                FormulaModel.Formula2003.XlsFormulaHelper1.ChangeMergedName(formula, -1, -1, refSheet, nameIndex);
                                Array.Copy(formula, 0, data, 24, len);
                                cachedStream.Write(data, 0, data.Length);
                                break;
                            // The entry count is the value in the last two bytes minus the value
                            // at bytes 6 and 7, plus one, and each six-byte entry starts at byte 8
                            // with an XF index. Values 2 and 4 give three entries at bytes 8, 14
                            // and 20, which need 26 bytes before the trailing two.
                            case 0x00BD:
                                ReadWholeRecord(ms);
                                CheckRecordLength(10);
                                //The last is extra data, not part of xf.
                                int count = BitConverter.ToUInt16(data, data.Length - 2) - (UInt16)BitConverter.ToUInt16(data, 6) + 1;
                                // A negative count, or entries running into the trailing two
                                // bytes, forces the corrupted-record error.
                                if (count < 0 || 8 + 6 * count > data.Length - 2)
                                {
                                    CheckRecordLength(-1);
                                }
                                for (int i = 0; i < count; i++)
                                {
                                    int oldIndex4 = BitConverter.ToUInt16(data, 8 + 6 * i);
                                    if (oldIndex4 != 15)
                                    {
                                        int newIndex = (int)xfIndex[oldIndex4];
                                        Array.Copy(BitConverter.GetBytes((UInt16)newIndex), 0, data, 8 + 6 * i, 2);
                                    }
                                }
                                cachedStream.Write(data, 0, data.Length);
                                break;
                            // Same layout as the previous case, but with two-byte entries that are
                            // only XF indexes: values 2 and 4 give indexes at bytes 8, 10 and 12.
                            case 0x00BE:
                                ReadWholeRecord(ms);
                                CheckRecordLength(10);
                                //The last is extra data, not part of xf.
                                int count2 = BitConverter.ToUInt16(data, data.Length - 2) - (UInt16)BitConverter.ToUInt16(data, 6) + 1;
                                if (count2 < 0 || 8 + 2 * count2 > data.Length - 2)
                                {
                                    CheckRecordLength(-1);
                                }
                                for (int i = 0; i < count2; i++)
                                {
                                    int oldIndex4 = BitConverter.ToUInt16(data, 8 + 2 * i);
                                    if (oldIndex4 != 15)
                                    {
                                        int newIndex = (int)xfIndex[oldIndex4];
                                        Array.Copy(BitConverter.GetBytes((UInt16)newIndex), 0, data, 8 + 2 * i, 2);
                                    }
                                }
                                cachedStream.Write(data, 0, data.Length);
                                break;
                            // Besides the XF index at bytes 8 and 9, bytes 10 to 13 hold a shared
                            // string index, which is mapped through this file's string map. The
                            // Count of the merged string is raised by one for each copied record.
                            case 0x00FD:
                                ReadWholeRecord(ms);
                                CheckRecordLength(14);
                                int oldIndex5 = BitConverter.ToUInt16(data, 8);
                                if (oldIndex5 != 15)
                                {
                                    int newIndex = (int)xfIndex[oldIndex5];
                                    Array.Copy(BitConverter.GetBytes((UInt16)newIndex), 0, data, 8, 2);
                                }
                                int oldSst = BitConverter.ToInt32(data, 10);

                                Object sst = sstIndex[oldSst];
                                int newSst;
                                // Source indexes with no map entry point to merged string 0.
                                if (sst == null)
                                {
                                    newSst = 0;
                                }
                                else
                                {
                                    newSst = (int)sst;
                                }

                                global.Worksheets.StringTable.GetBySST(newSst).Count++;
                                Array.Copy(BitConverter.GetBytes(newSst), 0, data, 10, 4);
                                cachedStream.Write(data, 0, data.Length);
                                break;
                            // Closing a substream lowers the depth, so the next start at depth 0
                            // is taken as a new sheet.
                            case 0x000A:
                                flag--;
                                ReadRecord(ms, cachedStream);
                                break;
                            // These records and everything after them are skipped, not copied,
                            // until the next 0x023E record. Each skip reads a length, jumps over
                            // the body and reads the next id; reaching the end first reports the
                            // file as corrupted.
                            case 0x00B0:
                            case 0x00EC:
                                while (id != 0x023E && ms.Position < ms.Length)
                                {
                                    ms.Read(temp, 0, 2);
                                    length = BitConverter.ToUInt16(temp, 0);
                                    ms.Seek(length, SeekOrigin.Current);
                                    ms.Read(temp, 0, 2);
                                    id = BitConverter.ToUInt16(temp, 0);
                                }
                                if (id != 0x023E || ms.Position > ms.Length)
                                {
                                    throw new CellsException(ExceptionType.FileCorrupted, "Corrupted file: " + files[n]);
                                }
                                // Steps back over the id just read, so the next loop iteration
                                // handles that 0x023E record itself.
                                ms.Seek(-2, SeekOrigin.Current);
                                break;
                            // Bits 0x06 of byte 5 are set when n1 - 1, the merged index of the
                            // current sheet, equals global's active index, and cleared otherwise.
                            // With active index 2, the record met after the third top-level start
                            // keeps them.
                            case 0x023E:
                                ReadWholeRecord(ms);
                                CheckRecordLength(6);
                                if (n1 - 1 == global.Worksheets.ActiveSheetIndex)
                                {
                                    data[5] |= 0x06; //Set the selected flag of the merged active sheet.
                                }
                                else
                                {
                                    //Clear the selected flag.
                                    data[5] &= 0xF9;
                                }
                                cachedStream.Write(data, 0, data.Length);
                                break;
                            // Any other record is copied byte for byte.
                            default:
                                ReadRecord(ms, cachedStream);
                                break;
                        }
                    }
                    // Flushed after each file, before that file's source stream is closed.
                    cachedStream.Flush();
                    ms.Close();
                    ms = null;
                }
            }
        }
    }

    /// <summary>
    /// 序列化用的信息.
    /// </summary>
    internal class NameCommonInfo
    {
        /// <summary>
        /// License  flag.
        /// </summary>
        internal static bool _IsLicensed;

        #region Option Fields

        /// <exclude/>
        internal const int LAMBDA_UNKNOWN = 0x000000;
        /// <exclude/>
        internal const int LAMBDA_NONE = 0x100000;
        /// <exclude/>
        internal const int LAMBDA_PARAM = 0x200000;
        /// <exclude/>
        internal const int LAMBDA_FUNC = 0x300000;
        /// <exclude/>
        internal const int OPTION_MASK_EXCEL = 0x00FFFF;//保存excel时必要的标记,仅低16字节有效
        /// <exclude/>
        internal const int OPTION_MASK_EXTERN_BUILTIN = 0x000001;
        /// <exclude/>
        internal const int OPTION_MASK_EXTERN_ADVISE = 0x000002;
        /// <exclude/>
        internal const int OPTION_MASK_EXTERN_PREFPIC = 0x000004;
        /// <exclude/>
        internal const int OPTION_MASK_EXTERN_DDEOLE = 0x000008;
        /// <exclude/>
        internal const int OPTION_MASK_EXTERN_OLELINK = 0x000010;
        /// <exclude/>
        internal const int OPTION_MASK_NAME_HIDDEN = 0x000001;//隐藏名
        /// <exclude/>
        internal const int OPTION_MASK_NAME_MACRO = 0x000004;//名字管理器中显示为宏
        /// <exclude/>
        internal const int OPTION_MASK_NAME_PROC = 0x000008;//过程
        /// <exclude/>
        internal const int OPTION_MASK_NAME_BUILTIN = 0x000020;//内建名
        /// <exclude/>
        private const int OPTION_MASK_CELLS_EXTERN = 0x010000;
        /// <exclude/>
        private const int OPTION_MASK_CELLS_INCALC = 0x020000;//参与计算时不能计算
        /// <exclude/>
        private const int OPTION_MASK_CELLS_VOLATILE = 0x040000;//易变性
        /// <exclude/>
        private const int OPTION_MASK_CELLS_STABLEINSCOPE = 0x080000;//区掩易变性
        /// <exclude/>
        private const int OPTION_MASK_CELLS_LAMBDA = 0x300000;
        /// <exclude/>
        private const int OPTION_MASK_CELLS_SHAREABLERANGEDEFINED = 0x400000;
        /// <exclude/>
        private const int OPTION_MASK_CELLS_SHAREABLESINGLEDEFINED = 0x800000;
        /// <exclude/>
        private const int OPTION_MASK_CELLS_SHAREABLERANGETYPE = 0x03000000;
        /// <exclude/>
        private const int OPTION_MASK_CELLS_SHAREABLESINGLETYPE = 0x0C000000;
        #endregion

        /// <exclude/>
        internal FormulaModel.IFormulaCalcNode CachedResult;
        /// <exclude/>
        internal int Option;
        /// <exclude/>
        internal byte[] BinaryFormula;
        /// <exclude/>
        internal string Name;
        ///<exclude/>
        internal int SheetIndex;

        /// <summary>
        /// 用于外部链的构造函数
        /// </summary>
        internal NameCommonInfo(bool externName)
        {
            // A non-extern name starts with Option 0; an extern one starts with only the extern
            // bit set.
            if (externName)
                Option = OPTION_MASK_CELLS_EXTERN;
        }

        #region binary execution

        /// <summary>
        /// Tests whether any bit of mask is set in Option; SetFlag sets or clears every bit of mask
        /// together.
        /// </summary>
        internal bool GetFlag(int mask)
        { return (this.Option & mask) != 0; }
        internal void SetFlag(int mask, bool value)
        {
            if (value) this.Option |= mask;
            else this.Option &= ~mask;
        }

        /// <summary>
        /// Read-only view of the extern bit set by the constructor.
        /// </summary>
        internal bool External
        {
            get { return GetFlag(OPTION_MASK_CELLS_EXTERN); }
        }
        internal bool InCalc
        {
            get { return GetFlag(OPTION_MASK_CELLS_INCALC); }
            set { SetFlag(OPTION_MASK_CELLS_INCALC, value); }
        }
        internal bool Volatile
        {
            get { return GetFlag(OPTION_MASK_CELLS_VOLATILE); }
            set { SetFlag(OPTION_MASK_CELLS_VOLATILE, value); }
        }
        internal bool VolatileOutOfScope
        {
            get { return GetFlag(OPTION_MASK_CELLS_STABLEINSCOPE); }
            set { SetFlag(OPTION_MASK_CELLS_STABLEINSCOPE, value); }
        }
        #endregion

        #region Lambda 相关
        /// <summary>
        /// Returns the two lambda bits of Option, which match one of the LAMBDA_ constants. The
        /// setter ORs value in and clears no earlier lambda bits.
        /// </summary>
        internal int LambdaFlag
        {
            get { return Option & OPTION_MASK_CELLS_LAMBDA; }
            set { Option |= value; }
        }
        #endregion

        /// <summary>
        /// Two result slots share Option: bit 0x400000 marks a stored range type kept in bits 24
        /// and 25, and bit 0x800000 marks a stored single type kept in bits 26 and 27. A volatile
        /// name gives None. Otherwise a stored type is returned; failing that, CachedResult is
        /// asked and its answer stored; failing that, the name is looked up by text and evaluated.
        /// Option 0x02400000 with useRange returns type 2.
        /// </summary>
        internal FormulaModel.ShareableDimensionType GetShareableDimensionType(FormulaModel.FormulaCalcRelInfo relInfo, bool useRange)
        {
            if ((this.Option & NameCommonInfo.OPTION_MASK_CELLS_VOLATILE) != 0)
            {
                return FormulaModel.ShareableDimensionType.None;
            }
            if (useRange)
            {
                if ((this.Option & NameCommonInfo.OPTION_MASK_CELLS_SHAREABLERANGEDEFINED) != 0)
                {
                    return (FormulaModel.ShareableDimensionType)((this.Option & NameCommonInfo.OPTION_MASK_CELLS_SHAREABLERANGETYPE) >> 24);
                }
            }
            else if ((this.Option & NameCommonInfo.OPTION_MASK_CELLS_SHAREABLESINGLEDEFINED) != 0)
            {
                return (FormulaModel.ShareableDimensionType)((this.Option & NameCommonInfo.OPTION_MASK_CELLS_SHAREABLESINGLETYPE) >> 26);
            }
            if (CachedResult != null)
            {
                FormulaModel.ShareableDimensionType t = CachedResult.GetShareableDimensionType(relInfo, useRange);
                if (useRange)
                {
                    Option |= NameCommonInfo.OPTION_MASK_CELLS_SHAREABLERANGEDEFINED;
                    Option &= ~NameCommonInfo.OPTION_MASK_CELLS_SHAREABLERANGETYPE;
                    Option |= ((int)t)<<24;
                }
                else
                {
                    Option |= NameCommonInfo.OPTION_MASK_CELLS_SHAREABLESINGLEDEFINED;
                    Option &= ~NameCommonInfo.OPTION_MASK_CELLS_SHAREABLESINGLETYPE;
                    Option |= ((int)t)<<26;
                }
                return t;
            }
           
            Name nm = relInfo.Cache.Worksheets.m_Names[this.Name];
            FormulaModel.ShareableDimensionType dt = new FormulaModel.FormulaCalcNodeName(FormulaModel.RefMode.Array, nm, -1).GetShareableDimensionType(relInfo, useRange);
            // 中间计算时，可能会导致易变性为false
            if ((this.Option & NameCommonInfo.OPTION_MASK_CELLS_VOLATILE) != 0)
            {
                return FormulaModel.ShareableDimensionType.None;
            }
            // The evaluated type is stored only if evaluating the name did not already store one
            // for this slot.
            if (useRange)
            {
                if ((this.Option & NameCommonInfo.OPTION_MASK_CELLS_SHAREABLERANGEDEFINED) == 0)
                {
                    Option |= NameCommonInfo.OPTION_MASK_CELLS_SHAREABLERANGEDEFINED;
                    Option &= ~NameCommonInfo.OPTION_MASK_CELLS_SHAREABLERANGETYPE;
                    Option |= ((int)dt)<<24;
                }
            }
            else if ((this.Option & NameCommonInfo.OPTION_MASK_CELLS_SHAREABLESINGLEDEFINED) ==0)
            {
                Option |= NameCommonInfo.OPTION_MASK_CELLS_SHAREABLESINGLEDEFINED;
                Option &= ~NameCommonInfo.OPTION_MASK_CELLS_SHAREABLESINGLETYPE;
                Option |= ((int)dt) << 26;
            }
            return dt;
        }
        /// <summary>
        /// Marks one result slot as stored and replaces its type: range type 1 sets bit 0x400000
        /// and makes bits 24 and 25 equal 1.
        /// </summary>
        internal void SetShareableDimensionType(FormulaModel.ShareableDimensionType t, bool useRange)
        {
            if (useRange)
            {
                Option |= NameCommonInfo.OPTION_MASK_CELLS_SHAREABLERANGEDEFINED;
                Option &= ~NameCommonInfo.OPTION_MASK_CELLS_SHAREABLERANGETYPE;
                Option |= ((int)t) << 24;
            }
            else
            {
                Option |= NameCommonInfo.OPTION_MASK_CELLS_SHAREABLESINGLEDEFINED;
                Option &= ~NameCommonInfo.OPTION_MASK_CELLS_SHAREABLESINGLETYPE;
                Option |= ((int)t) << 26;
            }

        }

        /// <summary>
        /// Stores t in both slots at once; the masks do not overlap, so the additions act as ORs.
        /// </summary>
        internal void SetShareableDimensionType(FormulaModel.ShareableDimensionType t)
        {
            Option |= NameCommonInfo.OPTION_MASK_CELLS_SHAREABLERANGEDEFINED+NameCommonInfo.OPTION_MASK_CELLS_SHAREABLESINGLEDEFINED;
            Option &= ~(NameCommonInfo.OPTION_MASK_CELLS_SHAREABLERANGETYPE + NameCommonInfo.OPTION_MASK_CELLS_SHAREABLESINGLETYPE);
            Option |= (((int)t) << 24) + (((int)t) << 26);
        }

        /// <summary>
        /// Formulas shorter than 3 bytes are always invalid. The overloads differ only in the extra
        /// minimum applied when the workbook is processed as 2007 or the format is not xls: below 5
        /// bytes here, at most 5 bytes in the others.
        /// </summary>
        internal bool InvalidFormula()
        {
            return BinaryFormula == null || BinaryFormula.Length < 3;
        }

        internal bool InvalidFormula(WorksheetCollection sheets)
        {
            return BinaryFormula == null || BinaryFormula.Length < 3 || sheets != null && sheets.Workbook.Is2007Process && BinaryFormula.Length < 5;
        }

        internal bool InvalidFormula(FormulaModel.FormulaBaseRelInfo relInfo)
        {
            return BinaryFormula == null || BinaryFormula.Length < 3 || !relInfo.IsXlsFormat && BinaryFormula.Length <= 5;
        }
        /// <summary>
        /// Static form of the check for a formula that is not stored in a name.
        /// </summary>
        internal static bool InvalidFormula(WorksheetCollection sheets, byte[] formula)
        {
            return formula == null || formula.Length < 3 || sheets != null && sheets.Workbook.Is2007Process && formula.Length <= 5;
        }
        /// <summary>
        /// Token bytes start after a two-byte header for xls and a four-byte header otherwise. The
        /// formula counts as volatile when they begin with 0x19 then 1 and the formula is at least
        /// i + 5 bytes long, which is 7 for xls.
        /// </summary>
        internal bool HasVolatileFunc(bool isXlsFormat)
        {
            if (BinaryFormula == null) return false;
            int i = isXlsFormat ? 2 : 4;
            if (BinaryFormula.Length > i + 4 && BinaryFormula[i] == 0x19 && BinaryFormula[i + 1] == 1) // 易变函数
                return true;
            else return false;
        }

        /// <summary>
        /// Replaces the formula with a constant error for errValue, caches the matching error node
        /// and clears the volatile bit.
        /// </summary>
        internal void SetErrorBinary(byte errValue, bool is2003)
        {
            BinaryFormula = FormulaModel.FormulaParseRelInfo.CreateErrorBinary(errValue, is2003);
            CachedResult = FormulaModel.FormulaNodeError.GetInstance(errValue);
            Volatile = false;
        }

        /// <summary>
        /// Clears the volatile bit but keeps stored shareable types. The cached result is dropped
        /// when bit 0x080000 is set or the result is a simple value; otherwise it is refreshed in
        /// place with UpdateAll.
        /// </summary>
        internal void ClearCalculatedCache()
        {
            Volatile = false;
            if (CachedResult != null)
            {
                if (VolatileOutOfScope || CachedResult.SimpleValue)
                    CachedResult = null;
                else
                    CachedResult.UpdateCache(null, FormulaModel.FormulaCacheUpdateOptions.UpdateAll);
            }
        }
        /// <summary>
        /// 清除公式的计算后结果
        /// </summary>
        internal void ClearCache()
        {
            // Clears the volatile bit, bit 0x080000 and both stored shareable types, keeping the
            // extern, in-calc, lambda and Excel bits.
            Option &= ~(NameCommonInfo.OPTION_MASK_CELLS_VOLATILE | NameCommonInfo.OPTION_MASK_CELLS_STABLEINSCOPE
                | NameCommonInfo.OPTION_MASK_CELLS_SHAREABLERANGEDEFINED | NameCommonInfo.OPTION_MASK_CELLS_SHAREABLERANGETYPE
                | NameCommonInfo.OPTION_MASK_CELLS_SHAREABLESINGLEDEFINED | NameCommonInfo.OPTION_MASK_CELLS_SHAREABLESINGLETYPE);
            CachedResult = null;
        }
    }

    /// <summary>
    /// 名字排序
    /// </summary>
    class NameSorter
    {
        public NameSorter()
        { 
        }
        /// <summary>
        /// Reorders the names of sheets by a text key and returns a map from old index to new index
        /// holding only names that moved. Workbook-level names are keyed as text plus "~", and
        /// local names as text plus "!" plus the upper-cased sheet name, SheetIndex being
        /// one-based. Workbook-level names "B" and "A" give keys "B~" and "A~", so the map is {0:
        /// 1, 1: 0}. When two names produce the same key, only the later one is re-added.
        /// </summary>
        internal static Hashtable Sort(WorksheetCollection sheets)
        {
            SortedList sortList = new SortedList();

            NameCollection names = sheets.m_Names;
            
            for (int i = 0; i < names.Count; i++)
            {
                Name var = names[i];
                string st;
                if (var.SheetIndex == 0)
                    st = var.Text + "~";
                else
                {
                    string sname = ((Worksheet)sheets[var.SheetIndex - 1]).Name.ToUpper();
                    st = var.Text + "!" + sname;
                }
                NameWrapper wrapper = new NameWrapper(var);
                wrapper.Index = i;
                sortList[st] = wrapper;
            }
            //去掉已存的.
            names.InnerClear();
            // The collection was emptied just above, so names are re-added in key order and get
            // the positions the map reports.
            Hashtable mp = new Hashtable();
            for (int i = 0; i < sortList.Count; i++)
            {
                NameWrapper wrapper = (NameWrapper)sortList.GetByIndex(i);
                names.InnerAddName(wrapper.Name, false);
                if (wrapper.Index != i)
                    mp[wrapper.Index] = i;
            }
            return mp;
        }
    }

    class NamespaceDoc
    {
    }

    /// <summary>
    /// 用来排序的Help class
    /// </summary>
    class NameWrapper
    {
        internal Name Name;
        /// <summary>
        /// Position of the name before sorting.
        /// </summary>
        internal int Index;
        internal NameWrapper(Name name)
        {
            Name = name;
        }
    }
    /// <summary>
    /// Encapsulate informations of a workbook's setting about protection.
    /// 用于序列化的类
    /// </summary>
    internal class WorkbookProtection
    {
        /// <summary>
        /// If the window is locked, a user cannot change the size or position of any windows in the workbook. Windows status will not be saved.
        /// </summary>
        internal bool m_LockWindows;

        /// <summary>
        /// If this setting is true. A user will not be able to view hidden worksheets, delete worksheets or declare a new macro sheet in the normal sheet position.
        /// </summary>
        internal bool m_LockStructure;
        /// <summary>
        /// Indicates whether the workbook is revision locked
        /// </summary>
        internal bool m_LockRevision;

        /// <summary>
        /// Use to indicate the protection is revision protection.
        /// Just used on Xls
        /// </summary>
        internal bool IsRevisionProtection;

        /// <summary>
        /// Password.
        /// </summary>
        internal string password = null;
        
        /// <summary>
        /// EncrypterInfo kept apart from _AlgorithmInfo; Copy does not transfer it.
        /// </summary>
        internal EncrypterInfo _revAlgorithmInfo = null;

        /// <summary>
        /// 包含加密设置以及HashValue等信息。如果需要使用以前的设置，必须得将所有设置对应复制过去。
        /// </summary>
        internal EncrypterInfo _AlgorithmInfo = null;// for new excel file

        internal WorkbookProtection()
        {
        }

        /// <summary>
        /// True when a plain password string is set or the algorithm info reports a password. It
        /// reads the field directly, so it never creates an EncrypterInfo.
        /// </summary>
        internal bool HasPassword
        {
            get
            {
                return !String.IsNullOrEmpty(password) || (_AlgorithmInfo != null && _AlgorithmInfo.HasPassword);
            }
        }

        /// <summary>
        /// The getter creates an empty EncrypterInfo on first read, so code that only tests for
        /// existing settings should read _AlgorithmInfo.
        /// </summary>
        internal EncrypterInfo AlgorithmInfo
        {
            get
            {
                if (_AlgorithmInfo == null)
                {
                    _AlgorithmInfo = new EncrypterInfo();
                }
                return _AlgorithmInfo;
            }
            set
            {
                _AlgorithmInfo = value;
            }
        }
        /// <summary>
        /// Returns 0 when there is no algorithm info, and also when a nonzero hash comes with a
        /// HashValue of 20 bytes; otherwise it returns the hash cut to 16 bits.
        /// </summary>
        internal UInt16 XlsHashPassword
        {
            get
            {
                if (_AlgorithmInfo == null) return 0;
                int v = _AlgorithmInfo.HashPassword;
                if (v != 0 && _AlgorithmInfo.HashValue.Length == 20)
                    return 0;
                else return (UInt16)v;
            }
        }
        /// <summary>
        /// The getter returns 0 without creating an info; the setter creates one when needed.
        /// </summary>
        internal UInt16 HashPassword
        {
            get
            {
                if (_AlgorithmInfo == null) return 0;
                return (UInt16)_AlgorithmInfo.HashPassword;
            }
            set
            {
                if (_AlgorithmInfo == null) _AlgorithmInfo = new EncrypterInfo();
                _AlgorithmInfo.HashPassword = value;
            }
        }
        
        /// <summary>
        /// Copies the structure and window locks and gives this instance its own EncrypterInfo
        /// filled by Copy, or none. The revision lock, revision flag, password text and
        /// _revAlgorithmInfo stay as they were.
        /// </summary>
        internal void Copy(WorkbookProtection source)
        {
            m_LockStructure = source.m_LockStructure;
            m_LockWindows = source.m_LockWindows;
            if (source._AlgorithmInfo != null)
            {
                _AlgorithmInfo = new EncrypterInfo();
                _AlgorithmInfo.Copy(source._AlgorithmInfo);
            }
            else
            {
                _AlgorithmInfo = null;
            }
        }
    }

}
