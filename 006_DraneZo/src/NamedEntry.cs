/// <summary>
/// A ColorSpecifier whose color prefix is a fixed decoded string.
/// </summary>
internal sealed class NamedEntry : ColorSpecifier
{
    protected override string GetColorPrefix()
    {
        return StringDecoder2.GetString(1580691594);
    }
}
