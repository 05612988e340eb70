/*
 * Turns the binary revision-log records of an XLSB stream into Revision objects that are appended
 * to a RevisionLog. Read pulls record ids in a loop and hands each known kind to a reader method.
 * That method loads the record body, decodes the 14-byte common header with ReadRRD, and then
 * reads its own fields from offset 14. Move, insert/delete, cell-change and format records keep
 * consuming child records until their matching end record. The fields id, length and recordData
 * are scratch state that every read overwrites, so calls must run one after another on a single
 * instance, and Read must come first because it sets binaryReader and log.
 */
using System;
using Aspose.Cells.IO;
using Aspose.Cells.Revisions;
using Aspose.Cells.CellsSs;
using Aspose.Cells.OpenXML;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.OpenXLSB.DataInfo;

namespace Aspose.Cells.OpenXLSB
{
    internal class XlsbRevisionLogsReader
    {
        /// <summary>
        /// Id of the most recently read record. The top-level loop and each nested child loop
        /// overwrite it, so it is only meaningful right after ReadRecordId.
        /// </summary>
        int id;
        /// <summary>
        /// Body of the last record loaded. ReadEtxp reads from this field rather than from a
        /// parameter, so it must still hold the cell-change record while the font blocks are
        /// decoded.
        /// </summary>
        byte[] recordData;
        /// <summary>
        /// Scratch size used only to skip record bodies via Seek.
        /// </summary>
        int length;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        XlsbBinaryReader binaryReader;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Workbook workbook;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        RevisionLog log;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        DataKeepRevision kept;

