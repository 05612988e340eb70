/*
 * Script-visible CSS rule with a numeric type, editable cssText and links to its style sheet and
 * parent rule.
 */
using System.Runtime.InteropServices;

[global::System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[SvgElement("CSSRule")]
[ElementKind((ApiLevel)3)]
internal interface ICssRule
{

[SvgElement("type")]
short Type {
get;
}

[SvgElement("cssText")]
string CssText {
get;
set;
}

[SvgElement("parentStyleSheet")]
nrn ParentStyleSheet {
get;
}

/// <summary>
/// Returns this same interface, so nested rules can be followed outward one parent at a time.
/// </summary>
[SvgElement("parentRule")]
ICssRule ParentRule {
get;
}

}
