/*
 * Decodes a stream of binary records into an ElementCollection4. ReadFrom calls ReadRecord in a
 * loop; ReadRecord splits a 16-bit header into group, kind and length code, insists that the first
 * record be group 0 kind 1, and hands off to DispatchRecord, which routes each group to its own
 * decoder. Each decoder wraps the body in a ReaderStream, casts the kind to that group's enum,
 * builds a Pair6 subtype from fields read in a fixed order, then calls ClearState and Dispose.
 * Several decoders also write values into the reader's context, and some font kinds build their
 * item reader from palette, alpha mask and smask source values read from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

internal sealed class RecordReader : IStreamReader3
{
    /// <summary>
    /// Created once in the constructor and never replaced, so GetResolver returns the same instance
    /// before, during and after every read.
    /// </summary>
    private RenderSettings3 settings;
    /// <summary>
    /// Becomes true once the opening group 0 kind 1 header has been read. ReadFrom resets it, but a
    /// direct call to ReadRecord keeps whatever value the previous read left.
    /// </summary>
    private bool headerSeen;
    
    public RecordReader()
    {
        this.settings = new RenderSettings3();
    }

    /// <summary>
    /// Returns records in stream order. A null from ReadRecord ends the loop, and it can mean end
    /// of stream, a first header other than group 0 kind 1, or a kind its group decoder leaves
    /// undecoded. The collection can therefore stop before the stream does. A stream that opens
    /// with any other header gives an empty collection after its header is read.
    /// </summary>
    public ElementCollection4 ReadFrom(Stream stream)
    {
        // Without this reset, a second call would accept a stream whose first record is not the
        // opening header.
        this.headerSeen = false;
        ElementCollection4 records = new ElementCollection4();
        // The loop has no other exit, so every stop condition has to reach it as a null record.
        while (true)
        {
            Pair6 record = this.ReadRecord(stream);
            if (record == null)
            {
                break;
            }
            // Only non-null records are added, so the collection never contains null entries.
            records.Add(record);
        }
        return records;
    }
    
    /// <summary>
    /// Returns the settings object built in the constructor; reading does not reset or replace it.
    /// </summary>
    public RenderSettings3 GetResolver()
    {
        return this.settings;
    }
    
    /// <summary>
    /// Returns null without reading when the position equals the length, so the stream must support
    /// both Position and Length.
    /// </summary>
    internal Pair6 ReadRecord(Stream stream)
    {
        // This is the only end-of-stream check. A stream that is not at its end still goes on to
        // read a full header here.
        if (stream.Position == stream.Length)
        {
            return null;
        }
        // The header is split into three fields. Bits 12 to 15 give the group (0 to 15), bits 5 to
        // 11 give the kind (0 to 127), and bits 0 to 4 give the length code (0 to 31). Shift binds
        // tighter than &, so each expression shifts first and masks second. For example, header
        // 0x1234 (4660) gives group 1, kind 145 & 127 = 17 and length code 20.
        int header = ReaderStream.ReadUInt16(stream);
        int group = header >> 12 & 15;
        int kind = header >> 5 & 127;
        int lengthCode = header & 31;
        // Only the first record of a ReadFrom call is checked; once headerSeen is set, any group
        // and kind pass straight through.
        if (!headerSeen)
        {
            // The opening header must have group 0 and kind 1. For example, 0x0020 decodes to
            // group 0, kind 1 and length code 0. That record is then decoded by DispatchRecord
            // like any other.
            if (group == 0 && kind == 1)
            {
                headerSeen = true;
            }
            else
            {
                // Returns before any of the body is read, and ReadFrom treats this as the end of
                // input.
                return null;
            }
        }
        // The length code is passed on as read; each decoder hands it to the ReaderStream
        // constructor.
        return DispatchRecord(stream, group, kind, lengthCode);
    }
    
    /// <summary>
    /// Groups 0-5 and 8 switch on the kind. Groups 6, 7 and 9 decode only one or two kinds. An
    /// unknown group returns a bare Pair6 and passes over its body without decoding it.
    /// </summary>
    internal Pair6 DispatchRecord(Stream stream, int group, int kind, int lengthCode)
    {
        // The group field has four bits, so groups 10 to 15 reach the default branch.
        switch (group)
        {
            case 0:
                return ReadCoreRecord(stream, group, kind, lengthCode);
            case 1:
                return ReadGraphicsRecord(stream, group, kind, lengthCode);
            case 2:
                return ReadBrushRecord(stream, group, kind, lengthCode);
            case 3:
                return ReadPenRecord(stream, group, kind, lengthCode);
            case 4:
                return ReadPathRecord(stream, group, kind, lengthCode);
            case 5:
                return ReadFontRecord(stream, group, kind, lengthCode);
            case 6:
                return ReadRowRecord(stream, kind, lengthCode);
            case 7:
                return ReadStringRecord(stream, kind, lengthCode);
            case 8:
                return ReadLookupRecord(stream, kind, lengthCode);
            case 9:
                return ReadKeyRecord(stream, kind, lengthCode);
            default:
            {
                // The default branch uses the same create, ClearState and Dispose sequence as the
                // decoders, with no reads in between. Its Pair6 is never null, so an unknown group
                // lets ReadFrom continue, whereas an undecoded kind inside a known group stops it.
                ReaderStream reader = new ReaderStream(this, stream, lengthCode, true);
                reader.ClearState();
                reader.Dispose();
                return new Pair6(group, kind);
            }
        }
    }
    
    /// <summary>
    /// Group 0 decoder. Reserved kinds, and any kind value without a case, leave record null, which
    /// ends ReadFrom. Every path still runs ClearState and Dispose before returning.
    /// </summary>
    private Pair6 ReadCoreRecord(Stream stream, int group, int kind, int lengthCode)
    {
        // The handler reads the body only through this object, which is created with the same
        // arguments in every decoder.
        ReaderStream reader = new ReaderStream(this, stream, lengthCode, true);
        Pair6 record = null;
        // Casting an int to an enum never fails in C#, so a kind the enum does not name simply
        // matches no case and leaves record null.
        CoreRecordKind recordKind = (CoreRecordKind)kind;
        switch (recordKind)
        {
            case CoreRecordKind.Empty:
                record = new EmptyRecord();
                break;
            case CoreRecordKind.Text:
                record = new TextValue7(reader.ReadString());
                break;
            case CoreRecordKind.Blank:
                record = new BlankRecord();
                break;
            case CoreRecordKind.NamedResource:
                record = new NamedResource(reader.ReadString());
                break;
            case CoreRecordKind.SaveState:
                record = new SaveStateRecord();
                break;
            case CoreRecordKind.RestoreState:
                record = new RestoreStateRecord();
                break;
            case CoreRecordKind.BitText:
                // Uses ReadBitString rather than ReadString, the same call the group 8 lookup
                // kinds use for their names.
                record = new TextValue6(reader.ReadBitString());
                break;
            case CoreRecordKind.Reset:
                record = new ResetRecord();
                break;
            case CoreRecordKind.Clear:
                record = new ClearRecord();
                break;
            case CoreRecordKind.Begin:
                record = new BeginRecord();
                break;
            case CoreRecordKind.Range:
                // Range takes its value from a list reader, not from the length or text readers
                // used elsewhere.
                record = new RangeValue2(reader.CreateListReader().ReadListValue());
                break;
            case CoreRecordKind.End:
                record = new EndRecord();
                break;
            case CoreRecordKind.Open:
                record = new OpenRecord();
                break;
            case CoreRecordKind.Close:
                record = new CloseRecord();
                break;
            case CoreRecordKind.Flush:
                record = new FlushRecord();
                break;
            case CoreRecordKind.Separator:
                record = new SeparatorRecord();
                break;
            case CoreRecordKind.Raw:
                // RawRecord receives the open reader along with the group and kind, so any reading
                // it does happens before ClearState and Dispose below.
                record = new RawRecord(group, kind, reader);
                break;
            case CoreRecordKind.Extension:
                record = ExtensionRecord.Read(reader);
                break;
            case CoreRecordKind.NamedEntry:
            {
                string name;
                string value;
                int index;
                // The body holds name, value and then an integer index read through a text reader.
                // Reading them in another order would assign the fields wrongly.
                name = reader.ReadString();
                value = reader.ReadString();
                index = reader.CreateTextReader().ReadInt32();
                record = new NamedEntry4(name, value, index);
                break;
            }
            case CoreRecordKind.Marker:
                record = new MarkerRecord();
                break;
            case CoreRecordKind.Terminator:
                record = new TerminatorRecord();
                break;
            // These kinds have a case only so they can produce no record; the resulting null ends
            // ReadFrom.
            case CoreRecordKind.Reserved1:
            case CoreRecordKind.Reserved2:
            case CoreRecordKind.Reserved3:
                break;
        }
        // ClearState always runs before Dispose, on every decoder's exit path, including when
        // record is null.
        reader.ClearState();
        reader.Dispose();
        return record;
    }
    
    /// <summary>
    /// Group 1 decoder. Several kinds store a value in the reader's context and then build the
    /// record from the value read back out of the context, not from the raw number.
    /// </summary>
    private Pair6 ReadGraphicsRecord(Stream stream, int group, int kind, int lengthCode)
    {
        ReaderStream reader = new ReaderStream(this, stream, lengthCode, true);
        Pair6 record = null;
        GraphicsRecordKind recordKind = (GraphicsRecordKind)kind;
        switch (recordKind)
        {
            case GraphicsRecordKind.Counter:
                // The length goes straight into the record without touching the context.
                record = new CounterWrapper(reader.CreateLengthReader().ReadLength());
                break;
            case GraphicsRecordKind.Name:
                record = new NameHolder(reader.ReadString());
                break;
            case GraphicsRecordKind.Mode:
                // The integer goes to a writer created from the context, and the record is built
                // from GetMode afterwards. The record therefore carries whatever the writer
                // stored, not necessarily the integer that was read.
                reader.GetContext().CreateWriter().WriteMode(reader.CreateTextReader().ReadInt32());
                record = new SourceWrapper2(reader.GetContext().GetMode());
                break;
            case GraphicsRecordKind.Depth:
                // Same set-then-get pattern, with a length value stored as the context's depth.
                reader.GetContext().SetDepth(reader.CreateLengthReader().ReadLength());
                record = new IndexedElement(reader.GetContext().GetDepth());
                break;
            case GraphicsRecordKind.Format:
            {
                InnerState state;
                // ReadPairKind yields a single InnerState value that is both stored as the context
                // format and wrapped in the record.
                state = reader.ReadPairKind();
                reader.GetContext().SetFormat(state);
                record = new ResultState(state);
                break;
            }
            case GraphicsRecordKind.Width:
                // Width, offset and height each store a length in the context and read it back for
                // their records.
                reader.GetContext().SetWidth(reader.CreateLengthReader().ReadLength());
                record = new IntegerOperand3(reader.GetContext().GetWidth());
                break;
            case GraphicsRecordKind.Offset:
                reader.GetContext().SetOffset(reader.CreateLengthReader().ReadLength());
                record = new ValueHolder10(reader.GetContext().GetOffset());
                break;
            case GraphicsRecordKind.Height:
                reader.GetContext().SetHeight(reader.CreateLengthReader().ReadLength());
                record = new IndexedValue2(reader.GetContext().GetHeight());
                break;
            case GraphicsRecordKind.Quality:
            {
                // Quality comes from the classic reader and follows the same store-then-read-back
                // pattern.
                reader.GetContext().SetQuality(reader.CreateClassicReader().ReadClassicValue());
                record = new BoundedSetting(reader.GetContext().GetQuality());
                break;
            }
            case GraphicsRecordKind.Coordinates:
                record = CoordinateSet.Read(reader);
                break;
            case GraphicsRecordKind.NameArray:
                record = NameStringArray.ReadFrom(reader);
                break;
            case GraphicsRecordKind.Group:
            {
                System.Collections.Generic.List<Pair6> items;
                items = new System.Collections.Generic.List<Pair6>();
                // No item count is stored; the number of items is however many field headers are
                // read before IsAtEnd turns true. An empty body gives an empty array.
                while (!reader.IsAtEnd())
                {
                    items.Add(reader.ReadFieldHeader());
                }
                record = new ElementGroup3(items.ToArray());
                break;
            }
            case GraphicsRecordKind.Strings:
                record = StringList.ReadStrings(reader);
                break;
            case GraphicsRecordKind.EntryTable:
                record = EntryTable8.Read(reader);
                break;
            case GraphicsRecordKind.Segment:
                record = new KindedSegment(reader.CreateTextReader().ReadInt32());
                break;
            case GraphicsRecordKind.Limit:
                reader.GetContext().SetLimit(reader.CreateLengthReader().ReadLength());
                record = new IndexedLayer(reader.GetContext().GetLimit());
                break;
            case GraphicsRecordKind.Line:
            {
                System.Drawing.PointF end;
                System.Drawing.PointF start;
                // The start point is read before the end point, each with a fresh point reader
                // from the same ReaderStream.
                start = reader.CreatePointReader().ReadPoint();
                end = reader.CreatePointReader().ReadPoint();
                record = new LineSegment(start, end);
                break;
            }
            case GraphicsRecordKind.Size:
            {
                int width, height;
                // Width is read before height, and both are lengths.
                width = reader.CreateLengthReader().ReadLength();
                height = reader.CreateLengthReader().ReadLength();
                record = new SizePair(width, height);
                break;
            }
            case GraphicsRecordKind.RenderMode:
                // The integer is cast to RenderMode without a range check, so values outside the
                // enum pass through unchanged.
                record = new RenderModeRecord((RenderMode)reader.CreateTextReader().ReadInt32());
                break;
            // These kinds keep their bodies as RawRecord instead of decoding any fields.
            case GraphicsRecordKind.Unparsed1:
            case GraphicsRecordKind.Unparsed2:
            case GraphicsRecordKind.Unparsed3:
            case GraphicsRecordKind.Unparsed4:
            case GraphicsRecordKind.Unparsed5:
                record = new RawRecord(group, kind, reader);
                break;
        }
        reader.ClearState();
        reader.Dispose();
        return record;
    }
    
    /// <summary>
    /// Group 2 decoder. Palette, AlphaMask and SmaskSource store values through the same context
    /// accessors that ReadFontRecord reads for PaletteItem, Measure and WeightedItem.
    /// </summary>
    private Pair6 ReadBrushRecord(Stream stream, int group, int kind, int lengthCode)
    {
        ReaderStream reader = new ReaderStream(this, stream, lengthCode, true);
        Pair6 record = null;
        BrushRecordKind recordKind = (BrushRecordKind)kind;
        switch (recordKind)
        {
            case BrushRecordKind.Weight:
                // Arguments are evaluated left to right, so the integer weight kind is read
                // through the text reader before ReadFloat reads from the reader's buffer with the
                // 32 passed here.
                record = new WeightedValue2((WeightKind)reader.CreateTextReader().ReadInt32(), ReaderStream.ReadFloat(reader.GetBuffer(), 32));
                break;
            case BrushRecordKind.Encoding:
                // Writes through a context writer and then reads back with GetEncoding, as the
                // Mode kind does in group 1.
                reader.GetContext().CreateWriter().WriteEncoding(reader.CreateTextReader().ReadInt32());
                record = new NodeWrapper6(reader.GetContext().GetEncoding());
                break;
            case BrushRecordKind.Palette:
                // GetPalette here is the same accessor ReadFontRecord uses to create the item
                // reader for PaletteItem.
                reader.GetContext().CreateWriter().WritePalette(reader.CreateTextReader().ReadInt32());
                record = new ResultHolder(reader.GetContext().GetPalette());
                break;
            case BrushRecordKind.AlphaMask:
                // GetAlphaMask is the accessor ReadFontRecord later passes to CreateItemReader for
                // Measure.
                reader.GetContext().CreateWriter().WriteAlphaMask(reader.CreateTextReader().ReadInt32());
                record = new ResourceHolder2(reader.GetContext().GetAlphaMask());
                break;
            case BrushRecordKind.SmaskSource:
                // GetSmaskSource is the accessor ReadFontRecord later passes to CreateItemReader
                // for WeightedItem.
                reader.GetContext().CreateWriter().WriteSmaskSource(reader.CreateTextReader().ReadInt32());
                record = new ItemHolder2(reader.GetContext().GetSmaskSource());
                break;
            case BrushRecordKind.Line:
            {
                System.Drawing.PointF end;
                System.Drawing.PointF start;
                // The start point is read before the end point, as in the Line kinds of groups 1
                // and 3.
                start = reader.CreatePointReader().ReadPoint();
                end = reader.CreatePointReader().ReadPoint();
                record = new LineSegment3(start, end);
                break;
            }
            case BrushRecordKind.Color:
                // Color is read by a table reader, unlike the integer kinds above, which use the
                // text reader.
                record = new ColorMarker(reader.CreateTableReader().ReadTableValue());
                break;
            // These unparsed kinds, like the second run below, keep their bodies raw; Samples,
            // listed between the two runs, is decoded by SampleData.
            case BrushRecordKind.Unparsed1:
            case BrushRecordKind.Unparsed2:
            case BrushRecordKind.Unparsed3:
            case BrushRecordKind.Unparsed4:
            case BrushRecordKind.Unparsed5:
            case BrushRecordKind.Unparsed6:
            case BrushRecordKind.Unparsed7:
            case BrushRecordKind.Unparsed8:
            case BrushRecordKind.Unparsed9:
                record = new RawRecord(group, kind, reader);
                break;
            case BrushRecordKind.Samples:
                record = SampleData.ReadFrom(reader);
                break;
            case BrushRecordKind.Unparsed10:
            case BrushRecordKind.Unparsed11:
            case BrushRecordKind.Unparsed12:
                record = new RawRecord(group, kind, reader);
                break;
        }
        reader.ClearState();
        reader.Dispose();
        return record;
    }
    
    /// <summary>
    /// Group 3 decoder. Its five reserved kinds yield null and end ReadFrom, while its three
    /// unparsed kinds yield RawRecord.
    /// </summary>
    private Pair6 ReadPenRecord(Stream stream, int group, int kind, int lengthCode)
    {
        ReaderStream reader = new ReaderStream(this, stream, lengthCode, true);
        Pair6 record = null;
        PenRecordKind recordKind = (PenRecordKind)kind;
        switch (recordKind)
        {
            case PenRecordKind.Stride:
                // Stride is stored in the context as a length and read back for the record.
                reader.GetContext().SetStride(reader.CreateLengthReader().ReadLength());
                record = new LayerIndex(reader.GetContext().GetStride());
                break;
            case PenRecordKind.Filter:
                // Filter comes from ReadPairMode, while the Format kind of group 1 uses
                // ReadPairKind.
                reader.GetContext().SetFilter(reader.ReadPairMode());
                record = new ContextWrapper(reader.GetContext().GetFilter());
                break;
            case PenRecordKind.View:
                record = ViewFactory2.Create(reader);
                break;
            case PenRecordKind.Flag:
                record = new FlaggedRecord(reader.CreateTextReader().ReadInt32());
                break;
            case PenRecordKind.Line:
            {
                System.Drawing.PointF end;
                System.Drawing.PointF start;
                // Same two-point layout as the other Line kinds, start first.
                start = reader.CreatePointReader().ReadPoint();
                end = reader.CreatePointReader().ReadPoint();
                record = new LineSegment4(start, end);
                break;
            }
            case PenRecordKind.Parent:
                record = new ParentHolder((ParentKind)reader.CreateTextReader().ReadInt32());
                break;
            case PenRecordKind.Geometry:
                // Geometry, Value and Query each read one integer and cast it to QueryDefinition;
                // they differ only in the record type they build.
                record = new GeometryHolder((QueryDefinition)reader.CreateTextReader().ReadInt32());
                break;
            case PenRecordKind.Value:
                record = new ValueRecord2((QueryDefinition)reader.CreateTextReader().ReadInt32());
                break;
            case PenRecordKind.Query:
                record = new QueryWrapper((QueryDefinition)reader.CreateTextReader().ReadInt32());
                break;
            case PenRecordKind.Default:
                record = new DefaultPenRecord();
                break;
            case PenRecordKind.Unparsed1:
            case PenRecordKind.Unparsed2:
                record = new RawRecord(group, kind, reader);
                break;
            case PenRecordKind.Styled:
            {
                int value, style;
                // Both integers come from list readers, and the value is read before the style;
                // only the second integer is cast to StyleKind.
                value = reader.CreateListReader().ReadListValue();
                style = reader.CreateListReader().ReadListValue();
                record = new StyledValue(value, (StyleKind)style);
                break;
            }
            case PenRecordKind.Unparsed3:
                record = new RawRecord(group, kind, reader);
                break;
            case PenRecordKind.Scale:
                // Scale uses the flag reader, as the Scaled, Real and Placement kinds of group 5
                // do.
                record = new ScaleFactor(reader.CreateFlagReader().ReadFlagValue());
                break;
            case PenRecordKind.Reserved1:
            case PenRecordKind.Reserved2:
            case PenRecordKind.Reserved3:
            case PenRecordKind.Reserved4:
            case PenRecordKind.Reserved5:
                break;
        }
        reader.ClearState();
        reader.Dispose();
        return record;
    }
    
    /// <summary>
    /// Group 4 decoder. Fixed-layout shapes read points, doubles and integers in the order coded
    /// here, while the remaining kinds go to static readers that receive the open ReaderStream.
    /// </summary>
    private Pair6 ReadPathRecord(Stream stream, int group, int kind, int lengthCode)
    {
        ReaderStream reader = new ReaderStream(this, stream, lengthCode, true);
        Pair6 record = null;
        PathRecordKind recordKind = (PathRecordKind)kind;
        switch (recordKind)
        {
            case PathRecordKind.Polygon:
                record = PolygonGeometry.FromReader(reader);
                break;
            case PathRecordKind.Polyline:
                record = PolylineShape2.ReadPoints(reader);
                break;
            case PathRecordKind.PointArray:
                record = new PointArrayShape(reader.ReadPoints());
                break;
            case PathRecordKind.Label:
            {
                int flags;
                System.Drawing.PointF position;
                // The body holds the point, then the flags, then the text, even though TextLabel
                // takes the text first. The order of the reads follows the body, not the
                // constructor's argument order.
                position = reader.CreatePointReader().ReadPoint();
                flags = reader.CreateTextReader().ReadInt32();
                record = new TextLabel(reader.ReadString(), position, flags);
                break;
            }
            case PathRecordKind.Annotation:
            {
                double value1, value2;
                System.Drawing.PointF position;
                int flags;
                // Two doubles come first, then the position, flags and text, which is almost the
                // reverse of the constructor's argument order.
                value1 = reader.CreateCharReader().ReadDouble();
                value2 = reader.CreateCharReader().ReadDouble();
                position = reader.CreatePointReader().ReadPoint();
                flags = reader.CreateTextReader().ReadInt32();
                record = new Annotation4(reader.ReadString(), position, flags, value1, value2);
                break;
            }
            case PathRecordKind.TextRun:
            {
                int flags;
                flags = reader.CreateTextReader().ReadInt32();
                record = new TextRun(reader.ReadString(), flags);
                break;
            }
            case PathRecordKind.PointPath:
                record = PointPath2.Read(reader);
                break;
            case PathRecordKind.ItemList:
                record = ItemList.ReadItems(reader);
                break;
            case PathRecordKind.Image:
                record = ImageFrame.Decode(reader);
                break;
            case PathRecordKind.PolygonRecord:
                record = PolygonRecord.Read(reader);
                break;
            case PathRecordKind.Rectangle:
            {
                System.Drawing.PointF corner2;
                System.Drawing.PointF corner1;
                corner1 = reader.CreatePointReader().ReadPoint();
                corner2 = reader.CreatePointReader().ReadPoint();
                record = new RectangleShape(corner1, corner2);
                break;
            }
            case PathRecordKind.Placement:
                // Arguments are evaluated left to right, so the point is read before the double.
                record = new LabelPlacement(reader.CreatePointReader().ReadPoint(), reader.CreateCharReader().ReadDouble());
                break;
            case PathRecordKind.Bezier:
            {
                System.Drawing.PointF point3;
                System.Drawing.PointF point1;
                System.Drawing.PointF point2;
                // The three points are read in order and passed in that same order.
                point1 = reader.CreatePointReader().ReadPoint();
                point2 = reader.CreatePointReader().ReadPoint();
                point3 = reader.CreatePointReader().ReadPoint();
                record = new BezierSegment(point1, point2, point3);
                break;
            }
            case PathRecordKind.CanvasBezier:
            {
                System.Drawing.PointF point3;
                System.Drawing.PointF point1;
                System.Drawing.PointF point2;
                // Same three points as Bezier, followed by a trailing integer cast to Canvas2.
                point1 = reader.CreatePointReader().ReadPoint();
                point2 = reader.CreatePointReader().ReadPoint();
                point3 = reader.CreatePointReader().ReadPoint();
                record = new BezierSegment2(point1, point2, point3, (Canvas2)reader.CreateTextReader().ReadInt32());
                break;
            }
            case PathRecordKind.Margins:
            {
                System.Drawing.PointF origin;
                double value1, value2, value3, value4, value5;
                // Margins and TextBounds share one layout of a point followed by five doubles;
                // TextBounds then reads one more integer as Canvas2.
                origin = reader.CreatePointReader().ReadPoint();
                value1 = reader.CreateCharReader().ReadDouble();
                value2 = reader.CreateCharReader().ReadDouble();
                value3 = reader.CreateCharReader().ReadDouble();
                value4 = reader.CreateCharReader().ReadDouble();
                value5 = reader.CreateCharReader().ReadDouble();
                record = new PageMargins3(origin, value1, value2, value3, value4, value5);
                break;
            }
            case PathRecordKind.TextBounds:
            {
                System.Drawing.PointF origin;
                double value1, value2, value3, value4, value5;
                origin = reader.CreatePointReader().ReadPoint();
                value1 = reader.CreateCharReader().ReadDouble();
                value2 = reader.CreateCharReader().ReadDouble();
                value3 = reader.CreateCharReader().ReadDouble();
                value4 = reader.CreateCharReader().ReadDouble();
                value5 = reader.CreateCharReader().ReadDouble();
                record = new TextBlockBounds(origin, value1, value2, value3, value4, value5, (Canvas2)reader.CreateTextReader().ReadInt32());
                break;
            }
            case PathRecordKind.PathGeometry:
            {
                System.Drawing.PointF point1, point2, point3;
                point1 = reader.CreatePointReader().ReadPoint();
                point2 = reader.CreatePointReader().ReadPoint();
                point3 = reader.CreatePointReader().ReadPoint();
                record = new PathGeometry(point1, point2, point3);
                break;
            }
            case PathRecordKind.Curve:
            {
                System.Drawing.PointF point1, point2, point3;
                double value1, value2, value3, value4;
                // Curve and Callout share a layout of three points followed by four doubles;
                // Callout adds a trailing Canvas2 integer.
                point1 = reader.CreatePointReader().ReadPoint();
                point2 = reader.CreatePointReader().ReadPoint();
                point3 = reader.CreatePointReader().ReadPoint();
                value1 = reader.CreateCharReader().ReadDouble();
                value2 = reader.CreateCharReader().ReadDouble();
                value3 = reader.CreateCharReader().ReadDouble();
                value4 = reader.CreateCharReader().ReadDouble();
                record = new BezierCurve(point1, point2, point3, value1, value2, value3, value4);
                break;
            }
            case PathRecordKind.Callout:
            {
                System.Drawing.PointF point1, point2, point3;
                double value1, value2, value3, value4;
                point1 = reader.CreatePointReader().ReadPoint();
                point2 = reader.CreatePointReader().ReadPoint();
                point3 = reader.CreatePointReader().ReadPoint();
                value1 = reader.CreateCharReader().ReadDouble();
                value2 = reader.CreateCharReader().ReadDouble();
                value3 = reader.CreateCharReader().ReadDouble();
                value4 = reader.CreateCharReader().ReadDouble();
                record = new CalloutShape(point1, point2, point3, value1, value2, value3, value4, (Canvas2)reader.CreateTextReader().ReadInt32());
                break;
            }
            case PathRecordKind.Embedded:
                // RawRecord gets literal numbers here instead of the group and kind parameters;
                // the group is 4 on this path either way.
                record = new RawRecord(4, 20, reader);
                break;
            case PathRecordKind.EmptyPath:
                // EmptyPath reads nothing from the body.
                record = new EmptyPath();
                break;
            case PathRecordKind.Patch:
                record = PatchCoordinates.FromSource(reader);
                break;
            case PathRecordKind.Lights:
                record = LightPoints.Create(reader);
                break;
            case PathRecordKind.Skipped:
                record = PayloadSkipper.Skip(reader);
                break;
            case PathRecordKind.Unparsed1:
                record = new RawRecord(group, kind, reader);
                break;
            case PathRecordKind.BezierPath:
                record = BezierPath.Read(reader);
                break;
            case PathRecordKind.Unparsed2:
            case PathRecordKind.Unparsed3:
                record = new RawRecord(group, kind, reader);
                break;
            case PathRecordKind.Shape:
                record = ShapeRecord.Read(reader);
                break;
        }
        reader.ClearState();
        reader.Dispose();
        return record;
    }
    
    /// <summary>
    /// Group 5 decoder. Most kinds read one value with a particular reader and wrap it, and three
    /// kinds create their item reader from a value held in the reader's context.
    /// </summary>
    private Pair6 ReadFontRecord(Stream stream, int group, int kind, int lengthCode)
    {
        ReaderStream reader = new ReaderStream(this, stream, lengthCode, true);
        Pair6 record = null;
        FontRecordKind recordKind = (FontRecordKind)kind;
        switch (recordKind)
        {
            case FontRecordKind.Size:
                record = new SizedValue(reader.CreateLengthReader().ReadLength());
                break;
            case FontRecordKind.Style:
                record = new StyleSource(reader.CreateListReader().ReadListValue());
                break;
            case FontRecordKind.PaletteItem:
                // The item reader is created from GetPalette, the accessor that Palette records in
                // group 2 write through. The reader used here therefore depends on that context
                // value at the time this record is read.
                record = new PaletteItem(reader.CreateItemReader(reader.GetContext().GetPalette()).ReadItem());
                break;
            case FontRecordKind.Symbol:
                record = SymbolReference.Create(reader);
                break;
            case FontRecordKind.GridCell:
                record = new GridCell2(reader.CreateLengthReader().ReadLength());
                break;
            case FontRecordKind.Marker:
                record = new LayerCommand((MarkerShape)reader.CreateListReader().ReadListValue());
                break;
            case FontRecordKind.Measure:
                // Measure uses the alpha mask value in the same way, and WeightedItem below uses
                // the smask source value.
                record = new Measure(reader.CreateItemReader(reader.GetContext().GetAlphaMask()).ReadItem());
                break;
            case FontRecordKind.Node:
                record = NodeWrapper3.Create(reader);
                break;
            case FontRecordKind.Block:
                record = new SizedBlock(reader.CreateLengthReader().ReadLength());
                break;
            case FontRecordKind.IndexedBlock:
                record = new IndexedBlock(reader.CreateListReader().ReadListValue());
                break;
            case FontRecordKind.Layout:
                // Layout follows the write-then-read-back pattern of the Mode kind in group 1.
                reader.GetContext().CreateWriter().WriteLayout(reader.CreateTextReader().ReadInt32());
                record = new ThemeHolder(reader.GetContext().GetLayout());
                break;
            case FontRecordKind.Scaled:
                record = new ScaledValue(reader.CreateFlagReader().ReadFlagValue());
                break;
            case FontRecordKind.Real:
                record = new RealOperand(reader.CreateFlagReader().ReadFlagValue());
                break;
            case FontRecordKind.StreamRef:
                record = StreamRefFactory.Create(reader);
                break;
            case FontRecordKind.Weight:
                record = new WeightedValue3(reader.CreateCharReader().ReadDouble());
                break;
            case FontRecordKind.Bounds:
            {
                double value1, value2, value3, value4;
                // The four doubles are read in order and passed to BoundingBox3 in that same
                // order.
                value1 = reader.CreateCharReader().ReadDouble();
                value2 = reader.CreateCharReader().ReadDouble();
                value3 = reader.CreateCharReader().ReadDouble();
                value4 = reader.CreateCharReader().ReadDouble();
                record = new BoundingBox3(value1, value2, value3, value4);
                break;
            }
            case FontRecordKind.Direction:
                record = new SourceAdapter((Direction5)reader.CreateTextReader().ReadInt32());
                break;
            case FontRecordKind.Placement:
            {
                int alignment;
                VerticalAlignment2 vertical;
                double x, y;
                // The body holds horizontal alignment, vertical alignment, then x and y. The
                // alignment stays an int until it is cast to TextAlignment5 in the constructor
                // call.
                alignment = reader.CreateTextReader().ReadInt32();
                vertical = (VerticalAlignment2)reader.CreateTextReader().ReadInt32();
                x = reader.CreateFlagReader().ReadFlagValue();
                y = reader.CreateFlagReader().ReadFlagValue();
                record = new Placement2((TextAlignment5)alignment, vertical, x, y);
                break;
            }
            case FontRecordKind.Error:
                record = new CodedError(reader.CreateListReader().ReadListValue());
                break;
            case FontRecordKind.Bounded:
                record = new BoundedWrapper(reader.CreateListReader().ReadListValue());
                break;
            case FontRecordKind.Ordinal:
                record = new OrdinalHolder(reader.CreateLengthReader().ReadLength());
                break;
            case FontRecordKind.FillReference:
                record = new ReferenceHolder((FillStyle3)reader.CreateTextReader().ReadInt32());
                break;
            case FontRecordKind.Property:
                record = PropertyValue2.Read(reader);
                break;
            case FontRecordKind.Resource:
                record = new ResourceHolder((Resource)reader.CreateListReader().ReadListValue());
                break;
            case FontRecordKind.IndexShape:
                record = new IndexShape(reader.CreateListReader().ReadListValue());
                break;
            case FontRecordKind.Range:
                record = new RangeValue(reader.CreateLengthReader().ReadLength());
                break;
            case FontRecordKind.LineItem:
                record = new LineItem(reader.CreateLengthReader().ReadLength());
                break;
            case FontRecordKind.WeightedItem:
                record = new WeightedItem2(reader.CreateItemReader(reader.GetContext().GetSmaskSource()).ReadItem());
                break;
            case FontRecordKind.ResultToken:
                record = ResultToken.Create(reader);
                break;
            case FontRecordKind.FlaggedRange:
                record = new FlaggedRange(reader.CreateTextReader().ReadInt32());
                break;
            case FontRecordKind.Point:
                record = new PointValue5(reader.CreatePointReader().ReadPoint());
                break;
            case FontRecordKind.PixelGrid:
                record = PixelGrid.Load(reader);
                break;
            case FontRecordKind.Margins:
                record = Margins4.Create(reader);
                break;
            case FontRecordKind.Palette:
                record = ColorPalette2.Read(reader);
                break;
            case FontRecordKind.EntryTable:
                record = EntryTable11.ParseTable(reader);
                break;
            case FontRecordKind.Unparsed1:
                // RawRecord gets literal numbers here, as it does for Unparsed5 below, rather than
                // the parameters.
                record = new RawRecord(5, 36, reader);
                break;
            case FontRecordKind.PairedCaps:
            {
                int lineCap;
                int dashCap;
                // PairedCaps and LayerCaps read the same two list values with the same casts; only
                // the record type differs.
                lineCap = reader.CreateListReader().ReadListValue();
                dashCap = reader.CreateListReader().ReadListValue();
                record = new PairedRecord2((LineCapKind)lineCap, (DashCapKind)dashCap);
                break;
            }
            case FontRecordKind.Payload:
                // Payload and PayloadAlt decode identically into ValueHolder14.
                record = new ValueHolder14((Payload2)reader.CreateTextReader().ReadInt32());
                break;
            case FontRecordKind.Unparsed2:
            case FontRecordKind.Unparsed3:
            case FontRecordKind.Unparsed4:
                record = new RawRecord(group, kind, reader);
                break;
            case FontRecordKind.TypedSource:
                record = new TypedSource((SourceKind)reader.CreateTextReader().ReadInt32());
                break;
            case FontRecordKind.Unparsed5:
                record = new RawRecord(5, 43, reader);
                break;
            case FontRecordKind.LayerCaps:
            {
                int lineCap;
                int dashCap;
                lineCap = reader.CreateListReader().ReadListValue();
                dashCap = reader.CreateListReader().ReadListValue();
                record = new LayerCommand2((LineCapKind)lineCap, (DashCapKind)dashCap);
                break;
            }
            case FontRecordKind.PayloadAlt:
                record = new ValueHolder14((Payload2)reader.CreateTextReader().ReadInt32());
                break;
            case FontRecordKind.Unparsed6:
            case FontRecordKind.Unparsed7:
            case FontRecordKind.Unparsed8:
            case FontRecordKind.Unparsed9:
            case FontRecordKind.Unparsed10:
            case FontRecordKind.Unparsed11:
                record = new RawRecord(group, kind, reader);
                break;
        }
        reader.ClearState();
        reader.Dispose();
        return record;
    }
    
    /// <summary>
    /// Group 6 decoder. It decodes only kind 1, and any other kind returns null and ends ReadFrom,
    /// with the body still going through ClearState and Dispose.
    /// </summary>
    private Pair6 ReadRowRecord(Stream stream, int kind, int lengthCode)
    {
        ReaderStream reader = new ReaderStream(this, stream, lengthCode, true);
        Pair6 record = null;
        if (kind == 1)
        {
            record = RowState.Create(reader);
        }
        reader.ClearState();
        reader.Dispose();
        return record;
    }
    
    /// <summary>
    /// Group 7 decoder. It recognises two kinds, each an integer followed by a string; Coded reads
    /// the integer with the text reader and NamedDestination with the length reader. Any other kind
    /// returns null.
    /// </summary>
    private Pair6 ReadStringRecord(Stream stream, int kind, int lengthCode)
    {
        ReaderStream reader = new ReaderStream(this, stream, lengthCode, true);
        Pair6 record = null;
        StringRecordKind recordKind = (StringRecordKind)kind;
        if (recordKind == StringRecordKind.Coded)
        {
            // The code has to be read before the text, because that is their order in the body.
            int code = reader.CreateTextReader().ReadInt32();
            string text = reader.ReadString();
            record = new CodedRecord(code, text);
        }
        else if (recordKind == StringRecordKind.NamedDestination)
        {
            // A length precedes the name here, in contrast with the text-reader integer of Coded.
            int length = reader.CreateLengthReader().ReadLength();
            string name = reader.ReadString();
            record = new NamedDestination2(length, name);
        }
        reader.ClearState();
        reader.Dispose();
        return record;
    }
    
    /// <summary>
    /// Group 8 decoder. Priority and PriorityAlt decode the same way into NamedPriority, and every
    /// kind with a name reads it through ReadBitString.
    /// </summary>
    private Pair6 ReadLookupRecord(Stream stream, int kind, int lengthCode)
    {
        ReaderStream reader = new ReaderStream(this, stream, lengthCode, true);
        Pair6 record = null;
        LookupRecordKind recordKind = (LookupRecordKind)kind;
        switch (recordKind)
        {
            case LookupRecordKind.Layer:
                record = LayerInfo.FromRecord(reader);
                break;
            case LookupRecordKind.Pairs:
                record = PairCollection.ReadPairs(reader);
                break;
            case LookupRecordKind.Wrapped:
                record = new WrappedSource((WrappedKind)reader.CreateTextReader().ReadInt32());
                break;
            case LookupRecordKind.Priority:
            {
                string name;
                int priority;
                // The name comes before the priority in the body.
                name = reader.ReadBitString();
                priority = reader.CreateLengthReader().ReadLength();
                record = new NamedPriority(name, priority);
                break;
            }
            case LookupRecordKind.Count:
            {
                string label;
                int count;
                label = reader.ReadBitString();
                // The count is read by the text reader, while the priority and index kinds use the
                // length reader.
                count = reader.CreateTextReader().ReadInt32();
                record = new LabeledCount(label, count);
                break;
            }
            case LookupRecordKind.PriorityAlt:
            {
                string name;
                int priority;
                name = reader.ReadBitString();
                priority = reader.CreateLengthReader().ReadLength();
                record = new NamedPriority(name, priority);
                break;
            }
            case LookupRecordKind.Index:
            {
                string name;
                int index;
                // Index has the same layout as Priority but builds a NamedIndex2.
                name = reader.ReadBitString();
                index = reader.CreateLengthReader().ReadLength();
                record = new NamedIndex2(name, index);
                break;
            }
        }
        reader.ClearState();
        reader.Dispose();
        return record;
    }
    
    /// <summary>
    /// Group 9 decoder. It decodes only kind 1, a key string followed by a value string; other
    /// kinds return null.
    /// </summary>
    private Pair6 ReadKeyRecord(Stream stream, int kind, int lengthCode)
    {
        ReaderStream reader = new ReaderStream(this, stream, lengthCode, true);
        Pair6 record = null;
        if (kind == 1)
        {
            string key;
            string value;
            key = reader.ReadString();
            value = reader.ReadString();
            record = new ResourceKey3(key, value);
        }
        // Cleanup also runs for unmatched kinds, before null is returned.
        reader.ClearState();
        reader.Dispose();
        return record;
    }
}
