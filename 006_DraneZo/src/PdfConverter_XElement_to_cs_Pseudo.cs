/*
 * Holds three sealed types: a counter node that records one character and a visibility flag, a
 * list preloaded with five decoded strings, and a reader for binary blocks. The reader peeks at a
 * packed header to test for or pick a block type. Both of its static methods rewind the stream, so
 * the header can be read again by whatever handles the block. ApplyTag chooses a child object for
 * the same set of tag values and throws on any other value.
 */
#pragma warning disable 0472, 0618, 1591

using System;
using System.Collections.Generic;
using System.IO;

internal sealed class Glyph : CounterNode
{
    /// <summary>
    /// Stored as a char. GetSymbol turns it into a one-character string on each call.
    /// </summary>
    protected char symbol;
    internal bool isVisible;

    public Glyph(int start, int length, char symbol, bool isVisible) : base(start, length)
    {
        this.symbol = symbol;
        this.isVisible = isVisible;
    }

    public string GetSymbol()
    {
        return symbol.ToString();
    }

    public bool IsVisible()
    {
        return isVisible;
    }
}

internal sealed class LabelList : SegmentedText3
{
    public LabelList()
    {
        // Items starts with five entries whose text comes from StringDecoder2, kept in the order
        // given here.
        Items = new List<string>()
        {
            StringDecoder2.GetString(1580639243),
            StringDecoder2.GetString(1580571138),
            StringDecoder2.GetString(1580571183),
            StringDecoder2.GetString(1580571192),
            StringDecoder2.GetString(1580571341)
        };
    }
}

internal sealed class BlockReader : ChildContainer2
{
    internal static bool IsKnownBlock(BinaryReader reader)
    {
        PackedHeader3 header = new PackedHeader3();
        header.ReadFrom(reader);
        // A block is known only when the header's high part matches one of the nine values that
        // ReadBlock and ApplyTag also handle.
        bool known = header.GetHigh() == 61447
            || header.GetHigh() == 61466
            || header.GetHigh() == 61467
            || header.GetHigh() == 61468
            || header.GetHigh() == 61469
            || header.GetHigh() == 61470
            || header.GetHigh() == 61471
            || header.GetHigh() == 61481
            || header.GetHigh() == 61482;
        // Moves the stream back 8 bytes, so this check leaves the position where it was. This
        // relies on ReadFrom having consumed exactly 8 bytes.
        reader.BaseStream.Position -= 8L;
        return known;
    }

    public static RecordFilter ReadBlock(BinaryReader reader)
    {
        PackedHeader3 header = new PackedHeader3();
        header.ReadFrom(reader);
        reader.BaseStream.Position -= 8L;
        // The switch runs after the rewind, so every branch returns with the stream back at the
        // start of the header.
        switch (header.GetHigh())
        {
            case 61447:
                return KeyedPacket.CreateHeaderTemplate();
            case 61466:
                return OpenTypeSubtable.CreateDefaultHeader();
            case 61467:
                return TypeCodeTable.CreateTypeTable();
            case 61468:
                return SymbolRecord.CreateDefault();
            case 61469:
                return HeaderCodecBase.CreateDefaultRecord();
            case 61470:
                return RecordDescriptor.CreateDescriptor();
            case 61471:
                return VersionSubtable.CreateTable();
            case 61481:
                return HeaderCodec.CreateHeader();
            case 61482:
                return HeaderCodecBase.CreateDefaultRecord();
        }

        // For any unlisted value, a plain RecordFilter comes back with every field set to -1, so
        // callers get a placeholder instead of an exception.
        RecordFilter record = new RecordFilter();
        record.SetFirstShort(-1);
        record.SetLong(-1L);
        record.SetInt(-1);
        record.SetSecondShort(-1);
        return record;
    }

    protected override void ApplyTag(int tag)
    {
        switch (tag)
        {
            // Each tag gets a new child of the matching type. 61469 and 61482 both get a
            // HeaderCodecBase, as they do in ReadBlock.
            case 61447:
                SetChild(new KeyedPacket());
                return;
            case 61466:
                SetChild(new OpenTypeSubtable());
                return;
            case 61467:
                SetChild(new TypeCodeTable());
                return;
            case 61468:
                SetChild(new SymbolRecord());
                return;
            case 61469:
                SetChild(new HeaderCodecBase());
                return;
            case 61470:
                SetChild(new RecordDescriptor());
                return;
            case 61471:
                SetChild(new VersionSubtable());
                return;
            case 61481:
                SetChild(new HeaderCodec());
                return;
            case 61482:
                SetChild(new HeaderCodecBase());
                return;
            default:
                // Unlike ReadBlock, an unknown tag here throws a FormatException instead of
                // yielding a placeholder.
                throw new FormatException(StringDecoder2.GetString(1579469622));
        }
    }
}
