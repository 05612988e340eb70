/// <summary>
/// Node that reports its VersionInfo.
/// </summary>
internal interface IVersionedItem : INode
{
    VersionInfo GetVersion();
}