        /// <summary>
        /// Only stores the workbook and the kept-revision data; nothing is read until Read is
        /// called.
        /// </summary>
        internal XlsbRevisionLogsReader(Workbook workbook, DataKeepRevision keptRevision)
        {
            this.kept = keptRevision;
            this.workbook = workbook;
        }
        /// <summary>
        /// Decodes the common header at offset: 4-byte memory size, 4-byte revision id, 2-byte
        /// type, 2 flag bytes and a 2-byte tab id, 14 bytes in total, which is why every caller
        /// continues at offset 14. A body shorter than that makes BitConverter throw.
        /// </summary>
        internal static RevisionRRD ReadRRD(byte[] recordData, int offset)
        {
            RevisionRRD rrd = new RevisionRRD();
            rrd.CbMemory = BitConverter.ToInt32(recordData, offset);
            offset += 4;
            rrd.RevId = BitConverter.ToInt32(recordData, offset);
            offset += 4;
            rrd.RevisionType = BitConverter.ToInt16(recordData, offset);
            offset += 2;
            // Only the low four bits of the first flag byte are decoded; the second flag byte is
            // passed over by the following offset += 2.
            rrd.IsAccepted = (recordData[offset] & 0x01) != 0;
            rrd.IsUndoAction = (recordData[offset] & 0x02) != 0;
            rrd.Reserved1 = (recordData[offset] & 0x04) != 0;
            rrd.DelAtEdgeOfSort = (recordData[offset] & 0x08) != 0;
            offset += 2;
            rrd.TabId = BitConverter.ToInt16(recordData, offset);
            offset += 2;
            return rrd;

        }
        /// <summary>
        /// Runs until a BrtUid record appears; that record is skipped and ends the log, and there
        /// is no other exit, so a stream without it fails inside the reader. Revisions are appended
        /// in file order. Unknown ids are skipped by their size, which relies on ReadRecordId
        /// consuming only the id.
        /// </summary>
        internal void Read(XlsbBinaryReader binaryReader, RevisionLog log)
        {
            this.binaryReader = binaryReader;
            this.log = log;

            while (true)
            {
                id = binaryReader.ReadRecordId();
                switch (id)
                {
                    case (int)Biff12RecordType.BrtRRMove:
                        log._Revisions.Add(ReadBrtRRMove());
                        break;
                    // A cell-change reader returns null for header types other than 8; its child
                    // records have still been consumed, so skipping the add keeps the stream
                    // aligned.
                    case (int)Biff12RecordType.BrtRRChgCell:
                        Revision rev = ReadBrtRRChgCell();
                        if (rev != null)
                        {
                            log._Revisions.Add(rev);
                        }
                        break;
                    case (int)Biff12RecordType.BrtRRFormat:
                        log._Revisions.Add(ReadBrtRRFormat());
                        break;
                    case (int)Biff12RecordType.BrtRRInsDel:
                        log._Revisions.Add(ReadBrtRRInsDel());
                        break;
                    case (int)Biff12RecordType.BrtRRUserView:
                        log._Revisions.Add(ReadBrtRRUserView());
                        break;
                    case (int)Biff12RecordType.BrtRRRenSheet:
                        log._Revisions.Add(ReadBrtRRRenSheet());
                        break;
                    case (int)Biff12RecordType.BrtRRInsertSh:
                        log._Revisions.Add(ReadBrtRRInsertSh());
                        break;
                    case (int)Biff12RecordType.BrtRRDefName:
                        log._Revisions.Add(ReadBrtRRDefName());
                        break;
                    case (int)Biff12RecordType.BrtRRNote:
                        log._Revisions.Add(ReadBBrtRRNote());
                        break;
                    case (int)Biff12RecordType.BrtRRTQSIF:
                        log._Revisions.Add(ReadBrtRRTQSIF());
                        break;
                    case (int)Biff12RecordType.BrtRRAutoFmt:
                        log._Revisions.Add(ReadBrtRRAutoFmt());
                        break;
                    // The size has to be read and the body skipped before returning so the caller
                    // resumes at the next record.
                    case (int)Biff12RecordType.BrtUid:
                        length = binaryReader.ReadRecordSize();
                        binaryReader.Seek(length);
                        return;

                    default:
                        length = binaryReader.ReadRecordSize();
                        binaryReader.Seek(length);
                        break;
                }
            }

        }
        /// <summary>
        /// After the header comes a 16-byte cell reference at offset 14 and a 4-byte field id at
        /// offset 30.
        /// </summary>
        private Revision ReadBrtRRTQSIF()
        {
            RevisionQueryTable rrt = new RevisionQueryTable(log.Revisions);
            recordData = binaryReader.ReadRecordData();
            RevisionRRD rrd = ReadRRD(recordData, 0);
            rrt.TabId = rrd.TabId;
            rrt._Id = rrd.RevId;
            int offset = 14;
            rrt._CellArea = XlsbHelper.ReadRef(recordData, offset);
            offset += 16;
            rrt._FieldId = BitConverter.ToInt32(recordData, offset);
            return rrt;
        }
        /// <summary>
        /// Has no common header, so fields start at 0: a 2-byte index, a 1-byte ptg, a flag byte, 4
        /// skipped bytes, a 16-byte reference at 8, row at 24, column at 28, tab id at 32, and at
        /// 34 a defined-name string that is present only when flag bit 0x01 is set. It is used only
        /// as a child of move and insert/delete records.
        /// </summary>
        internal Revision ReadBrtUCR()
        {
            RevisionUndo ru = new RevisionUndo(log.Revisions);
            recordData = binaryReader.ReadRecordData();
            int offset = 0;
            ru.Index = BitConverter.ToUInt16(recordData, offset);
            offset += 2;
            ru.Ptg = recordData[offset];
            offset++;
            ru.IsDefinedNameFormula = (recordData[offset] & 0x01) != 0;
            ru.UseSh2 = (recordData[offset] & 0x02) != 0;
            offset++;
            // Four bytes between the flag byte and the reference are skipped without being
            // decoded.
            offset += 4;
            ru.CellArea = XlsbHelper.ReadRef(recordData, offset);
            offset += 16;
            ru.Row = BitConverter.ToInt32(recordData, offset);
            offset += 4;
            ru.Column = BitConverter.ToInt32(recordData, offset);
            offset += 4;
            ru.TabId = BitConverter.ToInt16(recordData, offset);
            offset += 2;
            if (ru.IsDefinedNameFormula)
            {
                ru.DefinedName = XlsbHelper.ReadString(recordData, offset);
            }
            return ru;
        }
        /// <summary>
        /// Reads an auto-format id at 14, options at 18 and a 16-byte cell reference at 22; only
        /// the tab id is taken from the header.
        /// </summary>
        internal Revision ReadBrtRRAutoFmt()
        {
            RevisionAutoFormat rrt = new RevisionAutoFormat(log._Revisions);
            recordData = binaryReader.ReadRecordData();
            RevisionRRD rrd = ReadRRD(recordData, 0);
            rrt.TabId = rrd.TabId;
            int offset = 14;
            rrt.AutoFormatId = BitConverter.ToInt32(recordData, offset);
            offset += 4;
            rrt.Options = BitConverter.ToInt32(recordData, offset);
            offset += 4;
            rrt._CellArea = XlsbHelper.ReadRef(recordData, offset);
            return rrt;
        }
        /// <summary>
        /// Reads row at 14, column at 18, action flags at 22, display flags at 24 and 25, a 16-byte
        /// GUID at 26, two lengths at 42 and 46, and the author string at 50.
        /// </summary>
        internal Revision ReadBBrtRRNote()
        {
            RevisionCellComment rcc = new RevisionCellComment(log._Revisions);
            recordData = binaryReader.ReadRecordData();
            RevisionRRD rrd = ReadRRD(recordData, 0);
            rcc.TabId = rrd.TabId;
            int offset = 14;
            rcc._Row = BitConverter.ToInt32(recordData, offset);
            rcc._Column = BitConverter.ToInt32(recordData, offset+4);
            offset += 8;
            // Bit 0x02 selects Add and bit 0x01 selects Delete. Delete is tested second, so it
            // wins when both bits are set; when neither is set, the object's default action
            // remains.
            if ((recordData[offset] & 0x02) != 0)
                rcc._ActionType = RevisionActionType.Add;
            if ((recordData[offset] & 0x01) != 0)
                rcc._ActionType = RevisionActionType.Delete;
            offset += 2;
            rcc.AlwaysShow = (recordData[offset] & 0x02) != 0;
            rcc.IsHiddenRow = (recordData[offset] & 0x80) != 0;
            rcc.IsHiddenColumn = (recordData[offset + 1] & 0x01) != 0;
            offset += 2;
            rcc.Guid = new byte[16];
            Array.Copy(recordData, offset, rcc.Guid, 0, 16);
            offset += 16;
            rcc._OldLength = BitConverter.ToInt32(recordData, offset);
            offset += 4;
            // The second length is stored as a count added to the old length: an old length of 5
            // and a stored value of 3 give a new length of 8.
            rcc._NewLength = BitConverter.ToInt32(recordData, offset) + rcc._OldLength;
            offset += 4;
            rcc.Author = XlsbHelper.ReadString(recordData, offset);
            return rcc;
        }
        /// <summary>
        /// Decodes a defined-name change. The fixed part puts the local tab id at 14, option flags
        /// at 16, function flags and shortcut at 19–20, hidden flags at 21, the old function flags
        /// and shortcut at 25–26, the old hidden flags at 27, and the name at 37. Then follow the
        /// new formula and four strings, and the old formula and four old strings, each located by
        /// advancing past the item before it.
        /// </summary>
        internal Revision ReadBrtRRDefName()
        {
            RevisionDefinedName rdn = new RevisionDefinedName(log._Revisions);
            recordData = binaryReader.ReadRecordData();
            RevisionRRD rrd = ReadRRD(recordData, 0);
            rdn._Id = rrd.RevId;
            rdn.IsFromRejection = rrd.IsAccepted;
            rdn.IsUndoRejected = rrd.IsUndoAction;
            // IsOld is set only when the header type equals 34.
            rdn.IsOld = rrd.RevisionType == 34;
            int offset = 14;
            rdn.LocalTabId = BitConverter.ToInt16(recordData, offset);
            offset += 2;
            rdn.IsCustomView = (recordData[offset] & 0x01) != 0;
            rdn.IsButiltIn = (recordData[offset] & 0x02) != 0;
            offset++;
            offset += 2;
            rdn.IsFunction = (recordData[offset] & 0x02) != 0;
            // Bits 2–7 of the function byte form the group id; bit 0x02 marks a function.
            rdn.FunctionGroupId = (byte)(recordData[offset] >> 2);
            rdn.ShortcutKey = recordData[offset + 1];
            offset += 2;
            int flags = BitConverter.ToInt16(recordData, offset);
            offset += 2;
            rdn.IsHidden = (flags & 0x01) != 0;

            offset += 2;
            rdn.IsOldFunction = (recordData[offset] & 0x02) != 0;
            rdn.OldFunctionGroupId = (byte)(recordData[offset] >> 2);
            rdn.OldShortcutKey = recordData[offset + 1];
            offset += 2;
            int olflags = BitConverter.ToInt16(recordData, offset);
            offset += 2;
            rdn.IsOldHidden = (olflags & 0x01) != 0;

            // Eight bytes between the old hidden flags and the name are skipped.
            offset += 8;
            rdn._Name = XlsbHelper.ReadString(recordData, offset);
            // Strings take a 4-byte character count plus two bytes per UTF-16 character, so a name
            // "Abc" advances 4 + 6 = 10 bytes.
            offset += 4 + rdn._Name.Length * 2;
            rdn.BinaryFormula = GetFormula(recordData, offset);
            // GetFormula returns the whole block including both length fields, so its array length
            // is exactly how far to advance.
            offset += rdn.BinaryFormula.Length;
            rdn.CustomMenu = XlsbHelper.ReadString(recordData, offset);
            offset += 4;
            // When ReadString yields null, only the 4-byte count prefix is skipped; the same
            // pattern repeats for every optional string below.
            if (rdn.CustomMenu != null)
            {
                offset += rdn.CustomMenu.Length * 2;
            }
            rdn.Description = XlsbHelper.ReadString(recordData, offset);
            offset += 4;
            if (rdn.Description != null)
            {
                offset += rdn.Description.Length * 2;
            }
            rdn.Help = XlsbHelper.ReadString(recordData, offset);
            offset += 4;
            if (rdn.Help != null)
            {
                offset += rdn.Help.Length * 2;
            }
            rdn.StatusBar = XlsbHelper.ReadString(recordData, offset);
            offset += 4;
            if (rdn.StatusBar != null)
            {
                offset += rdn.StatusBar.Length * 2;
            }
            rdn.Comment = XlsbHelper.ReadString(recordData, offset);
            offset += 4;
            if (rdn.Comment != null)
            {
                offset += rdn.Comment.Length * 2;
            }

            // The old formula and old strings follow the new ones in the same layout.
            rdn.OldBinaryFormula = GetFormula(recordData, offset);
            offset += rdn.OldBinaryFormula.Length;
            rdn.OldCustomMenu = XlsbHelper.ReadString(recordData, offset);
            offset += 4;
            if (rdn.OldCustomMenu != null)
            {
                offset += rdn.OldCustomMenu.Length * 2;
            }
            rdn.OldDescription = XlsbHelper.ReadString(recordData, offset);
            offset += 4;
            if (rdn.OldDescription != null)
            {
                offset += rdn.OldDescription.Length * 2;
            }
            rdn.OldHelp = XlsbHelper.ReadString(recordData, offset);
            offset += 4;
            if (rdn.OldHelp != null)
            {
                offset += rdn.OldHelp.Length * 2;
            }
            rdn.OldStatusBar = XlsbHelper.ReadString(recordData, offset);
            offset += 4;
            if (rdn.OldStatusBar != null)
            {
                offset += rdn.OldStatusBar.Length * 2;
            }
            rdn.OldComment = XlsbHelper.ReadString(recordData, offset);
            offset += 4;
            if (rdn.OldComment != null)
            {
                offset += rdn.OldComment.Length * 2;
            }
            return rdn;
        }
        /// <summary>
        /// A formula block is a 4-byte token length cce, cce token bytes, a 4-byte extra length cb,
        /// and cb extra bytes. The copy keeps all 8 + cce + cb bytes, length fields included: cce =
        /// 5 and cb = 0 copy 13 bytes. Negative lengths, or a cb that runs past the record, raise
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static byte[] GetFormula(byte[] recordData, int offset)
        {
            int cce = BitConverter.ToInt32(recordData, offset);
            int cb = BitConverter.ToInt32(recordData, offset + cce + 4);
            if (cce < 0 || cb < 0 || cb > recordData.Length - offset - cce - 8)
            {
                throw new ArgumentOutOfRangeException(nameof(recordData));
            }
            byte[] ret = new byte[8 + cce + cb];
            Array.Copy(recordData, offset, ret, 0, ret.Length);
            return ret;
        }
        /// <summary>
        /// The old sheet name starts at 14 and the new name follows it, 4 + 2 × length bytes later.
        /// </summary>
        internal Revision ReadBrtRRRenSheet()
        {
            RevisionRenameSheet rrs = new RevisionRenameSheet(log._Revisions);
            recordData = binaryReader.ReadRecordData();
            RevisionRRD rrd = ReadRRD(recordData, 0);
            rrs._Id = rrd.RevId;
            rrs.IsFromRejection = rrd.IsAccepted;
            rrs.IsUndoRejected = rrd.IsUndoAction;
            rrs.TabId = rrd.TabId;
            int offset = 14;
            rrs._OldName = XlsbHelper.ReadString(recordData, offset);
            offset += rrs._OldName.Length * 2 + 4;
            rrs._NewName = XlsbHelper.ReadString(recordData, offset);
            offset += rrs._NewName.Length * 2 + 4;
            return rrs;
        }
        /// <summary>
        /// A 2-byte sheet position at 14 is followed by the sheet name at 16.
        /// </summary>
        internal Revision ReadBrtRRInsertSh()
        {
            RevisionInsertSheet ris = new RevisionInsertSheet(log._Revisions);

            recordData = binaryReader.ReadRecordData();
            RevisionRRD rrd = ReadRRD(recordData, 0);
            ris._Id = rrd.RevId;
            ris.IsFromRejection = rrd.IsAccepted;
            ris.IsUndoRejected = rrd.IsUndoAction;
            ris.TabId = rrd.TabId;
            int offset = 14;
            ris._SheetPosition = BitConverter.ToUInt16(recordData, offset);
            offset += 2;
            ris._Name = XlsbHelper.ReadString(recordData, offset);


            return ris;
        }
        /// <summary>
        /// Header type 43 gives Add and 44 gives Delete, and any other type also falls back to Add.
        /// The view's 16-byte GUID is copied from offset 14.
        /// </summary>
        internal Revision ReadBrtRRUserView()
        {
            RevisionCustomView rcv = new RevisionCustomView(log._Revisions);
            recordData = binaryReader.ReadRecordData();
            RevisionRRD rrd = ReadRRD(recordData, 0);
            switch (rrd.RevisionType)
            {

                case 43:
                    rcv._ActionType = RevisionActionType.Add;
                    break;
                case 44:
                    rcv._ActionType = RevisionActionType.Delete;
                    break;
                default:
                    rcv._ActionType = RevisionActionType.Add;
                    break;
            }
            int offset = 14;

            rcv._Guid = new byte[16];
            Array.Copy(recordData, offset, rcv._Guid, 0, 16);

            return rcv;
        }

