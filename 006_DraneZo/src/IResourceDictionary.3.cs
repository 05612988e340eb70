/// <summary>
/// Exposes a string-keyed sorted dictionary of ebp.ebs entries and an rji root node.
/// </summary>
internal interface IResourceDictionary
{
    System.Collections.Generic.SortedDictionary<string, ebp.ebs> GetSortedEntries();
    rji GetRootNode();
}
