/// <summary>
/// Returns its ITreeNode items as a concrete List, adds them one at a time, and accepts an
/// ITraceVisitor.
/// </summary>
internal interface IItemList
{
    global::System.Collections.Generic.List<ITreeNode> Items();

    void Add(global::ITreeNode p0);

    void Accept(global::ITraceVisitor p0);
}
