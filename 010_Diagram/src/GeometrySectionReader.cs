/// <summary>
/// Unpacks a binary geometry block of a shape into Geom sections and their coordinate rows.
/// Execute2 reads a trailer and a directory of four-byte entries at the end of the segment data,
/// slices each record out and passes it to DispatchRecord, which routes it by type code to one of
/// the Add methods. A geometry record creates a new Geom on the shape, and each row record attaches
/// to the most recently added Geom, so row records need shape.Geoms to be non-empty when they
/// arrive. Every reader created here is run at once with ExecutionMode.Default and also appended to
/// the shared readers list.
/// </summary>
internal sealed class GeometrySectionReader : ExecutableStep
{
    private Aspose.Diagram.Shape shape;

    private BlockSegment segment;

    private DocumentContext2 context;

    private ItemList2 readers;

    public GeometrySectionReader(DocumentContext2 context, Aspose.Diagram.Shape shape, BlockSegment segment, ItemList2 readers)
        : base(shape.afny())
    {
        this.shape = shape;
        this.segment = segment;
        this.context = context;
        this.readers = readers;
    }

    protected override void Execute2()
    {
        // The last four bytes form a trailer: a 16-bit record count at length-4 and a 16-bit end
        // offset for the record data at length-2.
        int length = segment.GetData().Length;
        short recordCount = BinaryConverter.ReadInt16(segment.GetData(), length - 4);
        short dataEnd = BinaryConverter.ReadInt16(segment.GetData(), length - 2);
        if (recordCount != 0)
        {
            // Each record has a 4-byte directory entry stored backwards from the trailer, so the
            // data must hold the trailer plus every entry; for example, 3 records need 16 bytes.
            // Shorter data is ignored without reading any record.
            int minimumLength = 4 + recordCount * 4;
            if (length < minimumLength)
            {
                return;
            }

            for (int recordIndex = 0; recordIndex < recordCount; recordIndex++)
            {
                // Entry i sits at length-4-(i+1)*4, so with length 64 entry 0 is at 56 and entry 1
                // at 52. Each entry holds a 16-bit type code followed by a 16-bit start offset.
                int index = length - 4 - (recordIndex + 1) * 4;
                int recordType = BinaryConverter.ReadInt16(segment.GetData(), index);
                int start = BinaryConverter.ReadInt16(segment.GetData(), index + 2);
                // Starts are rounded up to a 4-byte boundary: 10 becomes 12, while 8 stays 8.
                int remainder = start % 4;
                if (remainder != 0)
                {
                    start += 4 - remainder;
                }

                int end;
                // A record ends where the next entry's start offset points, read unrounded, or at
                // the trailer's end offset for the last record.
                if (recordIndex == recordCount - 1)
                {
                    end = dataEnd;
                }
                else
                {
                    int nextIndex = length - 4 - (recordIndex + 2) * 4;
                    end = BinaryConverter.ReadInt16(segment.GetData(), nextIndex + 2);
                }

                // An out-of-range or empty slice stops the whole pass rather than skipping one
                // record; records already dispatched stay on the shape.
                if (start > dataEnd || start >= end || end > length)
                {
                    return;
                }

                int size = end - start;
                byte[] record = new byte[size];
                System.Array.Copy(segment.GetData(), start, record, 0, size);
                DispatchRecord(recordType, record);
            }
        }
    }

    /// <summary>
    /// Type codes not listed here fall through every branch, so their slices are dropped without
    /// error.
    /// </summary>
    public void DispatchRecord(int recordType, byte[] data)
    {
        if (recordType == 137)
        {
            AddGeomRecord(data);
        }
        else if (recordType == 138)
        {
            AddMoveTo(data);
        }
        else if (recordType == 139)
        {
            AddLineTo(data);
        }
        else if (recordType == 140)
        {
            AddArcTo(data);
        }
        else if (recordType == 141)
        {
            AddInfiniteLine(data);
        }
        else if (recordType == 143)
        {
            AddEllipse(data);
        }
        else if (recordType == 144)
        {
            AddEllipticalArc(data);
        }
    }

