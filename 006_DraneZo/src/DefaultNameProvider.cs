/// <summary>
/// Supplies a fixed decoded string as the format key used by the PercentFormula2 base.
/// </summary>
internal sealed class DefaultNameProvider : PercentFormula2
{
    protected override string GetFormatKey()
    {
        return StringDecoder2.GetString(1580719903);
    }
}
