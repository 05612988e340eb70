using System.Collections.Generic;

/// <summary>
/// Array of tvr entries paired with a dictionary that maps names to int indexes.
/// </summary>
internal sealed class NameIndex
{
    public tvr[] Entries;
    public Dictionary<string, int> IndexByName;
}
