/// <summary>
/// Exposes a header, a body, an expanded flag and an empty flag.
/// </summary>
internal interface Group
{
    fxf GetHeader();
    qgb GetBody();
    bool IsExpanded();
    bool IsEmpty();
}
