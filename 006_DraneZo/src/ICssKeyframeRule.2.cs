/// <summary>
/// CSS rule bound to scripts as CSSKeyframeRule, with read-only key text and a style declaration.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("CSSKeyframeRule")]
[ElementType(ElementKind.All)]
internal interface ICssKeyframeRule : ICssRule
{
    string KeyText { get; }
    ICSSStyleDeclaration Style { get; }
}
