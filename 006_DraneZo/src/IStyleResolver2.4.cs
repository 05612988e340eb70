/// <summary>
/// Resolves, merges, finds and builds style declarations for elements on top of a document loader.
/// It also reports its own name, order and scope and resolves aliases and value names to
/// declarations.
/// </summary>
internal interface IStyleResolver2 : IDocumentLoader
{
string GetName();
int GetOrder();
ScopeKind GetScope();
StyleDeclaration ResolveStyle(Element4 fontType, TextPosition font);
StyleDeclaration MergeStyles(StyleDeclaration Font, StyleDeclaration fontCopy);
StyleDeclaration FindStyle(InsertRule cixUtil, string contentStr);
StyleDeclaration GetStyle(Element4 fontType);
CssValue BuildRule(PropertyKey Font);
/// <summary>
/// Returns the font-face rules gathered from a style sheet host as a list.
/// </summary>
System.Collections.Generic.List<ICssFontFaceRule> GetSheetRules(IStyleSheetHost styleSheet);
System.Collections.Generic.Dictionary<StyleKey, StyleDeclaration> GetStyleMap(InsertRule cixUtil);
bool HasStyle(StyleKey ziType);
ICssStyleDeclaration ResolveAlias(string alias, Element4 type);
ICssStyleDeclaration ResolveValueFor(Element4 type, string fontName);
string NormalizeName(string fontPath);
} // END interface
