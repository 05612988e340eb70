/// <summary>
/// On execution, takes the stroke processor from the canvas's current graphics state, builds a node
/// from the renderer's content with it, and appends that node through the same processor.
/// </summary>
internal sealed class ColorStrokeOperator : ValueListBase
{
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        IImageProcessor processor = renderer.GetCanvas().GetGraphicsState().GetStrokeProcessor();
        IDataSource2 value = BuildNode(renderer.GetContent(), processor);
        AppendNode(value, processor, renderer);
    }

    public override DraneZo.Operator GetOperator(int index)
    {
        return new DraneZo.Operators.SetColorStroke(index, this);
    }
}
