/*
 * Sets the stroke colour in DeviceRGB. It registers that colour space on the renderer's canvas,
 * then builds a node for the content and appends it.
 */
using DraneZo;
using DraneZo.Operators;

internal sealed class RgbStrokeOperatorProvider : ValueListBase
{
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        IImageProcessor colorSpace = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceRGB);
        renderer.GetCanvas().GetColorSpaces().Register(colorSpace);
        IDataSource2 node = BuildNode(renderer.GetContent(), colorSpace);
        AppendNode(node, colorSpace, renderer);
    }

    /// <summary>
    /// Each call creates a new SetRGBColorStroke tied to this provider.
    /// </summary>
    public override Operator GetOperator(int col)
    {
        var a = new SetRGBColorStroke(col, this);
        return a;
    }
}
