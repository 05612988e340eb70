/// <summary>
/// Converter whose GetTagName looks its tag up in StringTable5.
/// </summary>
internal sealed class TagNameProvider : Converter4
{
    public override string GetTagName()
    {
        return StringTable5.Lookup(-843909246);
    }
}
