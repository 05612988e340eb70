internal sealed partial class ColorSpaceInfo : IGlyphTables {
    /// <summary>
    /// Starts as JPEG and changes only through SetColorSpace.
    /// </summary>
    private ColorSpaceInfo.ColorSpace2 colorSpace = ColorSpaceInfo.ColorSpace2.JPEG;

    internal ColorSpaceInfo.ColorSpace2 GetColorSpace()
    {
        return this.colorSpace;
    }

    internal void SetColorSpace(ColorSpaceInfo.ColorSpace2 value)
    {
        this.colorSpace = value;
    }

    /// <summary>
    /// Returns a single entry that pairs a fixed key with the name ColorSpaceNames gives the
    /// current color space.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[]
        {
            new PropertyEntry2(StringDecoder2.GetString(1580719538), ColorSpaceNames.ToName(this.colorSpace))
        };
    }

    /// <summary>
    /// Always a new empty array.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        ConfigNode2[] array = new ConfigNode2[0];
        return array;
    }
}
