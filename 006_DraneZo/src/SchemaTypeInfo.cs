/*
 * Exposes type information for a Node4 to scripts. TypeName and TypeNamespace depend on the node's
 * NodeType: attributes and elements get a decoded name and the node's namespace, and every other
 * node type gets null. HandleProcessingInstruction ignores its arguments and returns false.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("TypeInfo")]
[Scope(ElementKind.Type)]
internal sealed class SchemaTypeInfo : ObservableModel
{
	private const int ElementNodeType = 1;
	private const int AttributeNodeType = 2;

	private readonly Node4 localNode;

	internal SchemaTypeInfo(Node4 localNode)
	{
		this.localNode = localNode;
	}

	[Tag("typeName")]
	public string TypeName
	{
		get
		{
			// The attribute value 2 is tested before the element value 1. Any other NodeType falls
			// through to null.
			if (localNode.NodeType == AttributeNodeType)
			{
				return StringDecoder2.GetString(1580385173);
			}
			if (localNode.NodeType == ElementNodeType)
			{
				return StringDecoder2.GetString(1580596839);
			}
			return null;
		}
	}

	[Tag("typeNamespace")]
	public string TypeNamespace
	{
		get
		{
			if (localNode.NodeType == AttributeNodeType)
			{
				return ((DomAttribute)(object)localNode).NamespaceURI;
			}
			else if (localNode.NodeType == ElementNodeType)
			{
				return ((DomAttribute)(object)localNode).NamespaceURI;
			}
			return null;
		}
	}

	[Tag("ProcessingInstruction")]
	public bool HandleProcessingInstruction(string name, string value, ulong nodeKind)
	{
		return false;
	}
}
