using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Dynamic;

internal sealed partial class DocumentOptions4 : ImageInfo, IGlyphTables
{
	private bool omitColorSpace;
	private NamedTextValue rootSettings;
	private DescriptorProvider descriptors;
	private BooleanFlag2 firstFlag;
	private BooleanFlag2 secondFlag;
	private CounterHolder firstCounter;
	private CounterHolder secondCounter;
	private DocumentOptions4.OptionMode mode = OptionMode.Normal;
	
	internal DocumentOptions4()
	{
	}
	
	internal DocumentOptions4(bool omitColorSpace)
	{
		this.omitColorSpace = omitColorSpace;
	}

	internal NamedTextValue GetRootSettings()
	{
		return rootSettings;
	}

	internal void SetRootSettings(NamedTextValue settings)
	{
		rootSettings = settings;
	}

	public PropertyEntry2[] GetTablesA()
	{
		// No property entries are exposed; callers get an empty array rather than null.
		return new PropertyEntry2[0];
	}

	public ConfigNode2[] GetTablesB()
	{
		List<ConfigNode2> list = new List<ConfigNode2>();
		// Entries are added in a fixed order, so consumers that walk the array positionally see
		// the same layout every time.
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580662818), (IGlyphTables) rootSettings));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580662835), (IGlyphTables) descriptors));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580662982), ZamTextConverter.ToText(mode)));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580662993), (IGlyphTables) firstFlag));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580663012), (IGlyphTables) secondFlag));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580663031), (IGlyphTables) firstCounter));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580662937), (IGlyphTables) secondCounter));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580662947), (IGlyphTables) GetDecode()));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580672304), (IGlyphTables) GetMask()));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580662964), (IGlyphTables) GetSoftMask()));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580663619), (IGlyphTables) GetMatte()));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580663638), (IGlyphTables) GetProfile()));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580672978), (IGlyphTables) GetIntent()));
		// The color-space entry is left out only when the instance was built with omitColorSpace
		// set; every other entry is always listed, even when its value is null.
		if (!omitColorSpace) {
			list.Add(new ConfigNode2(StringDecoder2.GetString(1580663649), ModeConverter10.ToText(GetColorSpace())));
		}
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580663665), (IGlyphTables) GetMetadata()));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580663552), (IGlyphTables) GetExtras()));
		return list.ToArray();
	}
}
