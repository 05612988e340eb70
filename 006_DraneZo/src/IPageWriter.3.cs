/// <summary>
/// Writes a DraneZo.Page using the given IContentProcessor.
/// </summary>
internal interface IPageWriter
{
    void WritePage(DraneZo.Page page, IContentProcessor processor);
}
