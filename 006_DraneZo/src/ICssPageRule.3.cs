/// <summary>
/// CSS rule bound to scripts as CSSPageRule. Its selector text can be read and written, while its
/// style declaration is read-only.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("CSSPageRule")]
[ElementType(ElementKind.All)]
internal interface ICssPageRule : ICssRule
{
    [BindingName("selectorText")]
    string SelectorText { get; set; }
    [BindingName("style")]
    ICSSStyleDeclaration Style { get; }
}
