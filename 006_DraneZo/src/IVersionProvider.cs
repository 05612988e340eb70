/// <summary>
/// Tree node that reports a NodeKind12 from GetVersion.
/// </summary>
internal interface IVersionProvider : ITreeNode
{
  NodeKind12 GetVersion();
}
