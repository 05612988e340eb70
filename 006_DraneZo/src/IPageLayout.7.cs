using System.Collections.Generic;

/// <summary>
/// Resource loader that also supplies styling for paged layout: title, page count, style sheets,
/// node, selector and pseudo styles, merging of two declarations, computed styles, parsing of style
/// text for a node, and URL resolution.
/// </summary>
internal interface IPageLayout : IResourceLoader6
{
    string GetTitle();
    int GetPageCount();
    StyleSheetSet GetStyleSheets();
    StyleDeclaration GetPseudoStyle(NodeRef node, TextRegion region);
    StyleDeclaration Merge(StyleDeclaration first, StyleDeclaration second);
    StyleDeclaration GetStyle(DomDocument document, string selector);
    StyleDeclaration GetNodeStyle(NodeRef node);
    CssValue GetDefault(NodeKind kind);
    List<StyleRule> GetRules(IStyleSheetHost host);
    Dictionary<PseudoClass, StyleDeclaration> GetPseudoStyles(DomDocument document);
    bool IsSupported(PseudoClass pseudoClass);
    ICSSStyleDeclaration ParseStyle(string text, NodeRef node);
    ICSSStyleDeclaration GetComputedStyle(NodeRef node, string pseudoElement);
    string ResolveUrl(string url);
}
