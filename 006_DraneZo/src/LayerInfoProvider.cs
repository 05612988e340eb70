internal sealed partial class LayerInfoProvider : IGlyphTables {
	private BooleanFlag2 flag;
	private LayerType layerType;

	/// <summary>
	/// Only layerType gets an explicit start value; flag keeps its default.
	/// </summary>
	public LayerInfoProvider()
	{
		layerType = LayerType.Default;
	}

	public PropertyEntry2[] GetTablesA()
	{
		// A new empty array is returned on every call.
		return new PropertyEntry2[0];
	}

	public ConfigNode2[] GetTablesB()
	{
		// Builds exactly two entries in fixed order: the mode name of layerType, then flag cast to
		// IGlyphTables.
		System.Collections.Generic.List<ConfigNode2> nodes = new System.Collections.Generic.List<ConfigNode2>();
		nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580698809), AccessModeConverter.GetModeName(layerType)));
		nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672483), (IGlyphTables)flag));
		return nodes.ToArray();
	}
}
