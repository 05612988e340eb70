using Aspose.Pcl.Creader;
using Aspose.Pcl.Creader.Attr;

internal sealed class PairedValueSpec : CssRuleBase
{
    private static PropertyMap<ColorValue> valueMap;

    static PairedValueSpec()
    {
        // The map holds two entries. The value returned by GetValue, aogb, is the first of them.
        valueMap = new PropertyMap<ColorValue>();
        valueMap.cpmw(StringTable3.fnyf(-1479906017), FontPropertyCatalog.FontProperties.aogb);
        valueMap.cpmw(StringTable3.fnyf(-1479918723), FontPropertyCatalog.FontProperties.aogc);
    }

    /// <summary>
    /// Вывод имени элемента
    /// </summary>
    /// <returns></returns>
    public override string GetName() => StringTable3.fnyf(-1479895140);

    /// <summary>
    /// Вывод вида элемента 
    /// </summary>
    /// <returns></returns>
    public override PropertyName GetKindCode() => PropertyName.cblt;

    /// <summary>
    /// Есть ли необходимость переводить узел в элемент атрибута
    /// </summary>
    /// <returns></returns>
    public override bool IsFlagged() => false;

    /// <summary>
    /// Вывод вида атрибута, в который необходимо перевести слабый узел
    /// </summary>
    /// <returns></returns>
    public override ColorValue GetValue() => FontPropertyCatalog.FontProperties.aogb;

    /// <summary>
    /// Every instance returns the same static map, so a change made through one instance is seen by
    /// all.
    /// </summary>
    public override PropertyMap<ColorValue> GetValueMap() => valueMap;
}
