/// <summary>
/// Holds a LinkedItem, ShapePattern, ScaleValue2 and PropertyBag6 behind plain get and set pairs
/// and exposes them as glyph tables. GetTablesA returns an empty array. GetTablesB builds a new
/// four-element array on each call, one ConfigNode2 per field in the order owner, context, parent,
/// metadata, with the same first and last decoded strings and a different second one. Fields are
/// read when GetTablesB runs, so setters must be called first or the nodes receive nulls.
/// </summary>
internal sealed class FieldSet : IGlyphTables
{
	private LinkedItem owner;

	private ShapePattern parent;

	private ScaleValue2 context;

	private PropertyBag6 metadata;

	internal LinkedItem GetOwner()
	{
		return owner;
	}

	internal void SetOwner(LinkedItem value)
	{
		owner = value;
	}

	internal ShapePattern GetParent()
	{
		return parent;
	}

	internal void SetParent(ShapePattern value)
	{
		parent = value;
	}

	internal ScaleValue2 GetContext()
	{
		return context;
	}

	internal void SetContext(ScaleValue2 value)
	{
		context = value;
	}

	internal PropertyBag6 GetMetadata()
	{
		return metadata;
	}

	internal void SetMetadata(PropertyBag6 value)
	{
		metadata = value;
	}

	public PropertyEntry2[] GetTablesA()
	{
		return new PropertyEntry2[0];
	}

	public ConfigNode2[] GetTablesB()
	{
		return new ConfigNode2[4]
		{
			new ConfigNode2(StringDecoder2.GetString(1580565531), StringDecoder2.GetString(1580274940), owner, StringDecoder2.GetString(1580272275)),
			new ConfigNode2(StringDecoder2.GetString(1580565531), StringDecoder2.GetString(1580274929), context, StringDecoder2.GetString(1580272275)),
			new ConfigNode2(StringDecoder2.GetString(1580565531), StringDecoder2.GetString(1580457533), parent, StringDecoder2.GetString(1580272275)),
			new ConfigNode2(StringDecoder2.GetString(1580565531), StringDecoder2.GetString(1580272559), GetMetadata(), StringDecoder2.GetString(1580272275))
		};
	}
}