        /// <summary>
        /// Types 0–3 map to insert row, insert column, delete row and delete column; other types
        /// leave the default action. An end-of-list bit at 14 and a 16-byte reference at 15 precede
        /// the children.
        /// </summary>
        internal Revision ReadBrtRRInsDel()
        {
            RevisionInsertDelete rid = new RevisionInsertDelete(log._Revisions);
            recordData = binaryReader.ReadRecordData();
            RevisionRRD rrd = ReadRRD(recordData, 0);
            rid._Id = rrd.RevId;
            rid.IsFromRejection = rrd.IsAccepted;
            rid.IsUndoRejected = rrd.IsUndoAction;
            rid.TabId = rrd.TabId;
            switch (rrd.RevisionType)
            {
                case 0:
                    rid._ActionType = RevisionActionType.InsertRow;
                    break;
                case 1:
                    rid._ActionType = RevisionActionType.InsertColumn;
                    break;
                case 2:
                    rid._ActionType = RevisionActionType.DeleteRow;
                    break;
                case 3:
                    rid._ActionType = RevisionActionType.DeleteColumn;
                    break;   

            }
            int offset = 14;
            rid.IsEndOfList = (recordData[offset] & 0x01) != 0; 
            offset++;
            rid._CellArea = XlsbHelper.ReadRef(recordData, offset);

            // Child records up to BrtEndRRIns belong to this revision: undo, format and
            // cell-change children are nested in rid.Revisions, and anything else is skipped. The
            // end record is consumed so Read continues after it.
            bool done = true;
            while (done)
            {
                id = binaryReader.ReadRecordId();
                switch (id)
                {

                    case (int)Biff12RecordType.BrtUCR:
                        rid.Revisions.Add(ReadBrtUCR());
                        break;
                    case (int)Biff12RecordType.BrtRRFormat:
                        rid.Revisions.Add(ReadBrtRRFormat());
                        break;
                    case (int)Biff12RecordType.BrtRRChgCell:
                        Revision rev = ReadBrtRRChgCell();
                        if (rev != null)
                        {
                            rid.Revisions.Add(rev);
                        }
                        break;
                    case (int)Biff12RecordType.BrtEndRRIns:
                        length = binaryReader.ReadRecordSize();
                        binaryReader.Seek(length);
                        done = false;
                        break;
                    default:
                        length = binaryReader.ReadRecordSize();
                        binaryReader.Seek(length);
                        break;

                }
            }
            return rid;
        }
        /// <summary>
        /// Header fields are copied by ToRevisionCellMove. The source reference is at 14, the
        /// destination at 30 and the source tab id at 46, followed by child records up to
        /// BrtEndRRMove.
        /// </summary>
        internal Revision ReadBrtRRMove()
        {
            RevisionCellMove rcm = new RevisionCellMove(log._Revisions);
            recordData = binaryReader.ReadRecordData();

            RevisionRRD rrd = ReadRRD(recordData, 0);
            rrd.ToRevisionCellMove(rcm);
            
            int offset = 14;

            rcm._SourceArea = XlsbHelper.ReadRef(recordData, offset);
            offset += 16;
            rcm._DestArea = XlsbHelper.ReadRef(recordData, offset);
            offset += 16;
            rcm.SourceTabId = BitConverter.ToUInt16(recordData, offset);
            // Nested children are collected the same way as in ReadBrtRRInsDel, but with
            // BrtEndRRMove as the terminator.
            bool done = true;
            while (done)
            {
                id = binaryReader.ReadRecordId();
                switch (id)
                {

                    case (int)Biff12RecordType.BrtUCR:
                        rcm.Revisions.Add(ReadBrtUCR());
                        break;
                    case (int)Biff12RecordType.BrtRRFormat:
                        rcm.Revisions.Add(ReadBrtRRFormat());
                        break;
                    case (int)Biff12RecordType.BrtRRChgCell:
                        Revision rev = ReadBrtRRChgCell();
                        if (rev != null)
                        {
                            rcm.Revisions.Add(rev);
                        }
                        break;
                    case (int)Biff12RecordType.BrtEndRRMove:
                        length = binaryReader.ReadRecordSize();
                        binaryReader.Seek(length);
                        done = false;
                        break;
                    default:
                        length = binaryReader.ReadRecordSize();
                        binaryReader.Seek(length);
                        break;

                }
            }
            return rcm;
        }
        /// <summary>
        /// Decodes a cell change and then its child records up to BrtEndRwChange. Row is read at 14
        /// and column at 18; the column is truncated to 16 bits. Only header type 8 yields a
        /// revision, but the children are read for every type so the stream stays aligned.
        /// </summary>
        internal Revision ReadBrtRRChgCell()
        {
            RevisionCellChange rcc = new RevisionCellChange(log._Revisions);

            recordData = binaryReader.ReadRecordData();
            RevisionRRD rrd = ReadRRD(recordData, 0);

            rrd.ToRevisionCellChange(rcc);
            int offset = 14;
            rcc._Row = BitConverter.ToInt32(recordData, offset);
            offset += 4;
            rcc._Column = (short)BitConverter.ToInt32(recordData, offset);
            offset += 4;
            RawCellValueType newType = RawCellValueType.Null;
            CellData[] newDatum = new CellData[2];
            RevisionStyle[] styles = new RevisionStyle[2];
            int num = 0, ss = 0;
            bool ch = false;
            if (rrd.RevisionType == 8)
            {
                // Bits 0–2 and 3–5 of this 2-byte word are separate 3-bit type codes. For 0x0019
                // they give 1 (RK) and 3 (String). Only the second code, newType, is used later,
                // where it decides how the collected cells are assigned.
                int ao = BitConverter.ToInt16(recordData, offset);
                RawCellValueType type = ToCellType(ao & 0x07);
                newType = ToCellType((ao >> 3) & 0x07);
                rcc.ContainsQuotePrefix = (ao & 0x40) != 0;
                rcc.ContainsOldQuotePrefix = (ao & 0x80) != 0;
                rcc._IsOldFormatted = (ao & 0x0100) != 0;
                // Bit 0x0200 is kept in ch because it later decides whether the first collected
                // style is the old style.
                ch = (ao & 0x0200) != 0;
                rcc.IsDxfFormat = (ao & 0x0400) != 0;
                rcc.IsStyleFormat = (ao & 0x0800) != 0;
                rcc._IsNewFormatted = (ao & 0x1000) != 0;
                bool inh = (ao & 0x2000) != 0; ;
                

                offset += 2;
                // A 1-byte number format id at 24 is followed by a flag byte at 25 and a 4-byte
                // value at 26.
                rcc.NumFmtId = recordData[offset++];
                rcc.ContainsOldPhonetic = (recordData[offset] & 0x01) != 0;
                rcc.ContainsPhonetic = (recordData[offset] & 0x02) != 0;
                rcc.IsEndOfListFormulaUpdate = (recordData[offset] & 0x04) != 0;
                bool isLast = (recordData[offset] & 0x08) != 0;
                
                offset++;

                int whole = BitConverter.ToInt32(recordData, offset);
                offset += 4;
                
                    // The font block count is stored as a byte total divided by 100, the size of
                    // one block from ReadEtxp. It is clamped to what remains in the record: a
                    // stored 200 with 250 bytes left gives 2 fonts, and a negative total gives 0.
                    if (offset + 4 <= recordData.Length)
                {
                    int cbetxp = BitConverter.ToInt32(recordData, offset) / 100;
                    offset += 4;
                    cbetxp = Math.Max(0, Math.Min(cbetxp, (recordData.Length - offset) / 100));
                    rcc.Etxps = new Font[cbetxp];
                    for (int i = 0; i < cbetxp; i++)
                    {
                        rcc.Etxps[i] = new Font(workbook.Worksheets, null, false);
                        offset = ReadEtxp(rcc.Etxps[i], offset);
                    }
                }
            }

            newDatum = new CellData[2];
            styles = new RevisionStyle[2];
            num = 0; ss = 0;
            bool done = true;
            // Every cell child body starts with a 4-byte column and a 4-byte style index whose low
            // 24 bits are remapped through kept. The value begins at offset 8. Only the first two
            // cells and the first two styles are kept; later ones are still read so the stream
            // stays aligned.
            while (done)
            {
                id = binaryReader.ReadRecordId();
                switch (id)
                {
                    
                    case (int)Biff12RecordType.BrtCellRString:
                        recordData = binaryReader.ReadRecordData();
                        // The rich string is parsed before the count check, so it is read even
                        // when the cell is then discarded.
                        RefString r = XlsbSSTReader.ReadRefString(recordData, 8, kept.m_FontMap);
                        if (num < 2)
                        {
                            CellData cellData = new CellData(BitConverter.ToInt32(recordData, 0));
                            newDatum[num++] = cellData;
                            cellData.XfIndex = kept.GetMapXf(BitConverter.ToInt32(recordData, 4) & 0xFFFFFF);
                            cellData.RawType = RawCellValueType.String;
                            cellData.Value = r;
                        }
                        break;
                    // A blank cell receives only its column and remapped style; no raw type or
                    // value is set.
                    case (int)Biff12RecordType.BrtCellBlank:
                        recordData = binaryReader.ReadRecordData();
                        if (num < 2)
                        {
                            CellData cellData = new CellData(BitConverter.ToInt32(recordData, 0));
                            newDatum[num++] = cellData;
                            cellData.XfIndex = kept.GetMapXf(BitConverter.ToInt32(recordData, 4) & 0xFFFFFF);
                        }
                        break;
                    case (int)Biff12RecordType.BrtCellRk:
                        recordData = binaryReader.ReadRecordData();
                        if (num < 2)
                        {
                            CellData cellData = new CellData(BitConverter.ToInt32(recordData, 0));
                            newDatum[num++] = cellData;
                            cellData.XfIndex = kept.GetMapXf(BitConverter.ToInt32(recordData, 4) & 0xFFFFFF);
                            cellData.RawType = RawCellValueType.RK;
                            // The 32-bit RK value is stored without being decoded into a number.
                            cellData.Value = BitConverter.ToInt32(recordData, 8);
                        }
                        break;
                    case (int)Biff12RecordType.BrtCellError:
                        recordData = binaryReader.ReadRecordData();
                        if (num < 2)
                        {
                            CellData cellData = new CellData(BitConverter.ToInt32(recordData, 0));
                            newDatum[num++] = cellData;
                            cellData.XfIndex = kept.GetMapXf(BitConverter.ToInt32(recordData, 4) & 0xFFFFFF);
                            cellData.RawType = RawCellValueType.Error;
                            // The single error-code byte is stored as read.
                            cellData.Value = recordData[8];
                        }
                        break;
                    case (int)Biff12RecordType.BrtCellBool:
                        recordData = binaryReader.ReadRecordData();
                        if (num < 2)
                        {
                            CellData cellData = new CellData(BitConverter.ToInt32(recordData, 0));
                            newDatum[num++] = cellData;
                            cellData.XfIndex = kept.GetMapXf(BitConverter.ToInt32(recordData, 4) & 0xFFFFFF);
                            cellData.RawType = RawCellValueType.Bool;
                            // Any nonzero byte counts as true.
                            cellData.Value = (recordData[8] != 0) ? Constants.True : Constants.False;
                        }
                        break;
                    case (int)Biff12RecordType.BrtCellReal:
                        recordData = binaryReader.ReadRecordData();
                        if (num < 2)
                        {
                            CellData cellData = new CellData(BitConverter.ToInt32(recordData, 0));
                            newDatum[num++] = cellData;
                            cellData.XfIndex = kept.GetMapXf(BitConverter.ToInt32(recordData, 4) & 0xFFFFFF);
                            cellData.RawType = RawCellValueType.Double;
                            cellData.Value = BitConverter.ToDouble(recordData, 8);
                        }
                        break;
                    case (int)Biff12RecordType.BrtCellSt:
                        recordData = binaryReader.ReadRecordData();
                        if (num < 2)
                        {
                            CellData cellData = new CellData(BitConverter.ToInt32(recordData, 0));
                            newDatum[num++] = cellData;
                            cellData.XfIndex = kept.GetMapXf(BitConverter.ToInt32(recordData, 4) & 0xFFFFFF);
                            cellData.RawType = RawCellValueType.String;
                            cellData.Value = XlsbHelper.ReadString(recordData, 8);
                        }
                        break;
                    // The cached string result starts at 8. After it, 2 bytes are skipped and the
                    // rest of the record is the formula. The copy length total − 14 − 2 × chars
                    // assumes GetString consumed a 4-byte count plus two bytes per character: "ab"
                    // puts the formula at 18, leaving total − 18 bytes.
                    case (int)Biff12RecordType.BrtFmlaString:
                        recordData = binaryReader.ReadRecordData();
                       
                        offset =8;
                        string value = XlsbHelper.GetString(recordData, ref offset);
                        offset += 2;
                        if (num < 2)
                        {
                            CellData cellData = new CellData(BitConverter.ToInt32(recordData, 0));
                            newDatum[num++] = cellData;
                            cellData.XfIndex = kept.GetMapXf(BitConverter.ToInt32(recordData, 4) & 0xFFFFFF);
                            cellData.RawType = RawCellValueType.Formula;

                            byte[] oldF = new byte[recordData.Length - 14 - value.Length * 2];
                            Array.Copy(recordData, offset, oldF, 0, oldF.Length);
                            // The formula cell takes the revision's row together with the column
                            // stored in the cell record.
                            FormulaCell fc = new FormulaCell(rcc._Row, (int)cellData.Column, oldF);

                            cellData.Value = fc;

                            fc.RawType = RawCellValueType.String;
                            fc.Value = value;

                        }
                        break;
                    // The cached double sits at 8, 2 bytes follow, and the formula occupies
                    // everything from 18 to the end of the record.
                    case (int)Biff12RecordType.BrtFmlaNum:
                        recordData = binaryReader.ReadRecordData();
                        if (num < 2)
                        {
                            CellData cellData = new CellData(BitConverter.ToInt32(recordData, 0));
                            newDatum[num++] = cellData;
                            cellData.XfIndex = kept.GetMapXf(BitConverter.ToInt32(recordData, 4) & 0xFFFFFF);
                            cellData.RawType = RawCellValueType.Formula;
                            byte[] oldF = new byte[recordData.Length - 18];
                            Array.Copy(recordData, 18, oldF, 0, oldF.Length);

                            FormulaCell fc = new FormulaCell(rcc._Row, (int)cellData.Column, oldF);
                            cellData.Value = fc;

                            fc.RawType = RawCellValueType.Double;
                            fc.Value = BitConverter.ToDouble(recordData, 8);
                        }
                        break;
                    // ReadDxf consumes the nested style records itself, so nothing here skips a
                    // body.
                    case (int)Biff12RecordType.BrtDxf:
                        RevisionStyle s = ReadDxf();
                        if (ss < 2)
                            styles[ss++] = s;
                        break;
                    case (int)Biff12RecordType.BrtEndRwChange:
                        length = binaryReader.ReadRecordSize();
                        binaryReader.Seek(length);
                        done = false;
                        break;
                    default:
                        length = binaryReader.ReadRecordSize();
                        binaryReader.Seek(length);
                        break;
                }

            }
            // Non-type-8 changes return null only now, after all child records have been consumed.
            if (rrd.RevisionType != 8)
                return null;
            // When the old-formatted flag is set and bit 0x0200 is clear, styles[0] is the old
            // style and styles[1] the new one. Otherwise styles[0] is the new style, and old style
            // stays unset.
            ss = 0;
            if (rcc._IsOldFormatted
                && !ch)
            {
                rcc._OldStyle = styles[ss++];
            }
            rcc._NewStyle = styles[ss];

            // When newType is non-null, the first collected cell becomes the old value and the
            // second the new value; otherwise the first collected cell is the new value. Unfilled
            // slots are null.
            num = 0;
            if (newType != RawCellValueType.Null)
            {
                rcc._OldCellData = newDatum[num++];
            }
            rcc._NewCellData = newDatum[num];


            return rcc;
        }
        /// <summary>
        /// Reads flags at 14 (bit 0x01 DXF, bit 0x04 style), a start index at 15, a length at 19
        /// and a SQREF list at 23, then child records up to BrtEndRRFormat.
        /// </summary>
        internal Revision ReadBrtRRFormat()
        {
            RevisionFormat rcf = new RevisionFormat(log._Revisions);
            recordData = binaryReader.ReadRecordData();
            RevisionRRD rrd = ReadRRD(recordData, 0);
            rcf.TabId = rrd.TabId;
            int offset = 14;
            rcf.IsDxfFormat = (recordData[offset] & 0x01) != 0;
            bool ch = (recordData[offset] & 0x01) != 0;
            rcf.IsStyleFormat = (recordData[offset] & 0x04) != 0;
            offset++;
            rcf.StartIndex = BitConverter.ToInt32(recordData, offset);
            offset += 4;
            rcf.Length = BitConverter.ToInt32(recordData, offset);
            // The value 0x7FFFFFFF is stored as a length of 0.
            if (rcf.Length == 0x7FFFFFFF)
                rcf.Length = 0;
            offset += 4;
            rcf._AreaList = XlsbHelper.ReadSQREFs(recordData, offset);
            bool done = true;
            while (done)
            {
                id = binaryReader.ReadRecordId();
                switch (id)
                {

                    // Each BrtDxf child replaces the previous style, so the last one wins.
                    case (int)Biff12RecordType.BrtDxf:
                        RevisionStyle f = ReadDxf();
                        rcf._Style = f;
                        break;
                    case (int)Biff12RecordType.BrtEndRRFormat:
                        length = binaryReader.ReadRecordSize();
                        binaryReader.Seek(length);
                        done = false;
                        break;
                    default:
                        length = binaryReader.ReadRecordSize();
                        binaryReader.Seek(length);
                        break;
                }

            }
            return rcf;
        }

