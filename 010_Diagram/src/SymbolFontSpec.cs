/// <summary>
/// Text node that passes kind 2, a label from StringTable and a fixed code to TextNodeBase.
/// </summary>
internal sealed class SymbolFontSpec : TextNodeBase
{
    public SymbolFontSpec()
        : base(2, StringTable.GetString2(-231465684), 16609)
    {
    }
}
