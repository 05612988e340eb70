/// <summary>
/// Bound to scripts as CSSCharsetRule, and adds a read-write encoding string to ICssRule.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("CSSCharsetRule")]
[ElementType(ElementKind.Public)]
internal interface ICssCharsetRule : ICssRule
{
    [BindingName("encoding")]
    string Encoding { get; set; }
}
