/// <summary>
/// Overrides the base string member to return one fixed decoded string.
/// </summary>
internal sealed class LabelProvider5 : TypeFactory2
{
    public override string __nfbaf5ecad6242dc7b16da0df()
    {
        return StringDecoder2.GetString(1579334249);
    }
}
