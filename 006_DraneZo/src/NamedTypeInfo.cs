/// <summary>
/// Gives ColorSpecifier a fixed decoded string as its color prefix.
/// </summary>
internal sealed class NamedTypeInfo : ColorSpecifier
{
    protected override string GetColorPrefix()
    {
        return StringDecoder2.GetString(1580691638);
    }
}
