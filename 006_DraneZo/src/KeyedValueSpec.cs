/*
 * Describes one entry kind with a fixed name, PropertyName.ctjs as kind code, IsFlagged true and
 * aoff as its value. It also holds a map of five string keys to ColorValue entries, filled once in
 * the static constructor and shared by every instance.
 */
using Aspose.Pcl.Creader;
using Aspose.Pcl.Creader.Attr;

internal sealed class KeyedValueSpec : uea
{
    private static PropertyMap<ColorValue> valueMap;
    static KeyedValueSpec()
    {
        valueMap = new PropertyMap<ColorValue>();
        valueMap.cpmw(StringTable3.fnyf(-1479882785), FontPropertyCatalog.FontProperties.aoff);
        valueMap.cpmw(StringTable3.fnyf(-1479655488), FontPropertyCatalog.FontProperties.aooy);
        valueMap.cpmw(StringTable3.fnyf(-1479655603), FontPropertyCatalog.FontProperties.aooo);
        valueMap.cpmw(StringTable3.fnyf(-1479622552), FontPropertyCatalog.FontProperties.aoqy);
        valueMap.cpmw(StringTable3.fnyf(-1479622654), FontPropertyCatalog.FontProperties.aoqz);
    }
    /// <summary>
    /// Element's name of POCO-element describing document
    /// </summary>
    public override string GetName()
    {
        return StringTable3.fnyf(-1479587414);
    }

    /// <summary>
    /// Get verb-node for this docInfo-node
    /// </summary>
    /// <returns></returns>
    public override PropertyName GetKindCode()
    {
        return PropertyName.ctjs;
    }

    /// <summary>
    /// uses AttributeNode
    /// </summary>
    /// <returns></returns>
    public override bool IsFlagged()
    {
        return true;
    }

    public override ColorValue GetValue()
    {
        // The same entry is stored under the first key of valueMap.
        return FontPropertyCatalog.FontProperties.aoff;
    }

    public override PropertyMap<ColorValue> GetValueMap()
    {
        // Each call returns the one static map, not a copy per instance.
        return valueMap;
    }
}
