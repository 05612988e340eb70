/// <summary>
/// Applies itself to a renderer with an expression and a context, and can be cloned.
/// </summary>
internal interface ITreeNode
{
	void Apply(IRenderer renderer, Expression expression, RenderContext context);
	ITreeNode Clone();
}
