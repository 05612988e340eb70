using DraneZo;

/// <summary>
/// The page overloads differ only by the box type. Finish takes no page, so it covers the whole run
/// rather than one page.
/// </summary>
internal interface IPageProcessor
{
    void Process(Page page, ContentContext boxType);

    void Process(Page page);

    void Finish();
}
