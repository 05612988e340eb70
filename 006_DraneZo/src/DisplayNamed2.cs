/// <summary>
/// Supplies the format key that its base class asks for, decoded from a fixed numeric identifier.
/// </summary>
internal sealed class DisplayNamed2 : PercentFormula2
{
    protected override string GetFormatKey()
    {
        return StringDecoder2.GetString(1580725851);
    }
}
