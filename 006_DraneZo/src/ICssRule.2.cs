/// <summary>
/// Base rule contract bound to scripts as CSSRule. It has a numeric type code stored as a short,
/// CSS text that can be read and written, and read-only links to the owning style sheet and the
/// parent rule.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("CSSRule")]
[ElementType(ElementKind.All)]
internal interface ICssRule
{
    [BindingName("type")]
    short RuleType { get; }
    [BindingName("cssText")]
    string CssText { get; set; }
    [BindingName("parentStyleSheet")]
    IStyleSheet ParentStyleSheet { get; }
    [BindingName("parentRule")]
    ICssRule ParentRule { get; }
}
