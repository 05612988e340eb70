/*
 * Holds an identifier, a label and a schema flag, each set through its own accessor pair, and
 * exposes them through IBlockProvider as a three-entry table with no child nodes.
 */
using System.Collections.Generic;

internal sealed class AttributeDescriptor : IBlockProvider
{
	internal string GetIdentifier()
	{
		return identifier;
	}

	internal void SetIdentifier(string value)
	{
		identifier = value;
	}

	internal string GetLabel()
	{
		return label;
	}

	internal void SetLabel(string value)
	{
		label = value;
	}

	internal OptionFlag GetSchema()
	{
		return schema;
	}

	internal void SetSchema(OptionFlag value)
	{
		schema = value;
	}

	public QualifiedName2[] GetTables()
	{
		System.Collections.Generic.List<QualifiedName2> list = new System.Collections.Generic.List<QualifiedName2>();
		// Only the identifier entry gets extra settings, the __nefa3953f164857528cdb562b call and
		// a prefix, before it is added; the table order is always identifier, label, schema.
		QualifiedName2 item = new QualifiedName2(StringTable5.Lookup(-844728622), identifier);
		item.__nefa3953f164857528cdb562b(StringTable5.Lookup(-844728615));
		item.SetPrefix(StringTable5.Lookup(-844728657));
		list.Add(item);
		list.Add(new QualifiedName2(StringTable5.Lookup(-844726579), label));
		list.Add(new QualifiedName2(StringTable5.Lookup(-844726561), schema));
		return list.ToArray();
	}

	public ChildNode[] GetGlyphs()
	{
		return new ChildNode[0];
	}

	private string identifier;

	private string label;

	private OptionFlag schema;
}