        /// <summary>
        /// Called right after a BrtDxf id is read. It skips that record's body and then scans to
        /// BrtEndDXF, building a style from each BrtDXF; the last one wins. It returns null if no
        /// BrtDXF appears, and a stream without the end record keeps it looping.
        /// </summary>
        private RevisionStyle ReadDxf()
        {
            length = binaryReader.ReadRecordSize();
            binaryReader.Seek(length);
            RevisionStyle f = null;
            while (true)
            {
                id = binaryReader.ReadRecordId();
                switch (id)
                {

                    case (int)Biff12RecordType.BrtDXF:
                        f = new RevisionStyle();
                        recordData = binaryReader.ReadRecordData();
                        XlsbBrtDXF dxf = XlsbStylesReader.ReadDXF(recordData, 0, workbook.Worksheets);
                        f.Style = dxf.Style;
                        f.IsRangeBorder = dxf.IsRangeBorder;
                        break;
                    case (int)Biff12RecordType.BrtEndDXF:
                        length = binaryReader.ReadRecordSize();
                        binaryReader.Seek(length);
                        return f;
                    default:
                        length = binaryReader.ReadRecordSize();
                        binaryReader.Seek(length);
                        break;

                }
            }
        }
        /// <summary>
        /// Reads one font block from recordData at offset and returns the offset after it. The
        /// block is a 64-byte UTF-16 name, size, flags, weight, script, underline, family, charset,
        /// 9 skipped bytes, scheme and an 8-byte color: 100 bytes in total, or 104 when the first
        /// size field is zero.
        /// </summary>
        private int ReadEtxp(Font font, int offset)
        {
            font.Name = XlsbHelper.ReadString16(recordData, offset);
            offset += 64;
            int size = BitConverter.ToInt32(recordData, offset);
            // A zero size means the height is taken from the next 4 bytes, which shifts every
            // later field by 4.
            if (size == 0)
            {
                offset += 4;
                size = BitConverter.ToInt32(recordData, offset);
            }
            font.FontHeight = size;
            offset += 4;
            font.IsItalic = (recordData[offset] & 0x02) != 0;
            font.IsStrikeout = (recordData[offset] & 0x80) != 0;
            offset += 4;
            font.Weight = BitConverter.ToInt16(recordData, offset);
            offset += 2;
            // Script byte 1 sets superscript and 2 sets subscript; other values leave the font
            // unchanged.
            switch (recordData[offset])
            {
                case 1:
                    font.IsSuperscript = true;
                    break;
                case 2:
                    font.IsSubscript = true;
                    break;
            }
            offset += 2;
            // Underline codes 1–4 map to single, double, accounting and double accounting; any
            // other code keeps the font's current underline.
            switch (recordData[offset])
            {
                case 1:
                    font.Underline = FontUnderlineType.Single;
                    break;
                case 2:
                    font.Underline = FontUnderlineType.Double;
                    break;
                case 3:
                    font.Underline = FontUnderlineType.Accounting;
                    break;
                case 4:
                    font.Underline = FontUnderlineType.DoubleAccounting;
                    break;
            }
            offset++;
            font.Family = recordData[offset];
            offset++;
            font.Charset = recordData[offset];
            offset++;
            offset += 9;
            // Scheme byte 1 gives "Major" and 2 gives "Minor"; any other value leaves Scheme
            // untouched.
            switch (recordData[offset])
            {
                case 1:
                    font.Scheme = "Major";
                    break;
                case 2:
                    font.Scheme = "Minor";
                    break;

            }
            offset += 4;
            bool th;
            // The theme flag returned through th is not used.
            font.InternalColor = XlsbStylesReader.ReadBtrColor(recordData, offset, false,out th);
            offset += 8;
            

            return offset;
        }
        /// <summary>
        /// Maps a 3-bit cell type code. Codes 0–5 go to Null, RK, Double, String, Bool and Formula,
        /// while 6, 7 and any other value fall back to Null.
        /// </summary>
        internal static RawCellValueType ToCellType(int type)
        {
            switch (type)
            {
                case 0:
                    return RawCellValueType.Null;
                case 1:
                    return RawCellValueType.RK;
                case 2:
                    return RawCellValueType.Double;
                case 3:
                    return RawCellValueType.String;
                case 4:
                    return RawCellValueType.Bool;
                case 5:
                    return RawCellValueType.Formula;
            }
            return RawCellValueType.Null;

        }

    }
}
