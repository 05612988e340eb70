/*
 * Fills a worksheet's PageSetup from a token stream, one token at a time, until a kind-0 token
 * ends the section. Each token kind picks one setting: sheet name, orientation, print order,
 * gridlines, margins, header and footer margins, or header and footer payloads. Header and footer
 * payloads are collected into lists for later use. Margins come from a nested token group read by
 * ReadMargins, and all margin values are converted from points to inches. Unknown kinds are handed
 * back to the reader so the loop can move on.
 */
using Aspose.Cells;

using System.Collections.Generic;

internal sealed class PageSetupLoader
{
    [FieldFlag]
    internal Worksheet Sheet;

    [FieldFlag]
    private PageSetup pageSetup;

    internal List<PayloadMessage4> Headers;

    internal bool Gridlines;

    internal PayloadMessage4 FirstPageHeader;

    [FieldFlag]
    internal ProtoRecord Context;

    internal long Position;

    internal List<PayloadMessage4> Footers;

    internal List<PayloadMessage4> EvenFooters;

    /// <summary>
    /// The lists start empty so ReadPageSetup can append to them; pageSetup is the object every
    /// setting below writes into.
    /// </summary>
    internal PageSetupLoader(Worksheet c, ProtoRecord e)
    {
        Sheet = c;
        pageSetup = c.cjaf();
        Headers = new List<PayloadMessage4>();
        Footers = new List<PayloadMessage4>();
        EvenFooters = new List<PayloadMessage4>();
        Context = e;
    }

    internal void ReadPageSetup(RecordReader4 c)
    {
        // Both are held until the end token, so the number is applied only if the kind-11 flag
        // read true, whichever token came first; -1 stays if kind 12 never appears.
        bool flag = false;
        int firstPageNumber = -1;
        while (true)
        {
            ParseToken ud = c.bqyr();
            switch (ud.Kind)
            {
                case 1:
                    {
                        string value = Sheet.cizn(c.bqzb(), false);
                        Sheet.Name = value;
                        break;
                    }

                case 2:
                    Headers.Add(PayloadMessage4.Read(c));
                    break;
                case 3:
                    // A true value means portrait, false means landscape.
                    pageSetup.Orientation =
                        c.bqza() ? PageOrientationType.Portrait : PageOrientationType.Landscape;
                    break;
                case 6:
                    Gridlines = c.bqza();
                    break;
                case 8:
                    // A zero value selects down-then-over, and any other value selects
                    // over-then-down.
                    pageSetup.Order =
                        (c.bqzh() == 0) ? PrintOrderType.DownThenOver : PrintOrderType.OverThenDown;
                    break;
                case 10:
                    ReadMargins(c);
                    break;
                case 11:
                    flag = c.bqza();
                    break;
                case 12:
                    firstPageNumber = c.bqyx();
                    break;
                case 13:
                    // Header and footer margins arrive in points and are stored in inches.
                    pageSetup.HeaderMarginInch = UnitConverter3.PointsToInches(c.bqyu());
                    break;
                case 14:
                    pageSetup.FooterMarginInch = UnitConverter3.PointsToInches(c.bqyu());
                    break;
                case 17:
                    FirstPageHeader = PayloadMessage4.Read(c);
                    break;
                case 18:
                    Footers.Add(PayloadMessage4.Read(c));
                    break;
                case 19:
                    EvenFooters.Add(PayloadMessage4.Read(c));
                    break;
                // Kinds 15 and 16 are passed over without the bqyq call used for unrecognised
                // kinds.
                case 15:
                case 16:
                    break;
                default:
                    // Any kind without a case here is handed, with its payload, to c.bqyq before
                    // the next token is read.
                    c.bqyq(ud.Payload);
                    break;
                // Kind 0 ends the section, and only here is the first page number applied.
                case 0:
                    {
                        if (flag)
                        {
                            pageSetup.FirstPageNumber = firstPageNumber;
                        }

                        return;
                    }
            }
        }
    }

    /// <summary>
    /// Reads a nested group after c.bqzm(), mapping kinds 1 to 4 to the top, left, bottom and right
    /// margins until kind 0 returns.
    /// </summary>
    private void ReadMargins(RecordReader4 c)
    {
        c.bqzm();
        while (true)
        {
            ParseToken ud = c.bqyr();
            switch (ud.Kind)
            {
                case 1:
                    pageSetup.TopMarginInch = UnitConverter3.PointsToInches(c.bqyu());
                    break;
                case 2:
                    pageSetup.LeftMarginInch = UnitConverter3.PointsToInches(c.bqyu());
                    break;
                case 3:
                    pageSetup.BottomMarginInch = UnitConverter3.PointsToInches(c.bqyu());
                    break;
                case 4:
                    pageSetup.RightMarginInch = UnitConverter3.PointsToInches(c.bqyu());
                    break;
                default:
                    c.bqyq(ud.Payload);
                    break;
                case 0:
                    return;
            }
        }
    }
}
