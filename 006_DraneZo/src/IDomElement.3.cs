/// <summary>
/// Scriptable DOM navigation interface exposing element children, first and last element child,
/// their count, and CSS selector queries; querySelector alone carries ClientOnlyAttribute.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[DomAttribute]
[ElementKindAttribute(ApiLevel.Public)]
internal interface IDomElement : IElementNavigation
{
    [SvgElementAttribute("children")]
    cax Children { get; }

    DomElement FirstElementChild { get; }
    DomElement LastElementChild { get; }
    int ChildElementCount { get; }

    [SvgElementAttribute("querySelector")]
    [ClientOnlyAttribute]
    DomElement QuerySelector(string selectors);

    [SvgElementAttribute("querySelectorAll")]
    mip QuerySelectorAll(string selectors);
}
