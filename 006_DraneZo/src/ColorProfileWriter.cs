/// <summary>
/// Turns up to three attribute bindings, gathered by ApplyAttribute, into a pixel format and an
/// optional color profile on the table model's current row when Accept runs. WriteTo writes the
/// same bindings back out, followed by the byte 106, which GetKey also renders as hex. The color
/// space binding gates everything: without it Accept changes nothing, and the color mode and
/// palette bindings are used only when both are present.
/// </summary>
internal sealed class ColorProfileWriter : GraphicsObjectBase {
    private NodeBinding2 colorSpaceItem;
    private NodeBinding2 secondItem;
    private NodeBinding2 paletteItem;

    public override void Accept(IGraphicsContext3 a) {
        ITableModel b = (ITableModel)(object)a;
        if (colorSpaceItem != null) {
            int c = ((IntegerNode)(object)colorSpaceItem).GetValue();
            // The stored integer is compared with the reverse-mapped code of each supported
            // format; any other value throws before the row is touched.
            if (c == LookupTables4.MapReverse(PixelFormat3.Rgb)) {
                b.CurrentRow().SetPixelFormat(PixelFormat3.Rgb);
            } else if (c == LookupTables4.MapReverse(PixelFormat3.Gray)) {
                b.CurrentRow().SetPixelFormat(PixelFormat3.Gray);
            } else {
                throw new System.NotSupportedException(StringDecoder2.GetString(1581196256));
            }

            if (secondItem != null) {
                ColorMode3 d = (ColorMode3)((IntegerNode)(object)secondItem).GetValue();
                if (paletteItem != null) {
                    byte[] e = ((BinaryNode2)(object)paletteItem).GetData();
                    // Reads back the format just set above, so the profile is built for that same
                    // format; the color mode integer is cast to ColorMode3 and passed through
                    // ArrayLookup first.
                    ArrayHolder f = ProfileParser.CreateFromBytes(ArrayLookup.Lookup(d), b.CurrentRow().GetPixelFormat(), e);
                    b.CurrentRow().SetProfile(f);
                }
            }
        }
    }

    public override string GetKey() {
        return GraphicsObjectBase.ToHexString(106);
    }

    public override void WriteTo(CompactBinaryWriter a) {
        GraphicsObjectBase.WriteAttribute(colorSpaceItem, a);
        GraphicsObjectBase.WriteAttribute(secondItem, a);
        GraphicsObjectBase.WriteAttribute(paletteItem, a);
        a.WriteByte(106);
    }

    protected internal override void ApplyAttribute(NodeBinding2 a) {
        // The three checks are independent ifs, so a binding whose link matches none of them is
        // dropped, and a later binding with the same link replaces an earlier one.
        if (a.GetLink() == PclParameter.ColorSpace) {
            colorSpaceItem = a;
        }

        if (a.GetLink() == PclParameter.ColorMode) {
            secondItem = a;
        }

        if (a.GetLink() == PclParameter.PaletteData) {
            paletteItem = a;
        }
    }

    public NodeBinding2 GetColorSpaceItem() {
        return colorSpaceItem;
    }

    public void SetColorSpaceItem(NodeBinding2 a) {
        colorSpaceItem = a;
    }

    public NodeBinding2 GetSecondItem() {
        return secondItem;
    }

    public void SetSecondItem(NodeBinding2 a) {
        secondItem = a;
    }

    public NodeBinding2 GetPaletteItem() {
        return paletteItem;
    }

    public void SetPaletteItem(NodeBinding2 a) {
        paletteItem = a;
    }
}
