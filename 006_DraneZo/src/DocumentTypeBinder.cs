/*
 * Exposes eight properties of a DocumentTypeNode to the binding layer, each as a read-only value.
 * BindProperties pairs a StringTable name with a getter that reads one node property and wraps it
 * with CreateValue, and passes null as the setter. Registration happens once per builder, so the
 * order of the AddProperty calls is the order the builder sees.
 */
using System;

internal sealed class DocumentTypeBinder : BindingBase<DocumentTypeNode>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetElementName()
	{
		return StringTable.GetString(-74627057);
	}
	/// <summary>
	/// Names the target that these bindings attach to, alongside the element name above.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetTargetName()
	{
		return StringTable.GetString(-74797221);
	}
	protected override void BindProperties(BindingContext<DocumentTypeNode>.PropertyBuilder builder)
	{
		// ReadOnly with a null setter means a binding can read this value but never assign it back
		// to the node.
		builder.AddProperty(StringTable.GetString(-74624485), ValueKind.ReadOnly, new Func<DocumentTypeNode, BindingValue>(GetPublicId), null);
		builder.AddProperty(StringTable.GetString(-74624502), ValueKind.ReadOnly, new Func<DocumentTypeNode, BindingValue>(GetSystemId), null);
		// This lambda reads NotationName exactly as the named getters read their properties; the
		// next registration does the same for InputEncoding.
		builder.AddProperty(StringTable.GetString(-74627016), ValueKind.ReadOnly, new Func<DocumentTypeNode, BindingValue>(node => 
		{
			return this.CreateValue(node.NotationName);
		}), null);
		builder.AddProperty(StringTable.GetString(-74623562), ValueKind.ReadOnly, new Func<DocumentTypeNode, BindingValue>(node => 
		{
			return this.CreateValue(node.InputEncoding);
		}), null);
		builder.AddProperty(StringTable.GetString(-74627025), ValueKind.ReadOnly, new Func<DocumentTypeNode, BindingValue>(GetXmlEncoding), null);
		builder.AddProperty(StringTable.GetString(-74623743), ValueKind.ReadOnly, new Func<DocumentTypeNode, BindingValue>(GetXmlVersion), null);
		// The node-name property is registered under the same string id that GetElementName
		// returns.
		builder.AddProperty(StringTable.GetString(-74627057), ValueKind.ReadOnly, new Func<DocumentTypeNode, BindingValue>(GetNodeName), null);
		// NodeType is wrapped as is; CreateValue receives the node's own type value, not a string.
		builder.AddProperty(StringTable.GetString(-74797372), ValueKind.ReadOnly, new Func<DocumentTypeNode, BindingValue>(GetNodeType), null);
	}
	private BindingValue GetPublicId(DocumentTypeNode node)
	{
		return this.CreateValue(node.PublicId);
	}
	private BindingValue GetSystemId(DocumentTypeNode node)
	{
		return this.CreateValue(node.SystemId);
	}
	private BindingValue GetNotationName(DocumentTypeNode node)
	{
		return this.CreateValue(node.NotationName);
	}
	private BindingValue GetInputEncoding(DocumentTypeNode node)
	{
		return this.CreateValue(node.InputEncoding);
	}
	private BindingValue GetXmlEncoding(DocumentTypeNode node)
	{
		return this.CreateValue(node.XmlEncoding);
	}
	private BindingValue GetXmlVersion(DocumentTypeNode node)
	{
		return this.CreateValue(node.XmlVersion);
	}
	private BindingValue GetNodeName(DocumentTypeNode node)
	{
		return this.CreateValue(node.NodeName);
	}
	private BindingValue GetNodeType(DocumentTypeNode node)
	{
		return this.CreateValue(node.NodeType);
	}
}
