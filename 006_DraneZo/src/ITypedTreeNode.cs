/// <summary>
/// Tree node that additionally returns an fzi from GetInfo.
/// </summary>
internal interface ITypedTreeNode : ITreeNode2 {
    fzi GetInfo();
}
