/// <summary>
/// Annotates a page using an IPageProcessor.
/// </summary>
internal interface IPageAnnotator
{
    void Annotate(DraneZo.Page page, IPageProcessor processor);
}
