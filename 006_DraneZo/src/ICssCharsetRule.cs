/*
 * Script-exposed CSSCharsetRule: a CSS rule with a readable and writable encoding.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("CSSCharsetRule")]
[Scope(ElementKind.Dom)]
internal interface ICssCharsetRule : ICssRule
{
    [Tag("encoding")]
    string Encoding2 { get; set; }
}
