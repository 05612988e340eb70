/// <summary>
/// Create builds an ElementNode from options; the three index-based getters return the first and
/// last DependencyNode and an EntryCell.
/// </summary>
internal interface IElementFactory
{
    ElementNode Create(ElementOptions options);
    DependencyNode GetFirst(int index);
    DependencyNode GetLast(int index);
    EntryCell GetEntry(int index);
}
