/*
 * Binds AttributeName objects to the script element named "Attr" and publishes twelve DOM
 * attribute properties; only Value and NodeValue accept writes, and node-valued properties go
 * through WrapNode.
 */
using System;

internal sealed class DomAttributeBinder : BindingBase<AttributeName>
{
	public override string ElementName
	{
		get { return "Attr";}
	}

	public override string ElementNamespace
	{
		get { return "Атрибут";}
	}

	protected override void DefineMappings(BindingContext<AttributeName>.PropertyBuilder desc)
	{
		desc.AddProperty("Name", ValueKind.ReadOnly, a => CreateValue(a.Name), null);
		// Boolean and enum results are cast to object, so CreateValue receives them boxed.
		desc.AddProperty("Specified", ValueKind.ReadOnly, a => CreateValue((object)a.Specified), null);
		// The setter coerces the raw script value with Convert.ChangeType: the number 5 becomes
		// "5", null stays null, and a value that is not IConvertible throws InvalidCastException.
		desc.AddProperty("Value", ValueKind.ReadWrite, a => CreateValue(a.Value), (a, v) => a.Value = (string)Convert.ChangeType(v.GetRawValue(), typeof(string)));
		desc.AddProperty("OwnerElement", ValueKind.ReadOnly, a => WrapNode(a.OwnerElement), null);
		desc.AddProperty("SchemaTypeInfo", ValueKind.ReadOnly, a => WrapNode(a.SchemaTypeInfo), null);
		desc.AddProperty("IsId", ValueKind.ReadOnly, a => CreateValue((object)a.IsId), null);
		desc.AddProperty("NodeName", ValueKind.ReadOnly, a => CreateValue(a.NodeName), null);
		desc.AddProperty("NodeValue", ValueKind.ReadWrite, a => CreateValue(a.NodeValue), (a, v) => a.NodeValue = (string)Convert.ChangeType(v.GetRawValue(), typeof(string)));
		desc.AddProperty("LocalName", ValueKind.ReadOnly, a => CreateValue(a.LocalName), null);
		desc.AddProperty("NamespaceURI", ValueKind.ReadOnly, a => CreateValue(a.NamespaceURI), null);
		desc.AddProperty("Prefix", ValueKind.ReadOnly, a => CreateValue(a.Prefix), null);
		desc.AddProperty("NodeType", ValueKind.ReadOnly, a => CreateValue((object)a.NodeType), null);
	}

	private BindingValue WrapNode(DomNode2 node)
	{
		// Mapping a null owner or schema info to null gives scripts null rather than a wrapper
		// around nothing.
		if (node == null)
		{
			return null;
		}
		return ValueConverter.FromObject(node, GetContext()).ToBindingValue();
	}
}
