/// <summary>
/// Binds to a shading pattern that PdfObjectFactory creates in the context of the page resources.
/// The pattern is built from a colour space, a domain, a range and an optional matrix.
/// GetContainerKind reports it as function-based shading.
/// </summary>
internal sealed class SampledFunction3 : BoundObjectBase
{
	public SampledFunction3(IPageContext page, IImageProcessor colorSpace, IDataSource2 domain, IDoubleSeries range)
	{
		SetWrapper(PdfObjectFactory.CreateShadingPattern(page.GetResources().GetContext(), colorSpace, domain, range, out pattern));
	}

	public SampledFunction3(IPageContext page, IImageProcessor colorSpace, IDataSource2 domain, IDoubleSeries range, double[] matrix)
	{
		SetWrapper(PdfObjectFactory.CreateShadingPattern(page.GetResources().GetContext(), colorSpace, domain, range, matrix, out pattern));
	}

	internal override ShadingType2 GetContainerKind()
	{
		return ShadingType2.FunctionBased;
	}
}
