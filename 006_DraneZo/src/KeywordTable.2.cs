/// <summary>
/// Maps keyword names to shared CssValue instances for the PdfAConformance property. The static
/// constructor fills one registry, shared by every instance, with twelve name-value pairs from
/// Catalog.puu before the type is first used. GetRegistry returns that same registry, not a copy.
/// The default value is Catalog.puu.ecjq, the first value registered, while IsDefault is false and
/// Keyword returns a fixed string-table entry.
/// </summary>
internal sealed class KeywordTable : TableBase
{
    private static NameRegistry<CssValue> registry = new NameRegistry<CssValue>();

    static KeywordTable()
    {
        registry.grut(StringTable.agcb(1671146344), Catalog.puu.ecjq);
        registry.grut(StringTable.agcb(1671402572), Catalog.puu.eclf);
        registry.grut(StringTable.agcb(1671403643), Catalog.puu.ecwp);
        registry.grut(StringTable.agcb(1671403595), Catalog.puu.ecwq);
        registry.grut(StringTable.agcb(1671399904), Catalog.puu.ecld);
        registry.grut(StringTable.agcb(1671141617), Catalog.puu.ecli);
        registry.grut(StringTable.agcb(1671399619), Catalog.puu.eclc);
        registry.grut(StringTable.agcb(1671114768), Catalog.puu.ecle);
        registry.grut(StringTable.agcb(1671402905), Catalog.puu.ecky);
        registry.grut(StringTable.agcb(1671114757), Catalog.puu.eckz);
        registry.grut(StringTable.agcb(1671402618), Catalog.puu.eclb);
        registry.grut(StringTable.agcb(1671114812), Catalog.puu.eclh);
    }
    #region implemented abstract members of TableBase
    public override string Keyword
    {
        get
        {
            return StringTable.agcb(1671089233);
        }
    }

    public override CssPropertyName Kind
    {
        get
        {
            return CssPropertyName.PdfAConformance;
        }
    }

    public override bool IsDefault
    {
        get
        {
            return false;
        }
    }

    public override CssValue GetDefault()
    {
        return Catalog.puu.ecjq;
    }

    public override NameRegistry<CssValue> GetRegistry()
    {
        return registry;
    }
    #endregion
}
