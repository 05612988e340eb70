/*
 * CSSStyleRule adds read-only selector text and its style declaration to the base rule.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[Scriptable]
[Tag("CSSStyleRule")]
[Scope(ElementKind.Level3)]
internal interface ICssStyleRule : ICssRule
{
  [Tag("selectorText")]
  string SelectorText { get; }

  [Tag("style")]
  ICssStyleDeclaration Style { get; }
}
