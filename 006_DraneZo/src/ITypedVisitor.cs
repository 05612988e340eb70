/// <summary>
/// Visitor over containers of a tree item type T.
/// </summary>
internal interface ITypedVisitor<T> where T : ITreeItem
{
	void Visit(IContainer<T> container);
}
