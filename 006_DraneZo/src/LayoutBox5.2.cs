/*
 * Reports a fixed kind, label and description, and computes a rectangle at x 0. Its top is
 * area.arwg minus one looked-up length, and the alignment decides which length sets the extent and
 * which is kept for AdjustBounds.
 */
using System.Drawing;

internal sealed class LayoutBox5 : OperatorBase2
{
    internal override string GetDefaultLabel()
    {
        return StringTable5.Lookup(-844677130);
    }

    public override int GetKind()
    {
        return 56;
    }

    public override string GetDescription()
    {
        return StringTable5.Lookup(-844729968);
    }

    public override RectangleF GetBounds(BoxContext area)
    {
        LengthValue2 rp = LookupFirst(0);
        LengthValue2 lp = LookupSecond(0);
        PropertyId alignment = (PropertyId)GetAlignment().ckbg();
        LengthValue2 pts;
        RectangleF result;
        // Example for PR_LEFT with arwg=100, arwf=50 and offset(rp)=20: the rectangle is (0, 80,
        // 20, 50), and lp is kept as pts.
        if (alignment == PropertyId.PR_LEFT || alignment == PropertyId.PR_RETRIEVE_BOUNDARY)
        {
            pts = lp;
            result = new RectangleF(0f, (float)(area.arwg - ((INumericValue2)GetExtent()).Offset(rp)), (float)((INumericValue2)GetExtent()).Offset(rp), (float)area.arwf);
        }
        else
        {
            pts = rp;
            result = new RectangleF(0f, (float)(area.arwg - ((INumericValue2)GetExtent()).Offset(lp)), (float)area.arwf, (float)((INumericValue2)GetExtent()).Offset(lp));
        }
        if (GetPrecedence() == 48)
        {
            AdjustBounds(result, context.edrw(), pts);
        }
        return result;
    }
}
