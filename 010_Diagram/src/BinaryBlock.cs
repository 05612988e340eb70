/// <summary>
/// Forwards fixed constant arguments, including a table string, to TextNodeBase.
/// </summary>
internal sealed class BinaryBlock : TextNodeBase {
    public BinaryBlock()
        : base(2, StringTable.GetString2(-231465680), 16621)
    {
    }
}
