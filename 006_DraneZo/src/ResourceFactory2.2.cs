/// <summary>
/// Produces CssCalcHelper objects by passing the render context and string straight to CreateCore.
/// </summary>
internal sealed class ResourceFactory2 : FactoryBase3<CssCalcHelper>
{
	protected override CssCalcHelper Create(IRenderContext3 context, string value)
	{
		return CreateCore(context, value);
	}
}
