using Aspose.Pcl.Creader;
using Aspose.Pcl.Creader.Attr;

internal sealed class TrueValueSpec : aare
{
    /// <summary>
    /// Element's name of POCO-element describing document
    /// </summary>
    public override string GetName()
    {
        return StringTable3.fnyf(-1479660402);
    }

    /// <summary>
    /// Get verb-node for this docInfo-node
    /// </summary>
    /// <returns></returns>
    public override PropertyName GetKindCode()
    {
        return PropertyName.ctoc;
    }

    /// <summary>
    /// uses AttributeNode
    /// </summary>
    /// <returns></returns>
    public override bool IsFlagged()
    {
        // This spec returns true here, while NullValueSpec and PairedValueSpec return false.
        return true;
    }

    public override ColorValue GetValue()
    {
        // This spec always returns the fixed value aofe.
        return FontPropertyCatalog.FontProperties.aofe;
    }
}
