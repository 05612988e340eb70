using System.Collections.Generic;

// Catalog of colour spaces and profiles exposed as named tables
internal sealed class ColorSpaceCatalog : IGlyphTables
{
	// The input profile
	private NamedNode inputProfile;

	// The device space
	private ResourceList2 deviceSpace;

	// The Lab space
	private lix labSpace;

	// The CMYK space
	private Container4 cmykSpace;

	// The grayscale space
	private EmptyDescriptor2 grayscaleSpace;

	// The indexed space
	private DeferredElement indexedSpace;

	/// <summary>
	/// Unlike the other spaces, the output profile and default space start non-null; everything
	/// else stays null until its setter is called.
	/// </summary>
	private NamedNode outputProfile = new NamedNode(StringDecoder2.GetString(1580666254));
	private ElementDefinition2 defaultSpace = new ElementDefinition2();

	// Get the default space
	internal ElementDefinition2 GetDefaultSpace()
	{
		return defaultSpace;
	}

	// Set the default space
	internal void SetDefaultSpace(ElementDefinition2 value)
	{
		defaultSpace = value;
	}

	// Get the output profile
	internal NamedNode GetOutputProfile()
	{
		return outputProfile;
	}

	// Set the output profile
	internal void SetOutputProfile(NamedNode value)
	{
		outputProfile = value;
	}

	// Get the input profile
	internal NamedNode GetInputProfile()
	{
		return inputProfile;
	}

	// Set the input profile
	internal void SetInputProfile(NamedNode value)
	{
		inputProfile = value;
	}

	// Get the device space
	internal ResourceList2 GetDeviceSpace()
	{
		return deviceSpace;
	}

	// Set the device space
	internal void SetDeviceSpace(ResourceList2 value)
	{
		deviceSpace = value;
	}

	// Get the Lab space
	internal lix GetLabSpace()
	{
		return labSpace;
	}

	// Set the Lab space
	internal void SetLabSpace(lix value)
	{
		labSpace = value;
	}

	// Get the CMYK space
	internal Container4 GetCmykSpace()
	{
		return cmykSpace;
	}

	// Set the CMYK space
	internal void SetCmykSpace(Container4 value)
	{
		cmykSpace = value;
	}

	// Get the grayscale space
	internal EmptyDescriptor2 GetGrayscaleSpace()
	{
		return grayscaleSpace;
	}

	// Set the grayscale space
	internal void SetGrayscaleSpace(EmptyDescriptor2 value)
	{
		grayscaleSpace = value;
	}

	// Get the indexed space
	internal DeferredElement GetIndexedSpace()
	{
		return indexedSpace;
	}

	// Set the indexed space
	internal void SetIndexedSpace(DeferredElement value)
	{
		indexedSpace = value;
	}

	// Get supported entries
	public PropertyEntry2[] GetTablesA()
	{
		PropertyEntry2[] lixEntries = new PropertyEntry2[3];
		// Each entry carries a pair of names with empty strings on both sides.
		lixEntries[0] = new PropertyEntry2(string.Empty, "plus", "lighter", string.Empty);
		lixEntries[1] = new PropertyEntry2(string.Empty, "plus-lighter", "plus-darker", string.Empty);
		lixEntries[2] = new PropertyEntry2(string.Empty, "subtract", "saturation", string.Empty);

		return lixEntries;
	}

	// Get supported properties
	public ConfigNode2[] GetTablesB()
	{
		List<ConfigNode2> properties = new List<ConfigNode2>();
		// The key names are paired with these fields in this fixed order, so renaming a field
		// needs no change here, but reordering the lines changes the array order callers receive.
		properties.Add(new ConfigNode2("Matrix", outputProfile));
		// Null fields are still added, so the array always holds seven properties even when a
		// space has not been set.
		properties.Add(new ConfigNode2("OuterCS", inputProfile));
		properties.Add(new ConfigNode2("BlendMode", deviceSpace));
		properties.Add(new ConfigNode2("SeparableBlendMode", labSpace));
		properties.Add(new ConfigNode2("NonseparableBlendMode", cmykSpace));
		properties.Add(new ConfigNode2("BM", defaultSpace));
		properties.Add(new ConfigNode2("CompositeMode", indexedSpace));

		return properties.ToArray();
	}
}
