/*
 * Reads a table's border lists from a parsed record tree and paints them onto the target worksheet
 * as outline borders. ReadBorders opens the list record, and ReadBorderList sorts its child
 * messages into four per-side lists. The lists are then applied in top, bottom, left, right order.
 * For each message, ApplyBorder opens an entry record that supplies a line index followed by
 * segments. ReadBorderSegment gathers each segment's start, count and style, and SetBorder turns
 * the segment into a worksheet range. Token kind 0 ends every read loop, and unrecognised kinds
 * are skipped by their payload.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells;

sealed class BorderReader
{
    /// <summary>
    /// Per-side message lists filled by ReadBorderList; nothing here clears them, so they keep
    /// every message this instance has read.
    /// </summary>
    internal List<PayloadMessage4> leftBorders;
    internal List<PayloadMessage4> rightBorders;
    internal List<PayloadMessage4> topBorders;
    internal List<PayloadMessage4> bottomBorders;
    ParseContext context;
    SheetTableBuilder builder;
    internal BorderReader(SheetTableBuilder tableBuilder)
    {
        this.builder = tableBuilder;
        this.context = tableBuilder.Context;
        this.leftBorders = new List<PayloadMessage4>();
        this.rightBorders = new List<PayloadMessage4>();
        this.topBorders = new List<PayloadMessage4>();
        this.bottomBorders = new List<PayloadMessage4>();
    }
    internal void ReadBorders(PayloadMessage4 message, ProtoRecord parent)
    {
        // A missing list record raises an IO CellsException rather than leaving the borders empty.
        RecordReader4 reader = this.context.OpenReader(message.Code, RecordId.BorderList, parent, true);
        if (reader == null)
        {
            throw new CellsException(ExceptionType.IO, "no element");
        }
        // Captured right after the list record opens, so that each entry record is opened as its
        // child.
        ProtoRecord current = this.context.CurrentRecord;
        this.ReadBorderList(reader);
        this.ApplyBorders(BorderType.TopBorder, this.topBorders, current);
        this.ApplyBorders(BorderType.BottomBorder, this.bottomBorders, current);
        this.ApplyBorders(BorderType.LeftBorder, this.leftBorders, current);
        this.ApplyBorders(BorderType.RightBorder, this.rightBorders, current);
    }
    void ReadBorderList(RecordReader4 reader)
    {
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 4:
                    this.leftBorders.Add(PayloadMessage4.Read(reader));
                    break;
                case 5:
                    this.rightBorders.Add(PayloadMessage4.Read(reader));
                    break;
                case 6:
                    this.topBorders.Add(PayloadMessage4.Read(reader));
                    break;
                case 7:
                    this.bottomBorders.Add(PayloadMessage4.Read(reader));
                    break;
                default:
                    reader.Skip(token.Payload);
                    break;
            }
        }
    }
    void ApplyBorders(BorderType borderType, List<PayloadMessage4> messages, ProtoRecord parent)
    {
        foreach (PayloadMessage4 message in messages)
        {
            this.ApplyBorder(borderType, message, parent);
        }
    }
    void ApplyBorder(BorderType borderType, PayloadMessage4 message, ProtoRecord parent)
    {
        RecordReader4 reader = this.context.OpenReader(message.Code, RecordId.BorderEntry, parent, true);
        if (reader == null)
        {
            throw new CellsException(ExceptionType.IO, "no element");
        }
        ProtoRecord current = this.context.CurrentRecord;
        // The line index starts at 0 and carries over to every later segment until another kind 1
        // token replaces it.
        int index = 0;
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 1:
                    index = reader.ReadInt32();
                    break;
                case 2:
                    this.ReadBorderSegment(reader, borderType, index);
                    break;
                default:
                    reader.Skip(token.Payload);
                    break;
            }
        }
    }
    void ReadBorderSegment(RecordReader4 reader, BorderType borderType, int index)
    {
        // Fields missing from a segment stay 0 or null; a segment without a style is dropped by
        // SetBorder.
        int start = 0;
        int count = 0;
        BorderInfo2 border = null;
        reader.EnterElement();
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    this.SetBorder(borderType, index, start, count, border);
                    return;
                case 1:
                    start = reader.ReadInt32();
                    break;
                case 2:
                    count = reader.ReadInt32();
                    break;
                case 3:
                    border = BorderInfo2.Load(reader);
                    break;
                default:
                    reader.Skip(token.Payload);
                    break;
            }
        }
    }
    /// <summary>
    /// Skips segments with no style or with a None border type. Left and right segments cover count
    /// rows starting at start, in column index. Top and bottom segments cover count columns
    /// starting at start, in row index.
    /// </summary>
    void SetBorder(BorderType borderType, int index, int start, int count, BorderInfo2 border)
    {
        if (border == null)
        {
            return;
        }
        CellBorderType cellBorderType = border.GetBorderType();
        if (cellBorderType == CellBorderType.None)
        {
            return;
        }
        Cells cells = this.builder.TargetSheet.Cells;
        Range range = null;
        if (borderType == BorderType.LeftBorder || borderType == BorderType.RightBorder)
        {
            // With a header row and PreserveTableName set, the row coordinate moves down one.
            // Example: a left segment with index 2, start 0 and count 5 becomes a 5-row, 1-column
            // range from row 1, column 2.
            if (this.builder.HasHeaderRow && this.context.Options.PreserveTableName)
            {
                start++;
            }
            range = new Range(start, index, count, 1, cells);
        }
        else if (borderType == BorderType.TopBorder || borderType == BorderType.BottomBorder)
        {
            // The same header shift applies here, but to index, which is the row for top and
            // bottom segments.
            if (this.builder.HasHeaderRow && this.context.Options.PreserveTableName)
            {
                index++;
            }
            range = new Range(index, start, 1, count, cells);
        }
        // range stays null only when borderType is none of the four sides.
        if (range != null)
        {
            range.SetOutlineBorder(borderType, cellBorderType, border.Color);
        }
    }
}
