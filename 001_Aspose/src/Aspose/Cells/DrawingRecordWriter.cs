/*
 * Serializes a worksheet's shapes as drawing records to a binary writer. The constructor builds
 * DrawingData, a byte block with one entry per arc, connected line, connector or callout.
 * WriteShapes appends that block after all shape records, split into pieces of at most 8224 bytes.
 * WriteShapes first prepares every shape, then sends each top-level shape to WriteGroup,
 * WriteShape (drop-downs) or WriteShapeRecord, and only the first one written carries the drawing
 * header. Each shape record is followed by its object record and, for text or chart shapes, by its
 * content; the writer, stream and groupStack are shared by all these calls.
 */
namespace Aspose.Cells;

using System;
using System.Collections;
using System.IO;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Pivot;

/// <summary>
/// Contains methods for writing drawing
/// </summary>
internal sealed class DrawingRecordWriter
{
    [FieldFlag]
    private WorksheetCollection worksheets;

    [FieldFlag]
    private Worksheet worksheet;

    [FieldFlag]
    private ShapeCollection shapes;

    [FieldFlag]
    private BinaryStreamWriter writer;

    /// <summary>
    /// Created on the first chart shape and reused for every later chart on this sheet.
    /// </summary>
    private ChartRecordWriter chartWriter;

    /// <summary>
    /// Passed to each shape container write; WriteGroup removes its last entry after a group's
    /// children are written, and RemoveAt throws if the list is empty.
    /// </summary>
    private ArrayList groupStack;

    /// <summary>
    /// Stays null when no shape needs an entry, and WriteShapes then writes nothing after the
    /// shapes.
    /// </summary>
    internal byte[] DrawingData;

    [FieldFlag]
    private SaveOptions saveOptions;

    [FieldFlag]
    private Stream stream;

    internal DrawingRecordWriter(WorksheetCollection worksheets, Worksheet worksheet, ShapeCollection shapes, BinaryStreamWriter writer, SaveOptions options, Stream stream)
    {
        this.worksheets = worksheets;
        this.worksheet = worksheet;
        this.shapes = shapes;
        this.writer = writer;
        this.stream = stream;
        groupStack = new ArrayList();
        saveOptions = options;
        // Runs once here, so DrawingData reflects the shapes present at construction; shapes added
        // later get no entry.
        BuildSolverContainer();
    }

