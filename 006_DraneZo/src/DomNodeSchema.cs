/*
 * Exposes a DomNode3 to the style layer through twelve numeric constants, seventeen properties and
 * thirteen methods, each bound to a resource-string name in DefineAttributes. Scalar members are
 * read through ToCssValue. Members that yield another node or a collection come back as FormInfo;
 * they are wrapped through CollectionWrapperFactory with the current context, or returned as null
 * when absent. Setters and method handlers unwrap CssValue objects and convert or cast them before
 * calling the node, so the node itself makes every change and every check.
 */
using System;

/// <summary>
/// The class declares no fields; each handler works only on the node it is given and on
/// GetContext().
/// </summary>
internal sealed class DomNodeSchema : StylePropertyGroupBase<DomNode3>
{
	public override string GetElementName()
	{
		return ResourceStrings.Get(990599669);
	}

	public override string GetElementNamespace()
	{
		return ResourceStrings.Get(990690664);
	}

	/// <summary>
	/// Constants come first, then properties, then methods. Only Prefix, NodeValue and TextContent
	/// get setters; the rest pass null with ValueKind.ReadOnly.
	/// </summary>
	protected override void DefineAttributes(PropertyCollectionBase<DomNode3>.PropertyRegistrar registrar)
	{
		// The twelve constants take the consecutive values 1 to 12, each built by CreateNumber
		// under its own resource-string name.
		registrar.AddConstant(ResourceStrings.Get(990677474), CreateNumber(1.0));
		registrar.AddConstant(ResourceStrings.Get(990677469), CreateNumber(2.0));
		registrar.AddConstant(ResourceStrings.Get(990677450), CreateNumber(3.0));
		registrar.AddConstant(ResourceStrings.Get(990677050), CreateNumber(4.0));
		registrar.AddConstant(ResourceStrings.Get(990677011), CreateNumber(5.0));
		registrar.AddConstant(ResourceStrings.Get(990677111), CreateNumber(6.0));
		registrar.AddConstant(ResourceStrings.Get(990677089), CreateNumber(7.0));
		registrar.AddConstant(ResourceStrings.Get(990677059), CreateNumber(8.0));
		registrar.AddConstant(ResourceStrings.Get(990677182), CreateNumber(9.0));
		registrar.AddConstant(ResourceStrings.Get(990677162), CreateNumber(10.0));
		registrar.AddConstant(ResourceStrings.Get(990677123), CreateNumber(11.0));
		registrar.AddConstant(ResourceStrings.Get(990677216), CreateNumber(12.0));
		registrar.AddProperty(ResourceStrings.Get(990599274), ValueKind.ReadOnly, GetNodeType, null);
		registrar.AddProperty(ResourceStrings.Get(990599194), ValueKind.ReadOnly, GetLocalName, null);
		registrar.AddProperty(ResourceStrings.Get(990599178), ValueKind.ReadOnly, GetNamespaceUri, null);
		registrar.AddProperty(ResourceStrings.Get(990599269), ValueKind.ReadWrite, GetPrefix, SetPrefix);
		registrar.AddProperty(ResourceStrings.Get(990599227), ValueKind.ReadOnly, GetNodeName, null);
		registrar.AddProperty(ResourceStrings.Get(990683967), ValueKind.ReadOnly, GetBaseUri, null);
		registrar.AddProperty(ResourceStrings.Get(990684407), ValueKind.ReadOnly, GetOwnerDocument, null);
		registrar.AddProperty(ResourceStrings.Get(990677212), ValueKind.ReadOnly, GetParentNode, null);
		registrar.AddProperty(ResourceStrings.Get(990677197), ValueKind.ReadOnly, GetParentElement, null);
		registrar.AddProperty(ResourceStrings.Get(990676793), ValueKind.ReadOnly, GetChildNodes, null);
		registrar.AddProperty(ResourceStrings.Get(990676778), ValueKind.ReadOnly, GetFirstChild, null);
		registrar.AddProperty(ResourceStrings.Get(990676763), ValueKind.ReadOnly, GetLastChild, null);
		registrar.AddProperty(ResourceStrings.Get(990676747), ValueKind.ReadOnly, GetPreviousSibling, null);
		registrar.AddProperty(ResourceStrings.Get(990676833), ValueKind.ReadOnly, GetNextSibling, null);
		registrar.AddProperty(ResourceStrings.Get(990683310), ValueKind.ReadOnly, GetAttributes, null);
		registrar.AddProperty(ResourceStrings.Get(990599210), ValueKind.ReadWrite, GetNodeValue, SetNodeValue);
		registrar.AddProperty(ResourceStrings.Get(990676819), ValueKind.ReadWrite, GetTextContent, SetTextContent);
		// Each method handler reads fixed positions of the argument array. Callers must pass at
		// least that many arguments, or an IndexOutOfRangeException follows.
		registrar.AddMethod(ResourceStrings.Get(990676813), HasChildNodes);
		registrar.AddMethod(ResourceStrings.Get(990676921), Normalize);
		registrar.AddMethod(ResourceStrings.Get(990676905), CloneNode);
		registrar.AddMethod(ResourceStrings.Get(990676889), IsEqualNode);
		registrar.AddMethod(ResourceStrings.Get(990676875), IsSameNode);
		registrar.AddMethod(ResourceStrings.Get(990676964), LookupPrefix);
		registrar.AddMethod(ResourceStrings.Get(990676951), LookupNamespaceUri);
		registrar.AddMethod(ResourceStrings.Get(990676936), IsDefaultNamespace);
		registrar.AddMethod(ResourceStrings.Get(990676513), InsertBefore);
		registrar.AddMethod(ResourceStrings.Get(990676508), ReplaceChild);
		registrar.AddMethod(ResourceStrings.Get(990676495), RemoveChild);
		registrar.AddMethod(ResourceStrings.Get(990676601), AppendChild);
		registrar.AddMethod(ResourceStrings.Get(990676587), HasAttributes);
	}

