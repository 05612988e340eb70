/*
 * Writes a worksheet's drawing layer: shape, object, text and chart records go to a DataOutStream,
 * and a block of connector, arc and callout rule data follows the shapes. The constructor builds
 * that rule block at once from the shape collection. WriteData then walks the top-level shapes and
 * sends each one to a writer for groups, for generated dropdowns or for plain shapes. Each shape
 * gets its drawing record, then its OBJ record, then text or chart records where it has them. The
 * writer shares groupList, a lazily created ChartsWriter and the ctls stream across all of these
 * calls.
 */
using System;
using System.Text;
using System.Collections;
using System.IO;
using Aspose.Cells.Record;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Charts;

namespace Aspose.Cells.Xls 
{
    /// <summary>
    /// Built once per sheet with that sheet's shape collection, then used by a single WriteData
    /// call.
    /// </summary>
    internal class MsoDrawingWriter
    {
        /// <summary>
        /// Passed on to the ChartsWriter when the first chart on the sheet is written.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private WorksheetCollection sheets;
        /// <summary>
        /// Its merged areas decide dropdown widths for AutoFilter, and its index and chart list go
        /// to the ChartsWriter.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Worksheet sheet;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Aspose.Cells.Drawing.ShapeCollection shapes;
        /// <summary>
        /// All records are written to this stream in call order, so the order of the calls below is
        /// the order of the records in the output.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private DataOutStream stream;

        /// <summary>
        /// Stays null until the first chart shape is written; after that it is reused for every
        /// later chart on the sheet.
        /// </summary>
        private Aspose.Cells.Charts.ChartsWriter chartsWriter;
        /// <summary>
        /// Handed to MSODrawingRecord.SetShape for each shape, and popped once per group in
        /// WriteGroupData, so it tracks the chain of groups that are open.
        /// </summary>
        private ArrayList groupList;
        /// <summary>
        /// Stays null when no shape needs a rule, and WriteData then writes no rule block.
        /// </summary>
        internal byte[] SolverContainerData;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private SaveOptions saveOptions;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private System.IO.Stream ctlsStream;

        internal MsoDrawingWriter(WorksheetCollection sheets, Worksheet sheet, Aspose.Cells.Drawing.ShapeCollection shapes, DataOutStream stream, SaveOptions saveOptions, System.IO.Stream ctlsStream)
        {
            this.sheets = sheets;
            this.sheet = sheet;
            this.shapes = shapes;
            this.stream = stream;
            this.ctlsStream = ctlsStream;
            
            this.groupList = new ArrayList();
            this.saveOptions = saveOptions;
            // Runs here, before WriteData calls DoBeforeSetData, so the rule block holds the SpId
            // values the shapes have at construction time.
            CreateSolverContainerData();
        }

