/*
 * Turns a binary geometry block into a new Geom on the shape plus its coordinate rows. Execute2
 * first registers the Geom, then uses the byte at offset 8 to choose a layout and reads a leading
 * move-to record. ParseRecords then adds line-to rows until the data ends or a record does not
 * fit. Each row-adding method appends a row to the last Geom in shape.Geoms and its reader to the
 * shared items list, so AddGeometry must run before any of them. Every reader is run in Default
 * mode before its row is added.
 */
using System;
using Aspose.Diagram;

internal sealed class ShapeGeometryParser : ExecutableStep
{
    private Shape shape;

    private BlockSegment segment;

    private DocumentContext2 context;

    /// <summary>
    /// Shared list that receives each record reader created here, in creation order.
    /// </summary>
    private ItemList2 items;
    public ShapeGeometryParser(DocumentContext2 context, Shape shape, BlockSegment segment, ItemList2 items)
      : base(shape.afny())
    {
        this.shape = shape;
        this.segment = segment;
        this.context = context;
        this.items = items;
    }

    protected override void Execute2()
    {
        byte[] data = this.segment.GetData();
        int offset = 4;
        AddGeometry(data, offset);

        // Row data starts at offset 8. Only 0x40 or 0 is accepted there; any other byte leaves the
        // Geom with no rows.
        offset += 4;
        if (!IsInRange(data, offset, 1))
        {
            return;
        }
        // A record starting with 0x40 is 20 bytes long when another 0x40 follows at +20. Otherwise
        // two 16-bit lengths extend it, n1 read at +20 and n2 at +20+n1, and the record is kept
        // only if 0x40 follows.
        if (data[offset] == (byte)0x40)
        {
            offset += 20;
            if (!IsInRange(data, offset, 1))
            {
                return;
            }
            if (data[offset] == (byte)0x40)
            {
                byte[] chunk = new byte[0x14];
                System.Array.Copy(data, offset - 20, chunk, 0, 20);
                AddMoveTo(chunk);
            }
            else
            {
                if (!IsInRange(data, offset, 2))
                {
                    return;
                }
                // Example: a record at 8 with n1 = 10 and n2 = 6 reads n1 at 28 and n2 at 38 and
                // ends at 44. It then copies 20 + 10 + 6 = 36 bytes starting at 44 - 36 = 8. A
                // negative length stops parsing here.
                int n1 = BinaryConverter.ReadInt16(data, offset);
                if (n1 < 0)
                {
                    return;
                }
                offset += n1;

                if (offset < 0 || offset > data.Length)
                {
                    return;
                }
                if (!IsInRange(data, offset, 2))
                {
                    return;
                }
                int n2 = BinaryConverter.ReadInt16(data, offset);
                if (n2 < 0)
                {
                    return;
                }
                offset += n2;
                if (!IsInRange(data, offset, 1))
                {
                    return;
                }
                if (data[offset] == (byte)0x40)
                {
                    byte[] chunk = new byte[0x14 + n1 + n2];
                    System.Array.Copy(data, offset - 0x14 - n1 - n2, chunk, 0, 0x14 + n1 + n2);
                    AddMoveTo(chunk);
                }
            }
        }
        else if (data[offset] == (byte)0)
        {
            // With 0 at offset 8, the move-to is the 20 bytes starting at offset 28 itself.
            // Parsing then resumes 52 bytes later at 80, or at 84 when the byte at 80 is not 0x40.
            // If the byte at 28 is not 0x40, ParseRecords stops at once.
            offset += 20;
            if (!IsInRange(data, offset, 1))
            {
                return;
            }
            if (data[offset] == (byte)0x40)
            {
                if (!IsInRange(data, offset, 20))
                {
                    return;
                }
                byte[] chunk = new byte[0x14];
                System.Array.Copy(data, offset, chunk, 0, 20);
                AddMoveTo(chunk);

                offset += 52;

                if (offset < data.Length && data[offset] != 0x40)
                {
                    offset += 4;
                }
            }
        }
        else
        {
            return;
        }

        ParseRecords(data, offset);
    }

    public void AddGeometry(byte[] data, int offset)
    {
        Geom geom = new Geom(this.shape.afny());
        // IX is set before the Geom is added, so the first Geom gets 0 and the second 1.
        geom.IX = this.shape.Geoms.Count;
        GeomRecord record = new GeomRecord(this.context, geom, data);
        record.ProcessMode(ExecutionMode.Default);
        this.shape.Geoms.Add(geom);
        this.items.Add((FormulaRecordReader)record);
    }

