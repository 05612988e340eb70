/// <summary>
/// Tree node with settable parent and first child that accepts a visitor.
/// </summary>
internal interface ITreeNode2
{
	ITreeNode2 GetParent();

	void SetParent(ITreeNode2 parent);

	void Accept(IElementVisitor visitor);

	ITreeNode2 GetFirstChild();

	void SetFirstChild(ITreeNode2 child);
}
