/// <summary>
/// Exposes a CSS import rule to scripts: the imported href, its media list and the style sheet it
/// brings in.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("CSSImportRule")]
[ElementType(ElementKind.Interface)]
internal interface CSSImportRule : ICssRule
{
    [BindingName("href")]
    string Href { get; }

    [BindingName("media")]
    IStringCollection Media { get; }

    [BindingName("styleSheet")]
    [ExecutionHint]
    IStyleSheet StyleSheet { get; }
}
