/// <summary>
/// Text node built with code 3, a fixed string-table entry and 16548, reporting a fixed opacity
/// byte of 0x7A.
/// </summary>
internal sealed class ColorTagRecord : TextNodeBase
{
    /// <summary>
    /// constructor
    /// </summary>
    public ColorTagRecord()
        : base(3, StringTable.GetString2(-231418444), 16548)
    {
    }

    protected override byte GetOpacity()
    {
        return 0x7A;
    }
}
