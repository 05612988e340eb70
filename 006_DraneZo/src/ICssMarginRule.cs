/*
 * Exposes a CSS margin rule to script, adding its name and style declaration to ICssRule.
 */
using System.Runtime.InteropServices;
using DraneZo.Tagged;

[ComVisible(true)]
[Scriptable]
[Tag("CSSMarginRule")]
[Scope(ElementKind.All)]
internal interface ICssMarginRule : ICssRule
{
[Tag("name")]
string Name2 { get; }

[Tag("style")]
ICssStyleDeclaration Style3 { get; }

}
