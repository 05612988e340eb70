/*
 * Parses a binary diagram stream made of variable-length integers, tagged records and
 * length-prefixed blocks into a PathGroup holding one document Element and a list of PathFigure
 * pages. ReadDocument checks a zero header, skips one 64-bit varint, then reads document sections
 * until it meets a page marker, then reads page records to the end of the stream. Every helper
 * shares the one BinaryReader cursor, so each read must consume exactly its record's bytes. Most
 * blocks record their own end position and seek back to it when done. A GUID table read in one
 * section decides whether later object records are kept or skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Aspose.Diagram;

/// <summary>
/// Reads a variable-length encoded diagram document from a stream
/// </summary>
internal sealed class VisioReader
{
    /// <summary>
    /// First key given to GUIDs in the index table, and the lowest document record type treated as
    /// a GUID-linked object.
    /// </summary>
    private const int ObjectListStart = 100;

    /// <summary>
    /// Shared cursor over the input; every read helper advances it, and the block readers realign
    /// it with Seek.
    /// </summary>
    private readonly BinaryReader reader;
    /// <summary>
    /// Maps record type (100, 101, ...) to Guid; replaced by section type 1 and consulted by
    /// readDocument's default case, so GUID objects are kept only if that section comes before
    /// them.
    /// </summary>
    private Hashtable guidIndices = new Hashtable();

    public VisioReader(Stream objStream)
    {
        this.reader = new BinaryReader(objStream);
    }

    public PathGroup ReadDocument()
    {
        PathGroup diagram = new PathGroup();

        // Any non-zero leading varint aborts the read.
        int error = getInt();  //errors
        if(error!=0)
        {
            throw new DiagramException(StringTable.GetString2(-231457294));
        }
        getLong();  //Unknown bytes
        
        diagram.SetTarget(readDocument());
        diagram.SetPaths(readPages());

        foreach (PathFigure page in diagram.GetPaths())
        {
            // Left() holds the page's background id, used as an index into the document's font
            // styles; a missing or out-of-range id falls back to a fresh LineStyle.
            if (diagram.GetTarget().GetPages().Count > 0 && page.Left() < diagram.GetTarget().GetPages().Count)
            {
                page.Style(diagram.GetTarget().GetPages()[page.Left()]);
            }
            else
            {
                page.Style(new LineStyle());
            }
        }

        return diagram;
    }

    private Element readDocument()
    {
        Element objDocument = new Element();
        // Loops until a page marker is seen; the stream is expected to contain one, as there is no
        // end-of-stream check here.
        while (true)
        {
            int objType = getInt();
            if (ignore(objType))
            {
                // Page markers are all below 128 and so take one varint byte, which lets a
                // one-byte rewind hand the marker back to readPages.
                setReader(objType);
                break;
            }

            switch (objType)
            {
                case 0:
                    objDocument.SetSettings(readDocumentColours());
                    break;

                case 1:
                    guidIndices = readDocumentIndices();
                    break;

                case 2:
                    objDocument.SetEntries(readTemplate());
                    break;

                case 3:
                    objDocument.GetPages().Add(readDocumentFonts());
                    break;

                case 4:
                    objDocument.SetEntries(readChartOptions());
                    break;

                case 15:
                    objDocument.SetEntries(readLayoutBoxes());
                    break;

                case 24:
                    objDocument.SetEntries(readRecordLists());
                    break;

                case 29:
                    objDocument.SetOptions(readDimensions());
                    break;

                case 30:
                    objDocument.SetEntries(readIntList());
                    break;

                default:
                    // Types 100 and up are GUID-linked objects; any other unknown type is skipped
                    // using its length prefix.
                    if (objType >= ObjectListStart)
                    {
                        int objIndex = objType;
                        if (!guidIndices.ContainsKey(objIndex))
                        {
                            //probably an unused Guid
                            int tmpLen = getInt();
                            reader.BaseStream.Seek(tmpLen, SeekOrigin.Current);
                        }
                        else
                        {
                            Guid objGuid = (Guid)guidIndices[objIndex];
                            int objLen = getInt();
                            byte[] objByte = readBytes(objLen);
                            objDocument.GetTokens().Add(new GuidBlob(objGuid, objByte));
                        }
                    }
                    else
                    {
                        int objLen = getInt();
                        reader.BaseStream.Seek(objLen, SeekOrigin.Current);
                    }
                    break;
            }
        }

        return objDocument;
    }

    private List<PathFigure> readPages()
    {
        PathFigure objPage = null;
        List<PathFigure> objPages = new List<PathFigure>();
        int objPageBackGroundId = 0;
        int objPageId = 0;
        int objPageGroupId = 0;
        int objPageMasterId = 0;
        // Ids set by types 9, 13, 23 and 26 persist and apply to every later page until another
        // record of that type changes them.
        while (reader.BaseStream.Position < reader.BaseStream.Length)
        {
            int objType = getInt();
            switch (objType)
            {
                case 9:
                    objPageBackGroundId = getInt();
                    break;

                case 13:
                    objPageId = getInt();
                    break;

                case 23:
                    objPageGroupId = getInt();
                    break;

                case 26:
                    objPageMasterId = getInt();
                    break;

                case 10:
                    objPage = readPageContent(objPageId);
                    objPage.Left(objPageBackGroundId);
                    objPage.Width(objPageGroupId);
                    objPage.Height(objPageMasterId);
                    objPages.Add(objPage);
                    break;

                default:
                    // Unknown page-level types have no length to skip by, so parsing stops.
                    throw new NotImplementedException(StringTable.GetString2(-231457396));
            }
        }

        return objPages;
    }

    private PathFigure readPageContent(int intId)
    {
        PathFigure objPage = new PathFigure();
        int objLen = getInt();
        // The end position is fixed before reading so the trailing blob loop and the final Seek
        // stay within this page.
        long endOfPage = reader.BaseStream.Position + objLen;
        // Rotation holds the number of points; both coordinate lists are decoded with that count.
        objPage.Rotation(getInt());

        objPage.Indices(readIntListComplex(objPage.Rotation()));
        objPage.Offsets(readIntListComplex(objPage.Rotation()));

        for (int i = 0; i < objPage.Rotation(); i++)
        {
            // Each raw coordinate is scaled by the same constant, e.g. a raw value of 1000 becomes
            // about 28.35.
            objPage.Points().Add(new PathPoint(objPage.Indices()[i] * 0.028346456692913385, objPage.Offsets()[i] * 0.028346456692913385));
        }

        // Whatever follows the coordinates up to the page end is read as key, length, payload
        // triples.
        while (reader.BaseStream.Position < endOfPage)
        {
            int objKey = getInt();
            int objDataLen = getInt();
            byte[] objByte = readBytes(objDataLen);
            objPage.Shapes().Add(new EmbeddedBlob2(objKey, objByte));
        }

        // Realigns to the declared end even if the blobs under- or over-ran it.
        reader.BaseStream.Seek(endOfPage, SeekOrigin.Begin);
        return objPage;
    }

    private Hashtable readDocumentIndices()
    {
        Hashtable objDocumentIndices = new Hashtable();
        int objLen = getInt();
        // Each GUID takes 16 bytes, e.g. a length of 48 gives three GUIDs keyed 100, 101 and 102.
        int count = objLen / 16;  //Guid length =16
        for (int i = 0; i < count; i++)
        {
            byte[] objByte = reader.ReadBytes(16);
            Guid objGuid = new Guid(objByte);
            objDocumentIndices.Add(i + ObjectListStart, objGuid);
        }
        return objDocumentIndices;
    }

    private Bounds readDocumentColours()
    {
        // Four sign-flagged varints, read in the order Bounds receives them.
        int colourEntries = getIntSigned();
        int first = getIntSigned();
        int last = getIntSigned();
        int themeColourEntries = getIntSigned();
        return new Bounds(colourEntries, first, last, themeColourEntries);
    }

    private LineStyle readDocumentFonts()
    {
        int intLen = getInt();

        List<IntObjectPair> listReader = new List<IntObjectPair>();
        long endofObject = reader.BaseStream.Position + intLen;

        // Each entry starts with a one-byte tag; known tags have fixed-size payloads and unknown
        // tags carry a varint length followed by raw bytes.
        while (reader.BaseStream.Position < endofObject)
        {
            int objType = reader.ReadByte();
            byte[] bFont;
            switch (objType)
            {
                case 0x12:
                    // Raw 4-byte integer in the machine's byte order, unlike the varint-encoded
                    // tags below.
                    bFont = reader.ReadBytes(4);
                    listReader.Add(new IntObjectPair(objType, BitConverter.ToInt32(bFont, 0)));
                    break;

                case 0x13:
                    listReader.Add(new IntObjectPair(objType, readSingle()));
                    break;

                case 0x14:
                    listReader.Add(new IntObjectPair(objType, readSingle()));
                    break;

                case 0x15:
                    // A single byte cast straight to MarkerShape.
                    listReader.Add(new IntObjectPair(objType, (MarkerShape)reader.ReadByte()));
                    break;

                case 0x16:
                    listReader.Add(new IntObjectPair(objType, getInt()));
                    break;

                case 0x48:
                    bFont = reader.ReadBytes(4);
                    listReader.Add(new IntObjectPair(objType, BitConverter.ToInt32(bFont, 0)));
                    break;

                case 0x90:
                    listReader.Add(new IntObjectPair(objType, (MarkerShape)reader.ReadByte()));
                    break;

                case 0x45:
                    listReader.Add(new IntObjectPair(objType, getInt()));
                    break;

                case 0x46:
                    listReader.Add(new IntObjectPair(objType, getInt()));
                    break;

                default:
                    int tmpLen = getInt();
                    byte[] objByteFont = readBytes(tmpLen);
                    listReader.Add(new IntObjectPair(objType, objByteFont));
                    break;
            }
        }

        // Seeks to the declared end so a misread entry cannot shift the following section.
        reader.BaseStream.Seek(endofObject, SeekOrigin.Begin);
        return LineStyle.FromRecords(listReader);
    }

    private List<LineStyle> readTemplate()
    {
        List<LineStyle> objTemplate = new List<LineStyle>();

        int intLen = getInt();
        long endofObject = reader.BaseStream.Position + intLen;

        // Each font record carries its own length, so the template is a run of them filling the
        // block.
        while (reader.BaseStream.Position < endofObject)
        {
            objTemplate.Add(readDocumentFonts());
        }

        reader.BaseStream.Seek(endofObject, SeekOrigin.Begin);

        return objTemplate;
    }

    private List<ChartOptions> readChartOptions()
    {
        ChartOptions objOption;
        List<ChartOptions> objOptions = new List<ChartOptions>();
        long endOfRow;
        int rowLen;

        int intLen = getInt();
        long endOfObject = reader.BaseStream.Position + intLen;

        while (reader.BaseStream.Position < endOfObject)
        {
            rowLen = getInt();
            objOption = new ChartOptions();
            // A zero-length row adds a default ChartOptions with nothing read.
            if (rowLen > 0)
            {
                endOfRow = reader.BaseStream.Position + rowLen;
                // Optional markers 7 and 8 are peeked so a row without them loses no bytes; 7 must
                // come before 8 to be recognised.
                int objType = getIntPeek();
                if (objType == 7)
                {
                    getInt();
                    objOption.IsShowLegend(false);
                }

                objType = getIntPeek();
                if (objType == 8)
                {
                    getInt();
                    objOption.IsShowTitle(false);
                }

                while (reader.BaseStream.Position < endOfRow)
                {
                    int rowType = getIntPeek();
                    if (rowType == 6)
                    {
                        getInt();
                        // The value after marker 6 is passed to IsShowLegend, and GetRowCount()
                        // category indexes are then read.
                        objOption.IsShowLegend(getInt());
                        for (int i = 0; i < objOption.GetRowCount(); i++)
                        {
                            int intIndex = getInt();
                            objOption.GetCategoryIndexes().Add(intIndex);
                        }
                    }
                    else if (rowType == 11)
                    {
                        getInt();
                        // Marker 11 makes every remaining varint in the row a value index.
                        while (reader.BaseStream.Position < endOfRow)
                        {
                            int intIndex = getInt();
                            objOption.GetValueIndexes().Add(intIndex);
                        }
                    }
                    else
                    {
                        // Any other leading value is itself a series index, not a marker.
                        int intValue = getInt();
                        objOption.GetSeriesIndexes().Add(intValue);
                    }
                }
            }

            objOptions.Add(objOption);
        }

        reader.BaseStream.Seek(endOfObject, SeekOrigin.Begin);
        return objOptions;
    }

    private List<LayoutBox2> readLayoutBoxes()
    {
        LayoutBox2 objBox;
        List<LayoutBox2> objBoxes = new List<LayoutBox2>();
        int rowType;
        float value;

        int intLen = getInt();
        long endOfObject = reader.BaseStream.Position + intLen;

        while (reader.BaseStream.Position < endOfObject)
        {
            rowType = getInt();
            objBox = new LayoutBox2();
            // The row tag is kept as the box index; each tag fixes how many floats follow.
            objBox.SetIndex(rowType);
            switch (rowType)
            {
                case 16:
                    objBox.SetLeft(readSingle());
                    objBox.SetTop(readSingle());
                    objBox.SetRight(readSingle());
                    objBox.SetBottom(readSingle());
                    objBox.SetWidth(readSingle());
                    objBox.SetHeight(readSingle());
                    break;

                case 17:
                    value = readSingle();
                    // Tag 17 carries one float used for both left and bottom.
                    objBox.SetLeft(value);
                    objBox.SetBottom(value);
                    break;

                case 18:
                    objBox.SetLeft(readSingle());
                    objBox.SetBottom(readSingle());
                    break;

                case 19:
                    // Depth is stored as an integer in hundredths, e.g. 250 becomes 2.5.
                    objBox.SetDepth(getInt() / 100f);
                    break;

                case 20:
                    objBox.SetWidth(readSingle());
                    objBox.SetHeight(readSingle());
                    break;

                case 21:
                    objBox.SetLeft(readSingle());
                    objBox.SetBottom(readSingle());
                    objBox.SetWidth(readSingle());
                    objBox.SetHeight(readSingle());
                    break;

                default:
                    // Box entries have no per-entry length, so an unknown tag cannot be skipped.
                    throw new DiagramException(StringTable.GetString2(-231457691));
            }
            objBoxes.Add(objBox);
        }

        reader.BaseStream.Seek(endOfObject, SeekOrigin.Begin);
        return objBoxes;
    }

    private List<RecordListHolder> readRecordLists()
    {
        ShapeRecord7 objRecord;
        RecordListHolder objHolder;
        List<RecordListHolder> objHolders = new List<RecordListHolder>();

        int intLen = getInt();
        long endOfObject = reader.BaseStream.Position + intLen;

        while (reader.BaseStream.Position < endOfObject)
        {
            int holderLen = getInt();
            objHolder = new RecordListHolder();
            long endOfHolder = reader.BaseStream.Position + holderLen;
            while (reader.BaseStream.Position < endOfHolder)
            {
                int intRow = getInt();
                // The varint after the row is read and discarded to stay aligned.
                getInt();
                objRecord = new ShapeRecord7();
                objRecord.Row(intRow);
                // Column and level use the sign-flag encoding of getIntSigned; flag is one raw
                // byte and weight a 4-byte float.
                objRecord.Column(getIntSigned());
                objRecord.Level(getIntSigned());
                objRecord.Flag(reader.ReadByte());
                objRecord.Weight(readSingle());
                objHolder.GetRecords().Add(objRecord);
            }
            objHolders.Add(objHolder);
        }

        reader.BaseStream.Seek(endOfObject, SeekOrigin.Begin);
        return objHolders;
    }

    private DimensionPair readDimensions()
    {
        // A leading varint is consumed and discarded before the two dimensions.
        getInt();
        int first = getInt();
        int second = getInt();
        return new DimensionPair(first, second);
    }

    private List<int> readIntList()
    {
        int count = getInt();
        // Each varint takes at least one byte, so a count larger than the remaining bytes cannot
        // be satisfied and is rejected before the list is allocated.
        if (count > reader.BaseStream.Length - reader.BaseStream.Position)
            throw new EndOfStreamException();
        List<int> objValues = new List<int>(count);
        for (int i = 0; i < count; i++)
        {
            objValues.Add(getInt());
        }
        return objValues;
    }

    /// <summary>
    /// Reads a bit-packed list of integers.
    /// </summary>
    /// <param name="count">Number of values</param>
    /// <returns>Returns an IntList</returns>
    private List<int> readIntListComplex(int count)
    {
        byte intFlags = reader.ReadByte();
        // The top two flag bits must be clear; bit 0x20 selects differential mode and the low five
        // bits give the bit width per value.
        if ((intFlags & 0xC0) != 0)
            throw new DiagramException(StringTable.GetString2(-231457719));
        int intEncoding = intFlags & 0x1F;
        bool boolDifferential = (intFlags & 0x20) != 0;
        long intBits = (long)intEncoding * count;
        // Packed bytes are rounded up, e.g. width 5 and count 10 give 50 bits, so 7 bytes.
        long intByteLen = (intBits + 7) / 8;
        if (intByteLen > reader.BaseStream.Length - reader.BaseStream.Position)
            throw new EndOfStreamException();

        List<int> objVertices = new List<int>(count);

        byte[] bytVertices = reader.ReadBytes((int)intByteLen);
        BitReader bm = new BitReader(bytVertices);
        if (boolDifferential)
        {
            // In differential mode the starting value is a varint stored after the packed bytes,
            // so it is read only once those bytes are consumed.
            int intInitial = getInt();
            int intPointX = getDecodeSigned(bm, intEncoding);
            objVertices.Add(intInitial);
            objVertices.Add(intInitial + intPointX);
            for (int i = 2; i < count; i++)
            {
                int intDiff = getDecodeSigned(bm, intEncoding);
                // Each value extends the line through the previous two plus a correction, e.g. 10
                // and 13 with a difference of 1 give 2*13-10+1 = 17.
                int intVertice = 2 * objVertices[i - 1] - objVertices[i - 2] + intDiff;
                objVertices.Add(intVertice);
            }
        }
        else
        {
            for (int index = 0; index < count; ++index)
                objVertices.Add(getDecodeSigned(bm, intEncoding));
        }
        return objVertices;
    }

    /// <summary>
    /// Decode the integer of valid bit
    /// </summary>
    /// <param name="bm">Bit reader of byte array</param>
    /// <param name="encoding">Encoding of the byte array - length of valid bits</param>
    /// <returns>integer</returns>
    private int getDecodeSigned(BitReader bm, int encoding)
    {
        int objInt = bm.ReadBits(encoding);
        // Sign-extends from the top bit of the field, e.g. width 4 and bits 1110 (14) give -2.
        if ((objInt & (1 << (encoding - 1))) != 0)
            objInt |= -1 << encoding;

        return objInt;
    }

    /// <summary>
    /// Retrieves and remove an integer from the stream
    /// </summary>
    /// <returns>integer</returns>
    private int getInt()
    {
        int index = 0;
        int result = 0;
        byte b;

        do
        {
            // Little-endian base-128: low seven bits per byte, high bit means more follow, e.g.
            // 0x96 0x01 gives 22 + 1*128 = 150.
            b = reader.ReadByte();
            result |= (b & 0x7f) << index;
            index += 7;
        }
        while ((b & 0x80) != 0);

        return result;
    }

    /// <summary>
    /// Retrieve the Signed 32-bit integer
    /// </summary>
    /// <returns>32 bit integer</returns>
    private int getIntSigned()
    {
        int value = (int)getInt();
        // The low bit is a sign flag and the rest is the magnitude, e.g. 6 gives 3 and 7 gives -3.
        bool zigZag = (value & 1) != 0;
        int result = value >> 1;
        if (!zigZag)
            return result;
        else
            return -result;
    }

    private long getLong()
    {
        int index = 0;
        long result = 0;
        byte b;

        do
        {
            b = reader.ReadByte();
            // Same base-128 decoding as getInt, widened to 64 bits before shifting so shifts of 32
            // and more keep their bits.
            result |= (long)(b & 0x7f) << index;
            index += 7;
        }
        while ((b & 0x80) != 0);
        return result;
    }

    /// <summary>
    /// Gets the float (4 bytes)
    /// </summary>
    /// <returns>float</returns>
    private float readSingle()
    {
        byte[] buffer = reader.ReadBytes(4);
        // BitConverter uses the machine's byte order.
        float value = BitConverter.ToSingle(buffer, 0);
        return value;
    }

    private byte[] readBytes(int count)
    {
        // A length larger than the remaining data is clamped, so a corrupt length returns only the
        // bytes left instead of requesting a larger buffer.
        long remaining = Math.Max(0L, reader.BaseStream.Length - reader.BaseStream.Position);
        if (count > remaining)
            count = (int)remaining;
        return reader.ReadBytes(count);
    }

    private int getIntPeek()
    {
        long pos = reader.BaseStream.Position;
        int value = getInt();

        // Restores the position so the caller can test a marker and re-read it with getInt.
        reader.BaseStream.Position = pos;

        return value;
    }

    /// <summary>
    /// Set the reader back by one byte
    /// </summary>
    private void setReader(int bType)
    {
        // Valid only because every marker passed by readDocument encodes in a single byte.
        long intEndPos = reader.BaseStream.Position - 1;  //this is the first byte
        reader.BaseStream.Seek(intEndPos, SeekOrigin.Begin);
    }

    private bool ignore(int bType)
    {
        // These are exactly the page-level types readPages handles, so reaching one ends the
        // document section.
        if (bType == 10 || bType == 9 || bType == 13 || bType == 23 || bType == 26)
            return true;
        else
            return false;
    }
}
