/// <summary>
/// A text node created with fixed base arguments; its GetOpacity override always reports 0x7A.
/// </summary>
internal sealed class CustomRecord : TextNodeBase
{
    public CustomRecord()
        : base(1, StringTable.GetString2(-231465529), 16603)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte GetOpacity()
    {
        return 0x7A;
    }
}
