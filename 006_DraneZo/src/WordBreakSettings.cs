using System.ComponentModel;

// <summary>
// Represents WbrRec record.
// </summary>
internal sealed class WordBreakSettings : IResources
{
    /// <summary>
    /// The Description text is the stored form of each value; NullValue means the value was never
    /// set.
    /// </summary>
    internal enum WbrType
    {
        [Description("page")]
        Page,
        [Description("column")]
        Column,
        [Description("textWrapping")]
        TextWrapping,
        [Description("null value")]
        NullValue
    }

    internal enum WbrClearType
    {
        [Description("none")]
        None,
        [Description("left")]
        Left,
        [Description("right")]
        Right,
        [Description("all")]
        All,
        [Description("null value")]
        NullValue
    }

    // Defines wbr type.
    private WbrType wbrType = WbrType.NullValue;
    /// <summary>
    /// Both settings start as NullValue until a setter is called.
    /// </summary>
    private WbrClearType wbrClearType = WbrClearType.NullValue;

    // <summary>
    // Constructor.
    // </summary>
    public WordBreakSettings() : base()
    {
    }

    // <summary>
    // Gets wbr type.
    // </summary>
    // <returns>Wbr type.</returns>
    public WbrType GetWbrType()
    {
        return wbrType;
    }

    // <summary>
    // Sets wbr type.
    // </summary>
    // <param name="wbrType">Wbr type.</param>
    public void SetWbrType( WbrType wbrType )
    {
        this.wbrType = wbrType;
    }

    // <summary>
    // Gets wbr clear type.
    // </summary>
    // <returns>Wbr clear type.</returns>
    public WbrClearType GetWbrClearType()
    {
        return this.wbrClearType;
    }

    // <summary>
    // Sets wbr clear type.
    // </summary>
    // <param name="wbrType">Wbr clear type.</param>
    public void SetWbrClearType( WbrClearType wbrType )
    {
        this.wbrClearType = wbrType;
    }

    #region IResources implementation

    // <summary>
    // Returns an array of storable fields of the instance of the type.
    // </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        var fi = new System.Collections.Generic.List<ItemDescriptor2>();

        // The order of the entries fixes the stored field order.
        fi.Add(ItemDescriptor2.CreateDescribed<WbrType>(StringDecoder2.GetString(1580698809), wbrType));
        fi.Add(ItemDescriptor2.CreateDescribed<WbrClearType>(StringDecoder2.GetString(1580719223), wbrClearType));

        return fi.ToArray();
    }

    // <summary>
    // Returns an array of storable properties of the instance of the type.
    // </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        // This type has no stored properties, only the fields above.
        return new ItemDescriptor4[0];
    }

    #endregion
}
