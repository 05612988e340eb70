/*
 * Maps the styles of the hga returned by eeod onto the object returned by eeoe. It first sets a
 * line cap through cmmq, then a dash cap through cmms.
 */
using System.Drawing.Drawing2D;

internal sealed class PenStyleHandler : PenStyleBase
{
    protected override void ApplyLineCaps()
    {
        // The as cast yields null for any other type, and the following bxbu call would then throw
        // NullReferenceException.
        hga brush = eeod() as hga;
        // fjDot maps to ArrowAnchor and fjDash to Triangle. Values not listed lead to no cmmq
        // call.
        switch (brush.bxbu())
        {
            case etd.fjDot:
                eeoe().cmmq(LineCap.ArrowAnchor);
                break;
            case etd.fjSquare:
                eeoe().cmmq(LineCap.Square);
                break;
            case etd.fjRound:
                eeoe().cmmq(LineCap.Round);
                break;
            case etd.fjDash:
                eeoe().cmmq(LineCap.Triangle);
                break;
            case etd.fjFlat:
                eeoe().cmmq(LineCap.Flat);
                break;
        }
        // Flat, Round and Square all give DashCap.Flat. Any other value leads to no cmms call.
        switch (brush.bxbt())
        {
            case pxn.Flat:
            case pxn.Round:
            case pxn.Square:
                eeoe().cmms(DashCap.Flat);
                break;
        }

    }
}
