/// <summary>
/// Handles the advanced stroking color operator. On execution it builds a node from the renderer's
/// content with the current graphics state's image processor and appends it. GetOperator wraps the
/// handler with an index.
/// </summary>
internal sealed class ColorStrokeHandler : ValueListBase
{
	protected override void ExecuteCore(PageRenderer2 renderer)
	{
		IImageProcessor processor = renderer.GetCanvas().GetState().GetProcessor();
		IDataSource2 node = BuildNode(renderer.GetContent(), processor);
		AppendNode(node, processor, renderer);
	}
	/// <summary>Creates the stroking color operator.</summary>
	/// <returns>Returns operator <see cref="T:DraneZo.Operator" /></returns>
	public override DraneZo.Operator GetOperator(int index)
	{
		return new DraneZo.Operators.SetAdvancedColorStroke(index, this);
	}
}
