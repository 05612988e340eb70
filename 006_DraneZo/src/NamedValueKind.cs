/// <summary>
/// A value kind whose only override returns a fixed string decoded by StringDecoder2.
/// </summary>
internal sealed class NamedValueKind : ValueKind3
{
    public override string __nfbaf5ecad6242dc7b16da0df()
    {
        return StringDecoder2.GetString(1579381443);
    }
}
