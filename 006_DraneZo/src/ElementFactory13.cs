/// <summary>
/// Picks a builder from the current element's local name and returns the node it builds; for a null
/// or unrecognized name, Read skips the element and returns null. Read stores the cursor in a field
/// that every builder reads, so the builders only work after Read has set it. The two attribute
/// builders read double attributes, using 0 when an attribute is absent, and wrap each value in a
/// ScaledCoordinate. The paint-state builder walks the nested children and passes the ones it
/// recognizes to an asset resolver, which is an ItemParser unless SetReader supplied one.
/// </summary>
internal sealed class ElementFactory13 : IChildDeserializer
{
	private IAssetResolver reader;

	private XmlCursor cursor;

	public ChildNode2 Read(XmlCursor xmlCursor)
	{
		cursor = xmlCursor;
		string name = xmlCursor.GetLocalName();
		if (name != null)
		{
			if (name == StringDecoder2.DecodeString(1580862678))
			{
				return ReadConfigHolder();
			}
			if (name == StringDecoder2.DecodeString(1580862622))
			{
				return ReadPaintState();
			}
			if (name == StringDecoder2.DecodeString(1580862692))
			{
				return CreateDefault();
			}
			if (name == StringDecoder2.DecodeString(1580862944))
			{
				return ReadDualSlot();
			}
		}
		// Skipping moves the cursor past the whole unrecognized element, so the caller's next read
		// starts at its sibling.
		cursor.SkipElement();
		return null;
	}

	private ConfigHolder2 ReadConfigHolder()
	{
		ConfigHolder2 holder = new ConfigHolder2();
		holder.SetConfig(new ScaledCoordinate(cursor.GetAttributeDouble(StringDecoder2.DecodeString(1580863248), 0d)));
		return holder;
	}

	private PaintState2 ReadPaintState()
	{
		PaintState2 state = new PaintState2();
		state.SetEnabled(cursor.GetAttributeBool(StringDecoder2.DecodeString(1580863271), true));
		string elementName = cursor.GetLocalName();
		// The name is taken before the loop, so FindElement keeps looking under this element while
		// the cursor moves through its children.
		while (cursor.FindElement(elementName))
		{
			string childName = cursor.GetLocalName();
			if (childName == StringDecoder2.DecodeString(1580863288))
			{
				state.SetPrimary(GetReader().ResolveAsset(cursor));
			}
			else if (childName == StringDecoder2.DecodeString(1580863438))
			{
				state.SetSecondary(GetReader().ResolveAsset(cursor));
			}
			else
			{
				cursor.SkipElement();
			}
		}
		return state;
	}

	private static zhs CreateDefault()
	{
		return new zhs();
	}

	private DualSlotHolder ReadDualSlot()
	{
		DualSlotHolder holder = new DualSlotHolder();
		holder.SetPrimary(new ScaledCoordinate(cursor.GetAttributeDouble(StringDecoder2.DecodeString(1580863426), 0d)));
		holder.SetSecondary(new ScaledCoordinate(cursor.GetAttributeDouble(StringDecoder2.DecodeString(1580863441), 0d)));
		return holder;
	}

	public IAssetResolver GetReader()
	{
		// The resolver is created on first use and kept, so every later call shares the same
		// instance.
		if (reader == null)
		{
			reader = new ItemParser();
		}
		return reader;
	}

	public void SetReader(IAssetResolver value)
	{
		reader = value;
	}
}