    public void ParseRecords(byte[] data, int offset)
    {
        // Each pass reads one record at offset using the same layout as the leading record and
        // moves offset to the next record's start. Any failed check ends the loop and keeps the
        // rows already added.
        while (offset < data.Length)
        {
            if (data[offset] != 0x40)
            {
                break;
            }

            offset += 20;
            if (!IsInRange(data, offset, 1))
            {
                break;
            }
            if (data[offset] == 0x40)
            {
                byte[] chunk = new byte[0x14];
                System.Array.Copy(data, offset - 20, chunk, 0, 20);
                AddLineTo(chunk);
            }
            else
            {
                if (!IsInRange(data, offset, 2))
                {
                    break;
                }
                int n1 = BinaryConverter.ReadInt16(data, offset);
                if (n1 < 0)
                {
                    break;
                }
                offset += n1;

                // When n1 points past the end, the fixed 20 bytes from the record start become a
                // final line-to and parsing stops.
                if (offset < 0 || offset > data.Length)
                {
                    byte[] chunk = new byte[0x14];
                    System.Array.Copy(data, offset - 0x14
                                           - n1, chunk, 0, 0x14);
                    AddLineTo(chunk);
                    return;
                }
                if (!IsInRange(data, offset, 2))
                {
                    break;
                }
                int n2 = BinaryConverter.ReadInt16(data, offset);
                if (n2 < 0)
                {
                    break;
                }
                offset += n2;

                if (!IsInRange(data, offset, 1))
                {
                    break;
                }
                // A variable record followed by 0x8b is also kept. The loop then ends on its next
                // pass because 0x8b is not 0x40.
                if (data[offset] == 0x40)
                {
                    byte[] chunk = new byte[0x14 + n1 + n2];
                    System.Array.Copy(data, offset - 0x14
                                           - n1
                                           - n2, chunk, 0, 0x14
                                                            + n1
                                                            + n2);
                    AddLineTo(chunk);
                }
                else if (data[offset] == 0x8b)
                {
                    byte[] chunk = new byte[0x14 + n1 + n2];
                    System.Array.Copy(data, offset - 0x14
                                           - n1
                                           - n2, chunk, 0, 0x14
                                                            + n1
                                                            + n2);
                    AddLineTo(chunk);
                }
                else
                {
                    break;
                }
            }
        }
    }

    private static bool IsInRange(byte[] data, int offset, int count)
    {
        // Checks that count bytes exist from offset without computing offset + count, so large
        // values cannot overflow. With 10 bytes, offset 9 and count 2 gives 9 <= 8, which is
        // false.
        return offset >= 0 && count >= 0 && offset <= data.Length - count;
    }

    public void AddMoveTo(byte[] data)
    {
        // Needs at least one Geom, which AddGeometry provides. Row IX is 1-based, so a Geom's
        // first row gets 1, while the Geom's own IX is its 0-based position.
        Geom visioGeom = this.shape.Geoms[this.shape.Geoms.Count - 1];
        MoveTo visioCoord = new MoveTo(visioGeom.adwc());
        visioCoord.IX = visioGeom.CoordinateCol.Count + 1;
        FormulaRecordReader record = new MoveToFormulas(this.context, visioGeom, visioCoord, data);
        record.ProcessMode(ExecutionMode.Default);
        visioGeom.CoordinateCol.Add(visioCoord);
        this.items.Add(record);
    }

    public void AddLineTo(byte[] data)
    {
        Geom visioGeom = this.shape.Geoms[this.shape.Geoms.Count - 1];
        LineTo visioCoord = new LineTo(visioGeom.adwc());
        visioCoord.IX = visioGeom.CoordinateCol.Count + 1;
        FormulaRecordReader record = new LineToRecord(this.context, visioGeom, visioCoord, data);
        record.ProcessMode(ExecutionMode.Default);
        visioGeom.CoordinateCol.Add(visioCoord);
        this.items.Add(record);
    }

    /// <summary>
    /// The remaining row builders follow the same steps as AddMoveTo but pass the whole segment to
    /// their reader.
    /// </summary>
    public void AddArcTo(BlockSegment segment)
    {
        Geom visioGeom = this.shape.Geoms[this.shape.Geoms.Count - 1];
        ArcTo visioCoord = new ArcTo(visioGeom.adwc());
        visioCoord.IX = visioGeom.CoordinateCol.Count + 1;
        FormulaRecordReader record = new ArcToRow(this.context, visioGeom, visioCoord, segment);
        record.ProcessMode(ExecutionMode.Default);
        visioGeom.CoordinateCol.Add(visioCoord);
        this.items.Add(record);
    }

