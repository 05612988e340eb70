/// <summary>
/// Container with a string-keyed object indexer plus a header, footer, metadata, style and layout.
/// Only the header and the style have setters.
/// </summary>
internal interface IDataContainer
{
    object this[string key]
    {
        get;
        set;
    }
    PageHeader GetHeader();
    void SetHeader(PageHeader header);
    PageFooter GetFooter();
    ContainerMetadata GetMetadata();
    ContainerStyle GetStyle();
    void SetStyle(ContainerStyle style);
    ContainerLayout GetLayout();
}
