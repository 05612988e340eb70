/// <summary>
/// Serializes a shape into a fixed-layout block and writes it to the RecordWriter2 given at
/// construction. The block holds the master and style IDs, the counts, and one 18-byte header per
/// child record. BuildShapeRecords creates the child records from the shape itself, while
/// BuildChildShapes rebuilds them to match the child nodes already in childShapes. Each child
/// record is produced by a nested writer into its own MemoryStream and kept in records, and that
/// list supplies the headers written into the block.
/// </summary>
internal sealed class ShapeDataWriter2
{
    private Aspose.Diagram.Shape shape;
    private FormulaParser    formulaParser;
    private RecordWriter2    writer;
    internal RecordNode    childShapes;
    /// <summary>
    /// Child records in creation order. BuildChildShapes writes one header for each entry,
    /// including any added earlier on this instance.
    /// </summary>
    internal global::System.Collections.Generic.List<BinaryRecord> records = new global::System.Collections.Generic.List<BinaryRecord>();
    public ShapeDataWriter2(Aspose.Diagram.Shape shape1, RecordWriter2 cra1, FormulaParser bnb1)
    {
        this.shape = shape1;
        this.writer = cra1;
        this.formulaParser = bnb1;
    }

    internal void BuildShapeRecords()
    {
        int num2;
        byte[] buffer1;
        BinaryRecord aib1;
        // num1 counts the children: one shape-data record, one per geometry, and one more when
        // foreign data is non-empty. num3 is then the index of the first geometry, 1 or 2.
        int num6 = this.shape.afpg().Count;
        int num1 = 1 + num6;
        int num3 = 1;
        if (((this.shape.ForeignData.Value != null) && (this.shape.ForeignData.Value.Length > 0)))
        {
            num1++;
            num3 = 2;
        }
        // Index table of the geometry children; with foreign data and two geometries it holds 2,
        // 3.
        int[] buffer2 = new int[num6];
        for (int num7 = 0; (num7 < num6); num7++)
        {
            buffer2[num7] = num3 + num7;
        }
        // The block needs 0x4c bytes before the headers, 18 per child header, 4 per index and 4
        // trailing. Two geometries with foreign data give 76 + 4 * 18 + 8 + 4 = 160.
        int num8 = (num1 * 18) + 0x4c + (num6 * 4) + 4;
        buffer1 = new byte[num8];
        buffer1[0] = (byte)0x44;
        // Bytes 14 to 53 start as ten -1 values, so a missing master, master shape or style keeps
        // -1 in its slot.
        for (num2 = 14; (num2 < 0x36); num2 += 4)
        {
            global::System.Array.Copy( global::System.BitConverter.GetBytes(-1), 0, buffer1, num2, 4);
        }
        // The IDs go into fixed slots: master at 18, master shape at 26, fill style at 34, line
        // style at 42, text style at 50.
        if (this.shape.Master != null)
        {
            global::System.Array.Copy( global::System.BitConverter.GetBytes(this.shape.Master.ID), 0, buffer1, 18, 4);
        }
        if (this.shape.MasterShape != null)
        {
            global::System.Array.Copy( global::System.BitConverter.GetBytes(this.shape.MasterShape.ID), 0, buffer1, 26, 4);
        }
        if (this.shape.LineStyle != null)
        {
            global::System.Array.Copy( global::System.BitConverter.GetBytes(this.shape.LineStyle.ID), 0, buffer1, 42, 4);
        }
        if (this.shape.FillStyle != null)
        {
            global::System.Array.Copy( global::System.BitConverter.GetBytes(this.shape.FillStyle.ID), 0, buffer1, 34, 4);
        }
        if (this.shape.TextStyle != null)
        {
            global::System.Array.Copy( global::System.BitConverter.GetBytes(this.shape.TextStyle.ID), 0, buffer1, 50, 4);
        }
        // The geometry count goes at 0x40 and the child count at 0x44; the headers start 8 bytes
        // later, at 0x4c.
        num2 = 0x40;
        global::System.Array.Copy( global::System.BitConverter.GetBytes(num6), 0, buffer1, num2, 4);
        num2 = 0x44;
        global::System.Array.Copy( global::System.BitConverter.GetBytes(num1), 0, buffer1, num2, 4);
        num2 = num2 + 8;
        // Headers must follow the order the index table assumes: shape data first, then foreign
        // data, then the geometries.
        aib1 = this.CreateShapeDataRecord();
        this.records.Add(aib1);
        DiagramRecordBuilder.WriteRecordHeader(buffer1, aib1.jxs(), num2);
        num2 = num2 + 18;
        if (((this.shape.ForeignData.Value != null) && (this.shape.ForeignData.Value.Length > 0)))
        {
            // Object foreign data gets a nested record, and bitmap, metafile and ink data are
            // wrapped raw by CreateRecord. Other foreign types add no record.
            if (this.shape.ForeignData.ForeignType == Aspose.Diagram.ForeignType.Object)
            {
                aib1 = this.CreateForeignDataRecord();
                this.records.Add(aib1);
                DiagramRecordBuilder.WriteRecordHeader(buffer1, aib1.jxs(), num2);
                num2 = num2 + 18;
            }
            else
            {
                if ((((this.shape.ForeignData.ForeignType == Aspose.Diagram.ForeignType.Bitmap) || (this.shape.ForeignData.ForeignType == Aspose.Diagram.ForeignType.EnhMetafile)) || (this.shape.ForeignData.ForeignType == Aspose.Diagram.ForeignType.Ink)))
                {
                    aib1 = DiagramRecordBuilder.CreateRecord( this.shape.ForeignData.Value, 12, (short)70);
                    this.records.Add(aib1);
                    DiagramRecordBuilder.WriteRecordHeader(buffer1, aib1.jxs(), num2);
                    num2 = num2 + 18;
                }
            }
        }
        foreach (Aspose.Diagram.Geom geom1 in this.shape.afpg())
        {
            aib1 = this.CreateGeometryRecord(geom1);
            this.records.Add(aib1);
            DiagramRecordBuilder.WriteRecordHeader(buffer1, aib1.jxs(), num2);
            num2 = num2 + 18;
        }
        // The index table follows the last header. In the example above the headers fill 76 to
        // 147, the indices fill 148 to 155, and the last 4 bytes stay zero.
        for (int num9 = 0; (num9 < buffer2.Length); num9 = num9 + 1)
        {
            global::System.Array.Copy( global::System.BitConverter.GetBytes(buffer2[num9]), 0, buffer1, num2, 4);
            num2 = num2 + 4;
        }
        this.writer.yun(buffer1, 0, buffer1.Length);
        this.writer.yup();
        return;
    }

