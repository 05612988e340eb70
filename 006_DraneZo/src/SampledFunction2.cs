/// <summary>
/// Builds a shading object in the page's raw resources through CreateFunctionShading, passing the
/// encoding widths, vertices per row, function, decode array and data. The resource name comes back
/// through the out parameter, and GetContainerKind reports LatticeFormGouraud.
/// </summary>
internal sealed class SampledFunction2 : BoundObjectBase {
    public SampledFunction2(IPageContext page, IImageProcessor processor, IDataSource2 source, int bitsPerCoordinate, int bitsPerComponent, int verticesPerRow, double[] decode, IDoubleSeries function, byte[] data) {
        SetWrapper(PdfObjectFactory.CreateFunctionShading(page.GetResources().GetRawObject(), processor, source, bitsPerCoordinate, bitsPerComponent, verticesPerRow, function, decode, data, out resourceName));
    }
    internal override ShadingType2 GetContainerKind() {
        return ShadingType2.LatticeFormGouraud;
    }
}
