/*
 * Decodes a binary stream of one-byte operator codes into graphics objects and passes the objects
 * they collect to the host's object store. ReadHeader reads the header line and sets the static
 * byte order, which CreateReader then uses to build the reader that ReadElements consumes. Within
 * the stream, value codes set m_Operand, attribute codes tag it and push it on ElementStack, and
 * element codes create an object from the InstanceObjects map and hand it that stack. Embedded
 * data goes to the current object. The current object is flushed when the next element starts,
 * when code 27 appears and at end of stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

internal sealed class GraphDecoder : ResourceLoader9
{
    #region Variables

    /// <summary>
    /// First space- or tab-separated token of the header line, set by ReadHeader.
    /// </summary>
    protected internal String m_strType;

    /// <summary>
    /// Second header token, parsed with Int32.Parse, which throws FormatException if the token is
    /// not a number.
    /// </summary>
    protected internal Int32 m_iSubType;

    /// <summary>
    /// Third header token, parsed the same way as m_iSubType.
    /// </summary>
    protected internal Int32 m_iSubTypeExt;
    #endregion

    /// <summary>
    /// Maps element codes to the types BeginElement instantiates. Each type needs a public
    /// parameterless constructor for Activator.CreateInstance and must cast to GraphicsObjectBase.
    /// </summary>
    protected internal IDictionary<Int32, Type> InstanceObjects;

    #region Fields

    /// <summary>
    /// Operands that ReadAttribute has tagged since the last element code. BeginElement hands them
    /// to the new object and then clears the stack, so attributes apply only to the element that
    /// follows them.
    /// </summary>
    protected internal Stack<NodeBinding2> ElementStack;

    /// <summary>
    /// Most recent value read by ReadNumericValue. ReadAttribute needs it to be set and throws if
    /// it is null.
    /// </summary>
    protected internal NodeBinding2 m_Operand;

    /// <summary>
    /// Object built for the latest element code. It is null when the code has no registered type,
    /// and ReadEmbeddedData then reads the data and drops it.
    /// </summary>
    protected internal GraphicsObjectBase m_CurrentObject;
    #endregion

    /// <summary>
    /// Creates the stack and fills the type map before any element code is read.
    /// </summary>
    public GraphDecoder(DocumentLoader2 loader) : base(loader)
    {
        ElementStack = new Stack<NodeBinding2>();
        RegisterTypes();
    }

    /// <summary>
    /// Static, so it is shared by all decoders: the last ReadHeader call sets the byte order for
    /// every later CreateReader and ReadFloatArray call.
    /// </summary>
    public static ByteOrder Mode = ByteOrder.LittleEndian;

    /// <summary>
    /// Element codes that produced no object, added under ResourceLoader9.syncRoot because the list
    /// is shared by all instances.
    /// </summary>
    private static IList<Int32> locker = new List<Int32>();

    public static void SyncPendingCount()
    {
        lock (ResourceLoader9.syncRoot)
        {
            _ = locker.Count;
        }
    }

    /// <summary>
    /// The header is one encoding byte, one skipped byte, then a text line that ends at a line
    /// feed, a carriage return or the end of the stream. Each byte is cast straight to a Char. For
    /// a line "A 3 1" this sets m_strType "A", m_iSubType 3 and m_iSubTypeExt 1. The method returns
    /// the static Mode.
    /// </summary>
    public ByteOrder ReadHeader(Stream istream)
    {
        Int32 temp = 0;
        StringBuilder builder = new StringBuilder();
        try
        {
            Int32 c = istream.ReadByte();
            // Code 41 selects little-endian and code 40 big-endian. Any other value prints a
            // message and leaves Mode as it was.
            HandleEncodingParam(c);
            istream.ReadByte();

            for (temp = istream.ReadByte(); (temp != '\n') && (temp != '\r') && (temp != -1); temp = istream.ReadByte())
            {
                builder.Append((Char)temp);
            }
        }
        catch (IOException e)
        {
            // After an IOException the error is reported and the text read so far is still
            // tokenized below.
            HandleError(e);
        }

        Tokenizer tok = new Tokenizer(builder.ToString(), " \t");
        m_strType = tok.NextToken();
        m_iSubType = Int32.Parse(tok.NextToken());
        m_iSubTypeExt = Int32.Parse(tok.NextToken());

        return Mode;
    }

    /// <summary>
    /// This decoder reads only through ReadElements; this entry point always throws
    /// NotSupportedException.
    /// </summary>
    public override Boolean ReadBlock(Int32 type, Stream stream)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581201865));
    }

    /// <summary>
    /// Dispatches each operator byte by range until code 27 or the end of the stream. A truncated
    /// value raises EndOfStreamException, an IOException, which is reported through HandleError.
    /// Exceptions of other types, such as a bad count type or an attribute with no operand, reach
    /// the caller. The method returns true on every path that returns.
    /// </summary>
    public Boolean ReadElements(BinaryReader istream)
    {
        try
        {
            // Operator codes are read from the base stream, which returns -1 at end of stream and
            // ends the loop; the current object is then flushed as for code 27.
            Int32 opcode = istream.BaseStream.ReadByte();

            while (opcode != -1)
            {
                switch (opcode)
                {
                    // Code 27 ends this block. The current object is flushed, and the stream is
                    // moved back one byte so the code 27 byte is read again by whatever reads
                    // next.
                    case 27:
                        HandleDone();
                        istream.BaseStream.Seek(-1L, SeekOrigin.Current);
                        return true;

                    // Element codes: every key in InstanceObjects lies in 65–191, so a key outside
                    // this range would never be looked up.
                    case >= 65 and <= 191:
                        BeginElement(opcode);
                        break;

                    // Value codes; a code that matches no branch in ReadNumericValue leaves
                    // m_Operand unchanged.
                    case >= 192 and <= 247:
                        ReadNumericValue(opcode, istream);
                        break;

                    case >= 248 and <= 249:
                        ReadAttribute(opcode, istream);
                        break;

                    case >= 250 and <= 251:
                        ReadEmbeddedData(opcode, istream);
                        break;

                    // Codes below 65 other than 27, and codes above 251, are skipped, along with
                    // nothing else.
                    default:
                        break;
                }

                opcode = istream.BaseStream.ReadByte();
            }

            // Reached only at end of stream, which flushes the last object in the same way as code
            // 27.
            HandleDone();
        }
        catch (IOException e)
        {
            HandleError(e);
        }
        catch (UnauthorizedAccessException e)
        {
            HandleError(e);
        }
        catch (ThreadInterruptedException e)
        {
            HandleError(e);
        }

        return true;
    }

    /// <summary>
    /// Flushes the previous object, then builds a new one from the type map and gives it the tagged
    /// operands. The whole step runs under a lock on this instance.
    /// </summary>
    protected internal void BeginElement(Int32 opcode)
    {
        lock (this)
        {
            HandleDone();
            m_CurrentObject = null;
            // A registered type that is not a GraphicsObjectBase makes the cast throw
            // InvalidCastException.
            if (InstanceObjects.ContainsKey(opcode))
            {
                Object o = Activator.CreateInstance(InstanceObjects[opcode]);
                if (o != null)
                {
                    GraphicsObjectBase element = (GraphicsObjectBase)o;
                    element.HandleMark(ElementStack);
                    m_CurrentObject = element;
                }
            }

            // Codes with no registered type are recorded in the shared list instead of failing.
            if (m_CurrentObject == null)
            {
                lock (ResourceLoader9.syncRoot)
                {
                    locker.Add(opcode);
                }
            }

            // The stack is cleared even when no object was built, so attributes given before an
            // unknown element code are dropped.
            ElementStack.Clear();
        }
    }

    /// <summary>
    /// Compares the code with the value DataTypeNames.GetDataSize returns for each AttributeType
    /// and reads that many values with the given reader, whose byte order CreateReader chose. Array
    /// forms read a count first through ReadCount. Box forms read four values in the order xMin,
    /// yMin, xMax, yMax into left, top, right and bottom. XY forms read two values. The result
    /// replaces m_Operand.
    /// </summary>
    protected internal void ReadNumericValue(Int32 opcode, BinaryReader istream)
    {
        if (opcode == DataTypeNames.GetDataSize(AttributeType.REAL32))
        {
            FloatOperand2 data = new FloatOperand2();
            Single val = istream.ReadSingle();
            data.SetFloatValue(val);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.REAL32_ARRAY))
        {
            FloatArrayNode data = new FloatArrayNode();
            Int32 count = ReadCount(istream);
            Single[] val = new Single[count];
            for (Int32 i = 0; i < count; i++)
            {
                val[i] = istream.ReadSingle();
            }

            data.SetValues(val);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.REAL32_BOX))
        {
            Padding2 data = new Padding2();
            Single xMin = istream.ReadSingle();
            Single yMin = istream.ReadSingle();
            Single xMax = istream.ReadSingle();
            Single yMax = istream.ReadSingle();
            data.SetLeft(xMin);
            data.SetTop(yMin);
            data.SetRight(xMax);
            data.SetBottom(yMax);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.REAL32_XY))
        {
            Point2Node data = new Point2Node();
            Single x = istream.ReadSingle();
            Single y = istream.ReadSingle();
            data.SetX(x);
            data.SetY(y);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.SINT16))
        {
            IntegerNode data = new IntegerNode(AttributeType.SINT16);
            // ReadInt16 sign-extends, so the bytes FF FF in little-endian order give -1.
            Int32 val = istream.ReadInt16();
            data.SetValue(val);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.SINT16_ARRAY))
        {
            IntArrayNode data = new IntArrayNode(AttributeType.SINT16_ARRAY);
            Int32 count = ReadCount(istream);
            Int32[] val = new Int32[count];
            for (Int32 i = 0; i < count; i++)
            {
                val[i] = istream.ReadInt16();
            }

            data.SetValues(val);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.SINT16_BOX))
        {
            Margins data = new Margins(AttributeType.SINT16_BOX);
            Int32 xMin = istream.ReadInt16();
            Int32 yMin = istream.ReadInt16();
            Int32 xMax = istream.ReadInt16();
            Int32 yMax = istream.ReadInt16();
            data.Left(xMin);
            data.Top(yMin);
            data.Right(xMax);
            data.Bottom(yMax);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.SINT16_XY))
        {
            SliceNode data = new SliceNode(AttributeType.SINT16_XY);
            Int32 x = istream.ReadInt16();
            Int32 y = istream.ReadInt16();
            data.SetStart(x);
            data.SetEnd(y);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.SINT32))
        {
            IntegerNode data = new IntegerNode(AttributeType.SINT32);
            Int32 val = istream.ReadInt32();
            data.SetValue(val);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.SINT32_ARRAY))
        {
            IntArrayNode data = new IntArrayNode(AttributeType.SINT32_ARRAY);
            Int32 count = ReadCount(istream);
            Int32[] val = new Int32[count];
            for (Int32 i = 0; i < count; i++)
            {
                val[i] = istream.ReadInt32();
            }

            data.SetValues(val);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.SINT32_BOX))
        {
            Margins data = new Margins(AttributeType.SINT32_BOX);
            Int32 xMin = istream.ReadInt32();
            Int32 yMin = istream.ReadInt32();
            Int32 xMax = istream.ReadInt32();
            Int32 yMax = istream.ReadInt32();
            data.Left(xMin);
            data.Top(yMin);
            data.Right(xMax);
            data.Bottom(yMax);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.SINT32_XY))
        {
            SliceNode data = new SliceNode(AttributeType.SINT32_XY);
            Int32 x = istream.ReadInt32();
            Int32 y = istream.ReadInt32();
            data.SetStart(x);
            data.SetEnd(y);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.UBYTE))
        {
            IntegerNode data = new IntegerNode(AttributeType.UBYTE);
            // The unsigned forms keep their full range in an Int32: one byte gives 0–255 and two
            // bytes give 0–65535.
            Int32 val = istream.ReadByte();
            data.SetValue(val);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.UBYTE_ARRAY))
        {
            BinaryNode2 data = new BinaryNode2(AttributeType.UBYTE_ARRAY);
            Int32 count = ReadCount(istream);
            Byte[] val = new Byte[count];
            for (Int32 i = 0; i < count; i++)
            {
                val[i] = istream.ReadByte();
            }

            data.SetData(val);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.UBYTE_BOX))
        {
            Margins data = new Margins(AttributeType.UBYTE_BOX);
            Int32 xMin = istream.ReadByte();
            Int32 yMin = istream.ReadByte();
            Int32 xMax = istream.ReadByte();
            Int32 yMax = istream.ReadByte();
            data.Left(xMin);
            data.Top(yMin);
            data.Right(xMax);
            data.Bottom(yMax);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.UBYTE_XY))
        {
            SliceNode data = new SliceNode(AttributeType.UBYTE_XY);
            Int32 x = istream.ReadByte();
            Int32 y = istream.ReadByte();
            data.SetStart(x);
            data.SetEnd(y);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.UINT16))
        {
            IntegerNode data = new IntegerNode(AttributeType.UINT16);
            Int32 val = istream.ReadUInt16();
            data.SetValue(val);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.UINT16_ARRAY))
        {
            IntArrayNode data = new IntArrayNode(AttributeType.UINT16_ARRAY);
            Int32 count = ReadCount(istream);
            Int32[] val = new Int32[count];
            for (Int32 i = 0; i < count; i++)
            {
                val[i] = istream.ReadUInt16();
            }

            data.SetValues(val);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.UINT16_BOX))
        {
            Margins data = new Margins(AttributeType.UINT16_BOX);
            Int32 llx = istream.ReadUInt16();
            Int32 lly = istream.ReadUInt16();
            Int32 urx = istream.ReadUInt16();
            Int32 ury = istream.ReadUInt16();
            data.Left(llx);
            data.Top(lly);
            data.Right(urx);
            data.Bottom(ury);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.UINT16_XY))
        {
            SliceNode data = new SliceNode(AttributeType.UINT16_XY);
            Int32 x = istream.ReadUInt16();
            Int32 y = istream.ReadUInt16();
            data.SetStart(x);
            data.SetEnd(y);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.UINT32))
        {
            IntegerNode data = new IntegerNode(AttributeType.UINT32);
            // The unchecked cast wraps values above Int32.MaxValue, so 0xFFFFFFFF is stored as -1.
            Int32 val = unchecked((Int32)istream.ReadUInt32());
            data.SetValue(val);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.UINT32_ARRAY))
        {
            IntArrayNode data = new IntArrayNode(AttributeType.UINT32_ARRAY);
            Int32 count = ReadCount(istream);
            Int32[] val = new Int32[count];
            for (Int32 i = 0; i < count; i++)
            {
                val[i] = unchecked((Int32)istream.ReadUInt32());
            }

            data.SetValues(val);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.UINT32_BOX))
        {
            Margins data = new Margins(AttributeType.UINT32_BOX);
            Int32 xMin = unchecked((Int32)istream.ReadUInt32());
            Int32 yMin = unchecked((Int32)istream.ReadUInt32());
            Int32 xMax = unchecked((Int32)istream.ReadUInt32());
            Int32 yMax = unchecked((Int32)istream.ReadUInt32());
            data.Left(xMin);
            data.Top(yMin);
            data.Right(xMax);
            data.Bottom(yMax);
            m_Operand = data;
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.UINT32_XY))
        {
            SliceNode data = new SliceNode(AttributeType.UINT32_XY);
            Int32 x = unchecked((Int32)istream.ReadUInt32());
            Int32 y = unchecked((Int32)istream.ReadUInt32());
            data.SetStart(x);
            data.SetEnd(y);
            m_Operand = data;
        }
    }

    /// <summary>
    /// Reads a type byte and then a count of that size. With the UBYTE code followed by the byte 5,
    /// the count is 5. The count is at most 255 in one byte and 65535 in two, so it is never
    /// negative.
    /// </summary>
    protected internal static Int32 ReadCount(BinaryReader istream)
    {
        Int32 type = istream.ReadByte();
        Int32 count = 0;
        if (type == DataTypeNames.GetDataSize(AttributeType.UBYTE))
        {
            count = istream.ReadByte();
        }
        else if (type == DataTypeNames.GetDataSize(AttributeType.UINT16))
        {
            count = istream.ReadUInt16();
        }
        else
        {
            // Any other type byte throws, giving the byte in hexadecimal.
            throw new Exception("BitstreamReader.ReadCount: Invalid type " + Convert.ToString(type, 16));
        }

        return count;
    }

    /// <summary>
    /// Reads a one- or two-byte attribute code, maps it to a PclParameter with FlagMapping.Lookup,
    /// links that parameter to the last operand and pushes the operand for the next element.
    /// </summary>
    protected internal void ReadAttribute(Int32 opcode, BinaryReader istream)
    {
        if (m_Operand == null)
        {
            throw new InvalidOperationException("HandleOperatorTagSingleAttr: no last PVResult to have an attribute added.");
        }

        Int32 val = 0;
        if (opcode == DataTypeNames.GetDataSize(AttributeType.ATTR_UBYTE))
        {
            val = istream.ReadByte();
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.ATTR_UINT16))
        {
            val = istream.ReadUInt16();
        }
        else
        {
            throw new Exception("BitstreamReader.HandleOperatorTagSingleAttr: Invalid attribute code " + Convert.ToString(opcode, 16));
        }

        PclParameter stag = FlagMapping.Lookup(val);
        m_Operand.SetLink(stag);
        // m_Operand is not cleared after it is pushed, so it stays the target for any further
        // attribute codes until a new value is read.
        ElementStack.Push(m_Operand);
    }

    /// <summary>
    /// Reads a length and then that many bytes, and gives the bytes to the current object if there
    /// is one. The bytes are consumed even without an object, so the next operator code lines up.
    /// </summary>
    protected internal void ReadEmbeddedData(Int32 opcode, BinaryReader istream)
    {
        Int32 size = ReadEmbeddedLength(opcode, istream);
        // A four-byte length above Int32.MaxValue wraps to a negative number in ReadEmbeddedLength
        // and is rejected here.
        if (size < 0)
        {
            throw new IOException("BitstreamReader.ReadEmbeddedData: Invalid embedded data length " + size);
        }

        Stream baseStream = istream.BaseStream;
        // On a seekable stream the length is capped to the bytes left. With Length 100, Position
        // 90 and size 20, only 10 bytes are read.
        if (baseStream.CanSeek)
        {
            Int64 remaining = baseStream.Length - baseStream.Position;
            if (remaining < size)
            {
                size = (Int32)Math.Max(0L, remaining);
            }
        }

        Byte[] data = istream.ReadBytes(size);
        if (m_CurrentObject != null)
        {
            m_CurrentObject.SetBytes(data);
        }
    }

    /// <summary>
    /// The one-byte form gives 0–255. The four-byte form is cast unchecked to Int32, and
    /// ReadEmbeddedData checks the sign.
    /// </summary>
    protected internal static Int32 ReadEmbeddedLength(Int32 opcode, BinaryReader istream)
    {
        Int32 count = 0;
        if (opcode == DataTypeNames.GetDataSize(AttributeType.EMBEDDED_DATA_BYTE))
        {
            count = istream.ReadByte();
        }
        else if (opcode == DataTypeNames.GetDataSize(AttributeType.EMBEDDED_DATA))
        {
            count = unchecked((Int32)istream.ReadUInt32());
        }
        else
        {
            throw new Exception("BitstreamReader.ReadDataSize: Invalid size type " + Convert.ToString(opcode, 16));
        }

        return count;
    }

    /// <summary>
    /// Builds the element-code table that BeginElement uses and replaces any earlier map. Each code
    /// has one type; keys are unique, because a duplicate key in a collection initializer throws
    /// ArgumentException.
    /// </summary>
    internal override void RegisterTypes()
    {
        InstanceObjects = new Dictionary<Int32, Type>
        {
            { 73, typeof(DefaultNamespaceHandler) },
            { 72, typeof(SourceBinding2) },
            { 96, typeof(TerminatorRule) },
            { 97, typeof(ScriptVisitor) },
            { 148, typeof(ObjectTypeOperator) },
            { 99, typeof(ColorOperator2) },
            { 100, typeof(AngleNodeProcessor) },
            { 86, typeof(WritingModeProperty) },
            { 125, typeof(CharBoldValueOperator) },
            { 101, typeof(CharScaleObject) },
            { 102, typeof(CharShearOperator) },
            { 103, typeof(ClipRegionOperator) },
            { 127, typeof(TargetClipHandler) },
            { 104, typeof(ClipRegionPainter) },
            { 98, typeof(ClipRegionHandler) },
            { 105, typeof(SelectionCommand) },
            { 106, typeof(ColorProfileWriter) },
            { 146, typeof(ObjectTypesOperator) },
            { 88, typeof(ColorTreatmentWriter) },
            { 107, typeof(PointPosition) },
            { 108, typeof(PointMarker) },
            { 87, typeof(MarkupVisitor) },
            { 110, typeof(FillModeHandler) },
            { 111, typeof(FontOperator) },
            { 109, typeof(DitherOperator) },
            { 113, typeof(LineCapCommand) },
            { 112, typeof(DashStyleOperator) },
            { 114, typeof(LineJoinAttribute) },
            { 115, typeof(MiterLengthApplier) },
            { 126, typeof(ObjectSelection) },
            { 116, typeof(ElementRenderer5) },
            { 117, typeof(PageOriginOperator) },
            { 118, typeof(RotationEntry) },
            { 119, typeof(PageScaleApplier) },
            { 128, typeof(PathToClipOperator) },
            { 120, typeof(TxModeItem) },
            { 121, typeof(GraphicsStateOperator) },
            { 122, typeof(PenWidthOperator) },
            { 123, typeof(RopAttributeHandler) },
            { 124, typeof(ControlRecordProvider) },
            { 67, typeof(MediaAttributeGroup) },
            { 65, typeof(MeasureAttributes) },
            { 71, typeof(CommentRenderer) },
            { 68, typeof(PageCopiesElement) },
            { 66, typeof(PaintStateBase) },
            { 145, typeof(ArcElement) },
            { 147, typeof(PolyBezierRecord) },
            { 149, typeof(BezierPathRecord) },
            { 150, typeof(ConnectorShape3) },
            { 151, typeof(LineConnectorShape) },
            { 132, typeof(OperatorSetProvider2) },
            { 152, typeof(BoundingBoxRenderer) },
            { 153, typeof(BoundingBoxTool) },
            { 155, typeof(SampledFunction4) },
            { 157, typeof(PointDataBinder) },
            { 133, typeof(OperatorSetProvider) },
            { 134, typeof(FlushFilter) },
            { 158, typeof(ArrowRenderer) },
            { 159, typeof(ConnectorShape2) },
            { 160, typeof(BoundingBoxAttributeGroup) },
            { 161, typeof(BoundingBoxElement) },
            { 162, typeof(EllipseParameters) },
            { 163, typeof(BoundingEllipseObject) },
            { 176, typeof(ImageFilter2) },
            { 179, typeof(ImageOperator) },
            { 182, typeof(NullItemProvider) },
            { 178, typeof(PlaceholderRule) },
            { 181, typeof(SeparatorOperator) },
            { 184, typeof(EndScanOperator) },
            { 177, typeof(CcittFaxFilter) },
            { 180, typeof(ImageSegmentWriter) },
            { 185, typeof(ScanLinesRecord) },
            { 91, typeof(StreamEntryWriter) },
            { 93, typeof(ArrayOperator) },
            { 94, typeof(StreamOperator) },
            { 92, typeof(StreamLengthEntry) },
            { 95, typeof(StreamNameElement) },
            { 82, typeof(FontNameRecord) },
            { 79, typeof(FontDescriptor2) },
            { 84, typeof(TextStyleBinding) },
            { 81, typeof(ShapeOperator) },
            { 83, typeof(ReadCharOperator) },
            { 80, typeof(TableRecord2) },
            { 85, typeof(FontNameProperty) },
            { 168, typeof(DataBlockHolder) },
            { 169, typeof(TextDataOperator) },
        };
    }

    /// <summary>
    /// Sets the static Mode, which affects every decoder, not only the one reading this header.
    /// </summary>
    private static void HandleEncodingParam(Int32 c)
    {
        if (c == 41)
        {
            Mode = ByteOrder.LittleEndian;
        }
        else if (c == 40)
        {
            Mode = ByteOrder.BigEndian;
        }
        else
        {
            Console.Out.WriteLine("PictureDataReader: Invalid ImageResource Encoding Param (" + (Char)c + ")");
        }
    }

    /// <summary>
    /// Passes each object the current object collects to the host's object store. It leaves
    /// m_CurrentObject set, and BeginElement clears it afterwards.
    /// </summary>
    private void HandleDone()
    {
        if (m_CurrentObject != null)
        {
            IList<IBinaryData> items = m_CurrentObject.CollectObjects();
            if (items != null)
            {
                foreach (IBinaryData item in items)
                {
                    host.GetObjectStore().Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Must run after ReadHeader for the header's byte order to apply. Big-endian selects
    /// BigEndianReader3; otherwise a plain BinaryReader, which reads little-endian.
    /// </summary>
    public static BinaryReader CreateReader(Stream iStream)
    {
        BinaryReader br = null;
        if (Mode == ByteOrder.BigEndian)
        {
            br = new BigEndianReader3(iStream);
        }
        else
        {
            br = new BinaryReader(iStream);
        }

        return br;
    }

    /// <summary>
    /// Converts count samples of the given integer format from data into floats, using the byte
    /// order in Mode. With UINT16 and bytes FF FF the result is 65535; with SINT16 it is -1.
    /// </summary>
    public static Single[] ReadFloatArray(Byte[] data, Int32 count, SampleFormat format)
    {
        Single[] result = new Single[count];
        BinaryReader br = CreateReader(new MemoryStream(data));
        try
        {
            if (format == SampleFormat.SINT16)
            {
                for (Int32 i = 0; i < count; i++)
                {
                    result[i] = br.ReadInt16();
                }
            }
            else if (format == SampleFormat.UINT16)
            {
                for (Int32 i = 0; i < count; i++)
                {
                    result[i] = br.ReadUInt16();
                }
            }
            else if (format == SampleFormat.SBYTE)
            {
                for (Int32 i = 0; i < count; i++)
                {
                    result[i] = br.ReadSByte();
                }
            }
            else if (format == SampleFormat.UBYTE)
            {
                for (Int32 i = 0; i < count; i++)
                {
                    result[i] = br.ReadByte();
                }
            }
            else
            {
                // Formats other than the four integer ones throw ArgumentException.
                throw new ArgumentException(StringDecoder2.GetString(1581201626) + TypeNameMapper.GetTypeName(format));
            }
        }
        catch (IOException e)
        {
            // Data shorter than count samples raises EndOfStreamException, an IOException, which
            // is rethrown here wrapped in a plain Exception.
            throw new Exception(StringDecoder2.GetString(1581242458), e);
        }

        return result;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so changes made by a caller change what
    /// BeginElement builds.
    /// </summary>
    public IDictionary<Int32, Type> GetTypeMap()
    {
        return InstanceObjects;
    }
}
