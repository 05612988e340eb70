/*
 * Turns the areas passed to BeginElement into drawing elements. Each area's etdc type chooses an
 * element, which CreateElement builds when no element of the same name is open; marker text is
 * then fed to it. Children render into a nested container for types 214 and 212, or into
 * textBuffer for type 207. currentElement and currentMode carry the open element from one area to
 * the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;





using System.Linq;
using System.Text;

internal sealed partial class TextFlowRenderer : PageRenderer
{
    public TextFlowRenderer(loe a, List<exs> b, bool c)
        : base(a, b, c)
    {
        this.textBuffer = new StringBuilder();
        // FO_LEADER is the mode for "no open element", and the code resets to it whenever an
        // element is closed.
        this.currentMode = mw.FO_LEADER;
    }

    public override String GetTypeName()
    {
        return "DRAWING";
    }

    /// <summary>
    /// X is fivb/1000 plus etch/1000, and Y is fiva.dsqs()/1000 plus etcl/1000, with a missing
    /// property adding 0. For example, fivb 72000 and etch 5000 give X = 77. Property values must
    /// be boxed ints, or the unboxing cast throws.
    /// </summary>
    private PointF GetStartPoint(bfn a)
    {
        float leftIndent = 0;
        float startIndent = 0;
        if (a.exwz(ttt.etch))
        {
            leftIndent = (int)a.exwy(ttt.etch) / 1000f;
        }

        if (a.exwz(ttt.etcl))
        {
            startIndent = (int)a.exwy(ttt.etcl) / 1000f;
        }

        return new PointF(this.fivb / 1000f + leftIndent, this.fiva.dsqs() / 1000f + startIndent);
    }

    /// <summary>
    /// Both values are boxed ints in thousandths, so 12000 by 3000 gives a size of 12 by 3.
    /// </summary>
    private static SizeF GetSize(bfn a)
    {
        return new SizeF((int)a.exwy(ttt.etde) / 1000f, (int)a.exwy(ttt.etdf) / 1000f);
    }

    /// <summary>
    /// Returns null when etbr is absent. Otherwise eina.eewq builds a color space from the etbr
    /// value and the etbs int, and the color comes from that space.
    /// </summary>
    private lga GetBackgroundColor(bfn a)
    {
        if (a.exwz(ttt.etbr))
        {
            var rasterData = (qph)a.exwy(ttt.etbr);
            var transferFunction = (int)a.exwy(ttt.etbs);
            lqj colorSpace = eina.eewq(rasterData, transferFunction, rasterData.eccu());
            lga color = colorSpace.dbjx();
            return color;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Stores mode a even when no element results, so marker handling in BeginElement follows it.
    /// Any element that is built is added to the current container.
    /// </summary>
    private void CreateElement(mw a, PointF b, SizeF c, lga d, String f, float g)
    {
        this.currentMode = a;
        if (a != mw.FO_LEADER) // apply startPoint
        {
            switch (a)
            {
                case mw.PR_RETRIEVE_CLASS_NAME:
                    break;
                case mw.PR_ROLE:
                    break;
                default:
                    // Centers the element vertically on g: with g = 100 and height 20, Y becomes
                    // 90. Class-name and role elements keep the start point's Y.
                    b = new PointF(b.X, g - c.Height / 2f);
                    break;
            }
        }

        switch (a)
        {
            case mw.FO_LEADER:
                this.currentElement = null;
                break;
            case mw.PR_RETRIEVE_CLASS_NAME:
                var renderer = new pss(b, f, c, false);
                renderer.dxpc(d);
                this.currentElement = renderer;
                break;
            case mw.PR_ROLE:
                // A role shape with zero height is not created, so later marker text for this mode
                // finds no qbx and is dropped.
                if (c.Height == 0)
                {
                    this.currentElement = null;
                }
                else
                {
                    var renderer1 = new qbx(b, f, c);
                    renderer1.cxyz()
                        .eddo("edgecolor", "none");
                    if (d != null)
                    {
                        renderer1.dznf(d);
                    }
                    this.currentElement = renderer1;
                }
                break;
            case mw.PR_RETRIEVE_POSITION:
                var renderer3 = new oqt(b, f, 10);
                this.currentElement = renderer3;
                break;
            case mw.PR_RICHNESS:
                var renderer2 = new txq(b, f, new List<string>(), 0);
                renderer2.etxv(d);
                renderer2.etya(c);
                this.currentElement = renderer2;
                break;
            case mw.PR_RETRIEVE_POSITION_WITHIN_TABLE:
                var renderer4 = new oej(b, f, 10);
                this.currentElement = renderer4;
                break;
            default:
                break;
        }

        if (this.currentElement != null)
        {
            this.CurrentContainer()
                .eqmf(this.currentElement);
        }
    }
    /// <summary>
    /// Joins the text of the vpx items in list order and skips any other item; an empty list gives
    /// an empty string.
    /// </summary>
    private static string CollectMarkerText(List<fou> a)
    {
        var markerContents = new StringBuilder();
        foreach (var item in a)
        {
            var s = item as vpx;
            if (s != null)
                markerContents.Append(s.__nc44d8d617dd3b9b5afbb91ce());
        }
        return markerContents.ToString();
    }
    /// <summary>
    /// True only when etdh is present and equals PR_MARGIN_LEFT.
    /// </summary>
    private static bool IsFinalMarker(bfn a)
    {
        return a.exwz(ttt.etdh) && (mw)a.exwy(ttt.etdh) == mw.PR_MARGIN_LEFT;
    }
    /// <summary>
    /// While text is being collected, each block that ends after some text adds a newline and calls
    /// dxpk(true) on a pss element. Blocks that end with an empty buffer add nothing, so no leading
    /// blank lines appear.
    /// </summary>
    protected override void EndBlock(dhu leaderArea)
    {
        if (this.collectingText && this.textBuffer.Length > 0)
        {
            var textElement = this.currentElement as pss;
            if (textElement != null)
            {
                textElement.dxpk(true);
            }
            this.textBuffer.Append('\n');
        }
        base.EndBlock(leaderArea);
    }

    protected override void RenderTextRun(vpx a)
    {
        if (this.collectingText)
        {
            this.textBuffer.Append(a.__nc44d8d617dd3b9b5afbb91ce());
        }
        else
        {
            base.RenderTextRun(a);
        }
    }
    protected override void BeginElement(bfn a)
    {
        // Builds the area rectangle in thousandths and transforms it by a krg matrix made from
        // bhxn()/1000. Its vertical middle, vernier, becomes the line CreateElement centers on.
        var rect = new RectangleF(this.fivb / 1000f, this.fiva.dsqs() / 1000f, a.exvz() / 1000f, a.__n18abe8779386321acd85ce8a() / 1000f);
        var matrix = new krg();
        matrix.cwby(0, a.bhxn() / 1000f);
        rect = matrix.cwbw(rect);
        float vernier = rect.Top + rect.Height / 2;

        var visualizationArtifact = this.GetNameAttribute(a);
        // The finally block pairs this BeginSection with EndSection, including on the early return
        // and on exceptions.
        this.BeginSection(visualizationArtifact, rect);

        try
        {
            mw type = mw.FO_LEADER;
            if (a.exwz(ttt.etdc))
            {
                type = (mw)(int)a.exwy(ttt.etdc);
                // FO_LEADER closes the open element; PR_RULE_THICKNESS leaves the element and mode
                // unchanged.
                if (type == mw.FO_LEADER)
                {
                    this.currentElement = null;
                    this.currentMode = mw.FO_LEADER;
                }
                else if (type != mw.PR_RULE_THICKNESS)
                {
                    // A new element is made only when none is open or the open one has a different
                    // name, so consecutive areas with the same name extend one element.
                    if (this.currentElement == null || this.currentElement.cxyv() != visualizationArtifact)
                    {
                        this.CreateElement(type, this.GetStartPoint(a), GetSize(a), this.GetBackgroundColor(a), this.GetIdAttribute(a), vernier);
                        if (this.currentElement != null)
                        {
                            this.currentElement.cxyw(visualizationArtifact);
                        }
                    }
                }
            }

            // Marker areas add their collected text to the open element according to the current
            // mode.
            if (a.exwz(ttt.etdg) && ((mw)a.exwy(ttt.etdg)) == mw.PR_MARGIN_LEFT)
            {
                switch (this.currentMode)
                {
                    case mw.PR_RICHNESS:
                        var txBox = this.currentElement as txq;
                        if (txBox != null)
                        {
                            if (txBox.hk() == null)
                            {
                                txBox.etxw(new List<String>());
                            }

                            var mark = CollectMarkerText(a.aizz);
                            if (mark.Equals("PAGE_NUMBER"))
                            {
                                mark = String.Empty;
                            }

                            txBox.hk().Add(mark);
                            if (IsFinalMarker(a))
                            {
                                // On the final marker, this records the index of the entry just
                                // added, so with two earlier entries it is 2.
                                txBox.etxy(txBox.hk().Count - 1);
                            }
                        }
                        break;
                    case mw.PR_ROLE:
                        var shape = this.currentElement as qbx;
                        if (shape != null)
                        {
                            shape.dznd(CollectMarkerText(a.aizz));
                        }

                        break;
                    case mw.PR_RETRIEVE_POSITION_WITHIN_TABLE:
                        var tableMarker = this.currentElement as oej;
                        if (tableMarker != null)
                        {
                            tableMarker.dugo(CollectMarkerText(a.aizz));
                        }

                        break;
                }
            }

            if (IsFinalMarker(a))
            {
                switch (this.currentMode)
                {
                    case mw.PR_RETRIEVE_POSITION_WITHIN_TABLE:
                        var tableEnd = this.currentElement as oej;
                        if (tableEnd != null)
                        {
                            tableEnd.drvg(true);
                        }

                        break;
                    case mw.PR_RETRIEVE_POSITION:
                        var positionEnd = this.currentElement as oqt;
                        if (positionEnd != null)
                        {
                            positionEnd.drvg(true);
                        }

                        break;
                    default:
                        break;
                }
            }

            if (a.exwz(ttt.etdc))
            {
                // For types 214 and 212 with an open element, the children render into a new
                // container with both positions at 0, and the element receives that container.
                if ((int)a.exwy(ttt.etdc) == 214 ||
                    (int)a.exwy(ttt.etdc) == 212)
                {
                    if (this.currentElement != null)
                    {
                        BeginContainer();
                        this.fiva.dsqu();
                        int s = this.fivb;
                        this.fivb = 0;
                        this.fiva.dsqt(0);
                        base.BeginElement(a);

                        if (this.currentElement != null)
                        {
                            this.currentElement.dugq(this.CurrentContainer());
                        }

                        EndContainer();

                        this.fiva.dsqv();
                        // Afterwards fivb moves past this area: a saved 10000 plus exvz() 5000
                        // gives 15000.
                        this.fivb = s + a.exvz();
                        if (this.currentElement != null)
                        {
                            // Adds the dugp() result to the outer container and closes the
                            // element. The return then skips the final base.BeginElement, since
                            // the children are already rendered.
                            this.CurrentContainer().eqmh(this.currentElement.dugp());
                        }

                        this.currentElement = null;
                        this.currentMode = mw.FO_LEADER;
                        return;
                    }
                }
            }

            // For type 207, runs rendered while collectingText is set land in textBuffer, and that
            // text goes to a pss element. The buffer is then cleared and the element closed, even
            // when it is not a pss.
            if (a.exwz(ttt.etdc) && (int)a.exwy(ttt.etdc) == 207)
            {
                this.collectingText = true;
                base.BeginElement(a);
                this.collectingText = false;
                var textElement = this.currentElement as pss;
                if (textElement != null)
                {
                    textElement.dxoy(this.textBuffer.ToString());
                }

                this.textBuffer.Length = 0;
                this.currentElement = null;
                this.currentMode = mw.FO_LEADER;
            }
            else
            {
                base.BeginElement(a);
            }
        }
        finally
        {
            this.EndSection();
        }
    }
}
