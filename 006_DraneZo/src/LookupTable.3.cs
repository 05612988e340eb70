/// <summary>
/// Sealed neh holding a ushort index array and a ubr value array as public fields.
/// </summary>
internal sealed class LookupTable : neh
{
    public ushort[] Indices;
    public ubr[] Values;
}