    /// <summary>
    /// Rebuilds one record per existing child node. Format codes 0x68, 0xd and 0x6c are regenerated
    /// from the shape as in BuildShapeRecords, and every other child is rebuilt from its node tree.
    /// </summary>
    internal void BuildChildShapes()
    {
        byte[] buffer1 = null;
        int num3, num2, num6;
        int num1 = 0;
        if (this.childShapes != null)
        {
            foreach (RecordNode ff1 in this.childShapes.GetChildren())
            {
                BinaryRecord aib1;
                if (ff1.GetHeader().GetFormatCode() == 0x68)
                {
                    BinaryRecord aib2 = this.CreateShapeDataRecord();
                    this.records.Add(aib2);
                }
                else
                {
                    if (ff1.GetHeader().GetFormatCode() == 0xd)
                    {
                        BinaryRecord aib3 = this.CreateForeignDataRecord();
                        this.records.Add(aib3);
                    }
                    else
                    {
                        if (ff1.GetHeader().GetFormatCode() == 0x6c)
                        {
                            // Each 0x6c child takes the next geometry in order, so the nth
                            // geometry node is replaced by the nth geometry of the shape.
                            BinaryRecord aib4 = this.CreateGeometryRecord( this.shape.afpg()[num1++]);
                            this.records.Add(aib4);
                        }
                        else
                        {
                            aib1 = DiagramWriter4.BuildChunkTree(ff1, 0);
                            // Children with codes 0x17, 0x21 and 36 get the same jxp(4) call that
                            // the Create methods make for compressed-format headers.
                            if ((((ff1.GetHeader().GetFormatCode() == 0x17) || (ff1.GetHeader().GetFormatCode() == 0x21)) || (ff1.GetHeader().GetFormatCode() == 36)))
                            {
                                aib1.jxp(4);
                            }
                            this.records.Add(aib1);
                        }
                    }
                }
            }
            num2 = this.shape.afpg().Count;
            num6 = 1 + num2;
            if (((this.shape.ForeignData.Value != null) && (this.shape.ForeignData.Value.Length > 0)))
            {
                num6++;
            }
            // Here the tail is 8 bytes for up to two geometries, or 4 per geometry otherwise, and
            // no index table is written into it. Three geometries without foreign data give 4 * 18
            // + 76 + 12 = 160; one geometry gives 2 * 18 + 76 + 8 = 120.
            int num8 = (num6 * 18) + 0x4c;
            if (num2 <= 2)
            {
                num8 += 8;
            }
            else
            {
                num8 += num2 * 4;
            }
            buffer1 = new byte[num8];
            buffer1[0] = (byte)0x44;
            buffer1[4] = (byte)0x46;
            buffer1[8] = (byte)2;
            // Byte 54 is set before the -1 loop, and that loop's last write ends at byte 53, so
            // the value survives.
            buffer1[54] = (byte)8;
            for (num3 = 14; (num3 < 0x36); num3 += 4)
            {
                global::System.Array.Copy( global::System.BitConverter.GetBytes(-1), 0, buffer1, num3, 4);
            }
            if (this.shape.Master != null)
            {
                global::System.Array.Copy( global::System.BitConverter.GetBytes(this.shape.Master.ID), 0, buffer1, 18, 4);
            }
            if (this.shape.MasterShape != null)
            {
                global::System.Array.Copy( global::System.BitConverter.GetBytes(this.shape.MasterShape.ID), 0, buffer1, 26, 4);
            }
            if (this.shape.LineStyle != null)
            {
                global::System.Array.Copy( global::System.BitConverter.GetBytes(this.shape.LineStyle.ID), 0, buffer1, 42, 4);
            }
            if (this.shape.FillStyle != null)
            {
                global::System.Array.Copy( global::System.BitConverter.GetBytes(this.shape.FillStyle.ID), 0, buffer1, 34, 4);
            }
            if (this.shape.TextStyle != null)
            {
                global::System.Array.Copy( global::System.BitConverter.GetBytes(this.shape.TextStyle.ID), 0, buffer1, 50, 4);
            }
            num3 = 0x40;
            global::System.Array.Copy( global::System.BitConverter.GetBytes(num2), 0, buffer1, num3, 4);
            num3 = 0x44;
            global::System.Array.Copy( global::System.BitConverter.GetBytes(num6), 0, buffer1, num3, 4);
            num3 = num3 + 8;
            // Writes one header per entry in records, in insertion order, starting at 0x4c.
            foreach (BinaryRecord aib5 in this.records)
            {
                DiagramRecordBuilder.WriteRecordHeader(buffer1, aib5.jxs(), num3);
                num3 = num3 + 18;
            }
        }
        this.writer.yun(buffer1, 0, buffer1.Length);
        this.writer.yup();
        return;
    }

