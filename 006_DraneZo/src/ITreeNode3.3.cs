/// <summary>
/// Traversable tree node contract with root and key info, first and all children, adding a child,
/// and renaming.
/// </summary>
internal interface ITreeNode3 : ITraversable
{
	NodeInfo GetRoot();

	NodeKey GetNodeInfo();

	ChildNode GetFirstChild();

	ChildNode[] GetChildren();

	bool HasChildren();

	void AddChild(ChildNode child);

	void Rename(string name);
}
