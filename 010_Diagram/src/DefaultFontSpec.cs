/// <summary>
/// Token that passes kind 1, a label from StringTable and a fixed code to LabeledIntToken.
/// </summary>
internal sealed class DefaultFontSpec : LabeledIntToken
{
    public DefaultFontSpec()
        : base(1, StringTable.GetString2(-231418781), 1073741914)
    {
    }
}
