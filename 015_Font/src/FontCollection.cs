/// <summary>
/// Holds two GlyphIdMapping locators, an ItemCollection3 header, a FontIndexEntry payload and a
/// 16-bit flags value, each read through a getter, and reports a label decoded by StringDecoder.
/// </summary>
internal sealed class FontCollection : Entry
{
    private GlyphIdMapping primaryLocator;
    private GlyphIdMapping secondaryLocator;
    private ItemCollection3 header;
    private FontIndexEntry payload;
    private ushort flags;

    public GlyphIdMapping GetPrimaryLocator() => primaryLocator;

    public GlyphIdMapping GetSecondaryLocator() => secondaryLocator;

    public ItemCollection3 GetHeader() => header;

    public FontIndexEntry GetPayload() => payload;

    public ushort GetFlags() => flags;

    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetLabel() => StringDecoder.GetString(1905189509);
}
