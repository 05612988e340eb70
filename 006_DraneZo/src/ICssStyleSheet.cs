/*
 * Script-visible CSSStyleSheet DOM contract adding an optional owner rule and a rule list edited
 * by index.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
[ComVisibleAttribute(true)]
[ScriptableAttribute]
[DomNameAttribute("CSSStyleSheet")]
[PriorityAttribute(PriorityLevel.High)]
internal interface ICssStyleSheet : IStyleSheet
{
/// <summary>
/// May be null, as marked by MaybeNull.
/// </summary>
[DomNameAttribute("ownerRule")]
[MaybeNullAttribute]
ICssRule OwnerRule { get; }
[DomNameAttribute("cssRules")]
ICssRuleList CssRules { get; }
[DomNameAttribute("insertRule")]
long InsertRule(string rule, int index);
[DomNameAttribute("deleteRule")]
void DeleteRule(int index);
}
