/*
 * Style engine contract that finds, merges, computes and resolves CSS declarations for elements
 * and nodes. It also indexes a node's declarations either by aaul key or by an int-int-string
 * tuple.
 */
using System.Collections.Generic;

internal interface IStyleEngine : IStringMapper
{
	string Name();

	int Version();

	ont Root();

	CssStyleDeclaration Find(ContainerElement element, PseudoElementKind pseudoElement);

	CssStyleDeclaration Merge(CssStyleDeclaration first, CssStyleDeclaration second);

	CssStyleDeclaration Get(DocumentNode2 node, string name);

	CssStyleDeclaration Compute(ContainerElement element);

	CssValue Create(CssValueType type);

	List<ICssFontFaceRule> Children(IStyleSheetHost host);

	Dictionary<aaul, CssStyleDeclaration> Index2(DocumentNode2 node);

	Dictionary<global::System.Tuple<int, int, string>, CssStyleDeclaration> Index(DocumentNode2 node);

	CssStyleDeclaration Add(DocumentNode2 node, string name, aaul key);

	CssStyleDeclaration At(DocumentNode2 node, int index);

	bool Contains(aaul key);

	bool IsEmpty();

	ICssStyleDeclaration2 Resolve(string name, ContainerElement element);

	/// <summary>
	/// Takes the same inputs as the Resolve above, in swapped order.
	/// </summary>
	ICssStyleDeclaration2 Resolve(ContainerElement element, string name);

	string Normalize(string value);
}
