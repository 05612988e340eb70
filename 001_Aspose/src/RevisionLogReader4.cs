/*
 * Reads a binary revision log into RevisionLog objects. ReadRevisions takes record ids from a
 * RecordStream and hands each known type to a reader. That reader takes the record body with
 * ReadRemaining, decodes the shared 14-byte header with ReadRecordHeader, then reads its own
 * fields and adds the result to the log. Several readers then consume nested sub-records (cells,
 * styles, basic revisions) until their own end marker, and unknown records anywhere are skipped by
 * their length prefix. The stream, log, record id, length and byte buffer are fields shared by all
 * readers, so a buffer's contents are only valid until the next ReadRemaining.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Revisions;

internal sealed class RevisionLogReader4
{
    private int recordType;

    /// <summary>
    /// Body of the most recent record taken by ReadRemaining. Each reader and ReadFont index into
    /// it, and any nested read replaces it, so a record's fields must be decoded before reading
    /// further records.
    /// </summary>
    private byte[] buffer;

    /// <summary>
    /// Length prefix of a record that is being skipped, read just before Skip.
    /// </summary>
    private int recordLength;

    /// <summary>
    /// Set by ReadRevisions. Every reader reads from it, so the readers work only once
    /// ReadRevisions has started.
    /// </summary>
    [FieldFlag]
    private RecordStream stream;

    [FieldFlag]
    private Workbook workbook;

    /// <summary>
    /// Set by ReadRevisions. New revision objects receive its Revisions or chmj collection as their
    /// owner.
    /// </summary>
    [FieldFlag]
    private RevisionLog revisionLog;

    /// <summary>
    /// Supplies the lookup and the GetMapped translation that the cell sub-records in
    /// ReadCellChangeRevision need.
    /// </summary>
    [FieldFlag]
    private ReaderOptions options;

    /// <summary>
    /// Only the workbook and options are stored here. The stream and the log arrive with each
    /// ReadRevisions call.
    /// </summary>
    internal RevisionLogReader4(Workbook workbook, ReaderOptions options)
    {
        this.options = options;
        this.workbook = workbook;
    }

    /// <summary>
    /// Decodes the 14-byte header at offset: int RecordId at 0, int amsy at 4, short ChangeKind at
    /// 8, four flags from bits 0 to 3 of byte 10, byte 11 skipped, and short amte at 12. Because of
    /// this size, every header-based reader continues at offset 14. BitConverter throws when fewer
    /// bytes remain.
    /// </summary>
    internal static RevisionRecord ReadRecordHeader(byte[] data, int offset)
    {
        RevisionRecord header = new RevisionRecord
        {
            RecordId = BitConverter.ToInt32(data, offset)
        };
        offset += 4;
        header.amsy = BitConverter.ToInt32(data, offset);
        offset += 4;
        header.ChangeKind = BitConverter.ToInt16(data, offset);
        offset += 2;
        header.amta = (data[offset] & 1) != 0;
        header.Flag2 = (data[offset] & 2) != 0;
        header.Flag3 = (data[offset] & 4) != 0;
        header.Flag4 = (data[offset] & 8) != 0;
        offset += 2;
        header.amte = BitConverter.ToInt16(data, offset);
        offset += 2;
        return header;
    }

    /// <summary>
    /// Stores the stream and log for the readers, then dispatches records until a 403 record, whose
    /// body is skipped before the loop ends. This method returns only after that record.
    /// </summary>
    internal void ReadRevisions(RecordStream recordStream, RevisionLog log)
    {
        this.stream = recordStream;
        this.revisionLog = log;
        bool more;
        do
        {
            // Ids above 255, such as 407, occur here, so ReadByte yields a record type rather than
            // a single byte value.
            this.recordType = recordStream.ReadByte();
            more = true;
            switch (this.recordType)
            {
                case 407:
                    log.chmj.chjo(this.ReadCellMoveRevision());
                    // In a do-while, continue jumps to the while test, and more was just set to
                    // true, so reading goes on.
                    continue;
                case 409:
                    {
                        // A cell change whose change kind is not 8 comes back as null. Its record
                        // is still consumed, but nothing is added to the log.
                        Revision change = this.ReadCellChangeRevision();
                        if (change != null)
                        {
                            log.chmj.chjo(change);
                        }
                        continue;
                    }
                case 419:
                    log.chmj.chjo(this.ReadFormatRevision());
                    continue;
                case 405:
                    log.chmj.chjo(this.ReadInsertDeleteRevision());
                    continue;
                case 412:
                    log.chmj.chjo(this.ReadCustomViewRevision());
                    continue;
                case 413:
                    log.chmj.chjo(this.ReadRenameSheetRevision());
                    continue;
                case 414:
                    log.chmj.chjo(this.ReadInsertSheetRevision());
                    continue;
                case 415:
                    log.chmj.chjo(this.ReadDefinedNameRevision());
                    continue;
                case 416:
                    log.chmj.chjo(this.ReadCellCommentRevision());
                    continue;
                case 418:
                    log.chmj.chjo(this.ReadQueryTableRevision());
                    continue;
                case 421:
                    log.chmj.chjo(this.ReadAutoFormatRevision());
                    continue;
                case 403:
                    // The 403 record ends the log: its body is skipped so the stream sits past it,
                    // and then the loop stops.
                    this.recordLength = recordStream.ReadInt();
                    recordStream.Skip(this.recordLength);
                    more = false;
                    break;
                default:
                    // Unknown record types are skipped by their length prefix so the next id is
                    // read at a record boundary.
                    this.recordLength = recordStream.ReadInt();
                    recordStream.Skip(this.recordLength);
                    break;
            }
        } while (more);
    }

    /// <summary>
    /// Reads the header, a 16-byte cell area at offset 14 and an int at offset 30.
    /// </summary>
    private Revision ReadQueryTableRevision()
    {
        RevisionQueryTable queryTable = new RevisionQueryTable(this.revisionLog.Revisions);
        this.buffer = this.stream.ReadRemaining();
        RevisionRecord header = RevisionLogReader4.ReadRecordHeader(this.buffer, 0);
        queryTable.chhl = header.amte;
        queryTable.chhk = header.amsy;
        int offset = 14;
        queryTable.chnl = BinaryRecordCodec.ReadCellArea(this.buffer, offset);
        offset += 16;
        queryTable.chnk = BitConverter.ToInt32(this.buffer, offset);
        return queryTable;
    }

    /// <summary>
    /// Uses its own layout, not the 14-byte header: ushort Id at 0, Flags byte at 2, mark and
    /// hidden bits at 3, four skipped bytes, a 16-byte area at 8, row at 24, column at 28, short
    /// Index at 32, and a string at 34 only when IsMarked is set.
    /// </summary>
    internal Revision ReadBasicRevision()
    {
        CellRevision revision = new CellRevision(this.revisionLog.Revisions);
        this.buffer = this.stream.ReadRemaining();
        int offset = 0;
        revision.Id = BitConverter.ToUInt16(this.buffer, offset);
        offset += 2;
        revision.Flags = this.buffer[offset];
        offset++;
        revision.IsMarked = (this.buffer[offset] & 1) != 0;
        revision.IsHidden = (this.buffer[offset] & 2) != 0;
        offset++;
        offset += 4;
        revision.Area = BinaryRecordCodec.ReadCellArea(this.buffer, offset);
        offset += 16;
        revision.Row = BitConverter.ToInt32(this.buffer, offset);
        offset += 4;
        revision.Column = BitConverter.ToInt32(this.buffer, offset);
        offset += 4;
        revision.Index = BitConverter.ToInt16(this.buffer, offset);
        offset += 2;
        if (revision.IsMarked)
        {
            revision.Text = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        }
        return revision;
    }

    /// <summary>
    /// After the header come two ints at offsets 14 and 18, then a cell area at 22.
    /// </summary>
    internal Revision ReadAutoFormatRevision()
    {
        RevisionAutoFormat autoFormat = new RevisionAutoFormat(this.revisionLog.chmj);
        this.buffer = this.stream.ReadRemaining();
        RevisionRecord header = RevisionLogReader4.ReadRecordHeader(this.buffer, 0);
        autoFormat.chhl = header.amte;
        int offset = 14;
        autoFormat.chhp = BitConverter.ToInt32(this.buffer, offset);
        offset += 4;
        autoFormat.chho = BitConverter.ToInt32(this.buffer, offset);
        offset += 4;
        autoFormat.chhq = BinaryRecordCodec.ReadCellArea(this.buffer, offset);
        return autoFormat;
    }

    /// <summary>
    /// Layout after the header: two ints at 14 and 18, an action byte at 22, flag bytes at 24 and
    /// 25, 16 raw bytes at 26, two ints at 42 and 46, and a string at 50.
    /// </summary>
    internal Revision ReadCellCommentRevision()
    {
        RevisionCellComment comment = new RevisionCellComment(this.revisionLog.chmj);
        this.buffer = this.stream.ReadRemaining();
        RevisionRecord header = RevisionLogReader4.ReadRecordHeader(this.buffer, 0);
        comment.chhl = header.amte;
        int offset = 14;
        comment.chiv = BitConverter.ToInt32(this.buffer, offset);
        comment.chiw = BitConverter.ToInt32(this.buffer, offset + 4);
        offset += 8;
        // Bit 1 gives Add and bit 0 gives Delete. The Delete test runs second, so a byte value of
        // 3 yields Delete, and with neither bit set chir keeps its initial value.
        if ((this.buffer[offset] & 2) != 0)
        {
            comment.chir = RevisionActionType.Add;
        }
        if ((this.buffer[offset] & 1) != 0)
        {
            comment.chir = RevisionActionType.Delete;
        }
        offset += 2;
        comment.chis = (this.buffer[offset] & 2) != 0;
        comment.chix = (this.buffer[offset] & 128) != 0;
        comment.chiy = (this.buffer[offset + 1] & 1) != 0;
        offset += 2;
        // The 16 bytes are copied into a new array, so the revision keeps them after this.buffer
        // is replaced.
        comment.chiu = new byte[16];
        Array.Copy(this.buffer, offset, comment.chiu, 0, 16);
        offset += 16;
        comment.chjb = BitConverter.ToInt32(this.buffer, offset);
        offset += 4;
        // The stored int is added to chjb: chjb 10 and a stored 5 give chiz 15.
        comment.chiz = BitConverter.ToInt32(this.buffer, offset) + comment.chjb;
        offset += 4;
        comment.chjc(BinaryRecordCodec.ReadStringAt(this.buffer, offset));
        return comment;
    }

    /// <summary>
    /// Walks a variable-length layout. Fixed fields run up to offset 37, and after that come
    /// strings, each taking a 4-byte prefix plus two bytes per character, and two formula blocks
    /// whose length ReadFormulaData reports. Each advance depends on the field before it, so moving
    /// any read shifts every later one.
    /// </summary>
    internal Revision ReadDefinedNameRevision()
    {
        RevisionDefinedName definedName = new RevisionDefinedName(this.revisionLog.chmj);
        this.buffer = this.stream.ReadRemaining();
        RevisionRecord header = RevisionLogReader4.ReadRecordHeader(this.buffer, 0);
        definedName.chhk = header.amsy;
        definedName.chkv = header.amta;
        definedName.chku = header.Flag2;
        // chjr is true only for change kind 34.
        definedName.chjr = header.ChangeKind == 34;
        int offset = 14;
        definedName.chko = BitConverter.ToInt16(this.buffer, offset);
        offset += 2;
        definedName.chkf = (this.buffer[offset] & 1) != 0;
        definedName.chkg = (this.buffer[offset] & 2) != 0;
        offset++;
        offset += 2;
        definedName.chki = (this.buffer[offset] & 2) != 0;
        // The same byte gives a flag from bit 1, and its upper six bits (the byte shifted right by
        // 2) go to chkw. The next byte goes to chky.
        definedName.chkw((byte)(this.buffer[offset] >> 2));
        definedName.chky(this.buffer[offset + 1]);
        offset += 2;
        // oldFlags at offset 21 and newFlags at offset 27 contribute only bit 0 each.
        int oldFlags = (int)BitConverter.ToInt16(this.buffer, offset);
        offset += 2;
        definedName.chkm = (oldFlags & 1) != 0;
        offset += 2;
        definedName.chkj = (this.buffer[offset] & 2) != 0;
        definedName.chkx((byte)(this.buffer[offset] >> 2));
        definedName.chkz(this.buffer[offset + 1]);
        offset += 2;
        int newFlags = (int)BitConverter.ToInt16(this.buffer, offset);
        offset += 2;
        definedName.chkn = (newFlags & 1) != 0;
        // Eight bytes are skipped, so the first string starts at offset 37. For example, a
        // 5-character chkp moves the offset by 4 + 10 = 14 bytes.
        offset += 8;
        definedName.chkp = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        offset += 4 + definedName.chkp.Length * 2;
        definedName.chjt = RevisionLogReader4.ReadFormulaData(this.buffer, offset);
        offset += definedName.chjt.Length;
        definedName.chjz = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        // A null string still occupies its 4-byte prefix, so only the character bytes depend on
        // the null check.
        offset += 4;
        if (definedName.chjz != null)
        {
            offset += definedName.chjz.Length * 2;
        }
        definedName.chkb = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        offset += 4;
        if (definedName.chkb != null)
        {
            offset += definedName.chkb.Length * 2;
        }
        definedName.chkd = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        offset += 4;
        if (definedName.chkd != null)
        {
            offset += definedName.chkd.Length * 2;
        }
        definedName.chks = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        offset += 4;
        if (definedName.chks != null)
        {
            offset += definedName.chks.Length * 2;
        }
        definedName.chjx = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        offset += 4;
        if (definedName.chjx != null)
        {
            offset += definedName.chjx.Length * 2;
        }
        definedName.chjs = RevisionLogReader4.ReadFormulaData(this.buffer, offset);
        offset += definedName.chjs.Length;
        definedName.chka = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        offset += 4;
        if (definedName.chka != null)
        {
            offset += definedName.chka.Length * 2;
        }
        definedName.chkc = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        offset += 4;
        if (definedName.chkc != null)
        {
            offset += definedName.chkc.Length * 2;
        }
        definedName.chke = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        offset += 4;
        if (definedName.chke != null)
        {
            offset += definedName.chke.Length * 2;
        }
        definedName.chkt = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        offset += 4;
        if (definedName.chkt != null)
        {
            offset += definedName.chkt.Length * 2;
        }
        definedName.chjy = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        offset += 4;
        if (definedName.chjy != null)
        {
            offset += definedName.chjy.Length * 2;
        }
        return definedName;
    }

    /// <summary>
    /// Copies a block made of two length-prefixed parts: int L1, L1 bytes, int L2, L2 bytes. Both
    /// lengths must be non-negative and fit in data, and the end is computed as a long so a large
    /// L1 cannot wrap. The result keeps both prefixes: L1 = 10 and L2 = 6 give 8 + 10 + 6 = 24
    /// bytes, which callers add to their offset.
    /// </summary>
    private static byte[] ReadFormulaData(byte[] data, int offset)
    {
        int firstLength = BitConverter.ToInt32(data, offset);
        long firstEnd = (long)offset + 4 + firstLength;
        if (firstLength < 0 || firstEnd + 4 > data.Length)
        {
            throw new ArgumentOutOfRangeException();
        }
        int secondLength = BitConverter.ToInt32(data, offset + firstLength + 4);
        if (secondLength < 0 || firstEnd + 4 + secondLength > data.Length)
        {
            throw new ArgumentOutOfRangeException();
        }
        byte[] result = new byte[8 + firstLength + secondLength];
        Array.Copy(data, offset, result, 0, result.Length);
        return result;
    }

    /// <summary>
    /// Two consecutive strings follow the header, each taking 4 bytes plus two bytes per character.
    /// </summary>
    internal Revision ReadRenameSheetRevision()
    {
        RevisionRenameSheet rename = new RevisionRenameSheet(this.revisionLog.chmj);
        this.buffer = this.stream.ReadRemaining();
        RevisionRecord header = RevisionLogReader4.ReadRecordHeader(this.buffer, 0);
        rename.chhk = header.amsy;
        rename.chnp = header.amta;
        rename.chno = header.Flag2;
        rename.chhl = header.amte;
        int offset = 14;
        rename.chnn = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        offset += rename.chnn.Length * 2 + 4;
        rename.chnm = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        offset += rename.chnm.Length * 2 + 4;
        return rename;
    }

    /// <summary>
    /// A ushort at offset 14 is followed by a string at offset 16.
    /// </summary>
    internal Revision ReadInsertSheetRevision()
    {
        RevisionInsertSheet insertSheet = new RevisionInsertSheet(this.revisionLog.chmj);
        this.buffer = this.stream.ReadRemaining();
        RevisionRecord header = RevisionLogReader4.ReadRecordHeader(this.buffer, 0);
        insertSheet.chhk = header.amsy;
        insertSheet.chmf = header.amta;
        insertSheet.chmd = header.Flag2;
        insertSheet.chhl = header.amte;
        int offset = 14;
        insertSheet.chme = BitConverter.ToUInt16(this.buffer, offset);
        offset += 2;
        insertSheet.chmc = BinaryRecordCodec.ReadStringAt(this.buffer, offset);
        return insertSheet;
    }

    internal Revision ReadCustomViewRevision()
    {
        RevisionCustomView customView = new RevisionCustomView(this.revisionLog.chmj);
        this.buffer = this.stream.ReadRemaining();
        RevisionRecord header = RevisionLogReader4.ReadRecordHeader(this.buffer, 0);
        // Change kind 43 gives Add and 44 gives Delete. Any other kind also falls back to Add.
        switch (header.ChangeKind)
        {
            case 43:
                customView.chjq = RevisionActionType.Add;
                break;
            case 44:
                customView.chjq = RevisionActionType.Delete;
                break;
            default:
                customView.chjq = RevisionActionType.Add;
                break;
        }
        customView.chjp = new byte[16];
        Array.Copy(this.buffer, 14, customView.chjp, 0, 16);
        return customView;
    }

    /// <summary>
    /// Change kinds 0 to 3 map to row or column insert and delete, and any other kind leaves chlu
    /// at its initial value. A flag bit is read from byte 14 and a cell area from offset 15.
    /// </summary>
    internal Revision ReadInsertDeleteRevision()
    {
        RevisionInsertDelete insertDelete = new RevisionInsertDelete(this.revisionLog.chmj);
        this.buffer = this.stream.ReadRemaining();
        RevisionRecord header = RevisionLogReader4.ReadRecordHeader(this.buffer, 0);
        insertDelete.chhk = header.amsy;
        insertDelete.chlz = header.amta;
        insertDelete.chlx = header.Flag2;
        insertDelete.chhl = header.amte;
        int kind = header.ChangeKind;
        switch (kind)
        {
            case 0:
                insertDelete.chlu = RevisionActionType.InsertRow;
                break;
            case 1:
                insertDelete.chlu = RevisionActionType.InsertColumn;
                break;
            case 2:
                insertDelete.chlu = RevisionActionType.DeleteRow;
                break;
            case 3:
                insertDelete.chlu = RevisionActionType.DeleteColumn;
                break;
        }
        int offset = 14;
        insertDelete.chlw = (this.buffer[offset] & 1) != 0;
        offset++;
        insertDelete.chly = BinaryRecordCodec.ReadCellArea(this.buffer, offset);
        bool reading = true;
        // The sub-records that follow belong to this revision: 404, 419 and 409 become child
        // revisions, and other types are skipped. 406 closes the group; stopping earlier would let
        // ReadRevisions treat the children as top-level records.
        while (reading)
        {
            this.recordType = this.stream.ReadByte();
            kind = this.recordType;
            switch (kind)
            {
                case 404:
                    insertDelete.Revisions.chjo(this.ReadBasicRevision());
                    break;
                case 419:
                    insertDelete.Revisions.chjo(this.ReadFormatRevision());
                    break;
                case 409:
                    {
                        Revision change = this.ReadCellChangeRevision();
                        if (change != null)
                        {
                            insertDelete.Revisions.chjo(change);
                        }
                        break;
                    }
                case 406:
                    this.recordLength = this.stream.ReadInt();
                    this.stream.Skip(this.recordLength);
                    reading = false;
                    break;
                default:
                    this.recordLength = this.stream.ReadInt();
                    this.stream.Skip(this.recordLength);
                    break;
            }
        }
        return insertDelete;
    }

    /// <summary>
    /// RestoreCellMove copies the header fields onto the revision. Two cell areas sit at offsets 14
    /// and 30, a ushort at 46, and then sub-records follow until 408, as in
    /// ReadInsertDeleteRevision.
    /// </summary>
    internal Revision ReadCellMoveRevision()
    {
        RevisionCellMove cellMove = new RevisionCellMove(this.revisionLog.chmj);
        this.buffer = this.stream.ReadRemaining();
        RevisionLogReader4.ReadRecordHeader(this.buffer, 0).RestoreCellMove(cellMove);
        int offset = 14;
        cellMove.chjd = BinaryRecordCodec.ReadCellArea(this.buffer, offset);
        offset += 16;
        cellMove.chje = BinaryRecordCodec.ReadCellArea(this.buffer, offset);
        offset += 16;
        cellMove.chjg = BitConverter.ToUInt16(this.buffer, offset);
        bool reading = true;
        while (reading)
        {
            this.recordType = this.stream.ReadByte();
            int type = this.recordType;
            switch (type)
            {
                case 404:
                    cellMove.chjl().chjo(this.ReadBasicRevision());
                    break;
                case 419:
                    cellMove.chjl().chjo(this.ReadFormatRevision());
                    break;
                case 409:
                    {
                        Revision change = this.ReadCellChangeRevision();
                        if (change != null)
                        {
                            cellMove.chjl().chjo(change);
                        }
                        break;
                    }
                case 408:
                    this.recordLength = this.stream.ReadInt();
                    this.stream.Skip(this.recordLength);
                    reading = false;
                    break;
                default:
                    this.recordLength = this.stream.ReadInt();
                    this.stream.Skip(this.recordLength);
                    break;
            }
        }
        return cellMove;
    }

    /// <summary>
    /// Reads the fixed part, then the optional font block, then up to two cell sub-records and two
    /// style sub-records until 410. Which cell or style is the old one and which is the new one is
    /// decided only at the end, from the flag word.
    /// </summary>
    internal Revision ReadCellChangeRevision()
    {
        RevisionCellChange change = new RevisionCellChange(this.revisionLog.chmj);
        this.buffer = this.stream.ReadRemaining();
        RevisionRecord header = RevisionLogReader4.ReadRecordHeader(this.buffer, 0);
        header.RestoreCellChange(change);
        int offset = 14;
        change.chhx = BitConverter.ToInt32(this.buffer, offset);
        offset += 4;
        // The int at offset 18 is truncated to short, keeping its low 16 bits: 0x00010002 becomes
        // 2.
        change.chhy = (short)BitConverter.ToInt32(this.buffer, offset);
        offset += 4;
        bool noOldStyle = false;
        ValueKind5 oldValueKind = ValueKind5.bsql;
        StyleHolder[] styles = new StyleHolder[2];
        CellRecord4[] cells = new CellRecord4[2];
        // Only change kind 8 carries the flag word and the fonts. Other kinds still consume their
        // sub-records below and then return null.
        if (header.ChangeKind == 8)
        {
            int flags = (int)BitConverter.ToInt16(this.buffer, offset);
            // Bits 3 to 5 hold the old value type. For example, flags 0x118 gives 35 & 7 = 3,
            // which maps to bsqr, and bit 256 is also set, so chia is true.
            oldValueKind = RevisionLogReader4.MapValueType(flags >> 3 & 7);
            change.chig = (flags & 64) != 0;
            change.chie = (flags & 128) != 0;
            change.chia = (flags & 256) != 0;
            noOldStyle = (flags & 512) != 0;
            change.chik = (flags & 1024) != 0;
            change.chii = (flags & 2048) != 0;
            change.chhz = (flags & 4096) != 0;
            offset += 2;
            change.chic = this.buffer[offset];
            offset++;
            change.chid = (this.buffer[offset] & 1) != 0;
            change.chif = (this.buffer[offset] & 2) != 0;
            change.chib = (this.buffer[offset] & 4) != 0;
            offset++;
            // Four bytes are skipped, so the font block length sits at offset 30 and the fonts
            // start at 34.
            offset += 4;
            if (offset + 4 <= this.buffer.Length)
            {
                // Each font normally takes 100 bytes, so the length is divided by 100 and then
                // clamped to what remains. A value of 250 gives 2 fonts, but with only 150 bytes
                // left it gives 1, and a negative value gives 0.
                int fontCount = BitConverter.ToInt32(this.buffer, offset) / 100;
                offset += 4;
                fontCount = Math.Max(0, Math.Min(fontCount, (this.buffer.Length - offset) / 100));
                change.chip = new Aspose.Cells.Font[fontCount];
                for (int fontIndex = 0; fontIndex < fontCount; fontIndex++)
                {
                    change.chip[fontIndex] = new Aspose.Cells.Font(this.workbook.Worksheets, (object)null, false);
                    // ReadFont reads this.buffer, so the fonts must be decoded here, before the
                    // sub-record loop replaces the buffer.
                    offset = this.ReadFont(change.chip[fontIndex], offset);
                }
            }
        }
        int cellCount = 0;
        int styleCount = 0;
        bool reading = true;
        while (reading)
        {
            this.recordType = this.stream.ReadByte();
            switch (this.recordType)
            {
                // Text cell: the int at 0 goes to CellRecord4, and the low 24 bits of the int at 4
                // are mapped through options (0x05000012 keeps 0x12). The text entry from offset 8
                // is decoded even when two cells are already kept.
                case 62:
                    {
                        this.buffer = this.stream.ReadRemaining();
                        CellText text = WorkbookReader3.ReadEntry(this.buffer, 8, this.options.lookup);
                        if (cellCount < 2)
                        {
                            CellRecord4 cell = new CellRecord4(BitConverter.ToInt32(this.buffer, 0));
                            cells[cellCount++] = cell;
                            cell.bwac = this.options.GetMapped(BitConverter.ToInt32(this.buffer, 4) & 16777215);
                            cell.bwad = ValueKind5.bsqr;
                            cell.bwae = text;
                        }
                        break;
                    }
                // This record type records a cell without setting a value kind or a value.
                case 1:
                    {
                        this.buffer = this.stream.ReadRemaining();
                        if (cellCount < 2)
                        {
                            CellRecord4 cell = new CellRecord4(BitConverter.ToInt32(this.buffer, 0));
                            cells[cellCount++] = cell;
                            cell.bwac = this.options.GetMapped(BitConverter.ToInt32(this.buffer, 4) & 16777215);
                        }
                        break;
                    }
                case 2:
                    {
                        this.buffer = this.stream.ReadRemaining();
                        if (cellCount < 2)
                        {
                            CellRecord4 cell = new CellRecord4(BitConverter.ToInt32(this.buffer, 0));
                            cells[cellCount++] = cell;
                            cell.bwac = this.options.GetMapped(BitConverter.ToInt32(this.buffer, 4) & 16777215);
                            cell.bwad = ValueKind5.bsqq;
                            cell.bwae = BitConverter.ToInt32(this.buffer, 8);
                        }
                        break;
                    }
                case 3:
                    {
                        this.buffer = this.stream.ReadRemaining();
                        if (cellCount < 2)
                        {
                            CellRecord4 cell = new CellRecord4(BitConverter.ToInt32(this.buffer, 0));
                            cells[cellCount++] = cell;
                            cell.bwac = this.options.GetMapped(BitConverter.ToInt32(this.buffer, 4) & 16777215);
                            cell.bwad = ValueKind5.Error;
                            // The error cell value is the single byte at offset 8.
                            cell.bwae = this.buffer[8];
                        }
                        break;
                    }
                case 4:
                    {
                        this.buffer = this.stream.ReadRemaining();
                        if (cellCount < 2)
                        {
                            CellRecord4 cell = new CellRecord4(BitConverter.ToInt32(this.buffer, 0));
                            cells[cellCount++] = cell;
                            cell.bwac = this.options.GetMapped(BitConverter.ToInt32(this.buffer, 4) & 16777215);
                            cell.bwad = ValueKind5.bsqp;
                            // Any non-zero byte counts as true, and the shared boxed booleans are
                            // stored.
                            cell.bwae = ((this.buffer[8] != 0) ? WorkbookConstants.BoxedTrue : WorkbookConstants.BoxedFalse);
                        }
                        break;
                    }
                case 5:
                    {
                        this.buffer = this.stream.ReadRemaining();
                        if (cellCount < 2)
                        {
                            CellRecord4 cell = new CellRecord4(BitConverter.ToInt32(this.buffer, 0));
                            cells[cellCount++] = cell;
                            cell.bwac = this.options.GetMapped(BitConverter.ToInt32(this.buffer, 4) & 16777215);
                            cell.bwad = ValueKind5.bsqo;
                            cell.bwae = BitConverter.ToDouble(this.buffer, 8);
                        }
                        break;
                    }
                case 6:
                    {
                        this.buffer = this.stream.ReadRemaining();
                        if (cellCount < 2)
                        {
                            CellRecord4 cell = new CellRecord4(BitConverter.ToInt32(this.buffer, 0));
                            cells[cellCount++] = cell;
                            cell.bwac = this.options.GetMapped(BitConverter.ToInt32(this.buffer, 4) & 16777215);
                            cell.bwad = ValueKind5.bsqr;
                            cell.bwae = BinaryRecordCodec.ReadStringAt(this.buffer, 8);
                        }
                        break;
                    }
                // Formula with a string result. The string starts at offset 8, its reader advances
                // formulaOffset past it, and two more bytes are skipped. The formula bytes start
                // there, and their count is the buffer length minus 14 minus two bytes per
                // character of the string.
                case 8:
                    {
                        this.buffer = this.stream.ReadRemaining();
                        int formulaOffset = 8;
                        string formulaText = BinaryRecordCodec.ReadLengthPrefixedString(this.buffer, ref formulaOffset);
                        formulaOffset += 2;
                        if (cellCount < 2)
                        {
                            CellRecord4 cell = new CellRecord4(BitConverter.ToInt32(this.buffer, 0));
                            cells[cellCount++] = cell;
                            cell.bwac = this.options.GetMapped(BitConverter.ToInt32(this.buffer, 4) & 16777215);
                            cell.bwad = ValueKind5.bsqs;
                            byte[] formulaData = new byte[this.buffer.Length - 14 - formulaText.Length * 2];
                            Array.Copy(this.buffer, formulaOffset, formulaData, 0, formulaData.Length);
                            FormulaCell formula = new FormulaCell(change.chhx, (int)cell.bwab, formulaData);
                            cell.bwae = formula;
                            formula.avcz = ValueKind5.bsqr;
                            formula.avda = formulaText;
                        }
                        break;
                    }
                // Formula with a numeric result: the cached double is at offset 8, and the formula
                // bytes run from offset 18 to the end.
                case 9:
                    {
                        this.buffer = this.stream.ReadRemaining();
                        if (cellCount < 2)
                        {
                            CellRecord4 cell = new CellRecord4(BitConverter.ToInt32(this.buffer, 0));
                            cells[cellCount++] = cell;
                            cell.bwac = this.options.GetMapped(BitConverter.ToInt32(this.buffer, 4) & 16777215);
                            cell.bwad = ValueKind5.bsqs;
                            byte[] formulaData = new byte[this.buffer.Length - 18];
                            Array.Copy(this.buffer, 18, formulaData, 0, formulaData.Length);
                            FormulaCell formula = new FormulaCell(change.chhx, (int)cell.bwab, formulaData);
                            cell.bwae = formula;
                            formula.avcz = ValueKind5.bsqo;
                            formula.avda = BitConverter.ToDouble(this.buffer, 8);
                        }
                        break;
                    }
                case 505:
                    {
                        // ReadStyle consumes the whole style group even when two styles are
                        // already kept.
                        StyleHolder style = this.ReadStyle();
                        if (styleCount < 2)
                        {
                            styles[styleCount++] = style;
                        }
                        break;
                    }
                case 410:
                    this.recordLength = this.stream.ReadInt();
                    this.stream.Skip(this.recordLength);
                    reading = false;
                    break;
                default:
                    this.recordLength = this.stream.ReadInt();
                    this.stream.Skip(this.recordLength);
                    break;
            }
        }
        // Other change kinds return null only at this point, after every sub-record up to 410 has
        // been consumed, so the stream stays aligned.
        if (header.ChangeKind != 8)
        {
            return null;
        }
        // When chia is set and noOldStyle is clear, styles[0] is the old style (chin) and
        // styles[1] the new one (chio). Otherwise styles[0] becomes chio and chin stays unset. An
        // empty slot gives null.
        styleCount = 0;
        if (change.chia && !noOldStyle)
        {
            change.chin = styles[styleCount++];
        }
        change.chio = styles[styleCount];
        // When the old value kind is not bsql, cells[0] is chil and cells[1] is chim. When it is
        // bsql (old type code 0), cells[0] becomes chim.
        cellCount = 0;
        if (oldValueKind != ValueKind5.bsql)
        {
            change.chil = cells[cellCount++];
        }
        change.chim = cells[cellCount];
        return change;
    }

    /// <summary>
    /// Layout after the header: flag bits 0 and 2 of byte 14, ints at 15 and 19, then a cell area
    /// list at 23. Sub-records follow until 420, and if several style groups appear, the last one
    /// is kept.
    /// </summary>
    internal Revision ReadFormatRevision()
    {
        RevisionFormat format = new RevisionFormat(this.revisionLog.chmj);
        this.buffer = this.stream.ReadRemaining();
        RevisionRecord header = RevisionLogReader4.ReadRecordHeader(this.buffer, 0);
        format.chhl = header.amte;
        int offset = 14;
        format.chlh = (this.buffer[offset] & 1) != 0;
        format.chle = (this.buffer[offset] & 4) != 0;
        offset++;
        format.chlg = BitConverter.ToInt32(this.buffer, offset);
        offset += 4;
        format.chld = BitConverter.ToInt32(this.buffer, offset);
        // The value int.MaxValue is stored as 0.
        if (format.chld == int.MaxValue)
        {
            format.chld = 0;
        }
        offset += 4;
        format.chlf = BinaryRecordCodec.ReadCellAreaList(this.buffer, offset);
        bool reading = true;
        while (reading)
        {
            this.recordType = this.stream.ReadByte();
            int type = this.recordType;
            if (type != 420)
            {
                if (type != 505)
                {
                    this.recordLength = this.stream.ReadInt();
                    this.stream.Skip(this.recordLength);
                }
                else
                {
                    StyleHolder style = this.ReadStyle();
                    format.chlc = style;
                }
            }
            else
            {
                this.recordLength = this.stream.ReadInt();
                this.stream.Skip(this.recordLength);
                reading = false;
            }
        }
        return format;
    }

    /// <summary>
    /// Called after the 505 id has already been read: it skips that body, then reads until 506,
    /// building a StyleHolder from each 507 body. It returns null if no 507 appears before 506, and
    /// with several 507 records the last one wins.
    /// </summary>
    private StyleHolder ReadStyle()
    {
        this.recordLength = this.stream.ReadInt();
        this.stream.Skip(this.recordLength);
        StyleHolder holder = null;
        while (true)
        {
            this.recordType = this.stream.ReadByte();
            int type = this.recordType;
            if (type != 506)
            {
                if (type != 507)
                {
                    this.recordLength = this.stream.ReadInt();
                    this.stream.Skip(this.recordLength);
                }
                else
                {
                    holder = new StyleHolder();
                    this.buffer = this.stream.ReadRemaining();
                    StyleBuilder builder = ColorReader2.ReadXfStyle(this.buffer, 0, this.workbook.Worksheets);
                    holder.Style = builder.avwt;
                    holder.IsDefault = builder.avws;
                }
            }
            else
            {
                this.recordLength = this.stream.ReadInt();
                this.stream.Skip(this.recordLength);
                return holder;
            }
        }
    }

    /// <summary>
    /// Decodes one font from this.buffer at offset and returns the offset after it. A normal font
    /// is 100 bytes: 64 name, 4 size, 4 flags, 2, 2, 1, 1, 1, 9 skipped, 4 and 8 for the color. It
    /// is 104 bytes when the first size int is 0 and the next int gives the size.
    /// </summary>
    private int ReadFont(Aspose.Cells.Font font, int offset)
    {
        font.Name = BinaryRecordCodec.ReadShortString(this.buffer, offset);
        offset += 64;
        int size = BitConverter.ToInt32(this.buffer, offset);
        if (size == 0)
        {
            offset += 4;
            size = BitConverter.ToInt32(this.buffer, offset);
        }
        font.cfer(size);
        offset += 4;
        // Italic comes from bit 1 and strikeout from bit 7 of the first flag byte.
        font.IsItalic = (this.buffer[offset] & 2) != 0;
        font.IsStrikeout = (this.buffer[offset] & 128) != 0;
        offset += 4;
        font.cfeq((int)BitConverter.ToInt16(this.buffer, offset));
        offset += 2;
        byte value = this.buffer[offset];
        // Only the values 1 and 2 set a property. Any other value leaves superscript and subscript
        // untouched, and likewise the underline switch below sets only values 1 to 4.
        switch (value)
        {
            case 1:
                font.IsSuperscript = true;
                break;
            case 2:
                font.IsSubscript = true;
                break;
        }
        offset += 2;
        value = this.buffer[offset];
        switch (value)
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
        font.cfel(this.buffer[offset]);
        offset++;
        font.Charset = this.buffer[offset];
        offset++;
        offset += 9;
        // A value of 1 or 2 in this later byte calls cfel again, this time with a fixed string.
        value = this.buffer[offset];
        switch (value)
        {
            case 1:
                font.cfel(StringTable.xjd(-301089165));
                break;
            case 2:
                font.cfel(StringTable.xjd(-301089169));
                break;
        }
        offset += 4;
        bool isAuto;
        font.cetl(ColorReader2.ReadColor(this.buffer, offset, false, out isAuto));
        return offset + 8;
    }

    /// <summary>
    /// Codes 0 to 5 map to value kinds, and 0 or any unknown code gives bsql.
    /// ReadCellChangeRevision treats bsql as meaning no old cell.
    /// </summary>
    internal static ValueKind5 MapValueType(int code)
    {
        switch (code)
        {
            case 0:
                return ValueKind5.bsql;
            case 1:
                return ValueKind5.bsqq;
            case 2:
                return ValueKind5.bsqo;
            case 3:
                return ValueKind5.bsqr;
            case 4:
                return ValueKind5.bsqp;
            case 5:
                return ValueKind5.bsqs;
            default:
                return ValueKind5.bsql;
        }
    }
}
