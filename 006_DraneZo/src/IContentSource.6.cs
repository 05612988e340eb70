/// <summary>
/// Read-only getters for header, body and footer records, a completeness flag, layout and style.
/// </summary>
internal interface IContentSource
{
    HeaderRecord GetHeaderRecord();

    BodyRecord GetBody();

    FooterRecord GetFooterRecord();

    bool IsComplete();

    LayoutInfo2 GetLayout();

    StyleInfo GetStyle();
}
