/// <summary>
/// Text node built with code 3, a fixed string-table entry and 16443, keeping the base opacity.
/// </summary>
internal sealed class SpacingTagRecord : TextNodeBase
{
    /// <summary>
    /// constructor
    /// </summary>
    public SpacingTagRecord()
        : base(3, StringTable.GetString2(-231465171), 16443)
    {
    }
}
