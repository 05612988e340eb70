/*
 * Writes a descriptor object for a scaled font through PdfWriter2. When the font requires
 * synthetic style, it also writes an embedded font-file object and, optionally, a character-set
 * bitmap. The constructor picks the font-file writer from the font's context and decides whether a
 * character set is kept. WriteTo writes the descriptor first, so that it can refer to the font
 * file and character set, and then fills and writes those objects.
 */
using System;

internal sealed class FontTable2 : FontMetricsBase
{
    private Canvas2 characterSet;

    [FieldFlag]
    private ScaledFontBase font;

    private NodeBase3 fontFile;

    internal FontTable2(BlockStore store, ScaledFontBase scaledFont)
        : base(store)
    {
        font = scaledFont;
        // fontFile stays null for fonts that do not require synthetic style, so every later use is
        // guarded by the same check.
        if (!scaledFont.RequiresSyntheticStyle())
        {
            return;
        }
        switch (scaledFont.GetContext())
        {
            case FontContext.Type1:
            case FontContext.CompactType1:
                fontFile = new StringAttributeWriter(store, StringTable.xjd(-301247005));
                break;
            case FontContext.TrueType:
            case FontContext.OpenType:
                fontFile = new LabelNode(store);
                break;
            default:
                // Contexts other than the four listed throw, so no object is built without a
                // font-file writer.
                throw new InvalidOperationException(StringTable.xjd(-301248013));
        }
        // A character set is kept only when the key-store check passes and the font is not
        // OpenType.
        if (byzq.GetKeyStore().ases() && scaledFont.GetContext() != FontContext.OpenType)
        {
            characterSet = new Canvas2(byzq);
        }
    }

    public override void WriteTo(PdfWriter2 writer)
    {
        WriteDescriptor(writer);
        if (font.RequiresSyntheticStyle())
        {
            font.WriteData(fontFile.almg());
            WriteCharacterSet(writer);
            // WriteData leaves the stream at its end, so it is rewound so that reading starts at
            // the first byte.
            fontFile.almg().Position = 0L;
            fontFile.kyf(writer);
        }
    }

    private void WriteDescriptor(PdfWriter2 writer)
    {
        // bfug/bfuh and tgl/tgm bracket the entries; the entries written between them, including
        // the font-file reference, belong to this descriptor.
        writer.bfug(this);
        writer.tgl();
        writer.tgi(StringTable.xjd(-301245151), StringTable.xjd(-301248493));
        writer.tgj(StringTable.xjd(-301247018), StringTable.xjd(-301357307) + font.DisplayName);
        ushort weight = font.GetFont().awux().bfrt;
        writer.tgi(StringTable.xjd(-301247034), weight / 65 * (weight / 65));
        writer.tgi(StringTable.xjd(-301247183), font.GetAscent());
        writer.tgi(StringTable.xjd(-301247198), font.GetDescent());
        writer.tgi(StringTable.xjd(-301247204), font.GetLeading());
        writer.tgi(StringTable.xjd(-301247229), font.GetStyleFlags());
        writer.tgi(StringTable.xjd(-301247106), font.GetEmSize());
        writer.tgi(StringTable.xjd(-301247133), font.GetBounds());
        writer.tgi(StringTable.xjd(-301247149), weight);
        if (font.RequiresSyntheticStyle())
        {
            if (characterSet != null)
            {
                writer.tgi(StringTable.xjd(-301247167), characterSet.byzw());
            }
            writer.tgi(fontFile.aglt(), fontFile.byzw());
        }
        writer.tgm();
        writer.bfuh(this);
    }

    private void WriteCharacterSet(PdfWriter2 writer)
    {
        if (characterSet != null)
        {
            // Writes one bit per index, most significant bit first. For 11, one 0xFF byte is
            // written, then 255 << 5 cast to byte gives 0xE0. A count of 0 writes 128, which sets
            // only the top bit.
            int count = font.GetIndex();
            switch (count)
            {
                case 0:
                    characterSet.WriteByte(128);
                    break;
                default:
                    {
                        if (count <= 0)
                        {
                            break;
                        }
                        for (int i = 0; i < count / 8; i++)
                        {
                            characterSet.WriteByte(byte.MaxValue);
                        }
                        int remainder = count % 8;
                        if (remainder > 0)
                        {
                            // The shift amount is (8 - remainder), because subtraction binds
                            // tighter than the shift.
                            characterSet.WriteByte((byte)(255 << 8 - remainder));
                        }
                        break;
                    }
            }
            characterSet.Write(writer);
        }
    }
}