    public void AddGeomRecord(byte[] data)
    {
        // Geom IX is zero-based, so the first Geom gets 0. It is set before the record is
        // processed and before the Geom joins the shape, so Count still excludes it.
        Aspose.Diagram.Geom geom = new Aspose.Diagram.Geom(shape.afny());
        geom.IX = shape.Geoms.Count;
        GeomRecord geomRecord = new GeomRecord(context, geom, data);
        geomRecord.ProcessMode(ExecutionMode.Default);
        shape.Geoms.Add(geom);
        readers.Add(geomRecord);
    }

    public void AddMoveTo(byte[] data)
    {
        // Rows attach to the last Geom in shape.Geoms. Row IX is one-based: with two rows already
        // present the new row gets 3.
        Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
        Aspose.Diagram.MoveTo moveTo = new Aspose.Diagram.MoveTo(geom.adwc());
        moveTo.IX = geom.CoordinateCol.Count + 1;
        // The reader fills the row from the record data during ProcessMode; the row and reader are
        // added only after that call returns, so an exception leaves the Geom and the readers list
        // unchanged.
        FormulaRecordReader reader = new MoveToFormulas(context, geom, moveTo, data);
        reader.ProcessMode(ExecutionMode.Default);
        geom.CoordinateCol.Add(moveTo);
        readers.Add(reader);
    }

    public void AddLineTo(byte[] data)
    {
        Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
        Aspose.Diagram.LineTo lineTo = new Aspose.Diagram.LineTo(geom.adwc());
        lineTo.IX = geom.CoordinateCol.Count + 1;
        FormulaRecordReader reader = new LineToRecord(context, geom, lineTo, data);
        reader.ProcessMode(ExecutionMode.Default);
        geom.CoordinateCol.Add(lineTo);
        readers.Add(reader);
    }

    public void AddArcTo(byte[] data)
    {
        Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
        Aspose.Diagram.ArcTo arcTo = new Aspose.Diagram.ArcTo(geom.adwc());
        arcTo.IX = geom.CoordinateCol.Count + 1;
        FormulaRecordReader reader = new ArcToRow(context, geom, arcTo, data);
        reader.ProcessMode(ExecutionMode.Default);
        geom.CoordinateCol.Add(arcTo);
        readers.Add(reader);
    }

    public void AddInfiniteLine(byte[] data)
    {
        Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
        Aspose.Diagram.InfiniteLine infiniteLine = new Aspose.Diagram.InfiniteLine(geom.adwc());
        infiniteLine.IX = geom.CoordinateCol.Count + 1;
        FormulaRecordReader reader = new InfiniteLineRecord(context, geom, infiniteLine, data);
        reader.ProcessMode(ExecutionMode.Default);
        geom.CoordinateCol.Add(infiniteLine);
        readers.Add(reader);
    }

    public void AddEllipse(byte[] data)
    {
        Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
        Aspose.Diagram.Ellipse ellipse = new Aspose.Diagram.Ellipse(geom.adwc());
        ellipse.IX = geom.CoordinateCol.Count + 1;
        FormulaRecordReader reader = new EllipseRowSection(context, geom, ellipse, data);
        reader.ProcessMode(ExecutionMode.Default);
        geom.CoordinateCol.Add(ellipse);
        readers.Add(reader);
    }

    public void AddEllipticalArc(byte[] data)
    {
        Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
        Aspose.Diagram.EllipticalArcTo ellipticalArcTo = new Aspose.Diagram.EllipticalArcTo(geom.adwc());
        ellipticalArcTo.IX = geom.CoordinateCol.Count + 1;
        FormulaRecordReader reader = new EllipticalArcRow(context, geom, ellipticalArcTo, data);
        reader.ProcessMode(ExecutionMode.Default);
        geom.CoordinateCol.Add(ellipticalArcTo);
        readers.Add(reader);
    }
}
