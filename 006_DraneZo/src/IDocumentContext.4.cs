/*
 * Style-resolution context layered over IResourceResolver. It identifies itself by name, id and
 * mlk scope. It resolves StyleDeclaration values for elements, pseudo-elements and named styles
 * keyed by GraphicsStateValue and aamg. It also merges two declarations, lists font-face rules for
 * a set of style sheets and normalizes names.
 */
using System.Collections.Generic;

internal interface IDocumentContext : IResourceResolver {
    string GetContextName();
    int GetContextId();
    mlk GetScope();
    StyleDeclaration ResolvePseudoElement(CodeEntry element, PseudoElementKind pseudoElement);
    StyleDeclaration MergeStyles(StyleDeclaration first, StyleDeclaration second);
    StyleDeclaration FindStyle(GraphicsStateValue state, string name);
    StyleDeclaration GetStyleOf(CodeEntry element);
    ResultCode GetFontInfo(ElementKind kind);
    System.Collections.Generic.List<ICSSFontFaceRule> GetRuleList(IDocumentStyleSheets styleSheets);
    System.Collections.Generic.Dictionary<aamg, StyleDeclaration> GetStyleMap(GraphicsStateValue state);
    /// <summary>
    /// Looks up a style by state, name and aamg key together; IsStyleSet tests the key alone.
    /// </summary>
    StyleDeclaration GetStyleValue(GraphicsStateValue state, string name, aamg key);
    bool IsStyleSet(aamg key);
    ICssStyleDeclaration FindAttribute(string name, CodeEntry element);
    ICssStyleDeclaration GetAttributeStyle(CodeEntry element, string name);
    string NormalizeName(string name);
}
