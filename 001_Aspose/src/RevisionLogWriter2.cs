/*
 * Writes a workbook's revision log as binary records. Revisions are visited in order, and each is
 * cast to its concrete class by its Type and turned into a record object built with the workbook.
 * The log closes with record 403. Cell-move and insert/delete revisions place nested cell-change
 * and format sub-revisions between their own record and a closing record. Cell changes and formats
 * may carry styles bracketed by records 505 and 506. Two static helpers fill byte arrays with a
 * font table and a cell-area list.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Revisions;

internal sealed class RevisionLogWriter2 : RecordWriterBase
{
    /// <summary>
    /// Supplies the workbook that every record object is built from.
    /// </summary>
    [FieldFlag]
    private ExportContext7 context;

    /// <summary>
    /// Its Owner goes to the style writer in WriteStyle.
    /// </summary>
    private RevisionLogCollection revisionLogs;

    private RevisionLog revisionLog;

    internal RevisionLogWriter2(ExportContext7 context, RevisionLogCollection revisionLogs, RevisionLog revisionLog)
    {
        this.context = context;
        this.revisionLogs = revisionLogs;
        this.revisionLog = revisionLog;
    }

    internal override int RecordId
    {
        get { return 91; }
    }

    internal override void WriteRecords(ArchiveEntryStream stream)
    {
        StreamHelper.CreateEntry(EntryName, stream);
        foreach (Revision revision in revisionLog.RevisionItems)
        {
            RevisionType type = revision.Type;
            // A Type that does not match the revision's class makes the cast throw
            // InvalidCastException. Types without a case are skipped and write nothing.
            switch (type)
            {
                case RevisionType.Comment:
                    WriteRevision((RevisionCellComment)revision, stream);
                    break;
                case RevisionType.MoveCells:
                    WriteRevision((RevisionCellMove)revision, stream);
                    break;
                case RevisionType.ChangeCells:
                    RevisionCellChange cellChange = (RevisionCellChange)revision;
                    WriteRevision(cellChange, stream);
                    break;
                case RevisionType.Format:
                    RevisionFormat format = (RevisionFormat)revision;
                    WriteRevision(format, stream);
                    break;
                case RevisionType.InsertDelete:
                    RevisionInsertDelete insertDelete = (RevisionInsertDelete)revision;
                    WriteRevision(insertDelete, stream);
                    break;
                case RevisionType.CustomView:
                    RevisionCustomView customView = (RevisionCustomView)revision;
                    WriteRevision(customView, stream);
                    break;
                case RevisionType.InsertSheet:
                    RevisionInsertSheet insertSheet = (RevisionInsertSheet)revision;
                    WriteRevision(insertSheet, stream);
                    break;
                case RevisionType.RenameSheet:
                    WriteRevision((RevisionRenameSheet)revision, stream);
                    break;
                case RevisionType.DefinedName:
                    WriteRevision((RevisionDefinedName)revision, stream);
                    break;
                case RevisionType.AutoFormat:
                    WriteRevision((RevisionAutoFormat)revision, stream);
                    break;
                case RevisionType.QueryTable:
                    WriteRevision((RevisionQueryTable)revision, stream);
                    break;
            }
        }
        // The closing record is written after the loop, even when the log holds no revisions.
        RecordBase.Write(403, stream);
    }

    /// <summary>
    /// This overload and the other single-record ones build one record object from the revision and
    /// workbook and write it, with no closing record.
    /// </summary>
    private void WriteRevision(RevisionQueryTable revision, Stream stream)
    {
        RevisionQueryRecord record = new RevisionQueryRecord(revision, context.Workbook);
        record.Write(stream);
    }

    private void WriteRevision(RevisionAutoFormat revision, Stream stream)
    {
        RevisionAutoFormatRecord record = new RevisionAutoFormatRecord(revision, context.Workbook);
        record.Write(stream);
    }

    private void WriteRevision(RevisionCellComment revision, Stream stream)
    {
        RevisionCommentRecord record = new RevisionCommentRecord(revision, context.Workbook);
        record.Write(stream);
    }

    private void WriteRevision(RevisionDefinedName revision, Stream stream)
    {
        DefinedNameRevisionWriter record = new DefinedNameRevisionWriter(revision, context.Workbook);
        record.Write(stream);
    }

    private void WriteRevision(RevisionCellMove revision, Stream stream)
    {
        CellMoveRevisionWriter record = new CellMoveRevisionWriter(revision, context.Workbook);
        record.Write(stream);
        // Sub-revisions must sit between the move record and closing record 408. Only cell changes
        // and formats are written, each with its own closing record; other types are skipped.
        if (revision.SubRevisions != null && revision.SubRevisions.Count > 0)
        {
            foreach (Revision subRevision in revision.SubRevisions)
            {
                RevisionType type = subRevision.Type;
                switch (type)
                {
                    case RevisionType.ChangeCells:
                        RevisionCellChange cellChange = (RevisionCellChange)subRevision;
                        WriteRevision(cellChange, stream);
                        break;
                    case RevisionType.Format:
                        RevisionFormat format = (RevisionFormat)subRevision;
                        WriteRevision(format, stream);
                        break;
                }
            }
        }
        RecordBase.Write(408, stream);
    }

    private void WriteRevision(RevisionCustomView revision, Stream stream)
    {
        RevisionCustomViewKey record = new RevisionCustomViewKey(revision, context.Workbook);
        record.Write(stream);
    }

    private void WriteRevision(RevisionInsertSheet revision, Stream stream)
    {
        RevisionInsertSheetRecord record = new RevisionInsertSheetRecord(revision, context.Workbook);
        record.Write(stream);
    }

    private void WriteRevision(RevisionRenameSheet revision, Stream stream)
    {
        RevisionRenameSheetRecord record = new RevisionRenameSheetRecord(revision, context.Workbook);
        record.Write(stream);
    }

    private void WriteRevision(RevisionInsertDelete revision, Stream stream)
    {
        RevisionWriter record = new RevisionWriter(revision, context.Workbook);
        record.Write(stream);
        // Same nesting as a cell move, but closed by record 406 instead of 408.
        if (revision.SubRevisions != null && revision.SubRevisions.Count > 0)
        {
            foreach (Revision subRevision in revision.SubRevisions)
            {
                RevisionType type = subRevision.Type;
                switch (type)
                {
                    case RevisionType.ChangeCells:
                        RevisionCellChange cellChange = (RevisionCellChange)subRevision;
                        WriteRevision(cellChange, stream);
                        break;
                    case RevisionType.Format:
                        RevisionFormat format = (RevisionFormat)subRevision;
                        WriteRevision(format, stream);
                        break;
                }
            }
        }
        RecordBase.Write(406, stream);
    }

    private void WriteRevision(RevisionFormat revision, Stream stream)
    {
        RevisionFormatSerializer record = new RevisionFormatSerializer(revision, context.Workbook);
        record.Write(stream);
        // The style is optional; record 420 closes the format revision either way.
        if (revision.FormatStyle != null)
        {
            WriteStyle(revision.FormatStyle, stream);
        }
        RecordBase.Write(420, stream);
    }

    private void WriteRevision(RevisionCellChange revision, Stream stream)
    {
        // The record object holds the old and new values it prepared. Old value, new value, old
        // style and new style are written in that order, each only when non-null, and record 410
        // closes the change.
        RevisionCellChangeRecord record = new RevisionCellChangeRecord(revision, context.Workbook);
        record.Write(stream);
        if (record.OldValue != null)
        {
            record.OldValue.Write(stream);
        }
        if (record.NewValue != null)
        {
            record.NewValue.Write(stream);
        }
        if (revision.OldStyle != null)
        {
            WriteStyle(revision.OldStyle, stream);
        }
        if (revision.NewStyle != null)
        {
            WriteStyle(revision.NewStyle, stream);
        }
        RecordBase.Write(410, stream);
    }

    private void WriteStyle(StyleHolder style, Stream stream)
    {
        // The style body is bracketed by record 505, written with arguments 1 and 4, and closing
        // record 506.
        RecordBase.Write(505, 1, 4, stream);
        ProtectionWriter writer = new ProtectionWriter();
        // The style writer receives the style, its IsDefault flag and the collection's Owner.
        writer.Initialize(style.Style, style.IsDefault, revisionLogs.Owner);
        writer.Write(stream);
        RecordBase.Write(506, stream);
    }

    /// <summary>
    /// Each font takes exactly 100 bytes: name length 2, UTF-16 name area 62, height 4, option bits
    /// 4, weight 2, script 2, underline 1, family 1, charset 2, 8 skipped bytes, scheme 4 and color
    /// 8. Multi-byte fields use BitConverter's machine byte order.
    /// </summary>
    internal static int WriteFontTable(byte[] data, int offset, Font[] fonts)
    {
        int pos = offset;
        // With no fonts, nothing is written, not even the size prefix, and offset comes back
        // unchanged.
        if (fonts == null || fonts.Length == 0)
        {
            return pos;
        }

        // The prefix is the byte size of the entries that follow. Two fonts give 200, and the
        // method returns offset + 4 + 200.
        Array.Copy(BitConverter.GetBytes(fonts.Length * 100), 0, data, pos, 4);
        pos += 4;
        for (int i = 0; i < fonts.Length; i++)
        {
            Font font = fonts[i];
            // Only two bytes of the character count are copied, then the name. pos then moves 62
            // bytes, so the next field sits at a fixed place whatever the name's length.
            Array.Copy(BitConverter.GetBytes(font.Name.Length), 0, data, pos, 2);
            pos += 2;
            Array.Copy(Encoding.Unicode.GetBytes(font.Name), 0, data, pos, font.Name.Length * 2);
            pos += 62;
            Array.Copy(BitConverter.GetBytes(font.GetHeight()), 0, data, pos, 4);
            pos += 4;
            int options = 0;
            // Italic sets bit value 2 and strikeout sets 128; no other option bits are set here.
            if (font.IsItalic)
            {
                options |= 2;
            }
            if (font.IsStrikeout)
            {
                options |= 128;
            }
            Array.Copy(BitConverter.GetBytes(options), 0, data, pos, 4);
            pos += 4;
            Array.Copy(BitConverter.GetBytes(font.GetWeight()), 0, data, pos, 2);
            pos += 2;
            data[pos] = font.GetScript();
            pos += 2;
            // Underline codes are None 0, Single 1, Double 2, Accounting 33 and DoubleAccounting
            // 34. Any other value leaves the byte as it was.
            switch (font.Underline)
            {
                case FontUnderlineType.None:
                    data[pos] = 0;
                    break;
                case FontUnderlineType.Single:
                    data[pos] = 1;
                    break;
                case FontUnderlineType.Accounting:
                    data[pos] = 33;
                    break;
                case FontUnderlineType.Double:
                    data[pos] = 2;
                    break;
                case FontUnderlineType.DoubleAccounting:
                    data[pos] = 34;
                    break;
            }
            pos++;
            data[pos] = font.Family;
            pos++;
            data[pos] = font.CharSet;
            pos += 2;
            pos += 8;
            // Scheme byte is Major 1 or Minor 2; other scheme types leave it as it was.
            switch (font.SchemeType)
            {
                case FontSchemeType.Major:
                    data[pos] = 1;
                    break;
                case FontSchemeType.Minor:
                    data[pos] = 2;
                    break;
            }
            pos += 4;
            // The color, the constant 32767 and the tint go through RecordBase.Write into the last
            // 8 bytes.
            RecordBase.Write(data, pos, font.GetColor(), 32767, font.ColorData.GetTint());
            pos += 8;
        }
        return pos;
    }

    internal static void WriteCellAreas(ArrayList areas, byte[] data, int offset)
    {
        // Unlike WriteFontTable, this returns nothing. The caller has to advance by 4 bytes plus
        // 16 per area on its own.
        int pos = offset;
        if (areas == null || areas.Count == 0)
        {
            // A null or empty list writes -1 as the count and no areas.
            Array.Copy(BitConverter.GetBytes(-1), 0, data, pos, 4);
            return;
        }

        int count = areas.Count;
        // The stored count is the area count rounded up to a multiple of 16: 1 or 16 areas give
        // 16, and 17 give 32.
        count = count / 16 * 16 + (count % 16 == 0 ? 0 : 16);
        Array.Copy(BitConverter.GetBytes(count), 0, data, pos, 4);
        pos += 4;
        for (int i = 0; i < areas.Count; i++)
        {
            WriteCellArea((CellArea)areas[i], data, pos);
            pos += 16;
        }
    }

    /// <summary>
    /// Fixed 16-byte layout of four int32 values: StartRow, EndRow, StartColumn, EndColumn.
    /// </summary>
    internal static void WriteCellArea(CellArea area, byte[] data, int offset)
    {
        Array.Copy(BitConverter.GetBytes(area.StartRow), 0, data, offset, 4);
        Array.Copy(BitConverter.GetBytes(area.EndRow), 0, data, offset + 4, 4);
        Array.Copy(BitConverter.GetBytes(area.StartColumn), 0, data, offset + 8, 4);
        Array.Copy(BitConverter.GetBytes(area.EndColumn), 0, data, offset + 12, 4);
    }
}
