/*
 * Serializes a workbook's revision logs into a stream of binary records, each opening with a
 * two-byte record code and a two-byte body length. Write drives the pass: it emits three log-level
 * records built from the RevisionLogCollection settings, then for each RevisionLog a head record
 * and a tab id map, then one record per revision whose Type the dispatch switch handles, and ends
 * with a four-byte closing record before flushing. Most revision records begin with a common block
 * produced by RevisionRRD.Write. The cell move, insert/delete and cell change writers build their
 * records in one scratch buffer held in a field and patch the length once the body is known, so
 * each must hand that buffer to the stream before nested records reuse it; the other writers size
 * and fill a buffer of their own. The stream and the scratch buffer are assigned only in Write, so
 * it must run before any other method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Rendering; using Aspose.Cells.OpenXLSB.DataInfo;
using Aspose.Cells.CellsSs;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Record;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.PowerPoint;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Revisions;

using Aspose.Cells.Rendering;
using Aspose.Cells.Xls;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.Revisions;
using Aspose.Cells.Record;
using Aspose.Cells.CellsSs;
using Aspose.Cells.OpenXLSB.DataInfo;
using Aspose.Cells.Tables;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Charts;

namespace Aspose.Cells.Xls
{
    internal class XlsRevisionWriter
    {
        /// <summary>
        /// Workbook whose worksheet collection is passed to the palette lookup when font colors are
        /// written in WriteSqEtxp.
        /// </summary>
        [CXXRawPointerMember]
        private Aspose.Cells.Workbook workbook;
        /// <summary>
        /// Revision log collection taken from the workbook at construction; its flags and GUIDs
        /// fill the log-level records and its entries drive the per-log loop in Write.
        /// </summary>
        [CXXRawPointerMember]
        private Aspose.Cells.Revisions.RevisionLogCollection logs;
        /// <summary>
        /// Target stream; it is assigned only in Write, so every other method depends on Write
        /// having set it.
        /// </summary>
        [CXXRawPointerMember]
        private DataOutStream stream;
        /// <summary>
        /// Shared string record used to encode string cell values; it writes into the scratch
        /// buffer handed to it and may hand back a different buffer.
        /// </summary>
        private Aspose.Cells.Record.SharedStringTableRecord sst;
        /// <summary>
        /// Scratch buffer shared by the cell move, insert/delete, undo and cell change writers.
        /// Methods that declare a local named data shadow it and leave it alone. It is allocated in
        /// Write and can be replaced by the string encoder's buffer.
        /// </summary>
        private byte[] data;

        internal XlsRevisionWriter(Workbook workbook, SaveOptions saveOptions)
        {
            this.workbook = workbook;
            this.logs = workbook.Worksheets.m_RevisionLogs;
            // One encoder instance serves every string value written by this writer.
            this.sst = new SharedStringTableRecord(saveOptions);
        }

        /// <summary>
        /// Writes everything in a fixed order: the info, file lock and exclusive-user records, then
        /// every log in collection order, then a closing record. An empty collection still yields
        /// the three leading records and the closing one.
        /// </summary>
        internal void Write(DataOutStream stream)
        {
            this.stream = stream;
            // A fresh 8228-byte scratch buffer for each call; every variable-size record built in
            // it must fit, and its length patch stores only two bytes of the body length.
            data = new byte[8228];
            WriteRRDInfo();
            WriteFileLock();
            WriteUsrExcl();

            for (int i = 0; i < logs.Count; i++)
            {
                RevisionLog log = logs[i];
                WriteLog(log);
            }

            // Closing record: code bytes followed by a zero body length, so it carries no body.
            stream.WriteData(new byte[] { 10, 0, 0, 0 });
            stream.Flush();
        }
        /// <summary>
        /// Writes revision information.
        /// </summary>
        private void WriteRRDInfo()
        {
            // Fixed record of a 4-byte header and a 50-byte body, which adds up as 2+2 (version
            // and two unused bytes), 2 option word, 16+16 GUIDs, 4 revision id, 4 version, 2
            // second option word and 2 history setting; offset ends at 54, the buffer length.
            byte[] data = new byte[50 + 2 + 2];
            int offset = 0;
            data[offset] = (byte)0x96;
            data[offset + 1] = 1;
            data[offset + 2] = 50;
            offset += 4;
            // Only the first two bytes of the version's BitConverter encoding are copied; the next
            // two stay zero because offset then advances by four.
            Array.Copy(BitConverter.GetBytes(logs.m_XLVersion), 0, data, offset, 2);
            offset += 4;
            // First option word: bit 0 shared, bit 1 disk revisions, bit 2 history, bit 3
            // tracking, bit 4 exclusive. A shared workbook that keeps history and tracks revisions
            // gets 0x01 | 0x04 | 0x08 = 0x0D.
            short option = 0;
            if (logs.m_Shared) option |= 0x01;
            if (logs.m_DiskRevisions) option |= 0x02;
            if (logs.m_History) option |= 0x04;
            if (logs.m_TrackRevisions) option |= 0x08;
            if (logs.m_Exclusive) option |= 0x10;
            Array.Copy(BitConverter.GetBytes(option), 0, data, offset, 2);
            offset += 2;
            Array.Copy(logs.m_Guid, 0, data, offset, 16);
            offset += 16;
            // When no last GUID was recorded, the current GUID fills both slots.
            Array.Copy(logs.m_LastGuid == null ? logs.m_Guid : logs.m_LastGuid, 0, data, offset, 16);
            offset += 16;
            Array.Copy(BitConverter.GetBytes(logs.m_RevisionId), 0, data, offset, 4);
            offset += 4;
            Array.Copy(BitConverter.GetBytes(logs.m_Version), 0, data, offset, 4);
            offset += 4;
            // The second option word reuses the variable: bit 0 is set when history is not kept,
            // the inverse of bit 2 above, and bit 1 marks protection.
            option = 0;
            if (!logs.m_History) option |= 0x01;
            if (logs.m_protected) option |= 0x02;
            Array.Copy(BitConverter.GetBytes(option), 0, data, offset, 2);
            offset += 2;
            // Two bytes of the preserve-history value's encoding close the body.
            Array.Copy(BitConverter.GetBytes(logs.m_PreserveHistory), 0, data, offset, 2);
            offset += 2;
            stream.WriteData(data, 0, offset);
        }
        /// <summary>
        /// Writes FileLock information.
        /// </summary>
        private void WriteFileLock()
        {
            // The 170-byte buffer is written in full whatever the user name's length, so bytes
            // after the name stay zero.
            byte[] data = new byte[4 + 162 + 4];
            int offset = 0;
            data[offset] = (byte)0x95;
            data[offset + 1] = 1;
            data[offset + 2] = 162;
            offset += 4;
            // Two bytes of the lock purpose, then two zero bytes skipped by the offset step of
            // four.
            Array.Copy(BitConverter.GetBytes(logs.lPurpose), 0, data, offset, 2);
            offset += 4;
            String str = logs.LockUsrName;
            // The user name is cut to at most 52 characters to fit its fixed field; a null name
            // leaves the field zeroed.
            if (str != null && str.Length > 52)
            {
                str = str.Substring(0, 52);
            }
            if (str != null)
            {
                byte[] stringData = BiffStringHelper.GetStringData(str);
                BiffStringHelper.WriteString(data, offset, stringData, str);
            }
            stream.WriteData(data, 0, data.Length);
        }
        /// <summary>
        /// Writes UsrExcl record.
        /// </summary>
        private void WriteUsrExcl()
        {
            // Same 170-byte fixed layout as the file lock record, also written in full.
            byte[] data = new byte[4 + 162 + 4];
            int offset = 0;
            data[offset] = (byte)0x94;
            data[offset + 1] = 1;
            data[offset + 2] = 162;
            offset += 4;
            // Exclusive flag in one byte, then three zero bytes.
            if (logs.ExclusiveLock) data[offset] = 1;
            offset += 4;
            // A stored lock date of 0 means none was recorded, and the current local time is
            // written instead.
            long d = logs.ExclusiveLockDate;
            if (d != 0)
            {
                // A stored date is copied as its eight raw bytes.
                Array.Copy(BitConverter.GetBytes(logs.ExclusiveLockDate), 0, data, offset, 8);
                offset += 8;
            }
            else
            {
                // Fallback layout: two-byte year, then month, day, hour, minute and second one
                // byte each and a final zero byte, eight bytes as in the stored case; unlike
                // WriteShortDtr, the last byte holds no weekday.
                DateTime now = DateTime.Now;
                PalConvertUtil.ToBytes(data, offset, (short)now.Year);
                offset += 2;
                data[offset++] = (byte)now.Month;
                data[offset++] = (byte)now.Day;
                data[offset++] = (byte)now.Hour;
                data[offset++] = (byte)now.Minute;
                data[offset++] = (byte)now.Second;
                data[offset++] = (byte)0;
            }
            // The user name is cut to 54 characters; null leaves the name field zeroed.
            String str = logs.ExclusiveUser;
            if (str != null && str.Length > 54)
            {
                str = str.Substring(0, 54);
            }
            if (str != null)
            {
                byte[] stringData = BiffStringHelper.GetStringData(str);
                BiffStringHelper.WriteString(data, offset, stringData, str);
            }
            stream.WriteData(data, 0, data.Length);
        }
        /// <summary>
        /// Writes RevisionLog.
        /// </summary>
        /// <param name="log"></param>
        private void WriteLog(RevisionLog log)
        {
            // Each log's head record and tab id map precede its revisions. Revisions are written
            // in list order, and a Type that the switch does not list produces no bytes.
            WriteRRDHead(log);
            WriteRRTabId(log);
            for (int i = 0; i < log._Revisions.Count; i++)
            {
                Revision r = log._Revisions[i];
                switch (r.Type)
                {
                    case RevisionType.Comment:
                        Write((RevisionCellComment)r);
                        break;
                    case RevisionType.MoveCells:
                        Write((RevisionCellMove)r);
                        break;
                    case RevisionType.ChangeCells:
                        RevisionCellChange rcc = (RevisionCellChange)r;
                        Write(rcc);
                        break;
                    case RevisionType.Format:
                        RevisionFormat rf = (RevisionFormat)r;
                        Write(rf);
                        break;
                    case RevisionType.InsertDelete:
                        RevisionInsertDelete rid = (RevisionInsertDelete)r;
                        Write(rid);
                        break;
                    case RevisionType.CustomView:
                        RevisionCustomView rcv = (RevisionCustomView)r;
                        Write(rcv);
                        break;
                    case RevisionType.InsertSheet:
                        RevisionInsertSheet ris = (RevisionInsertSheet)r;
                        Write(ris);
                        break;
                    case RevisionType.RenameSheet:
                        Write((RevisionRenameSheet)r);
                        break;
                    case RevisionType.DefinedName:
                        Write((RevisionDefinedName)r);
                        break;
                    case RevisionType.AutoFormat:
                        Write((RevisionAutoFormat)r);
                        break;
                    case RevisionType.QueryTable:
                        Write((RevisionQueryTable)r);
                        break;
                }
            }
        }

        private void Write(RevisionCellMove rcm)
        {
            // Opening marker with a zero body length; the matching closing marker comes after all
            // nested records, so everything between them belongs to this move.
            stream.WriteData(new byte[] { 78, 0x1, 0, 0 });
            RevisionRRD rrr = new RevisionRRD(rcm);
            int offset = 0;
            // The main record is built in the shared scratch buffer; bytes 2 and 3 are left for
            // the length patched below.
            data[offset] = 0x40;
            data[offset + 1] = 0x1;
            offset += 4;
            // RevisionRRD.Write fills the common block for this revision and returns the offset
            // after it.
            offset = rrr.Write(data, offset);
            // Source and destination areas take eight bytes each, in WriteRef's layout.
            WriteRef(rcm._SourceArea, data, offset);
            offset += 8;
            WriteRef(rcm._DestArea, data, offset);
            offset += 8;
            Array.Copy(BitConverter.GetBytes(rcm.SourceTabId), 0, data, offset, 2);
            offset += 2;
            // Only Undo sub-revisions go into this record; change and format sub-revisions become
            // separate records after it.
            List<RevisionUndo> undos = new List<RevisionUndo>();

            if (rcm.m_SubRevisions != null)
            {
                foreach (Revision r in rcm.m_SubRevisions)
                {
                    if (r.Type == RevisionType.Undo) undos.Add((RevisionUndo)r);
                }
            }


            // The undo count takes four bytes even when there are none, so a null sub-revision
            // list gives a count of 0.
            Array.Copy(BitConverter.GetBytes(undos.Count), 0, data, offset, 4);
            offset += 4;
            foreach (RevisionUndo u in undos)
            {
                offset = WriteUndo(u, offset);
            }

            // Back-patch of the body length once it is known: offset minus the four header bytes,
            // stored in two bytes. A body ending at offset 60 stores 56.
            Array.Copy(BitConverter.GetBytes(offset - 4), 0, data, 2, 2);

            // The main record must reach the stream before nested records are written, because
            // Write(RevisionCellChange) builds its record in the same scratch buffer and would
            // overwrite it.
            stream.WriteData(data, 0, offset);



            // Nested change and format records follow in list order; other sub-revision types,
            // Undo included, are not written again here.
            if (rcm.m_SubRevisions != null)
            {
                foreach (Revision r in rcm.m_SubRevisions)
                {
                    switch (r.Type)
                    {
                        case RevisionType.ChangeCells:
                            Write((RevisionCellChange)r);
                            break;
                        case RevisionType.Format:
                            Write((RevisionFormat)r);
                            break;
                    }
                }
            }




            stream.WriteData(new byte[] { 79, 0x1, 0, 0 });
        }

        private void Write(RevisionInsertDelete ric)
        {
            // Unlike a move, the opening and closing markers appear only when the sub-revision
            // list is non-empty, so a bare insert or delete is a single record.
            if (ric.m_SubRevisions != null && ric.m_SubRevisions.Count != 0)
            {
                stream.WriteData(new byte[] { 80, 0x1, 0, 0 });
            }

            RevisionRRD rrr = new RevisionRRD(ric, true);

            int offset = 0;
            data[offset] = 0x37;
            data[offset + 1] = 0x1;
            offset += 4;
            offset = rrr.Write(data, offset);

            // End-of-list flag byte, followed by a zero byte.
            data[offset] = (ric.IsEndOfList ? (byte)1 : (byte)0);
            data[offset + 1] = 0x0;
            offset += 2;

            WriteRef(ric._CellArea, data, offset);
            offset += 8;
            //undos
            List<RevisionUndo> undos = null;
            // With a null sub-revision list the undo list stays null and the count written is 0; a
            // list without Undo entries also gives 0.
            if (ric.m_SubRevisions != null)
            {
                undos = new List<RevisionUndo>();
                foreach (Revision r in ric.m_SubRevisions)
                {
                    if (r.Type == RevisionType.Undo) undos.Add((RevisionUndo)r);
                }
            }
            Array.Copy(BitConverter.GetBytes(undos == null ? 0 : undos.Count), 0, data, offset, 4);
            offset += 4;
            if (undos != null)
            {
                foreach (RevisionUndo u in undos)
                {
                    offset = WriteUndo(u, offset);
                }
            }

            // Same length back-patch as in the move writer; the record is flushed before nested
            // records reuse the scratch buffer.
            Array.Copy(BitConverter.GetBytes(offset - 4), 0, data, 2, 2);
            stream.WriteData(data, 0, offset);

            if (ric.m_SubRevisions != null)
            {
                foreach (Revision sub in ric.m_SubRevisions)
                {
                    switch (sub.Type)
                    {
                        case RevisionType.ChangeCells:
                            Write((RevisionCellChange)sub);
                            break;
                        case RevisionType.Format:
                            Write((RevisionFormat)sub);
                            break;
                    }
                }
            }

            if (ric.m_SubRevisions != null && ric.m_SubRevisions.Count != 0)
            {
                stream.WriteData(new byte[] { 0x51, 0x1, 0, 0 });
            }
        }

        /// <summary>
        /// Appends one undo entry at offset in the scratch buffer and returns the offset after it;
        /// callers write the entry count before the entries.
        /// </summary>
        private int WriteUndo(RevisionUndo u, int offset)
        {
            // Four leading zero bytes, then the index in two bytes, the ptg byte and an option
            // byte.
            data[offset] = 0;
            data[offset + 1] = 0;
            data[offset + 2] = 0;
            data[offset + 3] = 0;
            offset += 4;
            Array.Copy(BitConverter.GetBytes(u.Index), 0, data, offset, 2);
            offset += 2;
            data[offset] = u.Ptg;
            offset++;
            // Option bit 0 marks a defined-name formula and bit 1 the UseSh2 setting; bit 0 also
            // picks the tail layout below.
            int opts = 0;
            if (u.IsDefinedNameFormula) opts |= 1;
            if (u.UseSh2) opts |= 2;
            data[offset] = (byte)opts;
            offset++;
            // Only a ptg of exactly 0x18 skips five extra bytes; since 0x18 matches no case in the
            // switch below, its eight-byte slot is skipped as well.
            if (u.Ptg == 0x18)
            {
                offset += 5;
            }
            // The case comes from the low five bits of the ptg: 0x24 & 0x1f = 0x04 writes only the
            // start row and column, while 0x25 gives 0x05 and writes the whole area. For other
            // values no bytes are written into the slot.
            switch (u.Ptg & 0x1f)
            {
                case 0x04:
                case 0x1a:
                    Array.Copy(BitConverter.GetBytes(u.CellArea.StartRow), 0, data, offset, 2);
                    Array.Copy(BitConverter.GetBytes(u.CellArea.StartColumn), 0, data, offset + 2, 2);
                    break;
                case 0x05:
                case 0x1b:
                    WriteRef(u.CellArea, data, offset);
                    break;
            }


            // The slot always takes eight bytes, whichever case applied.
            offset += 8;
            // Defined-name formulas end with tab id, row and column, two bytes each; other entries
            // end with the tab id, the built-in index, three zero bytes when that index is
            // non-zero, and the name string.
            if (u.IsDefinedNameFormula)
            {
                Array.Copy(BitConverter.GetBytes(u.TabId), 0, data, offset, 2);
                offset += 2;
                Array.Copy(BitConverter.GetBytes(u.Row), 0, data, offset, 2);
                offset += 2;
                Array.Copy(BitConverter.GetBytes(u.Column), 0, data, offset, 2);
                offset += 2;
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(u.TabId), 0, data, offset, 2);
                offset += 2;
                data[offset] = u.BuiltinIndex;
                offset++;
                if (u.BuiltinIndex != 0)
                {
                    data[offset] = 0x0;
                    data[offset + 1] = 0x0;
                    data[offset + 2] = 0x0;
                    offset += 3;
                }
                offset = BiffStringHelper.WriteString(data, offset, u.DefinedName);
            }
            return offset;
        }

        private void Write(RevisionCellChange rcc)
        {

            RevisionRRD rrr = new RevisionRRD(rcc);

            // Built in the shared scratch buffer like the move record, with the body length
            // patched at the end.
            int offset = 0;
            data[offset] = 0x3b;
            data[offset + 1] = 0x1;
            offset += 4;
            // A zero memory size in the common block is replaced by 76 before it is written.
            if (rrr.CbMemory == 0)
            {
                rrr.CbMemory = 76;
            }

            offset = rrr.Write(data, offset);
            // Option word: bits 0-2 hold the new value type and bits 3-5 the old one, each from
            // EnumHelper.ToRevisionVT, so a new type code 3 with an old code 1 gives 3 | (1 << 3)
            // = 0x0B. A null value leaves its type bits at 0; higher bits mark quote prefixes,
            // formatting, DXF and style changes.
            int tmp = 0;
            int newValueType = 0;
            if (rcc._NewCellData != null)
            {
                newValueType = EnumHelper.ToRevisionVT(rcc._NewCellData.RawType);
                tmp |= newValueType;
            }
            if (rcc._OldCellData != null)
            {
                tmp |= (EnumHelper.ToRevisionVT(rcc._OldCellData.RawType) << 3);
            }
            if (rcc.ContainsQuotePrefix) tmp |= 0x40;
            if (rcc.ContainsOldQuotePrefix) tmp |= 0x80;
            // 0x200 and 0x2000 are set when the old or new side is formatted but has no style
            // object, in which case no style block is written for that side.
            if (rcc._IsOldFormatted)
            {
                tmp |= 0x100;
                if (rcc._OldStyle == null)
                {
                    tmp |= 0x200;
                }
            }
            if (rcc.IsDxfFormat)
            {
                tmp |= 0x400;
            }
            if (rcc.IsStyleFormat)
            {
                tmp |= 0x800;
            }
            if (rcc._IsNewFormatted)
            {
                tmp |= 0x1000;
                if (rcc._NewStyle == null)
                {
                    tmp |= 0x2000;
                }
            }

            // Only the low two bytes of the option value are stored; every bit set above fits in
            // them.
            Array.Copy(BitConverter.GetBytes(tmp), 0, data, offset, 2);
            offset += 2;
            tmp = 0;
            // Number format ids from 1 to 59 are kept; 0, negatives and larger ids such as 164 are
            // written as 0.
            int numId = rcc.NumFmtId;

            if (numId > 0 && numId <= 59)
                data[offset] = (byte)numId;
            else
            {
                data[offset] = 0;
            }
            offset++;
            // Second flag byte: bit 0 new phonetic text, bit 1 old phonetic text, bit 2 end of a
            // formula-update list.
            if (rcc.ContainsPhonetic)
            {
                tmp |= 0x1;
            }
            if (rcc.ContainsOldPhonetic)
            {
                tmp |= 0x2;
            }
            if (rcc.IsEndOfListFormulaUpdate)
            {
                tmp |= 0x4;
            }
            data[offset] = (byte)tmp;
            offset++;
            Array.Copy(BitConverter.GetBytes(rcc._Row), 0, data, offset, 2);
            offset += 2;
            Array.Copy(BitConverter.GetBytes(rcc._Column), 0, data, offset, 2);
            offset += 2;
            // The old value's size as computed by GetSizeOfValue, 0 when there is no old value.
            Array.Copy(BitConverter.GetBytes(GetSizeOfValue(rcc._OldCellData, false)), 0, data, offset, 4);
            offset += 4;
            // Count of the font records that follow this record, one per Etxps entry.
            Array.Copy(BitConverter.GetBytes(rcc.Etxps == null ? 0 : rcc.Etxps.Length), 0, data, offset, 2);
            offset += 2;
            // Old style, new style, old value, then new value, each present only when its source
            // is non-null.
            if (rcc._OldStyle != null)
            {
                DxfnRecord rs = new DxfnRecord(rcc._OldStyle);
                Array.Copy(rs.Data, 0, data, offset, rs.Data.Length);
                offset += rs.Data.Length;
            }
            if (rcc._NewStyle != null)
            {
                DxfnRecord rs = new DxfnRecord(rcc._NewStyle);
                Array.Copy(rs.Data, 0, data, offset, rs.Data.Length);
                offset += rs.Data.Length;
            }
            if (rcc._OldCellData != null)
            {
                offset = WriteRevisionCellData(rcc._OldCellData, offset, false);
            }
            if (rcc._NewCellData != null)
            {
                offset = WriteRevisionCellData(rcc._NewCellData, offset, true);
            }

            // The length is patched and the record flushed before the font records, which are
            // written as records of their own after it.
            Array.Copy(BitConverter.GetBytes(offset - 4), 0, data, 2, 2);
            stream.WriteData(data, 0, offset);
            if (rcc.Etxps != null)
            {
                for (int i = 0; i < rcc.Etxps.Length; i++)
                {
                    WriteSqEtxp(rcc.Etxps[i]);
                }
            }
        }

        /// <summary>
        /// Appends one cell value at offset and returns the offset after it; Null and any unlisted
        /// type write nothing.
        /// </summary>
        private int WriteRevisionCellData(CellData cellData, int offset, bool isNew)
        {
            // Formulas are stored as their binary form plus one zero byte, and the early return
            // skips the switch.
            if (cellData.RawType == RawCellValueType.Formula)
            {
                byte[] bff = ((FormulaCell)cellData.Value).BinaryFormula;
                Array.Copy(bff, 0, data, offset, bff.Length);
                offset += bff.Length;
                data[offset] = 0;
                offset++;
                return offset;
            }
            switch (cellData.RawType)
            {
                case RawCellValueType.Null:
                    break;
                // Bool, error and meta values take two bytes each: a lead byte (1 for bool, 0
                // otherwise) and a value byte, which for meta is always 0x0f.
                case RawCellValueType.Bool:
                    data[offset] = 0x1;
                    data[offset + 1] = ((bool)cellData.Value) ? (byte)1 : (byte)0;
                    offset += 2;
                    break;
                case RawCellValueType.Error:
                    data[offset] = 0;
                    data[offset + 1] = (byte)cellData.Value;
                    offset += 2;
                    break;
                case RawCellValueType.Meta:
                    data[offset] = 0x0;
                    data[offset + 1] = 0x0f;
                    offset += 2;
                    break;
                case RawCellValueType.Double:
                    // Doubles take eight bytes and RK values four, written through PalConvertUtil.
                    PalConvertUtil.ToBytes(data, offset, (double)cellData.Value);
                    offset += 8;
                    break;
                case RawCellValueType.RK:
                    PalConvertUtil.ToBytes(data, offset, (int)cellData.Value);
                    offset += 4;
                    break;
                case RawCellValueType.String:
                    // Strings go through the shared string record: it receives the scratch buffer,
                    // the position and the stream, writes the string, and its buffer and pointer
                    // are taken back. Because the field data is replaced by sst.Data, callers must
                    // read the field afresh afterwards, as Write(RevisionCellChange) does.
                    sst.SetData(this.data);
                    sst.dataPointer = offset;
                    sst.WriteRefString((RefString)cellData.Value, false, stream);
                    data = sst.Data;
                    offset = sst.dataPointer;
                    break;
            }
            return offset;
        }

        /// <summary>
        /// Computes the size field of the cell change record per value type, separately from the
        /// bytes WriteRevisionCellData emits; a null value gives 0.
        /// </summary>
        private int GetSizeOfValue(CellData cellData, bool isNew)
        {
            if (cellData == null)
            {
                return 0;
            }
            // Formula sizes have a floor of 24: a 10-byte formula reports 24, a 30-byte one
            // reports 30.
            if (cellData.RawType == RawCellValueType.Formula)
            {
                int len = ((FormulaCell)cellData.Value).BinaryFormula.Length;
                return len < 24 ? 24 : len;
            }
            switch (cellData.RawType)
            {
                case RawCellValueType.Bool:
                case RawCellValueType.Error:
                case RawCellValueType.Meta:
                    return 2;
                case RawCellValueType.Double:
                    return 8;
                case RawCellValueType.RK:
                    return 4;
                case RawCellValueType.String:
                    // Strings count three units plus one per character, doubled, so "abc" gives (3
                    // + 3) * 2 = 12.
                    return (3 + ((RefString)cellData.Value).Value.Length) * 2;
            }
            // Null and unlisted types report 0.
            return 0;
        }

        private void WriteSqEtxp(Font font)
        {
            // Fixed 94-byte font record with a 90-byte length. Fields: index 2, name length and
            // flag 2, name slot 62, height 4, options 4, weight 2, script 2, then underline,
            // family, charset and a spare byte, color 2 and six spare bytes, adding up to the 94
            // that offset reaches.
            int size = 94;
            byte[] buffer = new byte[size];
            int offset = 0;
            buffer[offset] = 0x54;
            buffer[offset + 1] = 0x1;
            buffer[offset + 2] = (byte)(size - 4);
            offset += 4;
            Array.Copy(BitConverter.GetBytes(font.FontIndex), 0, buffer, offset, 2);
            offset += 2;
            String name = font.Name;
            // Names are cut to 31 characters so their UTF-16 bytes, two per character, fit the
            // 62-byte slot; shorter names leave the rest of the slot zero.
            if (name.Length > 31)
                name = name.Substring(0, 31);
            buffer[offset] = (byte)name.Length;
            buffer[offset + 1] = 1;
            offset += 2;
            Array.Copy(System.Text.Encoding.Unicode.GetBytes(name), 0, buffer, offset, name.Length * 2);
            offset += 62;
            Array.Copy(BitConverter.GetBytes(font.FontHeight), 0, buffer, offset, 4);
            offset += 4;
            // Only italic (0x2) and strikeout (0x80) are carried in the options field.
            int optionsFlag = 0;
            if (font.IsItalic)
            {
                optionsFlag |= 0x0002;
            }
            if (font.IsStrikeout)
            {
                optionsFlag |= 0x0080;
            }
            Array.Copy(BitConverter.GetBytes(optionsFlag), 0, buffer, offset, 4);
            offset += 4;
            Array.Copy(BitConverter.GetBytes(font.Weight), 0, buffer, offset, 2);
            offset += 2;
            // Script takes one byte, followed by a zero byte.
            buffer[offset] = font.Script;
            offset += 2;
            // Underline types map to byte codes; None and any unlisted type give 0.
            switch ((FontUnderlineType)font.Underline)
            {
                case FontUnderlineType.None:
                    buffer[offset] = (byte)0;
                    break;
                case FontUnderlineType.Single:
                    buffer[offset] = (byte)0x01;
                    break;
                case FontUnderlineType.Accounting:
                    buffer[offset] = (byte)0x21;
                    break;
                case FontUnderlineType.Double:
                    buffer[offset] = (byte)0x02;
                    break;
                case FontUnderlineType.DoubleAccounting:
                    buffer[offset] = (byte)0x22;
                    break;
                default:
                    buffer[offset] = (byte)0;
                    break;
            }
            offset++;
            buffer[offset] = font.family;
            offset++;
            buffer[offset] = font.charset;
            offset++;
            offset++;
            bool b = false;
            // The color is reduced to a palette index through the workbook's worksheets; the out
            // flag goes unused and only the low byte of the index is stored.
            int color = font.InternalColor.GetColorPaletteIndex(workbook.Worksheets, 0x40, true, out b);
            buffer[offset] = (byte)color;
            offset += 2;
            offset += 6;
            stream.WriteData(buffer, 0, offset);
        }

        private void Write(RevisionFormat rf)
        {
            // The size is computed before writing: 0x16 bytes of fixed part, 8 per area and the
            // style block's length. Two areas and no style give 22 + 16 = 38, with a length field
            // of 34.
            int size = 0x16;
            if (rf._AreaList != null && rf._AreaList.Count > 0)
            {
                size += rf._AreaList.Count * 8;
            }
            // A style block is built only when the format carries a style whose inner Style is
            // non-null.
            DxfnRecord style = null;
            if (rf._Style != null && rf._Style.Style != null)
            {
                style = new DxfnRecord(rf._Style);
                size += style.Length;
            }
            byte[] data = new byte[size];
            int offset = 0;
            data[offset] = 0x4a;
            data[offset + 1] = 0x01;
            // The length field counts the style block even though it goes out in a separate stream
            // call after the main buffer, so the two writes together form one record.
            Array.Copy(BitConverter.GetBytes(size - 4), 0, data, offset + 2, 2);
            offset += 4;
            RevisionRRD rrr = new RevisionRRD(rf);
            // The common block gets a memory size of the record size plus two and a tab id one
            // higher than the revision's own.
            rrr.CbMemory = size + 2;
            rrr.TabId++;
            offset = rrr.Write(data, offset);
            // Option byte: bit 0 DXF format, bit 1 DXF format without a style block, bit 2 style
            // format; a zero byte follows.
            int Opt = 0;
            if (rf.IsDxfFormat)
            {
                Opt |= 0x01;
                if (style == null)
                {
                    Opt |= 0x02;
                }
            }
            if (rf.IsStyleFormat)
            {
                Opt |= 0x04;
            }
            data[offset] = (byte)Opt;
            offset += 2;
            offset = WriteSQREFS(rf._AreaList, data, offset);
            stream.WriteData(data, 0, offset);
            if (style != null)
            {
                stream.WriteData(style.Data, 0, (int)style.Length);
            }
        }

        /// <summary>
        /// Writes a two-byte area count followed by eight bytes per area from WriteRef and returns
        /// the offset after the last area; three areas take 2 + 24 = 26 bytes.
        /// </summary>
        private int WriteSQREFS(ArrayList areas, byte[] buffer, int offset)
        {
            Array.Copy(BitConverter.GetBytes(areas.Count), 0, buffer, offset, 2);
            offset += 2;
            for (int i = 0; i < areas.Count; i++)
            {
                CellArea ca = (CellArea)areas[i];
                WriteRef(ca, buffer, offset);
                offset += 8;
            }

            return offset;
        }

        private void Write(RevisionCellComment rcmt)
        {
            byte[] authorData = BiffStringHelper.GetStringData(rcmt.Author);
            // The buffer is the author string plus 55 fixed bytes; the two-byte header length
            // holds its body length.
            int size = 53 + authorData.Length + 2;
            byte[] buffer = new byte[size];
            int offset = 0;
            buffer[offset] = (byte)0x1C;
            buffer[offset + 1] = (byte)0;
            Array.Copy(BitConverter.GetBytes(buffer.Length - 4), 0, buffer, offset + 2, 2);
            offset += 4;
            RevisionRRD rrr = new RevisionRRD(rcmt);
            offset = rrr.Write(buffer, offset);
            // The action byte is 2 when the action type is 0 and 1 otherwise, followed by a zero
            // byte.
            buffer[offset] = (byte)(rcmt._ActionType == 0 ? 2 : 1);
            offset += 2;
            Array.Copy(BitConverter.GetBytes(rcmt._Row), 0, buffer, offset, 2);
            offset += 2;
            Array.Copy(BitConverter.GetBytes(rcmt._Column), 0, buffer, offset, 2);
            offset += 2;
            // Option bits: 0x2 always show, 0x80 hidden row, 0x100 hidden column.
            int options = 0;
            if (rcmt.AlwaysShow) options |= 0x2;
            if (rcmt.IsHiddenRow) options |= 0x80;
            if (rcmt.IsHiddenColumn) options |= 0x100;
            Array.Copy(BitConverter.GetBytes(options), 0, buffer, offset, 2);
            offset += 2;
            Array.Copy(rcmt.Guid, 0, buffer, offset, 16);
            offset += 16;
            // The old text length comes first, then the change in length rather than the new
            // length: old 10 and new 25 store 10 and 15.
            Array.Copy(BitConverter.GetBytes(rcmt._OldLength), 0, buffer, offset, 4);
            offset += 4;
            Array.Copy(BitConverter.GetBytes(rcmt._NewLength - rcmt._OldLength), 0, buffer, offset, 4);
            offset += 4;
            offset += BiffStringHelper.WriteString(buffer, offset, authorData, rcmt.Author);
            // Two trailing bytes stay zero before the buffer is written up to offset.
            offset += 2;

            stream.WriteData(buffer, 0, offset);
        }

        private void Write(RevisionCustomView rcv)
        {
            // Fixed 34-byte record with a body length of 0x1e = 30: header, common block and the
            // view's 16-byte GUID.
            byte[] data = new byte[0x22];
            RevisionRRD rrr = new RevisionRRD(rcv);
            int offset = 0;
            data[offset] = (byte)0xac;
            data[offset + 1] = 0x01;
            data[offset + 2] = 0x1e;
            offset += 4;
            offset = rrr.Write(data, offset);
            Array.Copy(rcv._Guid, 0, data, offset, 16);
            offset += 0x10;
            stream.WriteData(data, 0, offset);
        }

        private void Write(RevisionInsertSheet ris)
        {
            // Fixed 0x118 = 280-byte record with a 276-byte length; the whole buffer is written,
            // so bytes after the name are zero.
            int size = 0x0118;
            byte[] buffer = new byte[size];
            int offset = 0;
            buffer[offset] = 0x4d;
            buffer[offset + 1] = 0x01;
            Array.Copy(BitConverter.GetBytes(size - 4), 0, buffer, offset + 2, 2);
            offset += 4;
            RevisionRRD rrr = new RevisionRRD(ris);
            offset = rrr.Write(buffer, offset);
            // Sheet position in two bytes, then two zero bytes.
            Array.Copy(BitConverter.GetBytes(ris._SheetPosition), 0, buffer, offset, 2);
            offset += 4;
            offset = BiffStringHelper.WriteString(buffer, offset, ris._Name);
            stream.WriteData(buffer, 0, size);
        }

        private void Write(RevisionRenameSheet rrs)
        {
            // Fixed 0x214 = 532-byte record. The old and new names each sit in a 257-byte slot, so
            // the new name's position does not depend on the old name's length.
            int size = 0x214;
            byte[] buffer = new byte[size];
            int offset = 0;
            buffer[offset] = 0x3e;
            buffer[offset + 1] = 0x01;
            Array.Copy(BitConverter.GetBytes(size - 4), 0, buffer, offset + 2, 2);
            offset += 4;
            RevisionRRD rrr = new RevisionRRD(rrs);
            offset = rrr.Write(buffer, offset);
            BiffStringHelper.WriteString(buffer, offset, rrs._OldName);
            offset += 255 + 2;
            BiffStringHelper.WriteString(buffer, offset, rrs._NewName);
            offset += 255 + 2;
            stream.WriteData(buffer, 0, offset);
        }

        /// <summary>
        /// Writes an area as four two-byte values in the order start row, end row, start column,
        /// end column, copying the first two bytes of each value's BitConverter encoding; callers
        /// advance offset by 8.
        /// </summary>
        private static void WriteRef(CellArea ca, byte[] buffer, int offset)
        {
            Array.Copy(BitConverter.GetBytes(ca.StartRow), 0, buffer, offset, 2);
            Array.Copy(BitConverter.GetBytes(ca.EndRow), 0, buffer, offset + 2, 2);
            Array.Copy(BitConverter.GetBytes(ca.StartColumn), 0, buffer, offset + 4, 2);
            Array.Copy(BitConverter.GetBytes(ca.EndColumn), 0, buffer, offset + 6, 2);
        }

        private void Write(RevisionDefinedName rdn)
        {
            // The size is summed before filling: 35 fixed bytes, 3 more for a non-zero built-in
            // index, the name with a three-byte prefix, each formula minus its first two bytes
            // (those go into the fixed part), and GetNameStringLength for each optional string,
            // matching what WriteString later emits.
            int size = 35;
            if (rdn.BuiltInIndex != 0)
            {
                size += 3;
            }

            byte[] uiNameData = BiffStringHelper.GetStringData(rdn._Name);
            size += 3 + (uiNameData == null ? 0 : uiNameData.Length);
            if (rdn.BinaryFormula != null)
            {
                size += rdn.BinaryFormula.Length - 2;
            }

            size += GetNameStringLength(rdn.CustomMenu);
            size += GetNameStringLength(rdn.Description);
            size += GetNameStringLength(rdn.Help);
            size += GetNameStringLength(rdn.StatusBar);
            if (rdn.OldBinaryFormula != null)
            {
                size += rdn.OldBinaryFormula.Length - 2;
            }

            size += GetNameStringLength(rdn.OldCustomMenu);
            size += GetNameStringLength(rdn.OldDescription);
            size += GetNameStringLength(rdn.OldHelp);
            size += GetNameStringLength(rdn.OldStatusBar);
            byte[] data = new byte[size];
            int offset = 0;
            data[offset] = 0x53;
            data[offset + 1] = 0x01;
            Array.Copy(BitConverter.GetBytes(size - 4), 0, data, offset + 2, 2);
            offset += 4;
            RevisionRRD rrr = new RevisionRRD(rdn);
            offset = rrr.Write(data, offset);
            Array.Copy(BitConverter.GetBytes(rdn.LocalTabId), 0, data, offset, 2);
            offset += 2;
            // Custom-view flag byte, followed by a zero byte.
            if (rdn.IsCustomView)
            {
                data[offset] = 0x1;
            }

            offset += 2;
            // Only the formula's first two bytes go here, and the rest is appended after the name;
            // a missing formula writes two zeros.
            if (rdn.BinaryFormula != null)
            {
                Array.Copy(rdn.BinaryFormula, 0, data, offset, 2);
            }
            else
            {
                data[offset] = 0x0;
                data[offset + 1] = 0x0;
            }

            offset += 2;
            // Flag word: bit 0 set when any of the four optional strings is present, bit 1
            // function, the function group id shifted left by 2 and cut to a byte, and the
            // shortcut key from bit 8 up. A function in group 3 with shortcut 0x41 gives 2 | 12 |
            // 0x4100 = 0x410E.
            int tmp = 0;
            if (rdn.IsFunction) tmp |= 2;
            tmp |= (byte)(rdn.FunctionGroupId << 2);
            tmp |= (rdn.ShortcutKey << 8);
            // Mask word: bit 0 hidden, then 0x2, 0x4, 0x8 and 0x10 for custom menu, description,
            // help and status bar; the strings appear later in the same order.
            int mask = 0;
            if (rdn.IsHidden) mask |= 0x1;
            if (!String.IsNullOrEmpty(rdn.CustomMenu))
            {
                mask |= 0x2;
                tmp |= 0x1;
            }
            if (!String.IsNullOrEmpty(rdn.Description))
            {
                mask |= 0x4;
                tmp |= 0x1;
            }
            if (!String.IsNullOrEmpty(rdn.Help))
            {
                mask |= 0x8;
                tmp |= 0x1;
            }
            if (!String.IsNullOrEmpty(rdn.StatusBar))
            {
                mask |= 0x10;
                tmp |= 0x1;
            }
            Array.Copy(BitConverter.GetBytes(tmp), 0, data, offset, 2);
            offset += 2;
            Array.Copy(BitConverter.GetBytes(mask), 0, data, offset, 2);
            offset += 2;
            if (rdn.OldBinaryFormula != null)
            {
                Array.Copy(rdn.OldBinaryFormula, 0, data, offset, 2);
            }
            else
            {
                data[offset] = 0x0;
                data[offset + 1] = 0x0;
            }

            offset += 2;
            // The same two words are built again for the name's old state.
            tmp = 0;
            if (rdn.IsOldFunction) tmp |= 2;
            tmp |= (byte)(rdn.OldFunctionGroupId << 2);
            tmp |= (rdn.OldShortcutKey << 8);
            mask = 0;
            if (rdn.IsOldHidden) mask |= 0x1;
            if (!String.IsNullOrEmpty(rdn.OldCustomMenu))
            {
                mask |= 0x2;
                tmp |= 0x1;
            }
            if (!String.IsNullOrEmpty(rdn.OldDescription))
            {
                mask |= 0x4;
                tmp |= 0x1;
            }
            if (!String.IsNullOrEmpty(rdn.OldHelp))
            {
                mask |= 0x8;
                tmp |= 0x1;
            }
            if (!String.IsNullOrEmpty(rdn.OldStatusBar))
            {
                mask |= 0x10;
                tmp |= 0x1;
            }
            Array.Copy(BitConverter.GetBytes(tmp), 0, data, offset, 2);
            offset += 2;
            Array.Copy(BitConverter.GetBytes(mask), 0, data, offset, 2);
            offset += 2;
            // Built-in index byte, plus three skipped bytes when it is non-zero, matching the
            // extra 3 counted in size.
            data[offset] = rdn.BuiltInIndex;
            offset++;
            if (rdn.BuiltInIndex != 0)
            {
                offset += 3;
            }
            // The variable part goes in a fixed order: name, formula tail, the four new strings,
            // old formula tail, the four old strings. Empty strings are skipped entirely, matching
            // their zero contribution to size and their cleared mask bits.
            offset += BiffStringHelper.WriteString(data, offset, uiNameData, rdn._Name);
            if (rdn.BinaryFormula != null)
            {
                Array.Copy(rdn.BinaryFormula, 2, data, offset, rdn.BinaryFormula.Length - 2);
                offset += rdn.BinaryFormula.Length - 2;
            }

            if (!String.IsNullOrEmpty(rdn.CustomMenu))
            {
                offset = WriteString(data, offset, rdn.CustomMenu);
            }

            if (!String.IsNullOrEmpty(rdn.Description))
            {
                offset = WriteString(data, offset, rdn.Description);
            }

            if (!String.IsNullOrEmpty(rdn.Help))
            {
                offset = WriteString(data, offset, rdn.Help);
            }

            if (!String.IsNullOrEmpty(rdn.StatusBar))
            {
                offset = WriteString(data, offset, rdn.StatusBar);
            }

            if (rdn.OldBinaryFormula != null)
            {
                Array.Copy(rdn.OldBinaryFormula, 2, data, offset, rdn.OldBinaryFormula.Length - 2);
                offset += rdn.OldBinaryFormula.Length - 2;
            }

            if (!String.IsNullOrEmpty(rdn.OldCustomMenu))
            {
                offset = WriteString(data, offset, rdn.OldCustomMenu);
            }

            if (!String.IsNullOrEmpty(rdn.OldDescription))
            {
                offset = WriteString(data, offset, rdn.OldDescription);
            }

            if (!String.IsNullOrEmpty(rdn.OldHelp))
            {
                offset = WriteString(data, offset, rdn.OldHelp);
            }

            if (!String.IsNullOrEmpty(rdn.OldStatusBar))
            {
                offset = WriteString(data, offset, rdn.OldStatusBar);
            }

            stream.WriteData(data, 0, offset);
        }

        /// <summary>
        /// Writes a two-byte character count, an option byte and UTF-16 text, returning the offset
        /// after them; for null or empty text it only moves offset on by three without writing.
        /// </summary>
        private static int WriteString(byte[] buffer, int offset, String strValue)
        {
            if (String.IsNullOrEmpty(strValue))
            {
                return offset + 3;
            }
            Array.Copy(BitConverter.GetBytes(strValue.Length), 0, buffer, offset, 2);
            offset += 2;
            byte[] strData = System.Text.Encoding.Unicode.GetBytes(strValue);
            // Encoding.Unicode yields two bytes per char, so for any non-empty string the lengths
            // differ and the option byte is 1; "Sum" writes 3, 1 and six text bytes, nine bytes in
            // all.
            bool option = strData.Length == strValue.Length;
            buffer[offset++] = (option ? (byte)0 : (byte)1);
            Array.Copy(strData, 0, buffer, offset, strData.Length);
            return offset + strData.Length;
        }

        private int GetStringLength(String str)
        {
            // 16 bit length and 8 bit option flag
            return 3 + ((str == null) ? 0 : (str.Length * 2));
        }

        /// <summary>
        /// Size of an optional defined-name string as WriteString emits it: 0 when empty, since
        /// such strings are skipped, otherwise 3 + 2 × length, so "Help" needs 11.
        /// </summary>
        private int GetNameStringLength(String str)
        {
            if (String.IsNullOrEmpty(str))
            {
                return 0;
            }
            // 16 bit length and 8 bit option flag
            return 3 + (str.Length * 2);
        }

        private void Write(RevisionAutoFormat raf)
        {
            //typedef struct QsifAFormat_ContentMsg{
            //    SQRFX rwrng;
            //    WORD afinx;
            //    LONG fot;}
            byte[] buffer = new byte[32];
            // Fixed 32-byte record with a 28-byte length: header, common block, area, two-byte
            // format id and two-byte options followed by two zero bytes.
            RevisionRRD rrr = new RevisionRRD(raf);
            int offset = 0;
            buffer[offset] = 0x08;
            buffer[offset + 1] = 0x08;
            buffer[offset + 2] = 28;
            offset += 4;
            offset = rrr.Write(buffer, offset);
            WriteRef(raf._CellArea, buffer, offset);
            offset += 8;
            Array.Copy(BitConverter.GetBytes(raf.AutoFormatId), 0, buffer, offset, 2);
            offset += 2;
            Array.Copy(BitConverter.GetBytes(raf.Options), 0, buffer, offset, 2);
            offset += 4;
            stream.WriteData(buffer, 0, offset);
        }

        private void Write(RevisionQueryTable rqt)
        {
            //typedef struct QsifQueryTableQry{
            //    SQRFX rwCellQry;
            //    LPWideString(12 = 2+2+8) sqrfQuerytbl
            //    byte grbitDelete;//bbits
            //    SQREF sqrefDelete;
            //    LONG nFieldIdNextDeleted;

            int maxSize = 0x1a;
            // The area takes 16 bytes, written by XlsbHelper.WriteRef, when the log version value
            // is 12, and 8 bytes otherwise, so the fixed part of 0x1a = 26 grows to 42 or 34, and
            // the buffer adds four header bytes.
            if (logs.m_XLVersion == 12)
            {
                maxSize += 16;
            }
            else
            {
                maxSize += 8;
            }
            byte[] buffer = new byte[maxSize + 4];
            int offset = 0;
            // The 0x808 code is split into its low and high byte; a second four-byte header with
            // the same code and a 1 follows before the area.
            buffer[offset] = 0x808 & 0xff;
            buffer[offset + 1] = (0x808 & 0xff00) >> 8;
            buffer[offset + 2] = (byte)maxSize;
            offset += 4;
            buffer[offset] = 0x808 & 0xff;
            buffer[offset + 1] = (0x808 & 0xff00) >> 8;
            buffer[offset + 2] = 1;
            offset += 4;
            if (logs.m_XLVersion == 12)
            {
                XlsbHelper.WriteRef(rqt._CellArea, buffer, offset);
                offset += 16;
            }
            else
            {
                WriteRef(rqt._CellArea, buffer, offset);
                offset += 8;
            }

            // Unlike the other writers, the common block here comes after the area and is followed
            // by the four-byte field id.
            RevisionRRD rrr = new RevisionRRD(rqt);
            offset = rrr.Write(buffer, offset);
            Array.Copy(BitConverter.GetBytes(rqt._FieldId), 0, buffer, offset, 4);
            offset += 4;
            stream.WriteData(buffer, 0, offset);
        }

        /// <summary>
        /// Packs a date and time into eight bytes: a two-byte year, then month, day, hour, minute,
        /// second and weekday one byte each. DayOfWeek counts Sunday as 0, so Sunday is stored as 7
        /// while Monday to Saturday keep 1 to 6.
        /// </summary>
        private static void WriteShortDtr(DateTime dateTime, byte[] data, int offset)
        {
            Array.Copy(BitConverter.GetBytes(dateTime.Year), 0, data, offset, 2);
            data[offset + 2] = (byte)dateTime.Month;
            data[offset + 3] = (byte)dateTime.Day;
            data[offset + 4] = (byte)dateTime.Hour;
            data[offset + 5] = (byte)dateTime.Minute;
            data[offset + 6] = (byte)dateTime.Second;
            int day = (int)dateTime.DayOfWeek;
            if (day == 0)
            {
                day = 7;
            }
            data[offset + 7] = (byte)day;
        }
        /// <summary>
        /// Writes RRDHead information.
        /// </summary>
        /// <param name="log"></param>
        private void WriteRRDHead(RevisionLog log)
        {
            // Fixed 162-byte buffer with a 158-byte length, written only up to offset.
            byte[] buffer = new byte[0xa2];
            int offset = 0;
            buffer[offset] = 0x38;
            buffer[offset + 1] = 0x01;
            buffer[offset + 2] = 158;
            offset += 4;
            RevisionRRD rrr = new RevisionRRD(log);
            offset = rrr.Write(buffer, offset);
            RevisionHeader h = log._Header;
            Array.Copy(h.m_Guid, 0, buffer, offset, 16);
            offset += 16;
            Array.Copy(BitConverter.GetBytes(h.CodePage), 0, buffer, offset, 2);
            offset += 2;
            // The user name is cut to 54 characters and placed in a 116-byte slot, so the date
            // that follows always sits at the same position.
            String str = h.m_UserName;
            if (str != null && str.Length > 54)
            {
                str = str.Substring(0, 54);
            }
            byte[] data = BiffStringHelper.GetStringData(str);
            BiffStringHelper.WriteString(buffer, offset, data, str);
            offset += 116;
            WriteShortDtr(h.m_DateTime, buffer, offset);
            offset += 8;
            // The highest tab id, in two bytes, ends the record.
            Array.Copy(BitConverter.GetBytes(h.m_MaxTabId), 0, buffer, offset, 2);
            offset += 2;
            stream.WriteData(buffer, 0, offset);
        }

        private void WriteRRTabId(RevisionLog log)
        {
            // Two bytes per tab id map entry follow the four-byte header; three entries give 10
            // bytes and a length of 6, and a null map gives a bare header with length 0.
            int size = 4 + (log._Header.m_TabIdMap == null ? 0 : log._Header.m_TabIdMap.Length * 2);
            byte[] buffer = new byte[size];
            int offset = 0;
            buffer[offset] = 0x3d;
            buffer[offset + 1] = 0x01;
            Array.Copy(BitConverter.GetBytes(size - 4), 0, buffer, offset + 2, 2);
            offset += 4;
            for (int i = 0; log._Header.m_TabIdMap != null && i < log._Header.m_TabIdMap.Length; i++)
            {
                Array.Copy(BitConverter.GetBytes(log._Header.m_TabIdMap[i]), 0, buffer, offset, 2);
                offset += 2;
            }
            stream.WriteData(buffer, 0, offset);
        }
    }
}
