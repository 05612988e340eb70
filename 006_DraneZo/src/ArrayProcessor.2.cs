/// <summary>
/// Builds an axial shading through PdfObjectFactory.CreateAxialShading, either from the page's
/// resources or directly from a document node map. It passes the result to SetWrapper, stores the
/// factory's out value in fymp, and reports its kind as ShadingType2.Axial.
/// </summary>
internal sealed class ArrayProcessor : BoundObjectBase
{
	public ArrayProcessor(IPageContext page, IImageProcessor imageProcessor, IDataSource2 source, IDoubleSeries series, double[] domain)
	{
		this.SetWrapper(PdfObjectFactory.CreateAxialShading(page.GetResources().__n0b152bd8813a0cfc16cef856(), imageProcessor, source, series, domain, out this.fymp));
	}

	public ArrayProcessor(IDocumentNodeMap document, IImageProcessor imageProcessor, IDataSource2 source, IDoubleSeries series, double[] domain)
	{
		this.SetWrapper(PdfObjectFactory.CreateAxialShading(document, imageProcessor, source, series, domain, out this.fymp));
	}

	internal override ShadingType2 GetContainerKind()
	{
		return ShadingType2.Axial;
	}
}
