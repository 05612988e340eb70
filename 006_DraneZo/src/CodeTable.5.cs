/// <summary>
/// Sealed TableBase subclass exposing two public, freely assignable arrays: ushort Codes and
/// CodeEntry Entries.
/// </summary>
internal sealed class CodeTable : TableBase
{
    public ushort[] Codes;
    public CodeEntry[] Entries;
}
