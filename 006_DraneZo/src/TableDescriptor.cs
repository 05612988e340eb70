/// <summary>
/// Abstract base whose constructor creates a mesh shading with PdfObjectFactory.CreateMeshShading,
/// stores it through SetWrapper and fills fymp through the out parameter.
/// </summary>
internal abstract class TableDescriptor : BoundObjectBase {
    protected TableDescriptor(IPageContext context, IImageProcessor processor, IDataSource2 source, int first, int second, int third, double[] values, IDoubleSeries series, byte[] data, ShadingType2 shadingType) {
        SetWrapper(PdfObjectFactory.CreateMeshShading(context.GetResources().__n0b152bd8813a0cfc16cef856(), processor, source, first, second, third, series, values, data, shadingType, out fymp));
    }
}
