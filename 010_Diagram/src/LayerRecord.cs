/// <summary>
/// Reads one layer's cells from a binary block into a Layer object. The constructor sets the
/// layer's IX from the block header index. OnRead then reads each cell from a fixed byte offset,
/// and OnEndRead resolves unit references for the print through color-transparency cells using
/// indices 5 to 11.
/// </summary>
internal sealed class LayerRecord : FormulaRecordReader {
    private Aspose.Diagram.Layer layer;
    private byte[] data;

    public LayerRecord(DocumentContext2 context, Aspose.Diagram.Layer target, BlockSegment block, LocalizedNameCollection names) : base(context, block.GetData(), target.GetCellFormulas(), 33, names) {
        layer = target;
        layer.IX = block.GetHeader().GetIndex();
        data = block.GetData();
    }

    protected override void OnEndRead() {
        ResolveUnitReference(layer.Print.Ufe, 5);
        ResolveUnitReference(layer.Active.Ufe, 6);
        ResolveUnitReference(layer.Lock.Ufe, 7);
        ResolveUnitReference(layer.Snap.Ufe, 8);
        ResolveUnitReference(layer.Glue.Ufe, 9);
        ResolveUnitReference(layer.NameUniv.Ufev, 10);
        ResolveUnitReference(layer.ColorTrans.Ufe, 11);
    }

    protected override void OnRead() {
        ReadName();
        ReadColor();
        ReadStatus();
        ReadVisible();
        ReadPrint();
        ReadActive();
        ReadLock();
        ReadSnap();
        ReadGlue();
        ReadNameUniv();
        ReadColorTrans();
    }

    private void ReadName() {
        ReadValue(layer.Name, 0, 0);
    }

    private void ReadColor() {
        // A color byte of 255 is stored as the text "255", and the value at offset 9 is not read.
        if (data[8] == 255) {
            layer.Color.Value = data[8].ToString();
            return;
        }

        ReadValue(layer.Color, 9);
    }

    private void ReadStatus() {
        // Byte 13 maps zero to BOOL value 1 and any other byte to 2.
        layer.Status.Value = (Aspose.Diagram.BOOL)(data[13] == 0 ? 1 : 2);
    }

    private void ReadVisible() {
        ReadValue(layer.Visible, 14);
    }

    private void ReadPrint() {
        ReadValue(layer.Print, 15);
    }

    private void ReadActive() {
        ReadValue(layer.Active, 16);
    }

    private void ReadLock() {
        ReadValue(layer.Lock, 17);
    }

    private void ReadSnap() {
        ReadValue(layer.Snap, 18);
    }

    private void ReadGlue() {
        ReadValue(layer.Glue, 19);
    }

    private void ReadNameUniv() {
        ReadValue(layer.NameUniv, 20, 10);
    }

    private void ReadColorTrans() {
        // Transparency is taken from byte 12 through NormalizeUnsignedByte, not through ReadValue.
        layer.ColorTrans.Value = DiagramValueConverter.NormalizeUnsignedByte(data[12]);
    }
}
