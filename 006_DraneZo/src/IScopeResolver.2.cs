/*
 * Style resolver for a named scope that has a depth and a parent. It computes declarations for
 * elements and pseudo-elements, combines two declarations into one, builds lookup tables per
 * element spec, and finds computed styles by name or by key.
 */
using System.Collections.Generic;

internal interface IScopeResolver : IElementResolver {
string GetName();
int GetDepth();
eqb GetParentScope();
CssStyleDeclaration ResolvePseudo(DomElement element, PseudoElementKind kind);
CssStyleDeclaration Combine(CssStyleDeclaration first, CssStyleDeclaration second);
CssStyleDeclaration ResolveName(ElementSpec spec, string name);
CssStyleDeclaration ResolveNode(DomElement element);
CssValue CreateBinding(FieldKind kind);
List<ICssFontFaceRule> GetChildren(oby source);
Dictionary<fmx, CssStyleDeclaration> GetLookupTable(ElementSpec spec);
bool Contains(fmx key);
ComputedStyle FindByName(string name, DomElement element);
ComputedStyle FindByKey(DomElement element, string key);
string Normalize(string value);
}
