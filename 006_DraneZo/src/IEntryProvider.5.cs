/// <summary>
/// Extends the lookup contract with style work: title, count and rules, per-element and inline
/// styles, merging and parsing of declarations, initial values, font faces, page styles, feature
/// support and computed styles.
/// </summary>
internal interface IEntryProvider : IEntryLookup {
  string GetTitle();
  int GetCount();
  cqc GetRules();
  StyleDeclaration GetStyle(ElementNode element, PseudoTarget target);
  StyleDeclaration Merge(StyleDeclaration first, StyleDeclaration second);
  StyleDeclaration Parse(IContext context, string text);
  StyleDeclaration GetInlineStyle(ElementNode element);
  ICssValue GetInitialValue(IPropertyKey key);
  System.Collections.Generic.List<ICssFontFaceRule> GetFontFaces(suh source);
  System.Collections.Generic.Dictionary<vdt, StyleDeclaration> GetPageStyles(IContext context);
  bool Supports(vdt feature);
  /// <summary>
  /// The two overloads take the same pseudo string and element in opposite order, so callers pick
  /// one by argument order.
  /// </summary>
  ICssStyleDeclaration GetComputedStyle(string pseudo, ElementNode element);
  ICssStyleDeclaration GetComputedStyle(ElementNode element, string pseudo);
  string Normalize(string text);
}
