/// <summary>
/// Keeps a ColorValue8 array for ItemSequence4, filled at construction with four entries built from
/// fixed component triples. GetItems returns the live array and SetItems replaces it, neither
/// making a copy, so callers share it. GetTag builds a fresh Palette, passes it to CopyItemsTo and
/// returns it.
/// </summary>
internal sealed class Palette : ItemSequence4
{
    private ColorValue8[] items;
    private readonly int count = 2;
    public Palette()
    {
        InitializeItems();
    }
    private void InitializeItems()
    {
        items = new ColorValue8[]
        {
            new ColorValue8(0, 0, 0),
            new ColorValue8(255, 0, 0),
            new ColorValue8(0, 255, 0),
            new ColorValue8(255, 255, 255)
        };
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ColorValue8[] GetItems()
    {
        return items;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetItems(ColorValue8[] value)
    {
        items = value;
    }
    public override int GetCount()
    {
        return count;
    }
    public override object GetTag()
    {
        ItemSequence4 copy = new Palette();
        CopyItemsTo(copy);
        return copy;
    }
}
