/// <summary>
/// Loads a diagram's header and footer settings from the child records of a record node. Execute2
/// visits each child. A HeaderFooterChild2 record supplies the two margins, the font and an
/// optional colour at fixed offsets. A HeaderFooterChild1 record supplies six strings packed one
/// after another from offset 2. The diagram's version string decides between single-byte
/// null-terminated text for "V5.0" and Unicode text for all other versions. Values are written into
/// the HeaderFooter the diagram already holds, whose node is also handed to the base class.
/// </summary>
internal sealed class HeaderFooterWriter : ExecutableStep
{
    private Aspose.Diagram.HeaderFooter headerFooter;

    private Aspose.Diagram.Diagram diagram;

    protected override void Execute2()
    {
        byte[] array;
        int num;
        // The two type checks are independent, and a child of neither type is skipped. If several
        // children share a type, the values from the last one remain.
        foreach (RecordNode item in GetContext().GetChildren())
        {
            array = item.GetReader().GetBytes();
            if (item.GetTypedHeader() == VisioStreamRecord.HeaderFooterChild2)
            {
                ReadHeaderMargin(array);
                ReadFooterMargin(array);
                ReadFont(array);
            }

            if (item.GetTypedHeader() == VisioStreamRecord.HeaderFooterChild1)
            {
                // The first header string starts after two leading bytes.
                num = 2;
                int charSize = (diagram.Version == "V5.0") ? 1 : 2;
                // These reads must stay in this order, because each string's offset depends on the
                // length of the string read just before it.
                ReadHeaderLeft(array, num);
                // Each string occupies its UTF-16 length plus a two-byte terminator, so the next
                // one starts at (Length + 1) * 2 bytes further on. For example, "Page" moves the
                // offset by 10. V5.0 strings use one byte per character and a one-byte terminator.
                num += (headerFooter.HeaderLeft.Length + 1) * charSize;
                ReadHeaderCenter(array, num);
                num += (headerFooter.HeaderCenter.Length + 1) * charSize;
                ReadHeaderRight(array, num);
                num += (headerFooter.HeaderRight.Length + 1) * charSize;
                ReadFooterLeft(array, num);
                num += (headerFooter.FooterLeft.Length + 1) * charSize;
                ReadFooterCenter(array, num);
                num += (headerFooter.FooterCenter.Length + 1) * charSize;
                ReadFooterRight(array, num);
            }
        }
    }

    private void ReadHeaderMargin(byte[] data)
    {
        // The unit byte comes right before each margin value. The footer margin uses the same
        // layout nine bytes later, at 131 and 132.
        headerFooter.HeaderMargin.Value = BinaryConverter.ReadDoubleValue(data, 123);
        headerFooter.HeaderMargin.Unit = (Aspose.Diagram.MeasureConst)data[122];
    }

    private void ReadFooterMargin(byte[] data)
    {
        headerFooter.FooterMargin.Value = BinaryConverter.ReadDoubleValue(data, 132);
        headerFooter.FooterMargin.Unit = (Aspose.Diagram.MeasureConst)data[131];
    }

    private void ReadHeaderLeft(byte[] data, int offset)
    {
        // Only the "V5.0" document version reads a null-terminated string. Every other version
        // reads Unicode text. The offset arithmetic in Execute2 uses one byte per character for
        // V5.0 and two bytes otherwise.
        if (diagram.Version == "V5.0")
        {
            headerFooter.HeaderLeft = BinaryConverter.ReadNullTerminatedString(data, offset);
        }
        else
        {
            headerFooter.HeaderLeft = BinaryConverter.ReadUnicodeStringFrom(data, offset);
        }
    }

    private void ReadHeaderCenter(byte[] data, int offset)
    {
        if (diagram.Version == "V5.0")
        {
            headerFooter.HeaderCenter = BinaryConverter.ReadNullTerminatedString(data, offset);
        }
        else
        {
            headerFooter.HeaderCenter = BinaryConverter.ReadUnicodeStringFrom(data, offset);
        }
    }

    private void ReadHeaderRight(byte[] data, int offset)
    {
        if (diagram.Version == "V5.0")
        {
            headerFooter.HeaderRight = BinaryConverter.ReadNullTerminatedString(data, offset);
        }
        else
        {
            headerFooter.HeaderRight = BinaryConverter.ReadUnicodeStringFrom(data, offset);
        }
    }

    private void ReadFooterLeft(byte[] data, int offset)
    {
        if (diagram.Version == "V5.0")
        {
            headerFooter.FooterLeft = BinaryConverter.ReadNullTerminatedString(data, offset);
        }
        else
        {
            headerFooter.FooterLeft = BinaryConverter.ReadUnicodeStringFrom(data, offset);
        }
    }

    private void ReadFooterCenter(byte[] data, int offset)
    {
        if (diagram.Version == "V5.0")
        {
            headerFooter.FooterCenter = BinaryConverter.ReadNullTerminatedString(data, offset);
        }
        else
        {
            headerFooter.FooterCenter = BinaryConverter.ReadUnicodeStringFrom(data, offset);
        }
    }

    private void ReadFooterRight(byte[] data, int offset)
    {
        if (diagram.Version == "V5.0")
        {
            headerFooter.FooterRight = BinaryConverter.ReadNullTerminatedString(data, offset);
        }
        else
        {
            headerFooter.FooterRight = BinaryConverter.ReadUnicodeStringFrom(data, offset);
        }
    }

    private void ReadFont(byte[] data)
    {
        Aspose.Diagram.HeaderFooterFont headerFooterFont = headerFooter.HeaderFooterFont;
        // Five 32-bit integers fill bytes 140 to 159. The three style flags at bytes 160 to 162
        // become True for any non-zero byte.
        headerFooterFont.Height = BinaryConverter.ReadInt32(data, 140);
        headerFooterFont.Width = BinaryConverter.ReadInt32(data, 144);
        headerFooterFont.Escapement = BinaryConverter.ReadInt32(data, 148);
        headerFooterFont.Orientation = BinaryConverter.ReadInt32(data, 152);
        headerFooterFont.Weight = BinaryConverter.ReadInt32(data, 156);
        headerFooterFont.Italic = (data[160] != 0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False;
        headerFooterFont.Underline = (data[161] != 0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False;
        headerFooterFont.StrikeOut = (data[162] != 0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False;
        // Bytes 163 to 167 are copied as raw single bytes, and the face name starts at byte 168 in
        // either text form.
        headerFooterFont.CharSet = data[163];
        headerFooterFont.OutPrecision = data[164];
        headerFooterFont.ClipPrecision = data[165];
        headerFooterFont.Quality = data[166];
        headerFooterFont.PitchAndFamily = data[167];
        if (diagram.Version == "V5.0")
        {
            headerFooterFont.FaceName = BinaryConverter.ReadNullTerminatedString(data, 168);
        }
        else
        {
            headerFooterFont.FaceName = BinaryConverter.ReadUnicodeStringFrom(data, 168);
        }

        // The colour is read only when the record is longer than 232 bytes; a shorter record
        // leaves HeaderFooterColor as it was.
        if (data.Length > 232)
        {
            headerFooter.HeaderFooterColor = BinaryConverter.ReadColor(data, 232);
        }
    }

    public HeaderFooterWriter(Aspose.Diagram.Diagram diagram, RecordNode node)
        : base(diagram.HeaderFooter.GetNode(), node)
    {
        this.diagram = diagram;
        // headerFooter comes from the same diagram whose HeaderFooter node went to the base, so
        // both refer to one object.
        headerFooter = diagram.HeaderFooter;
    }
}