    public void AddInfiniteLine(BlockSegment segment)
    {
        Geom visioGeom = this.shape.Geoms[this.shape.Geoms.Count - 1];
        InfiniteLine visioCoord = new InfiniteLine(visioGeom.adwc());
        visioCoord.IX = visioGeom.CoordinateCol.Count + 1;
        FormulaRecordReader record = new InfiniteLineRecord(this.context, visioGeom, visioCoord, segment);
        record.ProcessMode(ExecutionMode.Default);
        visioGeom.CoordinateCol.Add(visioCoord);
        this.items.Add(record);
    }

    public void AddEllipse(BlockSegment segment)
    {
        Geom visioGeom = this.shape.Geoms[this.shape.Geoms.Count - 1];
        Ellipse visioCoord = new Ellipse(visioGeom.adwc());
        visioCoord.IX = visioGeom.CoordinateCol.Count + 1;
        FormulaRecordReader record = new EllipseRowSection(this.context, visioGeom, visioCoord, segment);
        record.ProcessMode(ExecutionMode.Default);
        visioGeom.CoordinateCol.Add(visioCoord);
        this.items.Add(record);
    }

    public void AddEllipticalArc(BlockSegment segment)
    {
        Geom visioGeom = this.shape.Geoms[this.shape.Geoms.Count - 1];
        EllipticalArcTo visioCoord = new EllipticalArcTo(visioGeom.adwc());
        visioCoord.IX = visioGeom.CoordinateCol.Count + 1;
        // Unlike the other segment-based builders, this reader gets only the segment's bytes.
        FormulaRecordReader record = new EllipticalArcRow(this.context, visioGeom, visioCoord, segment.GetData());
        record.ProcessMode(ExecutionMode.Default);
        visioGeom.CoordinateCol.Add(visioCoord);
        this.items.Add(record);
    }

    public void AddSplineStart(BlockSegment segment)
    {
        Geom visioGeom = this.shape.Geoms[this.shape.Geoms.Count - 1];
        SplineStart visioCoord = new SplineStart(visioGeom.adwc());
        visioCoord.IX = visioGeom.CoordinateCol.Count + 1;
        FormulaRecordReader record = new SplineStartSection(this.context, visioGeom, visioCoord, segment);
        record.ProcessMode(ExecutionMode.Default);
        visioGeom.CoordinateCol.Add(visioCoord);
        this.items.Add(record);
    }

    public void AddSplineKnot(BlockSegment segment)
    {
        Geom visioGeom = this.shape.Geoms[this.shape.Geoms.Count - 1];
        SplineKnot visioCoord = new SplineKnot(visioGeom.adwc());
        visioCoord.IX = visioGeom.CoordinateCol.Count + 1;
        FormulaRecordReader record = new SplineKnotRecord(this.context, visioGeom, visioCoord, segment);
        record.ProcessMode(ExecutionMode.Default);
        visioGeom.CoordinateCol.Add(visioCoord);
        this.items.Add(record);
    }

    public void AddPolyline(BlockSegment segment)
    {
        Geom visioGeom = this.shape.Geoms[this.shape.Geoms.Count - 1];
        PolylineTo visioCoord = new PolylineTo(visioGeom.adwc());
        visioCoord.IX = visioGeom.CoordinateCol.Count + 1;
        FormulaRecordReader record = new PolylineRowWriter(this.context, visioGeom, visioCoord, segment);
        record.ProcessMode(ExecutionMode.Default);
        visioGeom.CoordinateCol.Add(visioCoord);
        this.items.Add(record);
    }

    public void AddNurbs(BlockSegment segment)
    {
        Geom visioGeom = this.shape.Geoms[this.shape.Geoms.Count - 1];
        NURBSTo visioCoord = new NURBSTo(visioGeom.adwc());
        visioCoord.IX = visioGeom.CoordinateCol.Count + 1;
        FormulaRecordReader record = new NurbsRowBinder(this.context, visioGeom, visioCoord, segment);
        record.ProcessMode(ExecutionMode.Default);
        visioGeom.CoordinateCol.Add(visioCoord);
        this.items.Add(record);
    }
}
