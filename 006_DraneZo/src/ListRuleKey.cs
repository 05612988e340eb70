/// <summary>
/// Overrides the color prefix with one fixed decoded string.
/// </summary>
internal sealed class ListRuleKey : ColorSpecifier
{
    protected override string GetColorPrefix()
    {
        return StringDecoder2.GetString(1580725414);
    }
}