    /// <summary>
    /// Makes two passes: the first sums entry sizes (16 bytes per arc or callout, 32 per connector
    /// or connected line) and counts entries, and the second fills the allocated array in
    /// collection order.
    /// </summary>
    private void BuildSolverContainer()
    {
        int num = 0;
        int num2 = 0;
        // The type lists and sizes in this loop and in the filling loop must match, or the second
        // loop writes past or short of the array.
        foreach (Shape item in shapes)
        {
            switch (item.AutoShapeType)
            {
                case AutoShapeType.Arc:
                    num += 16;
                    num2++;
                    break;
                case AutoShapeType.ElbowConnector:
                case AutoShapeType.BentConnector4:
                case AutoShapeType.BentConnector5:
                case AutoShapeType.CurvedConnector2:
                case AutoShapeType.CurvedConnector:
                case AutoShapeType.CurvedConnector4:
                case AutoShapeType.CurvedConnector5:
                case AutoShapeType.StraightConnector:
                case AutoShapeType.BentConnector2:
                    num += 32;
                    num2++;
                    break;
                case AutoShapeType.Line:
                    if (item.lineConnection != null)
                    {
                        num += 32;
                        num2++;
                    }
                    break;
                case AutoShapeType.LineCalloutNoBorder2:
                case AutoShapeType.LineCalloutNoBorder3:
                case AutoShapeType.LineCalloutNoBorder4:
                case AutoShapeType.LineCalloutWithAccentBar2:
                case AutoShapeType.LineCalloutWithAccentBar3:
                case AutoShapeType.LineCalloutWithAccentBar4:
                case AutoShapeType.LineCalloutWithBorder2:
                case AutoShapeType.LineCalloutWithBorder3:
                case AutoShapeType.LineCalloutWithBorder4:
                case AutoShapeType.LineCalloutWithBorderAndAccentBar2:
                case AutoShapeType.LineCalloutWithBorderAndAccentBar3:
                case AutoShapeType.LineCalloutWithBorderAndAccentBar4:
                case AutoShapeType.OvalCallout:
                case AutoShapeType.CloudCallout:
                case AutoShapeType.LineCalloutNoBorder1:
                case AutoShapeType.LineCalloutWithAccentBar1:
                case AutoShapeType.LineCalloutWithBorder1:
                case AutoShapeType.LineCalloutWithBorderAndAccentBar1:
                case AutoShapeType.QuadArrowCallout:
                case AutoShapeType.LeftRightArrowCallout:
                case AutoShapeType.UpArrowCallout:
                case AutoShapeType.LeftArrowCallout:
                case AutoShapeType.RightArrowCallout:
                case AutoShapeType.DownArrowCallout:
                case AutoShapeType.RectangularCallout:
                case AutoShapeType.RoundedRectangularCallout:
                    num += 16;
                    num2++;
                    break;
            }
        }
        // With no qualifying shape, DrawingData stays null.
        if (num == 0)
        {
            return;
        }
        // Example: one arc and one connector give num = 48 and num2 = 2, so the array is 56 bytes,
        // byte 0 is 15 | (2 << 4) = 47, byte 1 is 0 and bytes 4–7 hold 48.
        DrawingData = new byte[num + 8];
        DrawingData[0] = (byte)(15 | ((num2 & 0xF) << 4));
        DrawingData[1] = (byte)(num2 >> 4);
        DrawingData[2] = 5;
        DrawingData[3] = 240;
        Array.Copy(BitConverter.GetBytes(num), 0, DrawingData, 4, 4);
        // Write offset, starting just past the 8-byte header.
        int num3 = 8;
        // Eight 0xFF bytes, written into the site slots of a connector that lacks a valid
        // endpoint.
        byte[] array = new byte[8] { byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue };
        for (int i = 0; i < shapes.Count; i++)
        {
            Shape shape = shapes[i];
            switch (shape.AutoShapeType)
            {
                case AutoShapeType.Arc:
                    // A 16-byte entry: an 8-byte header with bytes 2–4 set, then the shape's id
                    // twice, at offsets 8 and 12.
                    DrawingData[num3 + 2] = 20;
                    DrawingData[num3 + 3] = 240;
                    DrawingData[num3 + 4] = 8;
                    Array.Copy(BitConverter.GetBytes(shape.GetDrawingRecord().GetProperties().GetId()), 0, DrawingData, num3 + 8, 4);
                    Array.Copy(BitConverter.GetBytes(shape.GetDrawingRecord().GetProperties().GetId()), 0, DrawingData, num3 + 12, 4);
                    num3 += 16;
                    break;
                case AutoShapeType.Line:
                case AutoShapeType.StraightConnector:
                case AutoShapeType.BentConnector2:
                case AutoShapeType.ElbowConnector:
                case AutoShapeType.BentConnector4:
                case AutoShapeType.BentConnector5:
                case AutoShapeType.CurvedConnector2:
                case AutoShapeType.CurvedConnector:
                case AutoShapeType.CurvedConnector4:
                case AutoShapeType.CurvedConnector5:
                    {
                        // A plain line with no connection takes no space, as in the counting pass.
                        if (shape.AutoShapeType == AutoShapeType.Line && shape.lineConnection == null)
                        {
                            break;
                        }
                        // A 32-byte entry: an 8-byte header with body length 24, then the body
                        // with the shape's own id at 0 and 12, endpoint ids at 4 and 8, and
                        // connection sites at 16 and 20.
                        DrawingData[num3] = 1;
                        DrawingData[num3 + 2] = 18;
                        DrawingData[num3 + 3] = 240;
                        DrawingData[num3 + 4] = 24;
                        num3 += 8;
                        BoundingBox connectionLine = shape.lineConnection;
                        Array.Copy(BitConverter.GetBytes(shape.GetDrawingRecord().GetProperties().GetId()), 0, DrawingData, num3, 4);
                        Array.Copy(BitConverter.GetBytes(shape.GetDrawingRecord().GetProperties().GetId()), 0, DrawingData, num3 + 12, 4);
                        // If either endpoint index is -1, the endpoint-id slots keep their zero
                        // bytes and the site slots get the 0xFF filler.
                        if (connectionLine == null || connectionLine.firstShape == -1 || connectionLine.secondShape == -1)
                        {
                            Array.Copy(array, 0, DrawingData, num3 + 16, 8);
                        }
                        else
                        {
                            // firstShape and secondShape are indexes into this same shapes
                            // collection.
                            Array.Copy(BitConverter.GetBytes(shapes[connectionLine.firstShape].GetDrawingRecord().GetProperties().GetId()), 0, DrawingData, num3 + 4, 4);
                            Array.Copy(BitConverter.GetBytes(shapes[connectionLine.secondShape].GetDrawingRecord().GetProperties().GetId()), 0, DrawingData, num3 + 8, 4);
                            Array.Copy(BitConverter.GetBytes(connectionLine.firstSite), 0, DrawingData, num3 + 16, 4);
                            Array.Copy(BitConverter.GetBytes(connectionLine.secondSite), 0, DrawingData, num3 + 20, 4);
                        }
                        num3 += 24;
                        break;
                    }
                case AutoShapeType.LineCalloutNoBorder2:
                case AutoShapeType.LineCalloutNoBorder3:
                case AutoShapeType.LineCalloutNoBorder4:
                case AutoShapeType.LineCalloutWithAccentBar2:
                case AutoShapeType.LineCalloutWithAccentBar3:
                case AutoShapeType.LineCalloutWithAccentBar4:
                case AutoShapeType.LineCalloutWithBorder2:
                case AutoShapeType.LineCalloutWithBorder3:
                case AutoShapeType.LineCalloutWithBorder4:
                case AutoShapeType.LineCalloutWithBorderAndAccentBar2:
                case AutoShapeType.LineCalloutWithBorderAndAccentBar3:
                case AutoShapeType.LineCalloutWithBorderAndAccentBar4:
                case AutoShapeType.RectangularCallout:
                case AutoShapeType.RoundedRectangularCallout:
                case AutoShapeType.OvalCallout:
                case AutoShapeType.LeftArrowCallout:
                case AutoShapeType.RightArrowCallout:
                case AutoShapeType.UpArrowCallout:
                case AutoShapeType.DownArrowCallout:
                case AutoShapeType.LeftRightArrowCallout:
                case AutoShapeType.QuadArrowCallout:
                case AutoShapeType.CloudCallout:
                case AutoShapeType.LineCalloutNoBorder1:
                case AutoShapeType.LineCalloutWithAccentBar1:
                case AutoShapeType.LineCalloutWithBorder1:
                case AutoShapeType.LineCalloutWithBorderAndAccentBar1:
                    // Same 16-byte layout as an arc entry, with a different byte 2.
                    DrawingData[num3 + 2] = 23;
                    DrawingData[num3 + 3] = 240;
                    DrawingData[num3 + 4] = 8;
                    Array.Copy(BitConverter.GetBytes(shape.GetDrawingRecord().GetProperties().GetId()), 0, DrawingData, num3 + 8, 4);
                    Array.Copy(BitConverter.GetBytes(shape.GetDrawingRecord().GetProperties().GetId()), 0, DrawingData, num3 + 12, 4);
                    num3 += 16;
                    break;
            }
        }
    }

