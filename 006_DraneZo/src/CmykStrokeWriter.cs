/// <summary>
/// Sets DeviceCMYK as the canvas stroke color space, builds a node from the renderer's content in
/// that space and appends it, and wraps itself in a SetCMYKColorStroke operator.
/// </summary>
internal sealed class CmykStrokeWriter : ValueListBase
{
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        IImageProcessor colorSpace = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceCMYK);
        renderer.GetCanvas().GetGraphicsState().SetStrokeColorSpace(colorSpace);
        IDataSource2 node = BuildNode(renderer.GetContent(), colorSpace);
        AppendNode(node, colorSpace, renderer);
    }

    public override DraneZo.Operator GetOperator(int s)
    {
        return new DraneZo.Operators.SetCMYKColorStroke(s, this);
    }
}
