/*
 * Resolves CSS styles from a named, counted rule list, giving default and pseudo-element styles
 * per DomElement, merged declarations, and per-element maps keyed by StyleKey.
 */
using System.Collections.Generic;

internal interface IStyleResolver : IDocumentFactory
{
    string GetName();
    int GetCount();
    CssRuleList GetRules();
    /// <summary>
    /// The pseudo argument is a SessionToken, whose values name pseudo-elements such as Before and
    /// After.
    /// </summary>
    CssStyleDeclaration GetPseudoStyle(DomElement element, SessionToken pseudo);
    CssStyleDeclaration MergeStyles(CssStyleDeclaration first, CssStyleDeclaration second);
    CssStyleDeclaration GetValue(ElementProperties properties, string name);
    CssStyleDeclaration GetDefault(DomElement element);
    CssValue GetRule(ColumnKind kind);
    List<ICssFontFaceRule> GetChildren(IHasStyleSheets owner);
    Dictionary<StyleKey, CssStyleDeclaration> GetMap(ElementProperties properties);
    bool HasKey(StyleKey key);
    ICssStyleDeclaration2 GetText(string text, DomElement element);
    ICssStyleDeclaration2 GetTextAt(DomElement element, string text);
    string Unescape(string text);
}
