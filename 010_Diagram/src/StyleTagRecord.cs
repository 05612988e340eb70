/// <summary>
/// Text node built with code 1, a fixed string-table entry and 16499, reporting a fixed opacity
/// byte of 0x7A.
/// </summary>
internal sealed class StyleTagRecord : TextNodeBase
{
    /// <summary>
    /// constructor
    /// </summary>
    public StyleTagRecord()
        : base(1, StringTable.GetString2(-231465038), 16499)
    {
    }

    protected override byte GetOpacity()
    {
        return 0x7A;
    }
}
