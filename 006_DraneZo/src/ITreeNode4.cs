/// <summary>
/// Transforms a ggo value and exposes its parent ITreeNode4, so callers can walk up the chain.
/// </summary>
internal interface ITreeNode4 {
    ggo Transform(ggo value);
    ITreeNode4 GetParentNode();
}
