/// <summary>
/// Token that passes kind 1, a label from StringTable and a fixed code to LabeledIntToken.
/// </summary>
internal sealed class BoldFontSpec : LabeledIntToken
{
    public BoldFontSpec()
        : base(1, StringTable.GetString2(-231465201), 1073742033)
    {
    }
}
