/// <summary>
/// Pairs an array of ConstantEntry with a string-to-int map; both fields stay null until assigned.
/// </summary>
internal sealed class ConstantTable
{
    public ConstantEntry[] Entries;
    public System.Collections.Generic.Dictionary<string, int> NameIndex;
}
