/*
 * Named, prioritized style engine over a rule set that computes, combines, resolves and compiles
 * CSS declarations for elements and documents, collects font-face rules, maps declarations by
 * StyleKey and binds declarations from strings.
 */
using System.Collections.Generic;


internal interface IStyleEngine : IDomLookup
{
  string GetName();

  int GetPriority();

  RuleSet GetRuleSet();

  CssStyleDeclaration GetStyle(Element2 p0, TextRangeKind p1);

  CssStyleDeclaration Combine(CssStyleDeclaration p0, CssStyleDeclaration p1);

  CssStyleDeclaration Resolve(Document3 p0, string p1);

  CssStyleDeclaration Compile(Element2 p0);

  Element3 Convert(ElementKind2 p0);

  List<IFontFaceRule> CollectItems(IStyleSheetHost p0);

  Dictionary<StyleKey, CssStyleDeclaration> MapValues(Document3 p0);

  bool Contains(StyleKey p0);

  ICssStyleDeclaration Bind(string p0, Element2 p1);

  ICssStyleDeclaration Bind(Element2 p0, string p1);

  string Normalize(string p0);
}
