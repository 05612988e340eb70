/*
 * Scriptable CSSRule contract: a short type code, read-write cssText, and links to the owning
 * style sheet and to an enclosing parent rule.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[Scriptable]
[Tag("CSSRule")]
[Scope(ElementKind.Level3)]
internal interface ICssRule
{
  [Tag("type")]
  short Type { get; }

  [Tag("cssText")]
  string CssText { get; set; }

  [Tag("parentStyleSheet")]
  StyleSheet ParentStyleSheet { get; }

  [Tag("parentRule")]
  ICssRule ParentRule { get; }
}
