/// <summary>
/// Builds annotation drawing surfaces: each CreateAnnotation call returns a new GdiCanvas of the
/// requested width and height, sharing the graphics factory and value holder given at construction.
/// </summary>
internal sealed class AnnotationFactory : IAnnotationFactory {
    private readonly IGraphicsFactory graphicsFactory;
    private readonly IValueHolder4 valueHolder;
    public AnnotationFactory(IGraphicsFactory graphicsFactory, IValueHolder4 valueHolder) {
        this.graphicsFactory = graphicsFactory;
        this.valueHolder = valueHolder;
    }
    public IGraphicsContext2 CreateAnnotation(int width, int height) {
        return new GdiCanvas(graphicsFactory, valueHolder, width, height);
    }
}
