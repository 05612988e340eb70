/*
 * Describes a package entry with a name, a path and a parent, and reports its contents through
 * IGlyphTables as arrays of key/value pairs. GetTablesA exposes only the path. GetTablesB lists
 * the name and the remaining fields in a fixed order.
 */
using System.Text;

internal sealed class PackageEntry2 : IGlyphTables
{
	private string name;

	private byte[] data;


	private DescriptorEntry descriptor;


	/// <summary>
	/// Values and attributes start as fresh instances rather than null.
	/// </summary>
	private ValueSource values = new ValueSource();

	private AttributeSet attributes = new AttributeSet();

	private BooleanFlag2 flag;
	private FieldSet2 fields;
	private string path;
	private ResourceItem parent;

	public PackageEntry2()
	{
	}

	internal string GetPath()
	{
		return path;
	}

	internal void SetPath(string value)
	{
		path = value;
	}

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	internal ResourceItem GetParent()
	{
		return parent;
	}

	internal void SetParent(ResourceItem value)
	{
		parent = value;
	}



	public PropertyEntry2[] GetTablesA()
	{
		return new PropertyEntry2[] { new PropertyEntry2(StringDecoder2.GetString(1580696750), this.path) };
	}

	public ConfigNode2[] GetTablesB()
	{
		// This local list hides the fields member, so the member is reached as this.fields below.
		System.Collections.Generic.List<ConfigNode2> fields = new System.Collections.Generic.List<ConfigNode2>();

		{
			fields.Add(new ConfigNode2(StringDecoder2.GetString(1580720044), name));
			// Raw bytes are wrapped in ByteTables and added only when present, so the array has
			// one entry fewer when data is null.
			if (data != null)
			{
				fields.Add(new ConfigNode2(StringDecoder2.GetString(1580720034), new ByteTables(data)));
			}

			// Descriptor, flag and the other references are added even when they are null.
			fields.Add(new ConfigNode2(StringDecoder2.GetString(1580725533), descriptor));
			fields.Add(new ConfigNode2(StringDecoder2.GetString(1580697115), values));
			fields.Add(new ConfigNode2(StringDecoder2.GetString(1580720048), flag));
			fields.Add(new ConfigNode2(StringDecoder2.GetString(1580719682), attributes));
			fields.Add(new ConfigNode2(StringDecoder2.GetString(1580719702), this.fields));
			fields.Add(new ConfigNode2(StringDecoder2.GetString(1580719720), parent));
		}
		return fields.ToArray();
	}
}
