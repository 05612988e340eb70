/// <summary>
/// A palette of eight fixed colours, built by the constructor. GetTag returns a new ColorPalette5
/// that receives these items through CopyItemsTo. GetCount reports the fixed count 3, whatever the
/// length of the array.
/// </summary>
internal sealed class ColorPalette5 : ItemSequence4 {
    private ColorValue8[] items;
    private readonly int count = 3;
    public ColorPalette5()
    {
        InitializeItems();
    }
    private void InitializeItems()
    {
        // Entry i has red 255 when bit 0 of i is set, green 255 for bit 1 and blue 255 for bit 2.
        // For example, index 6 (binary 110) is 0,255,255.
        items = new ColorValue8[8]
            { new ColorValue8(0, 0, 0), new ColorValue8(255, 0, 0), new ColorValue8(0, 255, 0), new ColorValue8(255, 255, 0), new ColorValue8(0, 0, 255), new ColorValue8(255, 0, 255), new ColorValue8(0, 255, 255), new ColorValue8(255, 255, 255) };
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ColorValue8[] GetItems() => items;
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetItems(ColorValue8[] value)
    {
        items = value;
    }
    public override int GetCount() => count;
    public override object GetTag()
    {
        ItemSequence4 rtn = new ColorPalette5();
        CopyItemsTo(rtn);
        return rtn;
    }
}
