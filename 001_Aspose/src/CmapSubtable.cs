/*
 * Abstract base for subtables that move between several forms: a little-endian reader, a
 * big-endian writer, GlyphMap, CellFormatTable and SortedList. Each form has its own abstract
 * Process overload, which derived classes implement. The static helpers read or write runs of
 * 16-bit values in order.
 */
using Aspose.Cells;

internal abstract class CmapSubtable{
    internal int primaryCode;
    internal int secondaryCode;
    internal int extraCode;
    [BoolFlag(true)]
    internal abstract void Process(LittleEndianReader reader);

    [BoolFlag(true)]
    internal abstract void Process(BigEndianWriter writer);

    internal CmapSubtable(int primary, int secondary){
        this.primaryCode = primary;
        this.secondaryCode = secondary;
    }

    /// <summary>
    /// Pairs the fixed values 65535 and 0 with the Code and Weight of the map's entry at index 0.
    /// </summary>
    protected Margins2 BuildRange(GlyphMap map){
        EncodedPair vs = map.EntryAt((byte)0);
        return new Margins2(65535, 0, vs.Code, vs.Weight);
    }
    /// <summary>
    /// Reads count values in sequence with ReadUInt16Le, widening each to int. A count of zero
    /// returns an empty array.
    /// </summary>
    protected static int[] ReadInts(LittleEndianReader reader, int count){
        int[] iVal = new int[count];
        for(int i = 0; i < count; ++i) iVal[i] = reader.ReadUInt16Le();
        return iVal;
    }
    /// <summary>
    /// Same loop as ReadInts but reads each value with ReadInt16Le.
    /// </summary>
    protected static int[] ReadUnsignedInts(LittleEndianReader reader, int count){
        int[] iVal = new int[count];
        for(int i = 0; i < count; ++i) iVal[i] = reader.ReadInt16Le();

        return iVal;
    }
    protected static void WriteInts(int[] values, BigEndianWriter writer){
        foreach(int i in values) writer.WriteInt16(i);

    }
    internal abstract System.Collections.SortedList Process(CellFormatTable table);
    internal abstract CellFormatTable Process(GlyphMap map);
    internal abstract void Process(System.Collections.SortedList list);

}
