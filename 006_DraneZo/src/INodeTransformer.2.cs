/// <summary>
/// Maps one TreeNode to another TreeNode, and can clone the transformer itself.
/// </summary>
internal interface INodeTransformer
{
	TreeNode Transform(TreeNode node);

	INodeTransformer Clone();
}
