/// <summary>
/// Extends INodeFilter with one getter returning a long offset.
/// </summary>
internal interface ILongValue : INodeFilter
{
    long GetOffset();
}
