/// <summary>
/// Merges under the given NodeOptions and returns an IPatchContext for the caller to use.
/// </summary>
internal interface IFragmentMerger
{
    IPatchContext Merge(NodeOptions p0, IPatchContext p1);
}
