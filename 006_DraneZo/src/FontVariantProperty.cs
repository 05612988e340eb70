/// <summary>
/// Defines a non-inherited keyword property with ten registered keywords and cvbo as the default;
/// its resolver rewrites one extra keyword, cvdh, to cvbo before deferring everything else to the
/// base class.
/// </summary>
internal sealed class FontVariantProperty : vlg
{
    private static wxk<CssValue> values;

    static FontVariantProperty()
    {
        // Each btyh call pairs a decoded keyword string with its value; the table is built once in
        // the static constructor, and Values() returns that same instance.
        FontVariantProperty.values = new wxk<CssValue>();
        FontVariantProperty.values.btyh(StringDecoder.cnxq(-1297766808), khu.khv.cvbo);
        FontVariantProperty.values.btyh(StringDecoder.cnxq(-1297797271), khu.khv.cvfn);
        FontVariantProperty.values.btyh(StringDecoder.cnxq(-1297759789), khu.khv.cvfo);
        FontVariantProperty.values.btyh(StringDecoder.cnxq(-1297759780), khu.khv.cvfp);
        FontVariantProperty.values.btyh(StringDecoder.cnxq(-1297759831), khu.khv.cvfq);
        FontVariantProperty.values.btyh(StringDecoder.cnxq(-1297759819), khu.khv.cvfr);
        FontVariantProperty.values.btyh(StringDecoder.cnxq(-1297759866), khu.khv.cvfs);
        FontVariantProperty.values.btyh(StringDecoder.cnxq(-1297759896), khu.khv.cvft);
        FontVariantProperty.values.btyh(StringDecoder.cnxq(-1297759853), khu.khv.cvfu);
        FontVariantProperty.values.btyh(StringDecoder.cnxq(-1297759841), khu.khv.cvfv);
    }

    public override string Name()
    {
        return StringDecoder.cnxq(-1297785094);
    }

    public override PropertyKey Category()
    {
        return PropertyKey.FontVariant;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue DefaultValue()
    {
        return khu.khv.cvbo;
    }

    public override wxk<CssValue> Values()
    {
        return FontVariantProperty.values;
    }

    public override CssValue __nc1a7b0d4224a75fead86319a(
        ElementStore graphicContext,
        StyleSheetContext currentArguments,
        uch resources,
        CssStyleDeclaration drawingContext,
        CssValue @operator,
        int count)
    {
        // cvdh is not in the table, so it is mapped here to the default cvbo; every other value
        // goes to the base resolver with all arguments unchanged.
        if (@operator == (CssValue)khu.khv.cvdh)
        {
            return khu.khv.cvbo;
        }

        return base.__nc1a7b0d4224a75fead86319a(graphicContext, currentArguments, resources, drawingContext, @operator, count);
    }
}
