/// <summary>
/// Text node with fixed base arguments; GetOpacity always returns 122.
/// </summary>
internal sealed class ActiveXFormSection : TextNodeBase
{
    public ActiveXFormSection() : base(1, StringTable.GetString2(-231447654), 16522) { }

    protected override byte GetOpacity() { return 122; }
}
