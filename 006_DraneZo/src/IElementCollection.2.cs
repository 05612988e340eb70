/// <summary>
/// Content node and region that inserts and adds items and exposes header, footer and body
/// sections, each with a Has check and a style.
/// </summary>
internal interface IElementCollection : IContentNode, Region
{
    int InsertItem(int index, bgk item);

    void AddItem(hev item);

    hbo GetHeader();

    bool HasHeader();

    hbo GetFooter();

    bool HasFooter();

    hbo GetBody();

    bool HasBody();

    dxx GetHeaderStyle();

    dxx GetFooterStyle();

    dxx GetBodyStyle();
}
