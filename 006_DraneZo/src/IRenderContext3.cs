/*
 * Answers queries about a scripted node context. These cover whether an ElementFilter matches, its
 * related nodes, assorted host, style, layout and cache objects, child removal, and resolving a
 * service by Type.
 */
using DraneZo.Plugins;
using DraneZo.Facades;
using System;
using DraneZo;

internal interface IRenderContext3
{
	bool Matches(ElementFilter p);
	DynamicArrayHost GetCanvas();
	SessionBinder GetStyleSheet();
	DateFunction GetLayoutEngine();
	/// <summary>
	/// Each related-node getter, for first and last child, parent, siblings, owner and document
	/// element, returns ScriptObject.
	/// </summary>
	ScriptObject GetFirstChild();
	ScriptObject GetLastChild();
	ScriptHostObject GetHostObject();
	MathScope GetMathScope();
	NumberPrototype GetTextContent();
	ObjectNode GetNamespaces();
	ScriptObject GetParentNode();
	ScriptObject GetPreviousSibling();
	CacheOperations GetCache();
	StringLibrary GetDomImplementation();
	ScriptObject GetNextSibling();
	ScriptObject GetOwnerNode();
	ScriptObject GetDocumentElement();
	Operand GetRange();
	CallInfo GetDocumentType();
	void RemoveChild(ResolverBase2 reader);
	RegistryComponent ResolveService(Type type);
}
