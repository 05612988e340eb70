/// <summary>
/// Exposes DefaultIdentifier, an object identifier built once from a string-table entry by
/// CipherFamily.bhyl.ausj.
/// </summary>
internal abstract class ParameterDefaults
{
    protected ParameterDefaults()
    {
    }

    public static readonly ObjectIdentifier DefaultIdentifier = CipherFamily.bhyl.ausj(StringTable.xjd(-301973748));
}