    internal void WriteShapes(SaveOptions options)
    {
        // Every shape is prepared before any record is written.
        foreach (Shape item in shapes)
        {
            item.GetDrawingRecord().PrepareForSave(options);
        }
        // True only until the first top-level shape is written, so only that shape's record
        // carries the drawing header.
        bool flag = true;
        foreach (Shape item2 in shapes)
        {
            // Grouped shapes are skipped here; WriteGroup writes them through their parent group.
            if (!item2.IsInGroup)
            {
                if (item2.IsGroup)
                {
                    WriteGroup((GroupShape)item2, flag);
                }
                else if (item2.IsDropDown())
                {
                    WriteShape(item2, flag);
                }
                else
                {
                    WriteShapeRecord(item2, flag);
                }
                flag = false;
            }
        }
        if (DrawingData == null)
        {
            return;
        }
        byte[] array = DrawingData;
        // A block that fits is written as one record of type 60 with a ushort length prefix.
        if (array.Length <= 8224)
        {
            writer.WriteUShort(60);
            writer.WriteUShort((ushort)array.Length);
            writer.WriteBytes(array);
            return;
        }
        // Larger blocks go out in 8224-byte slices; for example, 20000 bytes are written as 8224,
        // 8224 and 3552.
        int num = 0;
        RecordEmitter emitter = new RecordEmitter(this);
        while (true)
        {
            int num2 = array.Length - num;
            if (num2 <= 8224)
            {
                emitter.Append(array, num, num2);
                emitter.FlushTo(writer);
                break;
            }
            emitter.Append(array, num, 8224);
            emitter.FlushTo(writer);
            num += 8224;
        }
    }

