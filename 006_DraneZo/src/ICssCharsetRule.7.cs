/// <summary>
/// COM-visible CSS rule exposed to scripts under the name CSSCharsetRule, with a read-write
/// encoding property.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomAttribute]
[ApiNameAttribute("CSSCharsetRule")]
[ComponentVersion(AttributeTarget.Full)]
internal interface ICssCharsetRule : ICSSRule
{
    [ApiNameAttribute("encoding")]
    string Encoding { get; set; }
}
