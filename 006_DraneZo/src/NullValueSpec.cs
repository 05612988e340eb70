using Aspose.Pcl.Creader;
using Aspose.Pcl.Creader.Attr;

internal sealed class NullValueSpec : uhh
{
    /// <summary>
    /// Element's name of POCO-element describing document
    /// </summary>
    public override string GetName()
    {
        return StringTable3.fnyf(-1479843253);
    }

    /// <summary>
    /// Get verb-node for this docInfo-node
    /// </summary>
    /// <returns></returns>
    public override PropertyName GetKindCode()
    {
        return PropertyName.ctoi;
    }

    /// <summary>
    /// uses AttributeNode
    /// </summary>
    /// <returns></returns>
    public override bool IsFlagged()
    {
        // This spec returns false here, while TrueValueSpec and KeyedValueSpec return true.
        return false;
    }

    public override ColorValue GetValue()
    {
        // This spec always returns the fixed value aodz.
        return FontPropertyCatalog.FontProperties.aodz;
    }
}
