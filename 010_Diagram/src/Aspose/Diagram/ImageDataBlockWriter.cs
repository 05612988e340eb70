/*
 * Writes a font's block in three parts. First comes a header of font metrics and keys, then a name
 * block whose type depends on the font kind, and then, when sheet.sxu() holds, a bit mask sized by
 * DataLength.
 */
using System;

namespace Aspose.Diagram;

internal sealed class ImageDataBlockWriter : SectionNode
{
    private FontBase font;

    private ShapeWriterBase nameWriter;

    private MaskEncoder maskEncoder;

    private int dataLength;

    internal ImageDataBlockWriter(BlockContext context, FontBase font)
        : base(context)
    {
        this.font = font;
        // Kinds v1N and v0N get a StringAttribute and u1s gets a LengthPrefixedBlock; any other
        // kind throws, so construction fails before anything is written.
        switch (font.GetKind2())
        {
            case BlockKind.v1N:
            case BlockKind.v0N:
                nameWriter = new StringAttribute(context, StringTable.GetString2(-231355853));
                break;
            case BlockKind.u1s:
                nameWriter = new LengthPrefixedBlock(context);
                break;
            default:
                throw new InvalidOperationException(StringTable.GetString2(-231353928));
        }
        // The mask encoder exists only when sxu() is true at this point. Write and WriteHeader
        // test sxu() again before using it, so that result must not change between construction
        // and writing.
        if (sheet.sxu())
        {
            maskEncoder = new MaskEncoder(context);
        }
    }

    public override void Write(StringTableWriter writer)
    {
        WriteHeader(writer);
        if (nameWriter != null)
        {
            font.__n81be15f7fbbe698ea9a4b626(nameWriter.mbv());
            nameWriter.Write(writer);
        }
        if (!sheet.sxu())
        {
            return;
        }
        // A zero length writes the single byte 128. Otherwise one 255 byte goes out for each whole
        // 8, then one byte with the top remainder bits set: 11 gives 255, then 255 << 5 cast to a
        // byte, which is 0xE0. A negative length writes no mask bytes, but the encoder is still
        // written.
        if (DataLength() == 0)
        {
            maskEncoder.mbv(128);
        }
        else if (DataLength() > 0)
        {
            for (int i = 0; i < DataLength() / 8; i++)
            {
                maskEncoder.mbv(byte.MaxValue);
            }
            int remainingBits = DataLength() % 8;
            if (remainingBits > 0)
            {
                maskEncoder.mbv((byte)(255 << 8 - remainingBits));
            }
        }
        maskEncoder.Write(writer);
    }

    private void WriteHeader(StringTableWriter writer)
    {
        // The block is registered with the writer before its bracketed key/value list, and the
        // mask key comes before the name key.
        writer.AddEntry(this);
        writer.mow();
        writer.mov(StringTable.GetString2(-231352829), StringTable.GetString2(-231354036));
        writer.mov(StringTable.GetString2(-231355880), string.Format(StringTable.GetString2(-231352366), font.GetDisplayName()));
        writer.mos(StringTable.GetString2(-231355672), 80);
        writer.mos(StringTable.GetString2(-231355651), font.Ascent());
        writer.mos(StringTable.GetString2(-231355700), font.Descent());
        writer.mos(StringTable.GetString2(-231355710), font.LineGap());
        writer.mos(StringTable.GetString2(-231355693), font.StyleFlags());
        writer.mos(StringTable.GetString2(-231355744), font.GetLineSpacing());
        writer.mos(StringTable.GetString2(-231355725), font.GetBounds());
        if (sheet.sxu())
        {
            writer.mov(StringTable.GetString2(-231355773), maskEncoder.GetIndexKey());
        }
        if (nameWriter != null)
        {
            writer.mov(nameWriter.GetNameKey(), nameWriter.GetIndexKey());
        }
        writer.mox();
        writer.WriteEnd();
    }

    internal int DataLength()
    {
        return dataLength;
    }

    internal void DataLength(int value)
    {
        dataLength = value;
    }
}
