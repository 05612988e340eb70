/// <summary>
/// Supplies elements, layout, style, visibility, bounds and options for a page.
/// </summary>
internal interface IPageElementSource
{
    SourceRoot GetElements();

    MemberKinds GetLayout();

    ForExpression GetStyle();

    bool IsVisible();

    Brush2 GetBounds();

    Options GetOptions();
}
