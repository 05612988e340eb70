/// <summary>
/// Writes a page's content with a style, finishes that page, and flushes.
/// </summary>
internal interface IPdfPageWriter
{
    void WriteContent(DraneZo.Page page, PageStyle style);

    void FinishPage(DraneZo.Page page);

    void Flush();
}
