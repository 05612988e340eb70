/// <summary>
/// Extends IBinaryData with parent, root and leaf-flag accessors typed as this same interface.
/// </summary>
internal interface ITreeNode4 : IBinaryData
{
	ITreeNode4 GetParent();

	ITreeNode4 GetRoot();

	void SetParent(ITreeNode4 parent);

	bool IsLeaf();

	void SetLeaf(bool leaf);
}
