/// <summary>
/// Registers a DeviceCMYK color space with the canvas, builds a node from the page content using
/// it, then removes that node; GetOperator wraps this as SetCMYKColor.
/// </summary>
internal sealed class CmykColorOperator : ValueListBase
{
	protected override void ExecuteCore(PageRenderer2 renderer)
	{
		IImageProcessor deviceCmyk = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceCMYK);
		renderer.GetCanvas().GetColorSpaces().Register(deviceCmyk);

		IDataSource2 colorspaces = BuildNode(renderer.GetContent(), deviceCmyk);
		RemoveNode(colorspaces, deviceCmyk, renderer);
	}

	public override DraneZo.Operator GetOperator(int ind)
	{
		return new DraneZo.Operators.SetCMYKColor(ind, this);
	}
}
