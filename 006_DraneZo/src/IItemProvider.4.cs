/// <summary>
/// Enumerates ewc items from either an mwe or a pzz source.
/// </summary>
internal interface IItemProvider
{
    System.Collections.Generic.IEnumerable<ewc> GetItems(mwe source);
    System.Collections.Generic.IEnumerable<ewc> GetItems(pzz source);
}
