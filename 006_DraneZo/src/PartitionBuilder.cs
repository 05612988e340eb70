/*
 * Splits a flattened token expression into three lists, keyed by the names GetCategoryNames
 * returns. Identifiers are sorted using the text-decoration line, style and color registries.
 * Kinds 12 and 51 are copied into every list, kinds 24, 36, 41 and 47 go only to the third list,
 * and any other kind throws.
 */
using System.Collections.Generic;

internal sealed class PartitionBuilder : ArgumentListBase
{
    #region Overrides of ArgumentListBase

    public override string Label()
    {
        return StringTable5.Lookup(-844955888);
    }

    public override ValueKind3 Priority()
    {
        return ValueKind3.TextDecoration;
    }

    public override bool IsCacheable()
    {
        return false;
    }

    public override List<string> GetCategoryNames()
    {
        return new List<string> { StringTable5.Lookup(-844736650), StringTable5.Lookup(-844955857), StringTable5.Lookup(-844736675) };
    }

    public override CssValue GetSourceKind()
    {
        return Registry6.Defaults.Initial;
    }

    protected override Dictionary<string, IList<Token4>> Partition(ParseContext a_iPr, Token4 a_optr)
    {
        Registry2<CssValue> igso = ((ColorKeywordBase)a_iPr.GetProperty(ValueKind3.TextDecorationLine)).GetRegistry();
        Registry2<CssValue> igsoSO = ((ColorKeywordBase)a_iPr.GetProperty(ValueKind3.TextDecorationStyle)).GetRegistry();
        Registry2<CssValue> igsoCommon = ((ListValueBase)a_iPr.GetProperty(ValueKind3.TextDecorationColor)).GetRegistry();
        var opListFirstPage = new List<Token4>();
        var opListOtherPages = new List<Token4>();
        var opListCommon = new List<Token4>();
        // Lets one special name claim the first list only on its first occurrence. It is the same
        // lookup as the default added below.
        bool isGs2Found = false;
        foreach (var op in ExpressionParser3.Flatten(a_optr))
        {
            switch (op.GetKind())
            {
                case 12:
                case 51:
                    opListFirstPage.Add(op);
                    opListOtherPages.Add(op);
                    opListCommon.Add(op);
                    break;
                case 35:
                    var gsName = op.GetText().ToLowerInvariant();
                    // Other names are tried against the line registry every time. The special name
                    // is tried only until it has been placed once, so later copies fall through to
                    // the style and color checks.
                    if (StringTable5.Lookup(-844747028) != gsName || !isGs2Found)
                    {
                        if (igso.Find(gsName) != null)
                        {
                            opListFirstPage.Add(op);
                            if (StringTable5.Lookup(-844747028) == gsName)
                            {
                                isGs2Found = true;
                            }
                            break;
                        }
                    }
                    // Only names the line registry rejected, or a repeated special name, reach
                    // here. Style is checked before color, and a name found in neither registry is
                    // dropped without error.
                    if (igsoSO.Find(gsName) != null)
                    {
                        opListOtherPages.Add(op);
                    }
                    else if (igsoCommon.Find(gsName) != null)
                    {
                        opListCommon.Add(op);
                    }
                    break;
                case 24:
                case 36:
                case 41:
                case 47:
                    opListCommon.Add(op);
                    break;
                default:
                    throw ErrorFactory.UnexpectedToken(op.GetKind());
            }
        }
        // An empty third list gets a synthesized identifier of the special name, so that entry is
        // never empty, though the first two lists may be.
        if (opListCommon.Count == 0)
        {
            opListCommon.Add(ExpressionParser3.CreateIdentifier(null, StringTable5.Lookup(-844747028)));
        }
        var list = new Dictionary<string, IList<Token4>>
        {
            { StringTable5.Lookup(-844736650), opListFirstPage },
            { StringTable5.Lookup(-844955857), opListOtherPages },
            { StringTable5.Lookup(-844736675), opListCommon }
        };
        return list;
    }

    #endregion
}
