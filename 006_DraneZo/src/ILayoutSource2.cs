/// <summary>
/// Match result with a settable layout and a metrics element.
/// </summary>
internal interface ILayoutSource2 : IMatchResult {
    LayoutInfo Layout();
    void SetLayout(LayoutInfo layout);
    Element2 Metrics();
}
