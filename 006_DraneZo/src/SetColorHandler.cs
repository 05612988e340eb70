/*
 * Gets an image processor from the renderer's canvas and builds a data source from the page
 * content with it. It then hands both, with the renderer, to RemoveNode.
 */
using DraneZo;
using DraneZo.Operators;

internal sealed class SetColorHandler : ValueListBase
{
	protected override void ExecuteCore(PageRenderer2 renderer)
	{
		IImageProcessor processor = renderer.GetCanvas().__ne9ceac9640246c4a1f0fa180().__n72944b088c248a52b3235295();
		IDataSource2 source = BuildNode(renderer.GetContent(), processor);
		RemoveNode(source, processor, renderer);
	}

	public override Operator GetOperator(int index)
	{
		int operands = index;
		
		SetColorHandler handler = this;
		
		return new SetColor(operands, handler);
	}
}
