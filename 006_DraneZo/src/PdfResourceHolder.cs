/// <summary>
/// Abstract base that requires subclasses to return their resources object.
/// </summary>
internal abstract class PdfResourceHolder : tpf, IResourceHolder2, IPageCollectionHolder, IPageBuilder
{
    public abstract DraneZo.Resources GetResources();
}