        /// <summary>
        /// Uses two passes over the shapes. The first pass sizes the buffer and counts the rules,
        /// and the second fills them in. The two switches must agree on which shapes get a rule and
        /// how many bytes each takes, or index will run past the buffer or leave it part filled.
        /// </summary>
        private void CreateSolverContainerData()
        {
            // len is the total size of all rules in bytes, without the 8-byte container header.
            // count is the number of rules.
            int len = 0;
			int count = 0;
            int i;
            for (i = 0; i < shapes.Count; i++)
            {
                switch (shapes[i].AutoShapeType)
                {
                    case Aspose.Cells.Drawing.AutoShapeType.Arc:
                        len += 16;
                        count++;
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.StraightConnector:
                    case Aspose.Cells.Drawing.AutoShapeType.BentConnector2:
                    case Aspose.Cells.Drawing.AutoShapeType.ElbowConnector:
                    case Aspose.Cells.Drawing.AutoShapeType.BentConnector4:
                    case Aspose.Cells.Drawing.AutoShapeType.BentConnector5:
                    case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector2:
                    case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector:
                    case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector4:
                    case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector5:
                        len += 32;
                        count++;
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Line:
                        // A plain Line needs a rule only when it has a ConnectorRule. The second
                        // pass skips the same lines, so the two passes stay in step.
                        if (shapes[i].ConnectorRule != null)
                        {
                            len += 32;
                            count++;
                        }
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder2:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder3:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder4:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar2:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar3:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar4:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder2:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder3:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder4:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar2:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar3:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar4:
                    case Aspose.Cells.Drawing.AutoShapeType.RectangularCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangularCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.OvalCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.LeftArrowCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.RightArrowCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.UpArrowCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.DownArrowCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.LeftRightArrowCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.QuadArrowCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.CloudCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder1:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar1:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder1:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar1:
                        len += 16;
                        count++;
                        break;
                }
            }
            // No qualifying shapes leaves SolverContainerData null.
            if (len == 0) return;
            SolverContainerData = new byte[len + 8];
            // The count is split across the first two bytes: its low 4 bits go into the high
            // nibble of byte 0, above a fixed 0xF, and the rest goes into byte 1. For count 3 this
            // gives 0x3F, 0x00; for count 20 (0x14) it gives 0x4F, 0x01.
            SolverContainerData[0] = (byte)(0x0F | (count & 0x0F) << 4);
            SolverContainerData[1] = (byte)(count >> 4);
            //fType
            SolverContainerData[2] = 5;
            // Bytes 2 and 3 hold 0x05, 0xF0, so the container's record type reads as 0xF005 in
            // little-endian order.
            SolverContainerData[3] = 0xF0;
            // The length stored in the header excludes the header itself; for one arc and one
            // connector it is 16 + 32 = 48, and the array is 56 bytes.
            Array.Copy(BitConverter.GetBytes(len), 0, SolverContainerData, 4, 4);
            int index = 8;
            // Eight 0xFF bytes, used for the two connection-site fields when a connector has no
            // complete start and end.
            byte[] nul = new byte[] { 255, 255, 255, 255, 255, 255, 255, 255 };
            for (i = 0; i < shapes.Count; i++)
            {
                Shape shape = shapes[i];
                switch (shape.AutoShapeType)
                {
                    // Arc rule, 16 bytes: type 0xF014 at offset 2, a length of 8 at offset 4, and
                    // the arc's own SpId written twice at offsets 8 and 12.
                    case Aspose.Cells.Drawing.AutoShapeType.Arc:
                        SolverContainerData[index + 2] = 0x14;
                        SolverContainerData[index + 3] = 0xF0;
                        SolverContainerData[index + 4] = 0x8;
                        Array.Copy(BitConverter.GetBytes(shape.SpContainer.Sp.SpId), 0, SolverContainerData, index + 8, 4);
                        Array.Copy(BitConverter.GetBytes(shape.SpContainer.Sp.SpId), 0, SolverContainerData, index + 12, 4);
                        index += 16;
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.Line:
                    case Aspose.Cells.Drawing.AutoShapeType.StraightConnector:
                    case Aspose.Cells.Drawing.AutoShapeType.BentConnector2:
                    case Aspose.Cells.Drawing.AutoShapeType.ElbowConnector:
                    case Aspose.Cells.Drawing.AutoShapeType.BentConnector4:
                    case Aspose.Cells.Drawing.AutoShapeType.BentConnector5:
                    case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector2:
                    case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector:
                    case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector4:
                    case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector5:
                        // The Line case falls in with the connectors, but without a ConnectorRule
                        // it leaves the buffer and index untouched, just as the first pass did.
                        if (shape.AutoShapeType == Aspose.Cells.Drawing.AutoShapeType.Line)
                        {
                            if (shape.ConnectorRule == null)
                            {
                                break;
                            }
                        }
                        // Connector rule, 32 bytes: an 8-byte header with byte 0 set to 1, type
                        // 0xF012 and a length of 24, then a 24-byte body.
                        SolverContainerData[index] = 1;
                        SolverContainerData[index + 2] = 0x12;
                        SolverContainerData[index + 3] = 0xF0;
                        SolverContainerData[index + 4] = 24;
                        index += 8;
                        ConnectorRule cr = shape.ConnectorRule;
                        // The connector's SpId goes at body offsets 0 and 12.
                        Array.Copy(BitConverter.GetBytes(shape.SpContainer.Sp.SpId), 0, SolverContainerData, index, 4);
                        Array.Copy(BitConverter.GetBytes(shape.SpContainer.Sp.SpId), 0, SolverContainerData, index + 12, 4);
                        // Start and end shapes are used only when both indices are set. They are
                        // looked up by position in this same shape collection, and their SpIds go
                        // at body offsets 4 and 8, with the site indices at 16 and 20.
                        if (cr != null && cr.StartShapeIndex != -1 && cr.EndShapeIndex != -1)
                        {
                            Array.Copy(BitConverter.GetBytes(shapes[cr.StartShapeIndex].SpContainer.Sp.SpId), 0, SolverContainerData, index + 4, 4);
                            Array.Copy(BitConverter.GetBytes(shapes[cr.EndShapeIndex].SpContainer.Sp.SpId), 0, SolverContainerData, index + 8, 4);
                            Array.Copy(BitConverter.GetBytes(cr.StartConnectionSiteIndex), 0, SolverContainerData, index + 16, 4);
                            Array.Copy(BitConverter.GetBytes(cr.EndConnectionSiteIndex), 0, SolverContainerData, index + 20, 4);
                        }
                        else
                        {
                            // Without a complete rule, offsets 4 to 11 stay zero and the two site
                            // fields are filled with 0xFF.
                            Array.Copy(nul, 0, SolverContainerData, index + 16, 8);
                        }
                        index += 24;
                        break;
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder2:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder3:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder4:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar2:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar3:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar4:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder2:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder3:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder4:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar2:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar3:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar4:
                    case Aspose.Cells.Drawing.AutoShapeType.RectangularCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.RoundedRectangularCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.OvalCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.LeftArrowCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.RightArrowCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.UpArrowCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.DownArrowCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.LeftRightArrowCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.QuadArrowCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.CloudCallout:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutNoBorder1:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithAccentBar1:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorder1:
                    case Aspose.Cells.Drawing.AutoShapeType.LineCalloutWithBorderAndAccentBar1:
                        // Callout rule: the same 16-byte layout as the arc, but with type 0xF017.
                        SolverContainerData[index + 2] = 0x17;
                        SolverContainerData[index + 3] = 0xF0;
                        SolverContainerData[index + 4] = 0x8;
                        Array.Copy(BitConverter.GetBytes(shape.SpContainer.Sp.SpId), 0, SolverContainerData, index + 8, 4);
                        Array.Copy(BitConverter.GetBytes(shape.SpContainer.Sp.SpId), 0, SolverContainerData, index + 12, 4);
                        index += 16;
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the whole drawing layer in this order: a preparation pass over every shape, then
        /// the top-level shapes with their nested content, then the rule block.
        /// </summary>
        internal void WriteData(SaveOptions saveOptions)
        {
            bool flag = true;
            // Every shape, including those inside groups, is prepared before any record is
            // written.
            foreach (Shape shape in shapes)
            {
                shape.SpContainer.DoBeforeSetData(saveOptions);
            }
            foreach (Shape shape in shapes)
            {
                // Shapes inside a group are skipped here; WriteGroupData reaches them through
                // their group.
                if (shape.IsInGroup) continue;
                if (shape.IsGroup)
                {
                    WriteGroupData((GroupShape)shape, flag);
                }
                else if (shape.IsAdditional)
                {
                    WriteAdditional(shape, flag);
                }
                else
                {
                    WriteShape(shape, flag);
                }
                // flag is true only for the first top-level shape written, so only that shape's
                // drawing record carries the drawing container that SetDgContainer builds.
                flag = false;
            }
            if (SolverContainerData != null)
            {
                byte[] solverContainerData = SolverContainerData;
                // A rule block of up to 0x2020 bytes is written directly, as record id 0x3C
                // followed by a ushort length and the bytes.
                if (solverContainerData.Length <= 0x2020)//0x2000 + 0x20 - 4 = 0x2020 MSODRAWING cannot greator than 0x2000.
                {
                    stream.WriteUShort(0x3C);
                    stream.WriteUShort((UInt16)solverContainerData.Length);
                    stream.WriteData(solverContainerData);
                }
                else
                {
                    // A larger block is split into chunks of 0x2020 bytes, each written through
                    // one reused MSODrawingRecord. For 0x5000 bytes this gives chunks of 0x2020,
                    // 0x2020 and 0xFC0.
                    int index = 0;
                    int size = 0;
                    MSODrawingRecord r = new MSODrawingRecord(this);
                    while (true)
                    {
                        size = solverContainerData.Length - index;
                        if (size <= 0x2020)
                        {
                            r.SetData(solverContainerData, index, size);
                            r.WriteRecord(stream);
                            break;
                        }
                        r.SetData(solverContainerData, index, 0x2020);
                        r.WriteRecord(stream);
                        index += 0x2020;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the group shape itself first, then each member in order, going into nested groups
        /// depth first.
        /// </summary>
        internal void WriteGroupData(GroupShape group, bool flag)
        {            
            WriteShape(group, flag);
            // Only the group's own record can carry the drawing container; its members are always
            // written with flag false.
            flag = false;
            Shape[] gp = group.GetGroupedShapes();
            for (int i = 0; i < gp.Length; i++)
            {
                if (gp[i].IsGroup)
                {                    
                    WriteGroupData((GroupShape)gp[i], flag);
                }
                else
                    WriteShape(gp[i], flag);
            }

            // Removes the last groupList entry, treating the list as a stack of open groups. This
            // relies on writing the group having pushed an entry; on an empty list RemoveAt(-1)
            // throws.
            groupList.RemoveAt(groupList.Count - 1);
        }

        /// <summary>
        /// Writes generated dropdown shapes. The shape is cast to ComboBox, so any other type
        /// throws here. Each dropdown gets its own drawing and OBJ record pair.
        /// </summary>
        internal void WriteAdditional(Shape shape, bool flag)
        {
            MSODrawingRecord mdr = new MSODrawingRecord(this);
            int dgContainerLen = 0;
            if (flag)
            {
                dgContainerLen = mdr.SetDgContainer(shapes, shape);
            }
            ComboBox cb = (ComboBox)shape;
            OBJRecord obj = new OBJRecord(ctlsStream);
            // AutoFilter: one dropdown per column of the filter range, or one per merged run of
            // columns on the filter row.
            if (cb.Embedded is AutoFilter)
            {
                AutoFilter af = (AutoFilter)cb.Embedded;
                ushort row = af.Row;
                int colStart = af.RangeArea.StartColumn;
                int cid = shape.DrawingId;
                while (colStart <= af.RangeArea.EndColumn)
                {
                    // By default a dropdown spans one column. If a merged area covers this row and
                    // column, the span runs to the end of that area, capped at the end of the
                    // filter range.
                    int colEnd = colStart + 1;
                    MergedCellsCollection mergeCells = sheet.Cells.mergeAreaList;
                    for (int i = 0; i < mergeCells.Count; i++)
                    {
                        CellArea ca = mergeCells[i];
                        if ((row >= ca.StartRow && row <= ca.EndRow) &&
                            colStart >= ca.StartColumn && colStart <= ca.EndColumn)
                        {
                            if (ca.EndColumn > af.RangeArea.EndColumn)
                                colEnd = af.RangeArea.EndColumn + 1;
                            else
                                colEnd = ca.EndColumn + 1;
                            break;
                        }
                    }
                    // Each dropdown gets the next SpId and the next drawing id, counting up from
                    // the shape's own values.
                    cb.SpContainer.Sp.SpId++;
                    mdr.SetAutoFilter(cb, dgContainerLen, row, colStart, colEnd);
                    mdr.WriteRecord(stream);

                    obj.SetAdditionalShape(shape, cid++);
                    obj.WriteRecord(stream);
                    // Only the first dropdown's record carries the drawing container length.
                    dgContainerLen = 0;
                    // Stops at column 255. Example: a filter over columns 0 to 3 with columns 1
                    // and 2 merged on the filter row gives spans 0-1, 1-3 and 3-4, so three
                    // dropdowns.
                    if (colStart == 255)
                        break;
                    colStart = colEnd;
                }
            }
            else if (cb.Embedded is ValidationCollection)
            {
                // Validation: a single dropdown placed at the sheet's active cell, after that
                // cell's name is turned into a row and a column index.
                string cell = cb.Worksheet.ActiveCell;
                int row = 0;
                int col = 0;
                CellsHelper.CellNameToIndex(cell, out row, out col);
                mdr.SetValiodations(cb, dgContainerLen, row, (byte)col);
                mdr.WriteRecord(stream);
                OBJRecord objr = new OBJRecord(ctlsStream);
                objr.SetAdditionalShape(shape, shape.DrawingId);
                objr.WriteRecord(stream);
            }
            else if (cb.Embedded is Aspose.Cells.Pivot.PivotTable)
            {

                Aspose.Cells.Pivot.PivotTable ctp = (Aspose.Cells.Pivot.PivotTable)cb.Embedded;
                // Pivot table: one dropdown per page field, all in column _column + 1.
                ushort row = (ushort)ctp._row;
                byte col = (byte)(ctp._column + 1);
                int cid = shape.DrawingId;
                Aspose.Cells.Pivot.PivotFieldCollection pivotFieldCollection = ctp.PageFields;
                for (int i = 0; i < pivotFieldCollection.Count; i++)
                {
                    // Page fields sit above the table: with _row 10 and two page fields, i = 0
                    // gives row 7 and i = 1 gives row 8.
                    row = (ushort)(ctp._row - 1 - (pivotFieldCollection.Count - i));
                    cb.SpContainer.Sp.SpId++;
                    mdr.SetAutoFilter(cb, dgContainerLen, row, col, (byte)(col + 1));
                    mdr.WriteRecord(stream);

                    obj.SetAdditionalShape(shape, cid++);
                    obj.WriteRecord(stream);
                    dgContainerLen = 0;
                    // col does not change inside the loop, so this ends the loop at once when the
                    // column is 255 and has no effect otherwise.
                    if (col == 255)
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the drawing record and then the OBJ record for one shape. Text and chart records
        /// follow right after, so they stay attached to that shape in the stream.
        /// </summary>
        internal void WriteShape(Shape shape, bool flag)
        {
            MSODrawingRecord mdr = new MSODrawingRecord(this);
            int dgContainerLen = 0;
            if (flag)
            {
                dgContainerLen = mdr.SetDgContainer(shapes, shape);
            }
            mdr.SetShape(shape, dgContainerLen, groupList);
            mdr.WriteRecord(stream);

            OBJRecord obj = new OBJRecord(ctlsStream);
            obj.SetShape(shape);
            obj.WriteRecord(stream);
            if (shape.HasTextBox || shape.MsoDrawingType == MsoDrawingType.Chart)
            {
                WriteShapeData(shape);
            }
        }

        /// <summary>
        /// Picks which text source or chart to write for each drawing type. Picture, Polygon,
        /// Spinner, ScrollBar, ListBox and any other type write nothing here.
        /// </summary>
        internal void WriteShapeData(Shape shape)
        {
            switch (shape.MsoDrawingType)
            {
                case MsoDrawingType.Chart://Chart and Chart with charttitle
                    // Created lazily and then reused for every chart on this sheet.
                    if (this.chartsWriter == null)
                    {
                        this.chartsWriter = new Aspose.Cells.Charts.ChartsWriter(this.sheets, sheet.Index, sheet.m_Charts, stream, saveOptions, ctlsStream);
                    }
                    this.chartsWriter.WriteRecords(((ChartShape)shape).Embedded);
                    break;
                case MsoDrawingType.Comment:
                    WriteTxo(shape, ((CommentShape)shape).Embedded.Txo);
                    break;
                case MsoDrawingType.TextBox:
                    // The separate _03txo text is used only when the shape is a 2007-style shape
                    // saved into this format, that text exists, and the shape is an equation;
                    // otherwise TextBody is used.
                    if (shape.Is07In03 && shape._03txo != null && shape.IsEquation)
                    {
                        WriteTxo(shape, shape._03txo);
                    }
                    else
                    {
                        WriteTxo(shape, shape.TextBody);
                    }
                    break;
                case MsoDrawingType.CheckBox:
                    WriteTxo(shape, ((CheckBox)shape).TextBody);
                    break;
                case MsoDrawingType.RadioButton:
                    WriteTxo(shape, ((RadioButton)shape).TextBody);
                    break;
                case MsoDrawingType.Label:
                    WriteTxo(shape, ((Label)shape).TextBody);
                    break;
                case MsoDrawingType.Button:
                    WriteTxo(shape, ((Button)shape).TextBody);
                    break;
                case MsoDrawingType.GroupBox:
                    WriteTxo(shape, ((GroupBox)shape).TextBody);
                    break;
                case MsoDrawingType.CellsDrawing:
                    // For this type and those below it, text is written only when m_txo is set,
                    // which lets a shape with no text produce no text records.
                    if (shape.m_txo != null)
                    {
                        WriteTxo(shape, ((CellsDrawing)shape).TextBody);
                    }
                    break;
                case MsoDrawingType.Rectangle:
                    if (shape.m_txo != null)
                    {
                        WriteTxo(shape, ((RectangleShape)shape).TextBody);
                    }
                    break;
                case MsoDrawingType.Oval:
                    if (shape.m_txo != null)
                    {
                        WriteTxo(shape, shape.TextBody);
                    }
                    break;
                case MsoDrawingType.Arc:
                    if (shape.m_txo != null)
                    {
                        WriteTxo(shape, shape.TextBody);
                    }
                    break;
                case MsoDrawingType.DialogBox:
                    if (shape.m_txo != null)
                    {
                        WriteTxo(shape, shape.TextBody);
                    }
                    break;
                case MsoDrawingType.Picture:
                    break;
                case MsoDrawingType.Polygon:
                    break;
                case MsoDrawingType.Spinner:
                    break;
                case MsoDrawingType.ScrollBar:
                    break;
                case MsoDrawingType.ListBox:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Writes the text for one shape: a client-textbox drawing record, then a TXO record, then
        /// the text and its formatting runs in continuation records.
        /// </summary>
        internal void WriteTxo(Shape shape, FontSettingCollection txo)
        {
            MSODrawingRecord mdr = new MSODrawingRecord(this);
            mdr.SetClientTextbox();
            mdr.WriteRecord(stream);
            TXORecord t = new TXORecord();
            int dataLen = 0;
            // The text length is cast to ushort before use, so a length of 70000 would be stored
            // as 4464. A null or empty text gives a length of 0.
            if (!string.IsNullOrEmpty(txo.Text))
                dataLen = (ushort) txo.Text.Length;
            int runIndexValue = txo.FontIndex;
            // SetTxo returns the run list that is written later as the second continuation record.
            ArrayList runLst = t.SetTxo(shape, txo, runIndexValue, (ushort)dataLen);
            t.WriteRecord(stream);
            // With no text, the TXO record alone is written and no continuation records follow.
            if (dataLen == 0) return;
            ContinueRecord cr = new ContinueRecord();
            cr.SetText(txo.Text, stream);
            cr.WriteRecord(stream);
            // One ContinueRecord object writes two records in turn: first the text, then the
            // formatting runs.
            cr.SetCommentRuns(runLst);
            cr.WriteRecord(stream);
        }
    }
}