    /// <summary>
    /// Builds a record with a 0x68 header and fills its body by running a ShapeRecordWriter into a
    /// fresh MemoryStream. The record keeps the bytes and that writer's own records.
    /// CreateForeignDataRecord and CreateGeometryRecord take the same steps with codes 13 and 0x6c.
    /// </summary>
    private BinaryRecord CreateShapeDataRecord()
    {
        BinaryRecord aib1 = new BinaryRecord();
        aib1.jxl(0);
        aib1.jxl(new ShapeRecord6(0x68, 0, 0, 0, (short)0x50));
        global::System.IO.MemoryStream memoryStream1 = new global::System.IO.MemoryStream();
        RecordWriter2 cra1 = new RecordWriter2( memoryStream1);
        ShapeRecordWriter rq1 = new ShapeRecordWriter( this.shape, cra1, this.formulaParser);
        rq1.WriteShapeData();
        aib1.jxl(memoryStream1.ToArray());
        aib1.jxl(rq1.records);
        // jxp(4) is applied only to compressed-format headers whose format code is not 0x52.
        if ((aib1.jxs().IsCompressedFormat() && (aib1.jxs().GetFormatCode() != 0x52)))
        {
            aib1.jxp(4);
        }
        return aib1;
    }

    private BinaryRecord CreateForeignDataRecord()
    {
        BinaryRecord aib1 = new BinaryRecord();
        aib1.jxl(0);
        aib1.jxl(new ShapeRecord6(13, 0, 0, 0, (short)0x50));
        global::System.IO.MemoryStream memoryStream1 = new global::System.IO.MemoryStream();
        RecordWriter2 cra1 = new RecordWriter2( memoryStream1);
        ForeignDataWriter2 kq1 = new ForeignDataWriter2( this.shape, cra1);
        kq1.WriteForeignData();
        aib1.jxl(memoryStream1.ToArray());
        aib1.jxl(kq1.chunks);
        if ((aib1.jxs().IsCompressedFormat() && (aib1.jxs().GetFormatCode() != 0x52)))
        {
            aib1.jxp(4);
        }
        return aib1;
    }

    private BinaryRecord CreateGeometryRecord(Aspose.Diagram.Geom geom1)
    {
        BinaryRecord aib1 = new BinaryRecord();
        aib1.jxl(0);
        aib1.jxl(new ShapeRecord6(0x6c, 0, 0, 0, (short)0x51));
        global::System.IO.MemoryStream memoryStream1 = new global::System.IO.MemoryStream();
        RecordWriter2 cra1 = new RecordWriter2( memoryStream1);
        GeometryWriter2 cfu1 = new GeometryWriter2( geom1, cra1, this.formulaParser);
        cfu1.WriteGeometry();
        aib1.jxl(memoryStream1.ToArray());
        aib1.jxl(cfu1.records);
        if ((aib1.jxs().IsCompressedFormat() && (aib1.jxs().GetFormatCode() != 0x52)))
        {
            aib1.jxp(4);
        }
        return aib1;
    }

}
