/*
 * Describes a non-inherited two-part position property. A static table holds five keyword entries,
 * and the default is two cvbf values. Expand gathers every expanded item of a provider chain into
 * one gbm list. The resolver turns a one- or two-item list into a horizontal/vertical pair: it
 * orders the pair by which keywords appear, maps keywords through ResolveHorizontal and
 * ResolveVertical, and throws for a keyword on the wrong axis.
 */
using System.Collections.Generic;

internal sealed class BackgroundPositionProperty : dvx
{
    private static wxk<CssValue> values;

    static BackgroundPositionProperty()
    {
        BackgroundPositionProperty.values = new wxk<CssValue>();
        BackgroundPositionProperty.values.btyh(StringDecoder.cnxq(-1297752514), khu.khv.cvbs);
        BackgroundPositionProperty.values.btyh(StringDecoder.cnxq(-1297747609), khu.khv.cvbv);
        BackgroundPositionProperty.values.btyh(StringDecoder.cnxq(-1297746182), khu.khv.cvbz);
        BackgroundPositionProperty.values.btyh(StringDecoder.cnxq(-1297768241), khu.khv.cvcl);
        BackgroundPositionProperty.values.btyh(StringDecoder.cnxq(-1297746199), khu.khv.cvcm);
    }

    public override string Name()
    {
        return StringDecoder.cnxq(-1298042845);
    }

    public override PropertyKey Category()
    {
        return PropertyKey.BackgroundPosition;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue DefaultValue()
    {
        // Two cvbf items, the same pair that two cvbv keywords resolve to.
        gbm value = new gbm();
        value.byve(khu.khv.cvbf);
        value.byve(khu.khv.cvbf);
        return value;
    }

    public override wxk<CssValue> Values()
    {
        return BackgroundPositionProperty.values;
    }

    public override CssValue Expand(INodeValue provider, StyleSheetContext arguments)
    {
        gbm result = new gbm();
        // Runs at least once; each pass expands the current provider and moves on to its Clone(),
        // stopping when that returns null, so a chain of three providers yields a three-item list.
        do
        {
            result.byve(base.Expand(provider, arguments));
            provider = provider.Clone();
        } while (provider != null);

        return result;
    }

    public override CssValue __nc1a7b0d4224a75fead86319a(
        ElementStore graphicContext,
        StyleSheetContext currentArguments,
        uch resources,
        CssStyleDeclaration drawingContext,
        CssValue @operator,
        int count)
    {
        List<CssValue> values = new List<CssValue>((gbm)@operator);
        // A single value gets cvbv as its second item, so the checks below can read values[1].
        if (values.Count == 1)
        {
            values.Add((CssValue)khu.khv.cvbv);
        }

        // Values for which brvf is false pass through the resolvers unchanged, and mixed pairs
        // keep their given order, e.g. (x, cvcl) becomes (x, cvbe).
        if (!brvf(values[0]) || !brvf(values[1]))
        {
            values[0] = ResolveHorizontal(values[0]);
            values[1] = ResolveVertical(values[1]);
        }
        else if (values[0] == (CssValue)khu.khv.cvbs || values[0] == (CssValue)khu.khv.cvbz || values[1] == (CssValue)khu.khv.cvcl ||
                 values[1] == (CssValue)khu.khv.cvcm)
        {
            values[0] = ResolveHorizontal(values[0]);
            values[1] = ResolveVertical(values[1]);
        }
        else if (values[0] == (CssValue)khu.khv.cvcl || values[0] == (CssValue)khu.khv.cvcm || values[1] == (CssValue)khu.khv.cvbs ||
                 values[1] == (CssValue)khu.khv.cvbz)
        {
            // A vertical-only keyword first, or a horizontal-only one second, means the pair was
            // written vertical first, so it is swapped: (cvcl, cvbs) becomes (cvbe, cvbe). The
            // previous branch is tested first, so (cvbs, cvbs) lands there and ResolveVertical
            // throws.
            CssValue horizontal = ResolveHorizontal(values[1]);
            CssValue vertical = ResolveVertical(values[0]);
            values[0] = horizontal;
            values[1] = vertical;
        }
        else
        {
            values[0] = ResolveHorizontal(values[0]);
            values[1] = ResolveVertical(values[1]);
        }

        return new gbm(values);
    }

    /// <summary>
    /// Maps cvbs to cvbe, cvbv to cvbf and cvbz to cvbg; any other value for which brvf is true
    /// raises the qcm.eice error with its CSS text.
    /// </summary>
    private CssValue ResolveHorizontal(CssValue valueToProceed)
    {
        if (!brvf(valueToProceed))
        {
            return valueToProceed;
        }

        if (valueToProceed == (CssValue)khu.khv.cvbs)
        {
            return khu.khv.cvbe;
        }

        if (valueToProceed == (CssValue)khu.khv.cvbv)
        {
            return khu.khv.cvbf;
        }

        if (valueToProceed == (CssValue)khu.khv.cvbz)
        {
            return khu.khv.cvbg;
        }

        throw qcm.eice(valueToProceed.CSSText);
    }

    /// <summary>
    /// Vertical counterpart: cvcl to cvbe, cvbv to cvbf, cvcm to cvbg, and any other value brvf
    /// accepts throws.
    /// </summary>
    private CssValue ResolveVertical(CssValue valueToProceed)
    {
        if (!brvf(valueToProceed))
        {
            return valueToProceed;
        }

        if (valueToProceed == (CssValue)khu.khv.cvcl)
        {
            return khu.khv.cvbe;
        }

        if (valueToProceed == (CssValue)khu.khv.cvbv)
        {
            return khu.khv.cvbf;
        }

        if (valueToProceed == (CssValue)khu.khv.cvcm)
        {
            return khu.khv.cvbg;
        }

        throw qcm.eice(valueToProceed.CSSText);
    }
}
