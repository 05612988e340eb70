/// <summary>
/// Holds an EncryptionOptions and a TypedValue2, fixed at construction and returned unchanged by
/// Header and Footer.
/// </summary>
internal class ParameterPair : PairBase
{
    private readonly EncryptionOptions header;
    private readonly TypedValue2 footer;

    internal ParameterPair(EncryptionOptions chartPropertyCache, TypedValue2 data)
    {
        header = chartPropertyCache;
        footer = data;
    }

    public EncryptionOptions Header()
    {
        return header;
    }

    public TypedValue2 Footer()
    {
        return footer;
    }
}
