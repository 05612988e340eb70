/// <summary>
/// Resource holder whose font source is always ProviderKind value 2.
/// </summary>
internal sealed class FixedValueProvider : IResourceHolder
{
    public ProviderKind GetFontSource()
    {
        return (ProviderKind)2;
    }
}
