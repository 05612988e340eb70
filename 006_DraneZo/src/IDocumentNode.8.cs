using System.Collections.Generic;

/// <summary>
/// Node view over a symbol map that enumerates string–IPdfObject pairs, exposing parent, name,
/// children, attributes, value, kind, siblings and owner.
/// </summary>
internal interface IDocumentNode : ISymbolMap, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
	INamedValue2 GetParent();

	NodeName GetName();

	INumericValue2 GetChildren();

	AttributeCollection GetAttributes();

	NodeValue GetValue();

	NodeKind GetType();

	INumericValue2 GetSiblings();

	IActivatable GetOwner4();
}
