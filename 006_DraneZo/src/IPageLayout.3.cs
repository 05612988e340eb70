/// <summary>
/// Describes a page layout: margins, size, blocks, orientation, header and page count.
/// </summary>
internal interface IPageLayout
{
    php GetMargins();
    pfc GetSize();
    System.Collections.Generic.List<cwk> GetBlocks();
    rqs GetOrientation();
    msr GetHeader();
    int GetPageCount();
}
