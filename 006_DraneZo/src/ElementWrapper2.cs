/// <summary>
/// Represents a raster image imported into a PDF.
/// </summary>
internal sealed class ElementWrapper2 : BoundObjectBase
{
    public ElementWrapper2(IPageContext context, IImageProcessor rect, IDataSource2 measureOfShade, int sourceW, int sourceH, int depth, double[] clrSpace, IDoubleSeries series, byte[] data)
    {
        // Builds the underlying image object from the page's resource nodes plus the given size,
        // depth, colour data and bytes; the factory also fills resourceName through its out
        // parameter.
        SetWrapper(PdfObjectFactory.CreateImageObject(context.GetResources().GetNodes(), rect, measureOfShade, sourceW, sourceH, depth, series, clrSpace, data, out resourceName));
    }

    /// <summary>
    /// Identifies this wrapper as the Image kind of ShadingType2.
    /// </summary>
    internal override ShadingType2 GetContainerKind() => ShadingType2.Image;
}
