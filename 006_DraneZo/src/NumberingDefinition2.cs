using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Holds the definition of a numbered list: its identifiers, list type, levels and style.
/// </summary>
internal sealed class NumberingDefinition2 : IResources
{
    /// <summary>
    /// Define the available values of AbstractNumList.
    /// </summary>
    internal enum WlistTypeValues
    {
        /// <summary>
        /// Description is singleLevel
        /// </summary>
        [System.ComponentModel.Description("singleLevel")]
        SingleLevel,

        /// <summary>
        /// Description is multilevel
        /// </summary>
        [System.ComponentModel.Description("multilevel")]
        Multilevel,

        /// <summary>
        /// Description is hybridMultilevel
        /// </summary>
        [System.ComponentModel.Description("hybridMultilevel")]
        HybridMultilevel,

        /// <summary>
        /// Description is null value
        /// </summary>
        [System.ComponentModel.Description("null value")]
        NullValue
    }

    /// <summary>
    /// Abstract Number Identifier
    /// </summary>
    private UintValue abstractNumId;

    /// <summary>
    /// LsId value
    /// </summary>
    private UintValue lsId;

    /// <summary>
    /// WList value
    /// </summary>
    private NumberingDefinition2.WlistTypeValues listType = WlistTypeValues.NullValue;

    /// <summary>
    /// HPlc value
    /// </summary>
    private string hplc;

    /// <summary>
    /// ORsid value
    /// </summary>
    private string oRsid;

    /// <summary>
    /// TmpHotz value
    /// </summary>
    private string tmpHotz;

    /// <summary>
    /// The list of levels in the list
    /// </summary>
    private List<ListLevelProperties> levels = new List<ListLevelProperties>();

    /// <summary>
    /// list style
    /// </summary>
    private CounterValue2 listStyle;

    /// <summary>
    /// Initializes a new instance of the <see cref="NumberingDefinition2"/> class.
    /// </summary>
    public NumberingDefinition2()
        : base()
    {
    }

    /// <summary>
    /// Gets the AbstractNumId
    /// </summary>
    public UintValue GetNumberRunProperties()
    {
        // Returns the abstract number identifier, which can be null until it has been set.
        return this.abstractNumId;
    }

    /// <summary>
    /// Set the AbstractNumId
    /// </summary>
    /// <param name="value">represents UintValue type</param>
    public void SetNumberRunProperties(UintValue value)
    {
        this.abstractNumId = value;
    }

    /// <summary>
    /// Gets the list type
    /// </summary>
    public NumberingDefinition2.WlistTypeValues GetNumberingType()
    {
        return this.listType;
    }

    /// <summary>
    /// Sets the list type
    /// </summary>
    public void SetNumberingType(NumberingDefinition2.WlistTypeValues value)
    {
        this.listType = value;
    }

    /// <summary>
    /// Gets the LsId
    /// </summary>
    public UintValue GetLevelRunProperties()
    {
        return this.lsId;
    }

    /// <summary>
    /// Set the LsId
    /// </summary>
    /// <param name="value">represents UintValue type</param>
    public void SetLevelRunProperties(UintValue value)
    {
        this.lsId = value;
    }

    /// <summary>
    /// Gets the HPlc
    /// </summary>
    public string GetLevelText()
    {
        return this.hplc;
    }

    /// <summary>
    /// set the HPlc
    /// </summary>
    /// <param name="value">represents string type</param>
    public void SetLevelText(string value)
    {
        this.hplc = value;
    }

    /// <summary>
    /// Gets the ORsid
    /// </summary>
    public string GetLevelStyle()
    {
        return this.oRsid;
    }

    /// <summary>
    /// set the ORsid
    /// </summary>
    /// <param name="value">represents string type</param>
    public void SetLevelStyle(string value)
    {
        this.oRsid = value;
    }

    /// <summary>
    /// Gets the TmpHotz
    /// </summary>
    public string GetLevelAlignment()
    {
        return this.tmpHotz;
    }

    /// <summary>
    /// set the TmpHotz
    /// </summary>
    /// <param name="value">represents string type</param>
    public void SetLevelAlignment(string value)
    {
        this.tmpHotz = value;
    }

    /// <summary>
    /// Gets all the levels in the list
    /// </summary>
    public List<ListLevelProperties> GetTabStops()
    {
        // Returns the live list and not a copy, so callers that add or remove levels change this
        // definition.
        return this.levels;
    }

    /// <summary>
    /// Gets the style associated with the list
    /// </summary>
    public CounterValue2 GetParagraphProperties()
    {
        return this.listStyle;
    }

    /// <summary>
    /// Sets the list style
    /// </summary>
    public void SetParagraphProperties(CounterValue2 value)
    {
        this.listStyle = value;
    }

    /// <summary>
    /// Get style property value in array
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        ItemDescriptor2[] styleArray = new ItemDescriptor2[1];
        // The array always has exactly one entry, pairing the list style with its name, even when
        // no style has been set and the value is null.
        styleArray[0] = new ItemDescriptor2(StringDecoder2.GetString(1580718902), this.listStyle);
        return styleArray;
    }

    /// <summary>
    /// Gets all attributes
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        // Holds the current level while the loop runs; it is only read inside the loop.
        ListLevelProperties levelInfo = null;
        List<ItemDescriptor4> attributes = new List<ItemDescriptor4>();
        // The six fixed attributes come first in a set order, followed by one entry per level, so
        // a list with three levels yields nine entries.
        attributes.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719046), this.abstractNumId));
        // The list type is written as its Description text, so an unset type gives "null value"
        // rather than an absent entry.
        attributes.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719067), ItemDescriptor2.GetDescriptionText(this.listType)));
        attributes.Add(new ItemDescriptor4(StringDecoder2.GetString(1580717720), this.lsId));
        attributes.Add(new ItemDescriptor4(StringDecoder2.GetString(1580696750), this.hplc));
        attributes.Add(new ItemDescriptor4(StringDecoder2.GetString(1580717741), this.oRsid));
        attributes.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719085), this.tmpHotz));
        // Levels are appended in list order and all share the same name; the position of an entry
        // is all that tells one level from another.
        foreach (ListLevelProperties element in this.levels)
        {
            levelInfo = element;
            attributes.Add(new ItemDescriptor4(StringDecoder2.GetString(1580716366), levelInfo));
        }

        return attributes.ToArray();
    }
}