    /// <summary>
    /// Writes the group's own record first, with the header if isFirst, then its children in order
    /// without the header, recursing into nested groups, and finally removes the last groupStack
    /// entry.
    /// </summary>
    internal void WriteGroup(GroupShape group, bool isFirst)
    {
        WriteShapeRecord(group, isFirst);
        isFirst = false;
        foreach (Shape groupedShape in group.GetGroupedShapes())
        {
            if (groupedShape.IsGroup)
            {
                WriteGroup((GroupShape)groupedShape, isFirst);
            }
            else
            {
                WriteShapeRecord(groupedShape, isFirst);
            }
        }
        groupStack.RemoveAt(groupStack.Count - 1);
    }

    /// <summary>
    /// Writes drop-down shapes, which must be ComboBox instances; the rows and columns depend on
    /// whether the source is an AutoFilter, a validation collection or a pivot table.
    /// </summary>
    internal void WriteShape(Shape shape, bool isFirst)
    {
        RecordEmitter emitter = new RecordEmitter(this);
        int num = 0;
        if (isFirst)
        {
            // num holds the header size returned here and stays 0 when the shape is not first.
            num = emitter.WriteDrawingHeader(shapes, shape);
        }
        ComboBox comboBox = (ComboBox)shape;
        if (comboBox.GetXlsObject() is Aspose.Cells.AutoFilter autoFilter)
        {
            ushort row = autoFilter.GetStartRow();
            int num2 = autoFilter.GetCellArea().StartColumn;
            DrawingObjectWriter objectWriter = new DrawingObjectWriter(stream);
            int num3 = shape.GetZOrderPosition();
            while (num2 <= autoFilter.GetCellArea().EndColumn)
            {
                // num4 is the column after this drop-down; if the header cell lies in a merged
                // area, the drop-down spans to the end of the merge, clipped to the end of the
                // filter.
                int num4 = num2 + 1;
                CellAreaCollection mergedAreas = worksheet.Cells.MergedAreas;
                for (int j = 0; j < mergedAreas.Count; j++)
                {
                    CellArea item = mergedAreas[j];
                    if (row >= item.StartRow && row <= item.EndRow && num2 >= item.StartColumn && num2 <= item.EndColumn)
                    {
                        // Example: filter columns 0–5 with columns 1–3 merged on the header row
                        // give drop-downs starting at columns 0, 1, 4 and 5.
                        num4 = ((item.EndColumn <= autoFilter.GetCellArea().EndColumn) ? (item.EndColumn + 1) : (autoFilter.GetCellArea().EndColumn + 1));
                        break;
                    }
                }
                ShapeProperties shapeProperties = comboBox.GetDrawingRecord().GetProperties();
                int value = shapeProperties.GetId();
                // The shape id is incremented before each drop-down, so every drop-down gets a
                // distinct id, and the change stays on the shape's properties.
                shapeProperties.SetId(value + 1);
                emitter.WriteDropDown((Shape)comboBox, num, row, num2, num4);
                emitter.FlushTo(writer);
                // Each drop-down takes the next z-order position.
                objectWriter.WriteShape(shape, num3++);
                objectWriter.FlushTo(writer);
                // Only the first drop-down carries the header size.
                num = 0;
                // Stops at column 255 instead of stepping past it.
                if (num2 == 255)
                {
                    break;
                }
                num2 = num4;
            }
            return;
        }
        if (comboBox.GetXlsObject() is ValidationCollection)
        {
            // A validation drop-down is placed once, at the worksheet's active cell.
            string activeCell = comboBox.Worksheet.ActiveCell;
            int row2 = 0;
            int col = 0;
            CellsHelper.CellNameToIndex(activeCell, out row2, out col);
            emitter.WriteDropDown((Shape)comboBox, num, row2, (byte)col);
            emitter.FlushTo(writer);
            DrawingObjectWriter objectWriter2 = new DrawingObjectWriter(stream);
            objectWriter2.WriteShape(shape, shape.GetZOrderPosition());
            objectWriter2.FlushTo(writer);
        }
        else
        {
            if (!(comboBox.GetXlsObject() is PivotTable pivotTable))
            {
                // Any other source writes nothing.
                return;
            }
            ushort col2 = (ushort)pivotTable.fieldColumn;
            // b is computed once, so every page-field drop-down uses rows b and b + 1.
            byte b = (byte)(pivotTable.fieldRow + 1);
            DrawingObjectWriter objectWriter3 = new DrawingObjectWriter(stream);
            int num5 = shape.GetZOrderPosition();
            PivotFieldCollection pageFields = pivotTable.PageFields;
            for (int i = 0; i < pageFields.Count; i++)
            {
                // Page fields are placed right to left before fieldColumn; with fieldColumn 5 and
                // two fields, they go to columns 2 and 3.
                col2 = (ushort)(pivotTable.fieldColumn - 1 - (pageFields.Count - i));
                ShapeProperties shapeProperties2 = comboBox.GetDrawingRecord().GetProperties();
                int value = shapeProperties2.GetId();
                shapeProperties2.SetId(value + 1);
                emitter.WriteDropDown((Shape)comboBox, num, col2, b, (byte)(b + 1));
                emitter.FlushTo(writer);
                objectWriter3.WriteShape(shape, num5++);
                objectWriter3.FlushTo(writer);
                num = 0;
                // Since b never changes in the loop, a b of 255 writes only the first page field's
                // drop-down.
                if (b == byte.MaxValue)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Writes the shape container (with the header if first), then the shape's object record, then
    /// its text or chart content when it has any.
    /// </summary>
    internal void WriteShapeRecord(Shape shape, bool isFirst)
    {
        RecordEmitter emitter = new RecordEmitter(this);
        int num = 0;
        if (isFirst)
        {
            num = emitter.WriteDrawingHeader(shapes, shape);
        }
        emitter.WriteShapeContainer(shape, num, groupStack);
        emitter.FlushTo(writer);
        DrawingObjectWriter objectWriter = new DrawingObjectWriter(stream);
        objectWriter.WriteShapeByType(shape);
        objectWriter.FlushTo(writer);
        if (shape.HasText() || shape.MsoDrawingType == MsoDrawingType.Chart)
        {
            // The content has to follow the container and object record that were just flushed.
            WriteShapeContent(shape);
        }
    }

    internal void WriteShapeContent(Shape c)
    {
        // Types with no case here, and the Picture through ListBox group, write no content.
        switch (c.MsoDrawingType)
        {
            case MsoDrawingType.Chart:
                if (chartWriter == null)
                {
                    chartWriter = new ChartRecordWriter(worksheets, worksheet.Index, worksheet.DisplayedRange, writer, saveOptions, stream);
                }
                chartWriter.WriteChart(((ChartShape)c).GetChart());
                break;
            case MsoDrawingType.Comment:
                WriteShapeTextBody(c, ((CommentShape)c).GetComment().GetNote());
                break;
            case MsoDrawingType.Picture:
            case MsoDrawingType.Polygon:
            case MsoDrawingType.ScrollBar:
            case MsoDrawingType.Spinner:
            case MsoDrawingType.ListBox:
                break;
            case MsoDrawingType.TextBox:
                // For a text box flagged as an equation, the equation text is written in place of
                // TextBody.
                if (c.HasEquation() && c.equation != null && c.IsEquation)
                {
                    WriteShapeTextBody(c, c.equation);
                    break;
                }
                WriteShapeTextBody(c, c.TextBody);
                break;
            case MsoDrawingType.CheckBox:
                WriteShapeTextBody(c, ((CheckBox)c).TextBody);
                break;
            case MsoDrawingType.RadioButton:
                WriteShapeTextBody(c, ((RadioButton)c).TextBody);
                break;
            case MsoDrawingType.Label:
                WriteShapeTextBody(c, ((Label)c).TextBody);
                break;
            case MsoDrawingType.Button:
                WriteShapeTextBody(c, ((Button)c).TextBody);
                break;
            case MsoDrawingType.GroupBox:
                WriteShapeTextBody(c, ((GroupBox)c).TextBody);
                break;
            case MsoDrawingType.CellsDrawing:
                // Shapes of this type without a geometryType write no text body; the same rule
                // holds for the Rectangle, Oval, Arc and DialogBox cases below.
                if (c.geometryType != null)
                {
                    WriteShapeTextBody(c, ((CellsDrawing)c).TextBody);
                }
                break;
            case MsoDrawingType.Rectangle:
                if (c.geometryType != null)
                {
                    WriteShapeTextBody(c, ((RectangleShape)c).TextBody);
                }
                break;
            case MsoDrawingType.Oval:
                if (c.geometryType != null)
                {
                    WriteShapeTextBody(c, c.TextBody);
                }
                break;
            case MsoDrawingType.Arc:
                if (c.geometryType != null)
                {
                    WriteShapeTextBody(c, c.TextBody);
                }
                break;
            case MsoDrawingType.DialogBox:
                if (c.geometryType != null)
                {
                    WriteShapeTextBody(c, c.TextBody);
                }
                break;
        }
    }

    /// <summary>
    /// Writes a client textbox record, then the text-run record, then the string and formatting-run
    /// records, which are added only when the text is non-empty.
    /// </summary>
    internal void WriteShapeTextBody(Shape c, FontSettingCollection e)
    {
        RecordEmitter emitter = new RecordEmitter(this);
        emitter.WriteClientTextbox();
        emitter.FlushTo(writer);
        ShapeTextWriter textWriter = new ShapeTextWriter();
        ushort num = 0;
        if (!string.IsNullOrEmpty(e.Text))
        {
            // num stays 0 for null or empty text, and then only the textbox and run records are
            // written.
            num = (ushort)e.Text.Length;
        }
        int num2 = e.GetTextRunsLength();
        ArrayList arrayList = textWriter.BuildTextRuns(c, e, num2, num);
        textWriter.Serialize(writer);
        if (num != 0)
        {
            DataRecordWriter recordWriter = new DataRecordWriter();
            recordWriter.SetString(e.Text, writer);
            recordWriter.Serialize(writer);
            recordWriter.SetRecords(arrayList);
            recordWriter.Serialize(writer);
        }
    }
}