	private CssValue GetNodeType(DomNode3 node)
	{
		return ToCssValue(node.NodeType);
	}

	private CssValue GetLocalName(DomNode3 node)
	{
		return ToCssValue(node.LocalName);
	}

	private CssValue GetNamespaceUri(DomNode3 node)
	{
		return ToCssValue(node.NamespaceURI);
	}

	private CssValue GetPrefix(DomNode3 node)
	{
		return ToCssValue(node.Prefix);
	}

	/// <summary>
	/// Convert.ChangeType formats a numeric primitive as a current-culture string and passes null
	/// through, so a null primitive sets Prefix to null. A primitive that is not IConvertible
	/// throws InvalidCastException before the node is touched.
	/// </summary>
	private void SetPrefix(DomNode3 node, CssValue value)
	{
		node.Prefix = (string)Convert.ChangeType(value.GetPrimitiveValue(), typeof(string));
	}

	private CssValue GetNodeName(DomNode3 node)
	{
		return ToCssValue(node.NodeName);
	}

	private CssValue GetBaseUri(DomNode3 node)
	{
		return ToCssValue(node.BaseURI);
	}

	/// <summary>
	/// As in every node-valued getter here, a null reference is returned as null rather than
	/// wrapped, and a new wrapper is requested on each read.
	/// </summary>
	private CssValue GetOwnerDocument(DomNode3 node)
	{
		FormInfo ownerDocument = node.OwnerDocument;
		if (ownerDocument == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(ownerDocument, GetContext()).GetValue();
	}

	private CssValue GetParentNode(DomNode3 node)
	{
		FormInfo parentNode = node.ParentNode;
		if (parentNode == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(parentNode, GetContext()).GetValue();
	}

	private CssValue GetParentElement(DomNode3 node)
	{
		FormInfo parentElement = node.ParentElement;
		if (parentElement == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(parentElement, GetContext()).GetValue();
	}

	private CssValue GetChildNodes(DomNode3 node)
	{
		FormInfo childNodes = node.ChildNodes;
		if (childNodes == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(childNodes, GetContext()).GetValue();
	}

	private CssValue GetFirstChild(DomNode3 node)
	{
		FormInfo firstChild = node.FirstChild;
		if (firstChild == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(firstChild, GetContext()).GetValue();
	}

	private CssValue GetLastChild(DomNode3 node)
	{
		FormInfo lastChild = node.LastChild;
		if (lastChild == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(lastChild, GetContext()).GetValue();
	}

	private CssValue GetPreviousSibling(DomNode3 node)
	{
		FormInfo previousSibling = node.PreviousSibling;
		if (previousSibling == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(previousSibling, GetContext()).GetValue();
	}

	private CssValue GetNextSibling(DomNode3 node)
	{
		FormInfo nextSibling = node.NextSibling;
		if (nextSibling == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(nextSibling, GetContext()).GetValue();
	}

	private CssValue GetAttributes(DomNode3 node)
	{
		FormInfo attributes = node.Attributes;
		if (attributes == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(attributes, GetContext()).GetValue();
	}

	private CssValue GetNodeValue(DomNode3 node)
	{
		return ToCssValue(node.NodeValue);
	}

	/// <summary>
	/// Uses the same conversion as SetPrefix. How a value the node cannot hold is handled is left
	/// to the NodeValue setter.
	/// </summary>
	private void SetNodeValue(DomNode3 node, CssValue value)
	{
		node.NodeValue = (string)Convert.ChangeType(value.GetPrimitiveValue(), typeof(string));
	}

	private CssValue GetTextContent(DomNode3 node)
	{
		return ToCssValue(node.TextContent);
	}

	private void SetTextContent(DomNode3 node, CssValue value)
	{
		node.TextContent = (string)Convert.ChangeType(value.GetPrimitiveValue(), typeof(string));
	}

	private CssValue HasChildNodes(DomNode3 node, CssValue[] args)
	{
		return ToCssValue(node.HasChildNodes());
	}

	/// <summary>
	/// Ignores args and returns nothing; the whole effect happens inside node.Normalize().
	/// </summary>
	private void Normalize(DomNode3 node, CssValue[] args)
	{
		node.Normalize();
	}

	/// <summary>
	/// Arguments are read with GetObject, not GetPrimitiveValue as the setters do.
	/// Convert.ChangeType turns args[0] into a bool, so 1 or "True" gives true and 0 gives false;
	/// null throws InvalidCastException before cloning.
	/// </summary>
	private CssValue CloneNode(DomNode3 node, CssValue[] args)
	{
		FormInfo result = node.CloneNode((bool)Convert.ChangeType(args[0].GetObject(), typeof(bool)));
		if (result == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(result, GetContext()).GetValue();
	}

	/// <summary>
	/// The argument must unwrap to a DomNode3, or another object throws InvalidCastException. Null
	/// passes the cast and reaches IsEqualNode as null.
	/// </summary>
	private CssValue IsEqualNode(DomNode3 node, CssValue[] args)
	{
		return ToCssValue(node.IsEqualNode((DomNode3)args[0].GetObject()));
	}

	private CssValue IsSameNode(DomNode3 node, CssValue[] args)
	{
		return ToCssValue(node.IsSameNode((DomNode3)args[0].GetObject()));
	}

	/// <summary>
	/// A plain string cast is used here and in the two methods below, not Convert.ChangeType. A
	/// numeric argument therefore throws InvalidCastException instead of being formatted, and null
	/// is passed on as null.
	/// </summary>
	private CssValue LookupPrefix(DomNode3 node, CssValue[] args)
	{
		return ToCssValue(node.LookupPrefix((string)args[0].GetObject()));
	}

	private CssValue LookupNamespaceUri(DomNode3 node, CssValue[] args)
	{
		return ToCssValue(node.LookupNamespaceUri((string)args[0].GetObject()));
	}

	private CssValue IsDefaultNamespace(DomNode3 node, CssValue[] args)
	{
		return ToCssValue(node.IsDefaultNamespace((string)args[0].GetObject()));
	}

	/// <summary>
	/// Arguments keep their positions, args[0] then args[1], and both must unwrap to DomNode3 or
	/// null. The node's return value comes back wrapped, or as null.
	/// </summary>
	private CssValue InsertBefore(DomNode3 node, CssValue[] args)
	{
		FormInfo result = node.InsertBefore((DomNode3)args[0].GetObject(), (DomNode3)args[1].GetObject());
		if (result == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(result, GetContext()).GetValue();
	}

	/// <summary>
	/// Uses the same casting and argument order as InsertBefore; which node comes back is decided
	/// by node.ReplaceChild.
	/// </summary>
	private CssValue ReplaceChild(DomNode3 node, CssValue[] args)
	{
		FormInfo result = node.ReplaceChild((DomNode3)args[0].GetObject(), (DomNode3)args[1].GetObject());
		if (result == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(result, GetContext()).GetValue();
	}

	private CssValue RemoveChild(DomNode3 node, CssValue[] args)
	{
		FormInfo result = node.RemoveChild((DomNode3)args[0].GetObject());
		if (result == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(result, GetContext()).GetValue();
	}

	private CssValue AppendChild(DomNode3 node, CssValue[] args)
	{
		FormInfo result = node.AppendChild((DomNode3)args[0].GetObject());
		if (result == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(result, GetContext()).GetValue();
	}

	private CssValue HasAttributes(DomNode3 node, CssValue[] args)
	{
		return ToCssValue(node.HasAttributes());
	}
}
