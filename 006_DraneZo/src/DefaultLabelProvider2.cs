/// <summary>
/// Gives PercentFormula2 its format key, looked up through StringDecoder2.
/// </summary>
internal sealed class DefaultLabelProvider2 : PercentFormula2
{
    protected override string GetFormatKey()
    {
        return StringDecoder2.GetString(1580719880);
    }
}
