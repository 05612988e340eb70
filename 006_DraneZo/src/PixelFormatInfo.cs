internal sealed partial class PixelFormatInfo : IGlyphTables {
    /// <summary>
    /// Set by the constructor's byte mapping or by SetPixelFormat. GetTablesA reports it by name
    /// through CodeNames.
    /// </summary>
    private PixelFormatInfo.PixelFormat2 pixelFormat;
    private RgbColor2 color;

    /// <summary>
    /// Maps a byte code to a PixelFormat2 member; for example, 6 gives Filter and 39 gives
    /// DCTDecode. A byte with no case, such as 5, 8 or any value above 55, leaves pixelFormat at
    /// default(PixelFormat2), whose underlying value is zero.
    /// </summary>
    internal PixelFormatInfo(
        byte b)
    {
        switch (b)
        {
        case 0:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.Default;
            break;
        case 1:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.BlockFilter;
            break;
        case 2:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.OpenPrepress;
            break;
        case 3:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.Compression;
            break;
        case 4:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.Normal;
            break;
        case 6:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.Filter;
            break;
        case 7:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.Flag;
            break;
        case 9:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.JBIG2;
            break;
        case 10:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.ID;
            break;
        case 11:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.Name;
            break;
        case 20:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.Catalog;
            break;
        case 23:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.Namespace;
            break;
        case 25:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.Type;
            break;
        case 26:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.XRef;
            break;
        case 27:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.XRefStm;
            break;
        case 39:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.DCTDecode;
            break;
        case 43:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.Root;
            break;
        case 55:
            this.pixelFormat = PixelFormatInfo.PixelFormat2.Size;
            break;
        }
    }

    internal PixelFormatInfo.PixelFormat2 GetPixelFormat()
    {
        return this.pixelFormat;
    }

    /// <summary>
    /// Replaces whatever the constructor chose, with no check on the value.
    /// </summary>
    internal void SetPixelFormat(PixelFormatInfo.PixelFormat2 aus)
    {
        this.pixelFormat = aus;
    }

    /// <summary>
    /// The first entry always carries the pixel format name under a fixed key. A second entry
    /// holding color.ToString() is added only when color is non-null.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        System.Collections.Generic.List<PropertyEntry2> list = new System.Collections.Generic.List<PropertyEntry2>();
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719538), CodeNames.ToName(this.pixelFormat)));
        bool num = this.color != null;
        bool flag = num;
        if (flag)
        {
            list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719329), this.color.ToString()));
        }
        return list.ToArray();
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
