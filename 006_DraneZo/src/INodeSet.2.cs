/// <summary>
/// Exposes a root block, five node references and a node tree.
/// </summary>
internal interface INodeSet
{
	IRootBlock GetRoot();

	INodeRef GetPrimaryNode();

	INodeRef GetSecondaryNode();

	INodeRef GetTertiaryNode();

	INodeRef GetQuaternaryNode();

	INodeRef GetQuinaryNode();

	INodeTree GetTree();
}
