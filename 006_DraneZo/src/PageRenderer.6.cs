/*
 * Walks a source document tree through visitor callbacks and builds a parallel tree of output
 * items: most begin callbacks create an item, attach it with AddToCurrent to the container on top
 * of containerStack and push it, and the matching end callbacks pop it into resultItem.
 * RenderPages drives the walk through aylb(). Before each page content it records the name and
 * page indexes that CreateLink and the annotation helpers later use for link targets and
 * annotations. Geometry, pattern content and nested nodes are converted by short-lived
 * PageRenderer instances that share sourceContent and the current scale; these have no hostStack,
 * so they create no links. Paints become solid, gradient, image or pattern results, with opacity
 * masks rasterised into PNG-backed items. When sourceContent.azdx() is set, glyph runs are split
 * into lines by TextLayoutEngine and TextLine, using glyph outlines cached in FontCache.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Visitor over the source tree. The header constructor makes the top-level renderer that runs the
/// full page walk; the scale constructor makes the nested converter for geometry, nodes and pattern
/// content.
/// </summary>
internal sealed class PageRenderer
    : dcy
{
    /// <summary>
    /// Set from bInTiling. When true, segment handlers never mark clipApplied, and ConvertPaintPair
    /// returns the same item twice instead of running a second pass.
    /// </summary>
    private bool ignoreClip = false;
    /// <summary>
    /// Set from bIgnoreMargin. When true, segments whose ccvv() is false are still drawn and may
    /// set clipApplied. When false, such a segment ends the current figure and starts a new one at
    /// its end point, and closed figures get an explicit closing line.
    /// </summary>
    private bool strokeOnly = false;
    /// <summary>
    /// Becomes true once a strokeOnly, non-tiling pass meets a segment whose ccvv() is false;
    /// ConvertPaintPair then builds its second result with a fresh renderer in figure-breaking
    /// mode.
    /// </summary>
    private bool clipApplied = false;
    /// <summary>
    /// Parent content handed to every nested renderer. Its flags choose the text layout path
    /// (azdx), the rotation passed to layout (azdp) and the bounds-based gradient variants (azdt,
    /// azdv).
    /// </summary>
    private dgw sourceContent;
    /// <summary>
    /// One inner list per __ndf99c816905a8887a8d7e25f call; each rendered page's vme is appended to
    /// the last list. Stays null in nested renderers.
    /// </summary>
    private List<List<vme>> contentStack;
    /// <summary>
    /// Its top element is where AddToCurrent attaches new items. Every push in a begin callback is
    /// matched by a pop in the end callback, including the empty iok placeholders pushed for glyph
    /// runs.
    /// </summary>
    private Stack<cwm> containerStack;
    /// <summary>
    /// Running opacity product: pages push 1, and canvases, paths and glyph runs push the top
    /// multiplied by their ethb(). The top scales colour alpha in ConvertSolidPaint and
    /// ConvertGradientStops and the farc value of gradients and image brushes.
    /// </summary>
    private Stack<float> scaleStack;
    /// <summary>
    /// Stack of the eepd() values of enclosing canvases, used by CreateLink as the fallback target.
    /// Only __n2937539cfbc425a277abeac6 creates it, so nested renderers leave it null and produce
    /// no links or named annotations.
    /// </summary>
    private Stack<hhd> hostStack;
    /// <summary>
    /// End point of the last segment; each segment handler starts from it and moves it to its own
    /// end point.
    /// </summary>
    private PointF currentPoint;
    /// <summary>
    /// Start of the current figure, used for the explicit closing line in
    /// __na6f97bc7c32b1e8f93a684d3.
    /// </summary>
    private PointF startPoint;
    /// <summary>
    /// Item popped by the most recent end callback; ConvertNode and ConvertPaintPair return it
    /// after their visit.
    /// </summary>
    private unk resultItem;
    /// <summary>
    /// Maps the placeholder yrk returned by ConvertPatternPaint for clamped, unit-scale patterns to
    /// the vector holder that paints the pattern; the path handler swaps the placeholder for that
    /// holder.
    /// </summary>
    private Dictionary<tim, iok> patternCache = new Dictionary<tim, iok>();
    /// <summary>
    /// Shared by every TextLayoutEngine this renderer creates, so typefaces and glyph outlines are
    /// loaded once per renderer.
    /// </summary>
    private FontCache fontCache = new FontCache();
    /// <summary>
    /// When non-empty, only pages whose 1-based running number in elementCounter is listed are
    /// rendered.
    /// </summary>
    private List<int> visibleIndexes;
    /// <summary>
    /// Counts every page seen, skipped ones included, and is never reset; AddPageAnnotations uses
    /// it as the key into elementsByCounter.
    /// </summary>
    private int elementCounter = 0;
    private int elementIndex = 0;
    private Dictionary<unk, string> nodeNames = new Dictionary<unk, string>();
    /// <summary>
    /// Per brpo() value, maps a resolved element name to the running 0-based content index at which
    /// it was first collected; CreateLink reads it for named targets.
    /// </summary>
    private Dictionary<zaz, Dictionary<string, int>> nameIndexes = new Dictionary<zaz, Dictionary<string, int>>();
    /// <summary>
    /// Same names as nameIndexes, mapped instead to the page content index within the current outer
    /// iteration; the first value seen wins.
    /// </summary>
    private Dictionary<zaz, Dictionary<string, int>> secondaryNameIndexes = new Dictionary<zaz, Dictionary<string, int>>();
    /// <summary>
    /// Maps the 1-based running content number to the 1-based page content number within its outer
    /// iteration. Keys grow by one per content, so Add meets no duplicate within one run.
    /// </summary>
    private Dictionary<int, int> pageMap = new Dictionary<int, int>();
    /// <summary>
    /// Annotations grouped by qme.elui(). It is filled once per outer iteration without clearing,
    /// so entries from earlier iterations remain until the next full render.
    /// </summary>
    private Dictionary<int, List<vry>> elementsByCounter = new Dictionary<int, List<vry>>();
    /// <summary>
    /// Annotations grouped by resolved name, rebuilt by IndexElementsByName on each
    /// __ndf99c816905a8887a8d7e25f call.
    /// </summary>
    private Dictionary<string, List<vry>> elementsByName = new Dictionary<string, List<vry>>();
    /// <summary>
    /// pjn nodes collected per rob key by CollectResources, each node at most once per key;
    /// IsKnownTarget checks the rob.NamedElement list.
    /// </summary>
    private Dictionary<rob, IList<pjn>> fontSubsets = new Dictionary<rob, IList<pjn>>();
    /// <summary>
    /// bqdn(item) supplies the location used for link items and named annotations.
    /// </summary>
    private ggt pageLocator = new ggt();

    /// <summary>
    /// Top-level constructor. The parent must be a dgw; anything else throws ArgumentException. The
    /// stacks are created later by __n2937539cfbc425a277abeac6.
    /// </summary>
    internal PageRenderer(bcf oHeader, zju oParent)
        : base(oHeader)
    {
        if (!(oParent is dgw))
        {
            throw new ArgumentException(KeyLookup.bznf(179130330));
        }

        sourceContent = (dgw)oParent;
        // The visible indexes are copied into a new List, so later changes to the source
        // collection do not alter which pages render.
        if (sourceContent.__n587d641dc7466ed9d4630555() != null)
            visibleIndexes = new List<int>(sourceContent.__n587d641dc7466ed9d4630555());
    }

    /// <summary>
    /// Nested constructor used by ConvertGeometry, ConvertPaintPair and ConvertNested. Seeding
    /// scaleStack with the caller's current scale keeps the outer opacity in colours converted
    /// inside; hostStack and contentStack stay null.
    /// </summary>
    internal PageRenderer(float nUserUnit, dgw oParent, bool bInTiling = false, bool bIgnoreMargin = true)
        : base(null)
    {
        ignoreClip = bInTiling;
        strokeOnly = bIgnoreMargin;
        sourceContent = oParent;
        containerStack = new Stack<cwm>();
        scaleStack = new Stack<float>();
        scaleStack.Push(nUserUnit);
    }

    internal List<List<vme>> GetContentStack()
    {
        return contentStack;
    }

    /// <summary>
    /// Visits oResource with this renderer and returns whatever the last end callback left in
    /// resultItem; if no end callback runs, the earlier value, initially null, is returned.
    /// </summary>
    internal unk ConvertNode(pjn oResource)
    {
        oResource.__n91909cc93519e4d6ac11ec04(this);
        return resultItem;
    }

    /// <summary>
    /// Returns a pair. Element 0 is the item from this pass. Element 1 comes from a second pass
    /// only when this pass set clipApplied and ignoreClip is false; otherwise both elements are the
    /// same object. The second renderer has strokeOnly false, so it never sets clipApplied itself
    /// and the recursion stops after one level.
    /// </summary>
    internal quq[] ConvertPaintPair(gpb oContent)
    {
        oContent.__n91909cc93519e4d6ac11ec04(this);
        quq oBrush = (quq)resultItem;
        if (!ignoreClip && clipApplied)
        {
            oBrush = new PageRenderer(scaleStack.Peek(), sourceContent, false, false).ConvertPaintPair(oContent)[0];
        }

        quq[] oBrushes = { (quq)resultItem, oBrush };
        return oBrushes;
    }

    /// <summary>
    /// Items created while the container stack is empty are dropped without error.
    /// </summary>
    private void AddToCurrent(unk oConcrete)
    {
        if (containerStack.Count > 0)
        {
            containerStack.Peek().__n7d5afe4c73b4bbb146123225(oConcrete);
        }
    }

    /// <summary>
    /// Full render entry point. It replaces all stacks, clears the per-run indexes and then runs
    /// RenderPages. scaleStack starts empty here, so Peek is only valid once a page has pushed 1.
    /// </summary>
    internal override void __n2937539cfbc425a277abeac6()
    {
        contentStack = new List<List<vme>>();
        containerStack = new Stack<cwm>();
        scaleStack = new Stack<float>();
        hostStack = new Stack<hhd>();

        nameIndexes.Clear();
        secondaryNameIndexes.Clear();
        pageMap.Clear();
        hostStack.Clear();
        fontSubsets.Clear();
        elementsByCounter.Clear();
        RenderPages();
    }

    internal override void __n5b1a115976f0f4b96d6308eb()
    {
    }

    /// <summary>
    /// Starts a new inner list of page items and resets the per-part page index and name groups
    /// before any page of this part is visited.
    /// </summary>
    internal override void __ndf99c816905a8887a8d7e25f()
    {
        contentStack.Add(new List<vme>());
        elementIndex = 0;
        nodeNames.Clear();
        elementsByName.Clear();
        IndexElementsByName();
    }

    /// <summary>
    /// Groups the annotations registered for the current brpo() value by name. An arum() reference
    /// gives its eeua; otherwise brqd resolves aruo(). Annotations whose eepd() is not a bxx, or
    /// whose name does not resolve, are skipped.
    /// </summary>
    private void IndexElementsByName()
    {
        IList<vry> oResourceAnnotations;
        if (!aylb().brpk().TryGetValue(aylb().brpo().Value, out oResourceAnnotations))
        {
            return;
        }

        foreach (vry oAnnotation in oResourceAnnotations)
        {
            bxx rDef = oAnnotation.eepd() as bxx;
            if (rDef == null)
            {
                continue;
            }

            string name = rDef.arum() != null ? rDef.arum().eeua : aylb().brqd(rDef.aruo());
            if (name == null)
            {
                continue;
            }

            List<vry> annotsList = null;
            if (!elementsByName.TryGetValue(name, out annotsList))
            {
                elementsByName.Add(name, annotsList = new List<vry>());
            }

            annotsList.Add(oAnnotation);
        }
    }

    internal override void __n94865b9a2648394486259ca5()
    {
    }

    /// <summary>
    /// Drives the page walk. nContentIndex runs across all outer iterations, so RecordPageLink gets
    /// a running 0-based index. With 3 contents in the first outer pass and 2 in the second, it
    /// receives (0,0), (1,1), (2,2), (0,3), (1,4), and pageMap gets 1→1, 2→2, 3→3, 4→1, 5→2.
    /// </summary>
    protected void RenderPages()
    {
        int nContentIndex = 1;

        aylb().bros();

        for (int nCAOuter = 0; nCAOuter < godq.anpd(); nCAOuter++)
        {
            // godq receives 1-based indexes; counter indexing runs once per outer iteration,
            // before its page contents.
            godq.anoi(nCAOuter + 1);
            IndexElementsByCounter();
            for (int nPageContentIndex = 0; nPageContentIndex < aylb().brpo().Value.giwo().Count; nPageContentIndex++)
            {
                godq.anoj(nPageContentIndex + 1);

                // Resources are collected from aylb() before brot() is called for this content.
                RecordPageLink(nPageContentIndex, nContentIndex - 1);
                nContentIndex++;
                aylb().brot();
                // bror() ends the walk early; the second check carries the stop out of the outer
                // loop.
                if (aylb().bror())
                {
                    break;
                }
            }

            if (aylb().bror())
            {
                break;
            }
        }

        // brou() closes the walk, including after an early stop.
        aylb().brou();

        // Collect, wait for finalizers, collect again: objects whose finalizers ran in between are
        // reclaimed by the second pass.
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
    }

    /// <summary>
    /// Adds each annotation whose eepd() is a qme to elementsByCounter under elui(), skipping one
    /// already listed under that number.
    /// </summary>
    internal void IndexElementsByCounter()
    {
        IList<vry> oResourceAnnotations;
        if (!aylb().brpk().TryGetValue(aylb().brpo().Value, out oResourceAnnotations))
        {
            return;
        }

        foreach (vry oAnnotation in oResourceAnnotations)
        {
            if (!(oAnnotation.eepd() is qme))
            {
                continue;
            }

            int nNum = ((qme)oAnnotation.eepd()).elui();
            List<vry> oAnnots = null;
            if (!elementsByCounter.TryGetValue(nNum, out oAnnots))
            {
                elementsByCounter.Add(nNum, oAnnots = new List<vry>());
            }

            if (!oAnnots.Contains(oAnnotation))
            {
                oAnnots.Add(oAnnotation);
            }
        }
    }

    /// <summary>
    /// Registers rob.Resource and rob.NamedElement through brqa before collecting, then maps the
    /// 1-based running number to the 1-based page content number.
    /// </summary>
    internal void RecordPageLink(int nPageContentIndex, int nCurrentIndex)
    {
        aylb().brqa(rob.Resource);
        aylb().brqa(rob.NamedElement);

        CollectResources(nCurrentIndex, nPageContentIndex);

        pageMap.Add(nCurrentIndex + 1, nPageContentIndex + 1);
    }

    /// <summary>
    /// Page begin. The counter moves before the visibility test, so skipped pages still use up a
    /// number: with visibleIndexes {2}, the first page returns false with nothing pushed and the
    /// second renders. A rendered page gets an iok with a 0.75 scale transform inside a vme whose
    /// size is scaled by the same 0.75.
    /// </summary>
    internal override bool __nb69251ed2165b2c6a270f628(kvr oPage)
    {
        elementCounter++;
        elementIndex++;
        if (visibleIndexes != null && visibleIndexes.Count > 0 && !visibleIndexes.Contains(elementCounter))
        {
            return false;
        }

        iok oContainer = new iok();
        oContainer.__n59a7a0d111b385c284272cd8(new esv(0.75f, 0f, 0f, 0.75f, 0f, 0f));
        containerStack.Push(oContainer);
        // Each page restarts the opacity product at 1.
        scaleStack.Push(1f);
        vme oPageItem = new vme(oPage.cwew() * 0.75f, oPage.cweu() * 0.75f);
        oPageItem.__n7d5afe4c73b4bbb146123225(oContainer);
        contentStack[contentStack.Count - 1].Add(oPageItem);
        // Annotations are added after the push, so they land inside the page container.
        AddPageAnnotations();
        AddNamedAnnotations(oPageItem, oPage.eeua);
        return true;
    }

    internal override void __nbdc040b0e2e4b3f53fd03461(kvr oPage)
    {
        containerStack.Pop();
        scaleStack.Pop();
    }

    /// <summary>
    /// Canvas begin. It multiplies the opacity and builds an iok with the clip converted from
    /// etgy(), an optional transform and a name. It records eepd() for links and attaches the group
    /// to its parent before pushing it, so its children go inside it.
    /// </summary>
    internal override void __ncaf33d03b274fdf7d8304dbc(hjm oCanvas)
    {
        scaleStack.Push(scaleStack.Peek() * oCanvas.ethb());
        iok oGroup = new iok();
        oGroup.__n29866ea2e4d438ff235dff76(ConvertGeometry(oCanvas.etgy(), true, true)[0]);
        if (oCanvas.etgw() != null && !oCanvas.etgw().csdv())
        {
            oGroup.__n59a7a0d111b385c284272cd8(oCanvas.etgw().cseh().bhrb());
        }

        if (!string.IsNullOrEmpty(oCanvas.eeua))
        {
            oGroup.fhfv(oCanvas.eeua);
        }

        // The push depends on a non-null eepd(), and the end handler tests the same condition,
        // which keeps hostStack balanced.
        if (hostStack != null && oCanvas.eepd() != null)
        {
            hostStack.Push(oCanvas.eepd());
        }

        AddToCurrent(oGroup);
        containerStack.Push(oGroup);
    }

    internal override void __n056499d8e81787c69fea1ec7(hjm oCanvas)
    {
        // After the pop the parent container is on top again, so the named annotations below
        // attach beside the group, not inside it.
        resultItem = containerStack.Pop();
        scaleStack.Pop();
        if (hostStack != null && oCanvas.eepd() != null)
        {
            hostStack.Pop();
        }

        AddNamedAnnotations(resultItem, oCanvas.eeua);
    }

    /// <summary>
    /// Path begin. Without dvnd() nothing is pushed and false is returned; the end handler makes
    /// the same test, so the stacks stay balanced. Otherwise the geometry becomes a fill item and a
    /// possibly distinct stroke item. The fill, pen and opacity mask are applied, and the fill item
    /// is pushed.
    /// </summary>
    internal override bool __n5c634b92c7f76929ec869bad(nuf oPath)
    {
        if (oPath.dvnd() == null)
        {
            return false;
        }

        scaleStack.Push(scaleStack.Peek() * oPath.ethb());
        esv oTransform = null;
        if (oPath.etgw() != null && !oPath.etgw().csdv())
        {
            oTransform = oPath.etgw().cseh().bhrb();
        }

        // Element 0 is the fill shape. Element 1 is the same object unless the geometry needed a
        // second, figure-breaking pass.
        quq[] oShapes = ConvertGeometry(oPath.dvnd(), false, true);
        // A transform carried on the converted geometry is appended to the path's own transform
        // and then cleared from the shape, so it is applied once, at item level.
        if (oShapes[0].__nc936ea83d89baef56bcc7d5a() != null && !oShapes[0].__nc936ea83d89baef56bcc7d5a().bhqf())
        {
            if (oTransform == null)
            {
                oTransform = new esv();
            }

            oTransform.bhqo(oShapes[0].__nc936ea83d89baef56bcc7d5a(), MatrixOrder.Append);
        }

        oShapes[0].__n59a7a0d111b385c284272cd8(null);
        oShapes[0].__n29866ea2e4d438ff235dff76(ConvertGeometry(oPath.etgy(), true, true)[0]);
        // A distinct stroke shape receives its own copy of the fill shape's clip.
        if (oShapes[1] != null && oShapes[0].__ndb258d5e4a3580afe5de37bc() != null)
        {
            oShapes[1].__n29866ea2e4d438ff235dff76(oShapes[0].__ndb258d5e4a3580afe5de37bc().enon());
        }

        xzv oBounds = new xzv(oShapes[0], PointF.Empty);
        if (!string.IsNullOrEmpty(oPath.eeua))
        {
            oShapes[0].fhfv(oPath.eeua);
        }

        // The fill uses the current opacity product; the stroke paint below is resolved with alpha
        // 1.
        oShapes[0].__n91d6a3d213b27fb953ab8602(ResolveGradient(ConvertPaint(oPath.dvnb()), oBounds, scaleStack.Peek()));
        tim oStrokePaint = ConvertPaint(oPath.dvng());
        quq oStrokeShape = oShapes[1];
        if (oStrokePaint != null)
        {
            // Caps and joins are mapped by member name with Enum.Parse, so each source name must
            // exist in the System.Drawing enum or ArgumentException is thrown. DashCap has no
            // Square member, so a Square value is not parsed.
            yod oPen = new yod(ayi.amss);
            oPen.ggjq((LineCap)Enum.Parse(typeof(LineCap), oPath.dvno().ToString()));
            oPen.ggjs((LineCap)Enum.Parse(typeof(LineCap), oPath.dvnq().ToString()));
            if (oPath.dvnk() != woy.Square)
            {
                oPen.ggkc((DashCap)Enum.Parse(typeof(DashCap), oPath.dvnk().ToString()));
            }

            oPen.ggka(oPath.dvnm());
            oPen.ggju((LineJoin)Enum.Parse(typeof(LineJoin), oPath.dvns().ToString()));
            oPen.ggjy(oPath.dvnu());
            oPen.ggjm(oPath.dvnw());
            // When FilterDashPattern leaves nothing, the line is solid: ggka goes back to 0 and
            // the dash cap to Flat.
            if (oPath.dvni() != null)
            {
                float[] oDashes = FilterDashPattern(oPath.dvni());
                if (oDashes != null)
                {
                    oPen.ggkg(oDashes);
                }
                else
                {
                    oPen.ggka(0f);
                    oPen.ggkc(DashCap.Flat);
                }
            }

            oStrokeShape.__n4a1549a9794b135820a1b693(oPen);
            oPen.ggjw(ResolveGradient(oStrokePaint, oBounds, 1f));
        }

        // An opacity paint sends the fill through RenderMaskedFill, which rasterises the shape and
        // returns an image item in place of the shape.
        tim oOpacityPaint = ConvertPaint(oPath.ethd());
        oOpacityPaint = ResolveGradient(oOpacityPaint, oBounds, 1f);
        iok oCached = null;
        // A fill that is a patternCache key came from a clamped, unit-scale pattern. The cached
        // holder is clipped to this shape and added to the group before the shape. The shape's
        // fill is then cleared, so only the holder supplies the interior.
        if (oShapes[0].__n3353f34a658744edce7bd0fc() != null && patternCache.TryGetValue(oShapes[0].__n3353f34a658744edce7bd0fc(), out oCached))
        {
            iok oGroup = new iok();
            oCached.__n29866ea2e4d438ff235dff76(oShapes[0]);
            oGroup.__n59a7a0d111b385c284272cd8(oTransform);
            oGroup.__n7d5afe4c73b4bbb146123225(oCached);
            if (oOpacityPaint != null)
            {
                oGroup.__n7d5afe4c73b4bbb146123225(RenderMaskedFill(oShapes[0], oOpacityPaint));
            }
            else
            {
                oGroup.__n7d5afe4c73b4bbb146123225(oShapes[0]);
            }

            oShapes[0].__n91d6a3d213b27fb953ab8602(null);
            AddToCurrent(oGroup);
        }
        else
        {
            oShapes[0].__n59a7a0d111b385c284272cd8(oTransform);
            unk oItem;
            if (oOpacityPaint != null)
            {
                oItem = RenderMaskedFill(oShapes[0], oOpacityPaint);
            }
            else
            {
                oItem = oShapes[0];
            }

            AddToCurrent(oItem);
        }

        // A separate stroke item is added after the fill; when both are the same object, the pen
        // is already on it.
        if (oStrokeShape != oShapes[0])
        {
            oStrokeShape.__n59a7a0d111b385c284272cd8(oTransform);
            AddToCurrent(oStrokeShape);
        }

        // The fill shape is pushed so the end handler can pop it and attach the link.
        containerStack.Push(oShapes[0]);
        return true;
    }

    internal override void __neaa717840b0752e232d99cd7(nuf oPath)
    {
        if (oPath.dvnd() == null)
        {
            return;
        }

        // Pops the fill shape and sets its link from the path's own eepd() or the enclosing
        // canvas, then adds named annotations to the parent.
        resultItem = containerStack.Pop();
        scaleStack.Pop();
        ((quq)resultItem).__n3b6cf6460e14963ac6cbf66e(CreateLink(resultItem, oPath.eepd()));
        AddNamedAnnotations(resultItem, oPath.eeua);
    }

    /// <summary>
    /// Glyph run begin. An odd cmui() means right to left, and the style simulation maps to a
    /// FontStyle. sourceContent.azdx() chooses between full line layout and a single text item.
    /// Every branch pushes one container, which __na7fa7ea012ab35c2559fa17e pops together with the
    /// scale.
    /// </summary>
    internal override void __nef513bee5ac791a49f2d9afe(jfj oGlyphs)
    {
        scaleStack.Push(scaleStack.Peek() * oGlyphs.ethb());
        quq oClip = ConvertGeometry(oGlyphs.etgy(), true, true)[0];
        bool bRightToLeft = oGlyphs.cmui() % 2 == 1;
        string text = oGlyphs.cmuy();
        // A text starting with the KeyLookup prefix loses its first two characters; a text of
        // exactly two characters becomes empty.
        if (text.StartsWith(KeyLookup.bznf(179130299)))
        {
            text = text.Length == 2 ? string.Empty : text.Substring(2);
        }

        text = bbp.ankl(text);
        FontStyle style = FontStyle.Regular;
        switch (oGlyphs.cmvf())
        {
            case cwl.ItalicSimulation:
                style = FontStyle.Italic;
                break;
            case cwl.BoldSimulation:
                style = FontStyle.Bold;
                break;
            case cwl.BoldItalicSimulation:
                style = FontStyle.Bold | FontStyle.Italic;
                break;
        }

        // A cmuw() run cannot also be right to left; the combination throws ArgumentException.
        if (oGlyphs.cmuw() && bRightToLeft)
        {
            throw new ArgumentException(KeyLookup.bznf(179130272));
        }

        juf oFont = new juf(oGlyphs.cmuo(), style, oGlyphs.cmum().egoy());
        if (sourceContent.azdx())
        {
            TextLayoutEngine layout = new TextLayoutEngine(fontCache, text, oGlyphs.cmvb(), new PointF(oGlyphs.cmus(), oGlyphs.cmuu()), oFont, oGlyphs.cmuw(), bRightToLeft, sourceContent.azdp());
            layout.LayoutText();
            IList<TextLine> lines = layout.GetLines();
            // An empty layout still pushes an empty iok, so the end handler's pop stays matched.
            if (lines.Count == 0)
            {
                containerStack.Push(new iok());
                return;
            }

            // When cmuw() is false, each line becomes one text item placed at its line origin,
            // inside a group that carries the link and the named annotations.
            if (!oGlyphs.cmuw())
            {
                iok oGroup = new iok();
                AddToCurrent(oGroup);
                containerStack.Push(oGroup);
                for (int i = 0; i < lines.Count; i++)
                {
                    TextLine line = lines[i];
                    SizeF size = new SizeF(line.GetWidth(), line.GetFont().cpxv() + line.GetFont().cpxw());
                    // Gradient bounds span the line width and the font's cpxv() + cpxw() height,
                    // with the top cpxv() above the run's y.
                    xzv oBounds = new xzv(quq.enoh(new RectangleF(oGlyphs.cmus(), oGlyphs.cmuu() - line.GetFont().cpxv(), size.Width, size.Height)), new PointF(oGlyphs.cmus(), oGlyphs.cmuu() - line.GetFont().cpxv()));
                    wo oText = new wo(line.GetFont(), ayi.amno, ayi.amno, line.GetOrigin(), line.GetText() != null ? line.GetText() : string.Empty, size, 0f);
                    // agkm gets 1 only when the rotation is Rotate90 and the line reports
                    // IsUnderlined; otherwise it gets 0.
                    oText.agkm(sourceContent.azdp() != xrq.Rotate90 || !line.IsUnderlined() ? 0 : 1);
                    oText.agka(null);
                    oText.agko(line.BuildStyledRun());
                    // Right-to-left lines are rebuilt by GlyphSpacingLayout, which returns a new
                    // item with glyphs and text reversed.
                    if (bRightToLeft)
                    {
                        oText = new GlyphSpacingLayout(oText).Apply();
                    }

                    if (oClip != null)
                    {
                        oText.agkh(oClip.enon());
                    }

                    oText.agjx(ResolveGradient(ConvertPaint(oGlyphs.cmuk()), oBounds, 1f));
                    oText.agkg(oGlyphs.etgw() == null ? new esv() : oGlyphs.etgw().cseh().bhrb());
                    // When bhqf() reports true for the transform, it is replaced by null.
                    if (oText.__nc936ea83d89baef56bcc7d5a().bhqf())
                    {
                        oText.agkg(null);
                    }

                    if (!string.IsNullOrEmpty(oGlyphs.eeua))
                    {
                        oText.fhfv(oGlyphs.eeua);
                    }

                    AddToCurrent(oText);
                }

                oGroup.__n3b6cf6460e14963ac6cbf66e(CreateLink(oGroup, oGlyphs.eepd()));
                AddNamedAnnotations(oGroup, oGlyphs.eeua);
            }
            else
            {
                // cmuw() branch. The group carries the run transform offset to the run origin, and
                // the clip is shifted back by that origin into the group's local space. Each line
                // is drawn with a quarter-turn matrix placed at its own origin.
                iok oGroup = new iok();
                AddToCurrent(oGroup);
                containerStack.Push(oGroup);
                oGroup.__n59a7a0d111b385c284272cd8(oGlyphs.etgw() == null ? new esv() : oGlyphs.etgw().cseh().bhrb());
                oGroup.__nc936ea83d89baef56bcc7d5a().bhqn(oGlyphs.cmus(), oGlyphs.cmuu());
                if (oClip != null)
                {
                    oClip.enom(new esv(1f, 0f, 0f, 1f, -oGlyphs.cmus(), -oGlyphs.cmuu()));
                }

                oGroup.__n29866ea2e4d438ff235dff76(oClip);
                for (int i = 0; i < lines.Count; i++)
                {
                    TextLine line = lines[i];
                    SizeF size = new SizeF(line.GetWidth(), line.GetFont().cpxv() + line.GetFont().cpxw());
                    xzv oBounds = new xzv(quq.enoh(new RectangleF(oGlyphs.cmus(), oGlyphs.cmuu() - oGlyphs.cmuo(), size.Width, size.Height)), new PointF(oGlyphs.cmus(), oGlyphs.cmuu() - oGlyphs.cmuo()));
                    wo oText = new wo(line.GetFont(), ayi.amno, ayi.amno, PointF.Empty, line.GetText() != null ? line.GetText() : string.Empty, size, 0f);
                    oText.agka(null);
                    oText.agkg(new esv(0f, -1f, 1f, 0f, line.GetOrigin().X, line.GetOrigin().Y));
                    oText.agko(line.BuildStyledRun());
                    oText.agjx(ResolveGradient(ConvertPaint(oGlyphs.cmuk()), oBounds, 1f));
                    if (!string.IsNullOrEmpty(oGlyphs.eeua))
                    {
                        oText.fhfv(oGlyphs.eeua);
                    }

                    AddToCurrent(oText);
                }

                oGroup.__n3b6cf6460e14963ac6cbf66e(CreateLink(oGroup, oGlyphs.eepd()));
                AddNamedAnnotations(oGroup, oGlyphs.eeua);
            }
        }
        else
        {
            // Fallback branch: a single text item measured with the font. It is drawn at local (0,
            // cmuo()) and then offset through bhqn by (cmus(), cmuu() - cmuo()). For a run at (10,
            // 50) with cmuo() 12, the text sits at local y 12 and is moved by (10, 38), back to y
            // 50; the clip gets the opposite shift.
            SizeF size = oFont.cpyh(text);
            xzv oBounds = new xzv(quq.enoh(new RectangleF(oGlyphs.cmus(), oGlyphs.cmuu() - oGlyphs.cmuo(), size.Width, size.Height)), new PointF(oGlyphs.cmus(), oGlyphs.cmuu() - oGlyphs.cmuo()));
            wo oText = new wo(oFont, ayi.amno, ayi.amno, new PointF(0f, oGlyphs.cmuo()), text != null ? text : string.Empty, size, 0f);
            oText.agka(null);
            if (oGlyphs.cmvb() != null && oGlyphs.cmvb().Count > 0)
            {
                sch.sci oRunBuilder = new sch.sci();
                // Positions run from 0 to the highest key. Missing keys are filled with a null
                // glyph and advance -1, so keys {0, 2} give an empty entry at 1.
                for (int d = 0; d <= oGlyphs.cmvb().Keys[oGlyphs.cmvb().Keys.Count - 1]; d++)
                {
                    if (!oGlyphs.cmvb().ContainsKey(d))
                    {
                        oRunBuilder.euik((sch.scj)null, -1f, 0f, 0f);
                    }
                    else
                    {
                        epo oPosition = oGlyphs.cmvb()[d];
                        sch.scj oGlyph = null;
                        if (oPosition.bhbg() != null)
                        {
                            oGlyph = new sch.scj();
                            oGlyph.euiq(oPosition.bhbg().ffbi());
                            oGlyph.euis(oPosition.bhbg().ffbj());
                            oGlyph.euiu(oPosition.bhbg().ffbk());
                        }

                        oRunBuilder.euik(oGlyph, oPosition.bhbh(), oPosition.bhbi(), oPosition.bhbj());
                    }
                }

                oText.agko(oRunBuilder.euil());
            }

            if (oClip != null)
            {
                oClip.enom(new esv(1f, 0f, 0f, 1f, -oGlyphs.cmus(), -oGlyphs.cmuu() + oGlyphs.cmuo()));
            }

            oText.agkh(oClip);
            oText.agjx(ResolveGradient(ConvertPaint(oGlyphs.cmuk()), oBounds, 1f));
            oText.agkg(oGlyphs.etgw() == null ? new esv() : oGlyphs.etgw().cseh().bhrb());
            oText.__nc936ea83d89baef56bcc7d5a().bhqn(oGlyphs.cmus(), oGlyphs.cmuu() - oGlyphs.cmuo(), MatrixOrder.Prepend);
            if (oText.__nc936ea83d89baef56bcc7d5a().bhqf())
            {
                oText.agkg(null);
            }

            oText.agkj(CreateLink(oText, oGlyphs.eepd()));
            AddNamedAnnotations(oText, oGlyphs.eeua);
            if (!string.IsNullOrEmpty(oGlyphs.eeua))
            {
                oText.fhfv(oGlyphs.eeua);
            }

            AddToCurrent(oText);
            // An empty placeholder is pushed instead of the text item, so the end handler's pop
            // stays matched.
            containerStack.Push(new iok());
        }
    }

    internal override void __na7fa7ea012ab35c2559fa17e(jfj oGlyphs)
    {
        // Pops the container pushed by the begin handler along with its scale.
        resultItem = containerStack.Pop();
        scaleStack.Pop();
    }

    /// <summary>
    /// Moves the pen to the figure start, attaches the new figure to the current container and
    /// pushes it, so later segments land in it.
    /// </summary>
    private yfl StartFigure(PointF oOperatorPoint)
    {
        yfl result = new yfl();
        currentPoint = oOperatorPoint;
        AddToCurrent(result);
        containerStack.Push(result);

        return result;
    }

    /// <summary>
    /// Returns two nulls for missing or empty geometry. Otherwise the geometry is converted by a
    /// nested renderer in strokeOnly mode at the current scale.
    /// </summary>
    private quq[] ConvertGeometry(gpb oContent, bool bIgnoreUserUnit, bool bIgnoreRandom)
    {
        if (oContent == null || oContent.azsd() == 0)
        {
            return new quq[2];
        }

        return new PageRenderer(scaleStack.Peek(), sourceContent, false, true).ConvertPaintPair(oContent);
    }

    /// <summary>
    /// Geometry begin. btla() 0 gives FillMode.Alternate and any other value Winding; the item is
    /// pushed so figures attach to it.
    /// </summary>
    internal override void __n5f8bea4f0c5dcaf5ee1e1600(gpb oContent)
    {
        quq oGraphicsPath = new quq();
        oGraphicsPath.enoe((int)oContent.btla() == 0 ? FillMode.Alternate : FillMode.Winding);

        if (oContent.__n351f3bcf1bf39565c148a2c5() != null && !oContent.__n351f3bcf1bf39565c148a2c5().csdv())
        {
            oGraphicsPath.__n59a7a0d111b385c284272cd8(oContent.__n351f3bcf1bf39565c148a2c5().cseh().bhrb());
        }

        containerStack.Push(oGraphicsPath);
    }

    /// <summary>
    /// The popped geometry item is what ConvertPaintPair reads from resultItem.
    /// </summary>
    internal override void __n4d3813b66c551a23940f2e2e(gpb oContent)
    {
        resultItem = containerStack.Pop();
    }

    /// <summary>
    /// Figure begin. It opens a figure at awhg(), closed when awhc() is true, and remembers the
    /// start for the closing line. A figure with no segments gets a single-point line so it is not
    /// empty.
    /// </summary>
    internal override bool __n5fa7e0762cd25b60cf6dd3f5(cue oContent)
    {
        yfl oFigure = StartFigure(oContent.awhg());
        oFigure.gerq(oContent.awhc());
        startPoint = currentPoint;

        if (oContent.azsd() == 0)
        {
            oFigure.__n7d5afe4c73b4bbb146123225(new hrv(new PointF[] { currentPoint }, ayi.amsr));
        }

        return true;
    }

    /// <summary>
    /// Figure end. In figure-breaking mode, a closed figure whose last segment has ccvv() false
    /// gets an explicit line back to the start, since that segment only moved the pen. The pop
    /// removes the figure, or the replacement started by a segment handler.
    /// </summary>
    internal override void __na6f97bc7c32b1e8f93a684d3(cue oContent)
    {
        if (!strokeOnly && !oContent.awhb()[oContent.awhb().Count - 1].ccvv() && oContent.awhc())
        {
            AddToCurrent(new hrv(currentPoint, startPoint));
        }

        containerStack.Pop();
    }

    /// <summary>
    /// Arc segment. In strokeOnly, non-tiling mode, a segment with ccvv() false marks clipApplied.
    /// In figure-breaking mode, such a segment replaces the current figure with a new one starting
    /// at its end point. Otherwise the arc is appended to the figure on top, which must be a yfl
    /// for the cast to succeed.
    /// </summary>
    internal override void __n1e95586ce81f4ad201b4257b(kep oContent)
    {
        if (!ignoreClip && strokeOnly && !clipApplied && !oContent.ccvv())
        {
            clipApplied = true;
        }

        if (!strokeOnly && !oContent.ccvv())
        {
            containerStack.Pop();
            StartFigure(oContent.csld());
        }
        else
        {
            AddArc(currentPoint, oContent.csld(), oContent.cslf(), oContent.cslh(),
                oContent.cslj(), oContent.csll() == xqu.Clockwise, (yfl)containerStack.Peek());
            currentPoint = oContent.csld();
        }
    }

    /// <summary>
    /// Poly line. Empty point arrays are ignored before clipApplied is considered. All points go
    /// into one line item: from pen P through [A, B, C], it starts as P to A, then B and C are
    /// appended, and the pen ends at C.
    /// </summary>
    internal override void __nb30272cf8966d57934eae743(yek oContent)
    {
        if (oContent.dgzf().Length == 0)
        {
            return;
        }

        if (!ignoreClip && strokeOnly && !clipApplied && !oContent.ccvv())
        {
            clipApplied = true;
        }

        if (!strokeOnly && !oContent.ccvv())
        {
            containerStack.Pop();
            StartFigure(oContent.dgzf()[oContent.dgzf().Length - 1]);
        }
        else
        {
            hrv path2DPoly = null;

            for (int i = 0; i < oContent.dgzf().Length; i++)
            {
                PointF oPoint = oContent.dgzf()[i];
                if (path2DPoly == null)
                {
                    path2DPoly = new hrv(currentPoint, oPoint);
                    AddToCurrent(path2DPoly);
                }
                else
                {
                    path2DPoly.bzvd().Add(oPoint);
                }

                currentPoint = oPoint;
            }
        }
    }

    /// <summary>
    /// Poly cubic: points are taken in triples (control, control, end), each giving one curve from
    /// the pen; six points give two curves.
    /// </summary>
    internal override void __n9394f9b05419c5240fdac174(uos oContent)
    {
        if (oContent.dgzf().Length == 0)
        {
            return;
        }

        if (!ignoreClip && strokeOnly && !clipApplied && !oContent.ccvv())
        {
            clipApplied = true;
        }

        if (!strokeOnly && !oContent.ccvv())
        {
            containerStack.Pop();
            StartFigure(oContent.dgzf()[oContent.dgzf().Length - 1]);
        }
        else
        {
            for (int i = 0; i < oContent.dgzf().Length; i += 3)
            {
                PointF oPoint = oContent.dgzf()[i + 2];
                wvt curve = new wvt(currentPoint, oContent.dgzf()[i], oContent.dgzf()[i + 1], oPoint);
                AddToCurrent(curve);
                currentPoint = oPoint;
            }
        }
    }

    /// <summary>
    /// Poly quadratic: points are taken in pairs (control, end), each giving a three-point curve
    /// from the pen.
    /// </summary>
    internal override void __n5771c5d8ee93871401c9611f(fcs oContent)
    {
        if (oContent.dgzf().Length == 0)
        {
            return;
        }

        if (!ignoreClip && strokeOnly && !clipApplied && !oContent.ccvv())
        {
            clipApplied = true;
        }

        if (!strokeOnly && !oContent.ccvv())
        {
            containerStack.Pop();
            StartFigure(oContent.dgzf()[oContent.dgzf().Length - 1]);
        }
        else
        {
            for (int i = 0; i < oContent.dgzf().Length; i += 2)
            {
                PointF oPoint = oContent.dgzf()[i + 1];
                wvt curve = new wvt(currentPoint, oContent.dgzf()[i], oPoint);
                AddToCurrent(curve);
                currentPoint = oPoint;
            }
        }
    }

    /// <summary>
    /// Keeps dash/gap pairs in which neither value is 0; a trailing odd value is ignored, so [3, 0,
    /// 2, 1, 5] gives [2, 1]. Returns null when no pair survives, so the caller can switch to a
    /// solid line.
    /// </summary>
    private static float[] FilterDashPattern(float[] oPattern)
    {
        List<float> filteredPattern = new List<float>();

        for (int i = 0; i + 1 < oPattern.Length; i += 2)
        {
            if (oPattern[i].Equals(0f) || oPattern[i + 1].Equals(0f))
                continue;

            filteredPattern.Add(oPattern[i]);
            filteredPattern.Add(oPattern[i + 1]);
        }

        return filteredPattern.Count == 0 ? null : filteredPattern.ToArray();
    }

    /// <summary>
    /// Builds a new 32bpp ARGB bitmap, taking the blue, green and red bytes from the colour image
    /// and the alpha byte from the mask; in memory, Format32bppArgb stores each pixel as B, G, R,
    /// A. Both sources are locked with the colour image's rectangle. The caller owns and disposes
    /// the result.
    /// </summary>
    private static Bitmap ApplyAlphaMask(Bitmap oColorImage, Bitmap oAlphaImage)
    {
        Rectangle oRect = new Rectangle(0, 0, oColorImage.Width, oColorImage.Height);
        BitmapData oAlphaData = oAlphaImage.LockBits(oRect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        BitmapData oColorData = oColorImage.LockBits(oRect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        byte[] alphaBits = new byte[oAlphaData.Stride * oColorImage.Height];
        byte[] colorBits = new byte[oColorData.Stride * oColorImage.Height];
        Marshal.Copy(oAlphaData.Scan0, alphaBits, 0, alphaBits.Length);
        Marshal.Copy(oColorData.Scan0, colorBits, 0, colorBits.Length);

        Bitmap maskedImage = new Bitmap(oColorImage.Width, oColorImage.Height, PixelFormat.Format32bppArgb);

        BitmapData oMaskedData = maskedImage.LockBits(oRect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

        byte[] bits = new byte[oMaskedData.Stride * oColorImage.Height];

        for (int y = 0; y < oColorImage.Height; y++)
        {
            int pos = y * oMaskedData.Stride;
            for (int x = 0; x < oColorImage.Width; x++)
            {
                bits[pos + 4 * x] = colorBits[pos + 4 * x];
                bits[pos + 4 * x + 1] = colorBits[pos + 4 * x + 1];
                bits[pos + 4 * x + 2] = colorBits[pos + 4 * x + 2];
                bits[pos + 4 * x + 3] = alphaBits[pos + 4 * x + 3];
            }
        }

        // The sources are unlocked before the result buffer is copied in; each LockBits is matched
        // by UnlockBits.
        oAlphaImage.UnlockBits(oAlphaData);
        oColorImage.UnlockBits(oColorData);
        Marshal.Copy(bits, 0, oMaskedData.Scan0, bits.Length);
        maskedImage.UnlockBits(oMaskedData);

        return maskedImage;
    }

    /// <summary>
    /// Rasterises a shape and its opacity mask into two bitmaps of the same size, merges them with
    /// ApplyAlphaMask, and returns a gkr holding the PNG bytes, placed at the shape's bounds from
    /// gwm.
    /// </summary>
    private gkr RenderMaskedFill(quq oShape, tim oMaskPaint)
    {
        gwm oPathBoundCalc = new gwm();
        oShape.__n91909cc93519e4d6ac11ec04((vrh)oPathBoundCalc);
        RectangleF oClipBox = oPathBoundCalc.bvgx().GetBounds();

        // Pixel size is the bounds scaled by 2.0833333 and rounded up; a box 48 wide gives 100
        // pixels.
        int nWidth = (int)Math.Ceiling((double)(oClipBox.Width * 2.0833333f));
        int nHeight = (int)Math.Ceiling((double)(oClipBox.Height * 2.0833333f));

        Bitmap oColorBmp = new Bitmap(nWidth, nHeight, PixelFormat.Format32bppArgb);
        try
        {
            oColorBmp.SetResolution(200f, 200f);

            Bitmap oAlphaBmp = new Bitmap(nWidth, nHeight, PixelFormat.Format32bppArgb);
            try
            {
                oAlphaBmp.SetResolution(200f, 200f);

                hul oDrawer = new hul(null);
                Graphics g = Graphics.FromImage(oColorBmp);
                try
                {
                    // The shape is drawn through hul with a 0.75 scale, and the bounds origin
                    // moved to 0.
                    g.Transform = new Matrix(0.75f, 0f, 0f, 0.75f, -oClipBox.X * 0.75f, -oClipBox.Y * 0.75f);
                    oDrawer.caiq(oShape, g, null);
                }
                finally
                {
                    if (g != null)
                        g.Dispose();
                }

                Graphics oMG = Graphics.FromImage(oAlphaBmp);
                try
                {
                    // The mask paint fills the bounds path. TranslateTransform prepends by
                    // default, so points are shifted first and then scaled: with bounds at x 10
                    // and width 48, x 10 maps to pixel 0 and x 58 to pixel 100.
                    oMG.ScaleTransform(2.0833333f, 2.0833333f);
                    oMG.TranslateTransform(-oClipBox.X, -oClipBox.Y);
                    oMG.FillPath(ogz.dykv(oMaskPaint, true), oPathBoundCalc.bvgx());
                }
                finally
                {
                    if (oMG != null)
                        oMG.Dispose();
                }

                // Both Graphics objects are disposed before the bitmaps are locked, and the
                // finally blocks dispose both bitmaps even when drawing or encoding throws.
                using (Bitmap maskedImage = ApplyAlphaMask(oColorBmp, oAlphaBmp))
                {
                    using (MemoryStream oOutputStream = new MemoryStream())
                    {
                        maskedImage.Save(oOutputStream, ImageFormat.Png);
                        gkr oResult = new gkr(oClipBox.Location, oClipBox.Size, oOutputStream.ToArray());
                        return oResult;
                    }
                }
            }
            finally
            {
                oAlphaBmp.Dispose();
            }
        }
        finally
        {
            oColorBmp.Dispose();
        }
    }

    /// <summary>
    /// zpg and cek paints use the bounds-based variant when bounds are given and the matching
    /// sourceContent flag is set, otherwise the alpha variant. Any other paint, and null, is
    /// returned unchanged.
    /// </summary>
    private tim ResolveGradient(tim oColorSpace, xzv oBounds, float fAlpha)
    {
        if (oColorSpace is zpg)
        {
            zpg icsA = oColorSpace as zpg;
            if (oBounds != null && sourceContent.azdt())
            {
                return icsA.glvu(oBounds);
            }

            return icsA.glvt(fAlpha);
        }

        if (oColorSpace is cek)
        {
            cek icsgA = oColorSpace as cek;
            if (oBounds != null && sourceContent.azdv())
            {
                return icsgA.atbq(oBounds);
            }

            return icsgA.atbp(fAlpha);
        }

        return oColorSpace;
    }

    /// <summary>
    /// Dispatches on the paint type. Anything not matched is treated as solid, so a type that is
    /// not a vrz throws InvalidCastException in ConvertSolidPaint.
    /// </summary>
    private tim ConvertPaint(rwb oGrColor)
    {
        if (oGrColor == null)
        {
            return null;
        }

        if (oGrColor is lor)
        {
            return ConvertLinearGradient(oGrColor);
        }

        if (oGrColor is kwu)
        {
            return ConvertRadialGradient(oGrColor);
        }

        if (oGrColor is pjy)
        {
            return ConvertImagePaint(oGrColor);
        }

        if (oGrColor is fcb)
        {
            return ConvertPatternPaint(oGrColor);
        }

        return ConvertSolidPaint(oGrColor);
    }

    /// <summary>
    /// Alpha is the colour's alpha times the opacity product times etgo(), truncated: 255 × 0.5 ×
    /// 0.8 gives 102.
    /// </summary>
    private tim ConvertSolidPaint(rwb oGrColor)
    {
        Color oClr = ((vrz)oGrColor).foqf().__n5eb22fce0fe384fb5dbb6ce9();
        ayi oMClr = new ayi((int)(oClr.A * scaleStack.Peek() * oGrColor.etgo()), oClr.R, oClr.G, oClr.B);
        tim cs = new yrk(oMClr);
        return cs;
    }

    /// <summary>
    /// Linear gradient. The spread is mapped by member name into brv, then to a WrapMode: Pad to
    /// Clamp, Repeat to Tile, Reflect to TileFlipX, Tile otherwise. Stops keep their order, and the
    /// gradient's own transform is attached when present.
    /// </summary>
    private tim ConvertLinearGradient(rwb oGrColor)
    {
        lor oGradient = (lor)oGrColor;
        zpg icsA = new zpg(oGradient.daxu(), oGradient.daxw(), ayi.amrq, ayi.amnq);
        icsA.glvq((brv)Enum.Parse(typeof(brv), oGradient.fiqx().ToString()));
        icsA.bqeg(WrapMode.Tile);
        switch (icsA.glvp())
        {
            case brv.Pad:
                icsA.bqeg(WrapMode.Clamp);
                break;
            case brv.Repeat:
                icsA.bqeg(WrapMode.Tile);
                break;
            case brv.Reflect:
                icsA.bqeg(WrapMode.TileFlipX);
                break;
        }

        icsA.farc(scaleStack.Peek() * oGradient.etgo());
        // glvs is true only for ScRgbLinearInterpolation.
        icsA.glvs(oGradient.fiqv() == ous.ScRgbLinearInterpolation);

        if (oGradient.fiqt() != null)
        {
            icsA.euwp(ConvertGradientStops(oGradient.fiqt(), oGradient.etgo(), false));
        }

        if (oGradient.__n351f3bcf1bf39565c148a2c5() != null && !oGradient.__n351f3bcf1bf39565c148a2c5().csdv())
        {
            icsA.bqee(oGradient.__n351f3bcf1bf39565c148a2c5().cseh().bhrb());
        }

        tim csReturn = icsA;
        return csReturn;
    }

    /// <summary>
    /// Radial gradient: the same spread mapping, switched on the source enum. Stops are mirrored by
    /// ConvertGradientStops with revert true, so an offset t ends up at 1 - t.
    /// </summary>
    private tim ConvertRadialGradient(rwb oGrColor)
    {
        kwu oGradient = (kwu)oGrColor;
        brv radialSpread = (brv)Enum.Parse(typeof(brv), oGradient.fiqx().ToString());

        WrapMode oWrapMode = WrapMode.Tile;
        switch (oGradient.fiqx())
        {
            case ruj.Pad:
                oWrapMode = WrapMode.Clamp;
                break;
            case ruj.Repeat:
                oWrapMode = WrapMode.Tile;
                break;
            case ruj.Reflect:
                oWrapMode = WrapMode.TileFlipX;
                break;
        }

        cek oRS = new cek(
            oGradient.cwoe(),
            oGradient.cwog(),
            oGradient.cwoi(),
            oGradient.cwok(),
            ayi.amsn, ayi.amno);
        oRS.atbo(radialSpread);

        oRS.farc(scaleStack.Peek() * oGradient.etgo());
        if (oGradient.fiqt() != null)
        {
            oRS.euwp(ConvertGradientStops(oGradient.fiqt(), oGradient.etgo(), true));
        }

        if (oGradient.__n351f3bcf1bf39565c148a2c5() != null && !oGradient.__n351f3bcf1bf39565c148a2c5().csdv())
        {
            oRS.bqee(oGradient.__n351f3bcf1bf39565c148a2c5().cseh().bhrb());
        }

        oRS.bqeg(oWrapMode);

        tim oReturn = oRS;
        return oReturn;
    }

    /// <summary>
    /// Scales each stop's alpha the way ConvertSolidPaint does, sorts by offset, clamps the set to
    /// [0, 1] with NormalizeStops, and mirrors it for radial gradients.
    /// </summary>
    private idb[] ConvertGradientStops(List<rvm> oColorStops, float fAlpha, bool revert)
    {
        List<idb> stops = new List<idb>();

        foreach (rvm oStop in oColorStops)
        {
            Color oColor = oStop.etds().__n5eb22fce0fe384fb5dbb6ce9();
            ayi oPC = new ayi((int)(oColor.A * scaleStack.Peek() * fAlpha), oColor.R, oColor.G, oColor.B);
            stops.Add(new idb(oPC, oStop.etdt()));
        }

        stops.Sort(new AscendingStopComparer());

        idb[] result = NormalizeStops(stops);
        if (revert)
        {
            result = ReverseStops(result);
        }

        return result;
    }

    /// <summary>
    /// Mirrors stops: order is reversed and each offset becomes 1 - offset, so [(A, 0), (B, 0.3)]
    /// becomes [(B, 0.7), (A, 1)].
    /// </summary>
    private idb[] ReverseStops(idb[] colorStops)
    {
        idb[] result = new idb[colorStops.Length];
        for (int i = colorStops.Length - 1; i >= 0; --i)
        {
            result[colorStops.Length - 1 - i] = new idb(colorStops[i].cbzr(), 1 - colorStops[i].cbzt());
        }

        return result;
    }

    /// <summary>
    /// Clamps a sorted stop list to [0, 1], keeping in-range stops. When 0 or 1 is missing, a stop
    /// is made there from the nearest stops on either side, interpolated if both exist. For (-0.5,
    /// black) and (0.5, white), 0 gets the colour halfway between and 1 repeats white, giving [mid
    /// at 0, white at 0.5, white at 1]. Empty input gives an empty array.
    /// </summary>
    private static idb[] NormalizeStops(List<idb> oColorStops)
    {
        bool bFound0 = false, bFound1 = false;
        float fMaxBeforeStep = float.MinValue;
        ayi oMaxBeforeStepColor = null;
        float fMinAfterStep = float.MaxValue;
        ayi oMinAfterStepColor = null;

        float fMaxBelowOne = float.MinValue;
        ayi oMaxBelowOneColor = null;
        float fMinAboveOne = float.MaxValue;
        ayi oMinAboveOneColor = null;

        List<idb> oImportantStops = new List<idb>();

        foreach (idb oColorStop in oColorStops)
        {
            if (oColorStop.cbzt() == 0.0f)
                bFound0 = true;
            if (oColorStop.cbzt() == 1.0f)
                bFound1 = true;

            if ((oColorStop.cbzt() < 0.0f) && (oColorStop.cbzt() > fMaxBeforeStep))
            {
                fMaxBeforeStep = oColorStop.cbzt();
                oMaxBeforeStepColor = oColorStop.cbzr();
            }

            if (oColorStop.cbzt() > 0.0f)
            {
                if (oColorStop.cbzt() < fMinAfterStep)
                {
                    fMinAfterStep = oColorStop.cbzt();
                    oMinAfterStepColor = oColorStop.cbzr();
                }

                if ((oColorStop.cbzt() < 1.0f) && (oColorStop.cbzt() > fMaxBelowOne))
                {
                    fMaxBelowOne = oColorStop.cbzt();
                    oMaxBelowOneColor = oColorStop.cbzr();
                }

                if ((oColorStop.cbzt() > 1.0f) && (oColorStop.cbzt() < fMinAboveOne))
                {
                    fMinAboveOne = oColorStop.cbzt();
                    oMinAboveOneColor = oColorStop.cbzr();
                }
            }

            if ((oColorStop.cbzt() >= 0) && (oColorStop.cbzt() <= 1f))
                oImportantStops.Add(oColorStop);
        }

        // With both ends present, out-of-range stops are simply dropped.
        if (bFound0 && bFound1)
            return oImportantStops.ToArray();

        List<idb> imp = new List<idb>();

        // Stop at 0 comes from one of three cases: the smallest positive stop alone, an
        // interpolation between the largest negative and the smallest positive, or the largest
        // negative alone.
        if (!bFound0)
        {
            if ((oMaxBeforeStepColor == null) && (oMinAfterStepColor != null))
                imp.Add(new idb(oMinAfterStepColor, 0f));
            else
                if ((oMaxBeforeStepColor != null) && (oMinAfterStepColor != null))
                    imp.Add(new idb(InterpolateColor(oMaxBeforeStepColor, oMinAfterStepColor, GetFraction(0, fMaxBeforeStep, fMinAfterStep)), 0f));
                else
                    if (oMaxBeforeStepColor != null)
                        imp.Add(new idb(oMaxBeforeStepColor, 0f));
        }

        imp.AddRange(oImportantStops);

        imp.Sort(new StopOffsetComparer());
        List<idb> imp2 = new List<idb>();
        imp2.AddRange(imp);
        imp.Clear();
        foreach (idb colorSpec in imp2)
        {
            if (colorSpec.cbzt() < 0.0f)
                continue;
            imp.Add(colorSpec);
        }

        // Stop at 1 comes from the first case that applies: the largest stop in (0, 1) alone, its
        // interpolation with the smallest stop above 1, the smallest stop above 1 alone, or the
        // last kept colour repeated. A single stop at 0 is therefore copied to 1.
        if (!bFound1)
        {
            if ((oMaxBelowOneColor != null) && (oMinAboveOneColor == null))
                imp.Add(new idb(oMaxBelowOneColor, 1f));
            else
                if (oMaxBelowOneColor != null)
                    imp.Add(new idb(InterpolateColor(oMaxBelowOneColor, oMinAboveOneColor, GetFraction(1, fMaxBelowOne, fMinAboveOne)), 1f));
                else if (oMinAboveOneColor != null)
                    imp.Add(new idb(oMinAboveOneColor, 1f));
                else if (imp.Count > 0)
                    imp.Add(new idb(imp[imp.Count - 1].cbzr(), 1f));
        }

        return imp.ToArray();
    }

    /// <summary>
    /// Linear interpolation per channel. Fractions 0 and 1 return the endpoint colours themselves,
    /// and channel values above 255 are capped.
    /// </summary>
    private static ayi InterpolateColor(ayi beforeStepColor, ayi afterStepColor, float fraction)
    {
        ayi result;
        if (fraction == 1)
        {
            result = afterStepColor;
        }
        else if (fraction == 0)
        {
            result = beforeStepColor;
        }
        else
        {
            float a = (afterStepColor.amsz() - beforeStepColor.amsz()) * fraction + beforeStepColor.amsz();
            float r = (afterStepColor.amta() - beforeStepColor.amta()) * fraction + beforeStepColor.amta();
            float g = (afterStepColor.amtb() - beforeStepColor.amtb()) * fraction + beforeStepColor.amtb();
            float b = (afterStepColor.amsy() - beforeStepColor.amsy()) * fraction + beforeStepColor.amsy();
            if (a > 255)
            {
                a = 255;
            }

            if (r > 255)
            {
                r = 255;
            }

            if (g > 255)
            {
                g = 255;
            }

            if (b > 255)
            {
                b = 255;
            }

            result = ayi.amsw(( int ) b, ( int ) a, ( int ) r, ( int ) g);
        }

        return result;
    }

    /// <summary>
    /// Relative position of others between beforeMap and afterMap, clamped to [0, 1]; 0 between
    /// -0.5 and 0.5 gives 0.5.
    /// </summary>
    private static float GetFraction(float others, float beforeMap, float afterMap)
    {
        float result;
        if (others < beforeMap)
        {
            result = 0;
        }
        else if (others > afterMap)
        {
            result = 1;
        }
        else
        {
            result = (others - beforeMap) / (afterMap - beforeMap);
        }

        return result;
    }

    /// <summary>
    /// Image brush. It reads the whole image stream, keeps JPEG data and 32bpp ARGB or PARGB PNG
    /// data as they are, and re-encodes anything else. Image pixels are mapped onto the viewport
    /// with a scale-and-offset matrix.
    /// </summary>
    private tim ConvertImagePaint(rwb oGrColor)
    {
        pjy oImageBrush = (pjy)oGrColor;
        WrapMode oWrapMode = ToWrapMode(oImageBrush.baoe());
        esv oMatrix = null;
        if (oImageBrush.__n351f3bcf1bf39565c148a2c5() != null && !oImageBrush.__n351f3bcf1bf39565c148a2c5().csdv())
        {
            oMatrix = oImageBrush.__n351f3bcf1bf39565c148a2c5().cseh().bhrb();
        }

        oImageBrush.baoa();
        RectangleF oViewport = oImageBrush.baoc();
        // A source whose __n2e0899c4543a9ecbd69e1b17() equals the KeyLookup value is rejected with
        // kju.
        if (oImageBrush.eeye().__n2e0899c4543a9ecbd69e1b17() == KeyLookup.bznf(179129938))
        {
            throw new kju();
        }

        // The stream is rewound before reading and again afterwards, leaving it at position 0 for
        // other readers.
        oImageBrush.eeye().eluw().Seek(0L, SeekOrigin.Begin);
        byte[] data = new byte[oImageBrush.eeye().eluw().Length];
        oImageBrush.eeye().eluw().Read(data, 0, data.Length);
        MemoryStream oImageStream = new MemoryStream(data);
        oImageBrush.eeye().eluw().Seek(0L, SeekOrigin.Begin);
        using (oImageStream)
        {
            byte[] converted = null;
            SizeF oImageSize;
            using (Bitmap oBitmap = new Bitmap(oImageStream))
            {
                oImageSize = new SizeF(oBitmap.Width, oBitmap.Height);
                // Re-encode unless the data is JPEG, or a PNG already in 32bpp ARGB or PARGB; a
                // palette PNG or a BMP is converted.
                bool bConvert = !ImageFormat.Jpeg.Equals(oBitmap.RawFormat)
                    && (!ImageFormat.Png.Equals(oBitmap.RawFormat)
                        || (ImageFormat.Png.Equals(oBitmap.RawFormat)
                            && oBitmap.PixelFormat != PixelFormat.Format32bppArgb
                            && oBitmap.PixelFormat != PixelFormat.Format32bppPArgb));
                if (bConvert)
                {
                    // JPEG at quality 100 is tried first; if GDI+ throws ExternalException, the
                    // image is saved as PNG instead.
                    try
                    {
                        using (MemoryStream oJpegStream = new MemoryStream())
                        {
                            ImageCodecInfo oCodec = FindCodec(ImageFormat.Jpeg);
                            EncoderParameters oParameters = new EncoderParameters(1);
                            oParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
                            oBitmap.Save(oJpegStream, oCodec, oParameters);
                            converted = oJpegStream.ToArray();
                        }
                    }
                    catch (ExternalException)
                    {
                        using (MemoryStream oPngStream = new MemoryStream())
                        {
                            oBitmap.Save(oPngStream, ImageFormat.Png);
                            converted = oPngStream.ToArray();
                        }
                    }
                }
            }

            aahy oResult = new aahy(converted != null ? converted : oImageStream.ToArray(), oWrapMode);
            // A 100×50 image in a 200×100 viewport at (10, 20) gets scale (2, 2) and offset (10,
            // 20).
            esv oShift = new esv(oViewport.Width / oImageSize.Width, 0f, 0f, oViewport.Height / oImageSize.Height, oViewport.X, oViewport.Y);
            // With a brush transform, that matrix is attached first, and bhqo then combines the
            // shift into it.
            if (oMatrix != null)
            {
                oResult.bqee(oMatrix);
                oMatrix.bhqo(oShift);
            }
            else
            {
                oResult.bqee(oShift);
            }

            oResult.farc(scaleStack.Peek() * oImageBrush.etgo());
            return oResult;
        }
    }

    /// <summary>
    /// Pattern brush. The nested content is converted first. It is then either kept as vector
    /// content for clamped, unit-scale patterns or rasterised by RenderTile. A missing bjsi()
    /// throws ArgumentException.
    /// </summary>
    public tim ConvertPatternPaint(rwb oGrColor)
    {
        fcb oPattern = (fcb)oGrColor;
        WrapMode bMatrixMode = ToWrapMode(oPattern.baoe());
        esv oMatrix = null;

        if (oPattern.__n351f3bcf1bf39565c148a2c5() != null && !oPattern.__n351f3bcf1bf39565c148a2c5().csdv())
        {
            oMatrix = oPattern.__n351f3bcf1bf39565c148a2c5().cseh().bhrb();
        }

        RectangleF oBrushRect = oPattern.baoa();
        RectangleF oTilingBBox = oPattern.baoc();
        float fUserUnit = scaleStack.Peek() * oPattern.etgo();

        if (oPattern.bjsi() == null)
            throw new ArgumentException(KeyLookup.bznf(179129945));

        cwm nestedGraphics = ConvertNested(oPattern.bjsi(), oPattern.etgo());

        tim oResult2;

        // Vector case: a holder with one cell clipped to the brush rectangle and mapped onto the
        // tiling box. For brush (0, 0, 10, 10) and box (5, 5, 20, 20), the cell scales by 2 and
        // moves by (5, 5). A new yrk is returned as a placeholder key, and patternCache maps it to
        // the holder for the path handler.
        if (bMatrixMode == WrapMode.Clamp && fUserUnit.Equals(1f))
        {
            iok oHolder = new iok();
            iok oCell = new iok();
            oHolder.__n7d5afe4c73b4bbb146123225(oCell);
            quq oCellClip = new quq();
            yfl oFigure = new yfl();
            oFigure.gerx(oBrushRect);
            oFigure.gerq(true);
            oCellClip.__n7d5afe4c73b4bbb146123225(oFigure);
            oCell.__n29866ea2e4d438ff235dff76(oCellClip);
            oCell.__n7d5afe4c73b4bbb146123225(nestedGraphics);
            oCell.__n59a7a0d111b385c284272cd8(new esv(oTilingBBox.Width / oBrushRect.Width, 0f, 0f, oTilingBBox.Height / oBrushRect.Height, oTilingBBox.X - oBrushRect.X, oTilingBBox.Y - oBrushRect.Y));
            oResult2 = new yrk(ayi.amsn);
            patternCache[oResult2] = oHolder;
        }
        else
        {
            oResult2 = RenderTile(nestedGraphics, oBrushRect, oTilingBBox, bMatrixMode, oMatrix, fUserUnit);
        }

        return oResult2;
    }

    /// <summary>
    /// Returns the first codec from GetImageDecoders whose FormatID matches the format's Guid, or
    /// null when none does.
    /// </summary>
    private static ImageCodecInfo FindCodec(ImageFormat format)
    {
        ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
        foreach (ImageCodecInfo codec in codecs)
        {
            if (codec.FormatID == format.Guid)
            {
                return codec;
            }
        }

        return null;
    }

    /// <summary>
    /// Converts the node with a nested renderer at the current scale times fUserUnit and wraps the
    /// result in a new iok.
    /// </summary>
    private cwm ConvertNested(pjn oContent, float fUserUnit)
    {
        iok oResult = new iok();

        oResult.__n7d5afe4c73b4bbb146123225(new PageRenderer(scaleStack.Peek() * fUserUnit, sourceContent, false, true).ConvertNode(oContent));

        return oResult;
    }

    /// <summary>
    /// Draws the pattern cell into a bitmap sized to the tiling box (rounded up, 96 dpi) and
    /// returns a PNG-backed aahy. The cell is scaled from the brush rectangle by the box-to-brush
    /// ratio times 0.75, so a brush 10 wide in a box 20 wide gives 1.5.
    /// </summary>
    private static aahy RenderTile(cwm oGraphics, RectangleF oBrushRect, RectangleF oTilingBBox, WrapMode bMatrixMode, esv oMatrix, float fZoom)
    {
        Bitmap img = new Bitmap(( int ) Math.Ceiling(oTilingBBox.Width), ( int ) Math.Ceiling(oTilingBBox.Height), PixelFormat.Format32bppArgb);
        Graphics g = null;
        MemoryStream oOutputStream = null;

        try
        {
            img.SetResolution(96, 96);
            g = Graphics.FromImage(img);
            oOutputStream = new MemoryStream();
            {
                float xScale = oTilingBBox.Width / oBrushRect.Width * 0.75f;
                float yScale = oTilingBBox.Height / oBrushRect.Height * 0.75f;
                g.Transform = new Matrix(xScale, 0, 0, yScale, (-oBrushRect.X * xScale), (-oBrushRect.Y * yScale));
                hul oDrawer = new hul(null);
                oDrawer.caiq(oGraphics, g, null);
                // The PNG bytes are copied out by ToArray before the finally block disposes the
                // stream, the Graphics and the bitmap.
                img.Save(oOutputStream, ImageFormat.Png);
                aahy oResult = new aahy(oOutputStream.ToArray(), bMatrixMode);
                // The image is placed at the tiling box origin less half a unit. A brush
                // transform, when present, is attached first and then combined with this shift
                // through bqed().
                esv oShift = new esv(1, 0f, 0, 1, ( oTilingBBox.X - .5f ), ( oTilingBBox.Y - .5f ));
                if (oMatrix != null)
                {
                    oResult.bqee(oMatrix);
                    oResult.bqed().bhqo(oShift);
                }
                else
                {
                    oResult.bqee(oShift);
                }

                oResult.farc(fZoom);

                return oResult;
            }
        }
        finally
        {
            if (oOutputStream != null)
                oOutputStream.Dispose();

            if (g != null)
                g.Dispose();

            if (img != null)
                img.Dispose();
        }
    }

    /// <summary>
    /// None, and any value not listed, maps to Clamp.
    /// </summary>
    private static WrapMode ToWrapMode(wef p)
    {
        WrapMode mode = WrapMode.Clamp;
        switch (p)
        {
            case wef.FlipX:
                mode = WrapMode.TileFlipX;
                break;
            case wef.FlipY:
                mode = WrapMode.TileFlipY;
                break;
            case wef.FlipXY:
                mode = WrapMode.TileFlipXY;
                break;
            case wef.None:
                mode = WrapMode.Clamp;
                break;
            case wef.Tile:
                mode = WrapMode.Tile;
                break;
        }
        return mode;
    }

    /// <summary>
    /// Adds each node listed under each rob key of the current brpq() page to fontSubsets once.
    /// NamedElement nodes also record their name, resolved by brqd or else eeua itself, under the
    /// current brpo() value. nameIndexes keeps the first running content index and
    /// secondaryNameIndexes the first page content index, so a name first met at running index 3,
    /// page content 0, stores 3 and 0.
    /// </summary>
    private void CollectResources(int nNum, int nIndex)
    {
        syz page = aylb().brpq().Value;
        foreach (rob resourceType in page.ezau().glzz().Keys)
        {
            IList<pjn> oNodes = null;
            if (!fontSubsets.TryGetValue(resourceType, out oNodes))
            {
                fontSubsets.Add(resourceType, oNodes = new List<pjn>());
            }

            foreach (pjn oNode in aylb().brpq().Value.ezau().glzz()[resourceType])
            {
                if (!oNodes.Contains(oNode))
                {
                    oNodes.Add(oNode);
                }

                if (resourceType == rob.NamedElement)
                {
                    string name = aylb().brqd(oNode.eeua);
                    if (name == null)
                    {
                        name = oNode.eeua;
                    }

                    zaz pg = aylb().brpo().Value;

                    Dictionary<string, int> names = null;
                    if (!nameIndexes.TryGetValue(pg, out names))
                    {
                        nameIndexes.Add(pg, names = new Dictionary<string, int>());
                    }

                    if (!names.ContainsKey(name))
                    {
                        names.Add(name, nNum);
                    }

                    if (!secondaryNameIndexes.TryGetValue(pg, out names))
                    {
                        secondaryNameIndexes.Add(pg, names = new Dictionary<string, int>());
                    }

                    if (!names.ContainsKey(name))
                    {
                        names.Add(name, nIndex);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A target with an arum() reference is known when that node was collected under NamedElement;
    /// otherwise it is known when brqd resolves aruo().
    /// </summary>
    private bool IsKnownTarget(bxx oContent)
    {
        if (oContent.arum() != null)
        {
            return fontSubsets.ContainsKey(rob.NamedElement) && fontSubsets[rob.NamedElement].Contains(oContent.arum());
        }

        return aylb().brqd(oContent.aruo()) != null;
    }

    /// <summary>
    /// Builds an item's link, or returns null. Nested renderers have no hostStack and get none. A
    /// missing oProperty falls back to the innermost canvas eepd(). A wcq gives frcc(), and a qme
    /// gives elui() - 1, so elui() 3 links to 2. A known bxx gives the nameIndexes entry for its
    /// name on the current brpo() value; an unknown name gives null.
    /// </summary>
    private nqy CreateLink(unk oConcrete, hhd oProperty)
    {
        if (hostStack == null)
        {
            return null;
        }

        hhd oItem = oProperty == null && hostStack.Count > 0 ? hostStack.Peek() : oProperty;
        if (oItem == null)
        {
            return null;
        }

        if (oItem is wcq)
        {
            return new nqy(pageLocator.bqdn(oConcrete), ((wcq)oItem).frcc());
        }

        if (oItem is qme)
        {
            return new nqy(pageLocator.bqdn(oConcrete), ((qme)oItem).elui() - 1);
        }

        if (oItem is bxx)
        {
            bxx oTarget = oItem as bxx;
            if (IsKnownTarget(oTarget))
            {
                Dictionary<string, int> oIdxs = null;
                int nIdx;
                if (!nameIndexes.TryGetValue(aylb().brpo().Value, out oIdxs)
                    || !oIdxs.TryGetValue(oTarget.arum() != null ? oTarget.arum().eeua : aylb().brqd(oTarget.aruo()), out nIdx))
                {
                    return null;
                }

                return new nqy(pageLocator.bqdn(oConcrete), nIdx);
            }
        }

        return null;
    }

    /// <summary>
    /// Adds the annotations recorded under the current page number, placed at the page origin.
    /// </summary>
    private void AddPageAnnotations()
    {
        List<vry> items = null;
        if (!elementsByCounter.TryGetValue(elementCounter, out items))
        {
            return;
        }

        foreach (vry annot in items)
        {
            AddToCurrent(new fls(PointF.Empty, annot.foqc(), annot.foqd()));
        }
    }

    /// <summary>
    /// Adds the annotations whose name matches annotationKey, resolved through brqd when possible,
    /// at the location pageLocator gives for the item. Does nothing in nested renderers or for an
    /// empty key.
    /// </summary>
    private void AddNamedAnnotations(unk oConcrete, string annotationKey)
    {
        if (hostStack == null || String.IsNullOrEmpty(annotationKey))
        {
            return;
        }

        List<vry> items = null;
        if (!elementsByName.TryGetValue(aylb().brqd(annotationKey) ?? annotationKey, out items))
        {
            return;
        }

        foreach (vry annot in items)
        {
            AddToCurrent(new fls(pageLocator.bqdn(oConcrete).Location, annot.foqc(), annot.foqd()));
        }
    }

    /// <summary>
    /// Returns false, so rwd content is not visited; its end handler does nothing.
    /// </summary>
    internal override bool __n388acb65d7ff3f92143992b1(rwd oContent)
    {
        return false;
    }

    internal override void __n4759653d5b9e1ee6f5239ae4(rwd oContent)
    {
    }

    /// <summary>
    /// Appends the arc from ComputeArcPoints to the figure. numSegments -1 (coincident endpoints)
    /// gives a zero-length line at the start, and 0 (radius too small or zero) gives a straight
    /// line. Otherwise there is one cubic per point triple, the first starting at the from point
    /// and each later one at the previous triple's end.
    /// </summary>
    private static void AddArc(PointF ipoFromPoint, PointF opoToPoint, SizeF iszRadius, float fpAngle, bool ipbLargeArc, bool ipbSweep, yfl gphGraphics)
    {
        int numSegments;
        List<PointF> arcPoints = ComputeArcPoints(
            ipoFromPoint.X, ipoFromPoint.Y,
            iszRadius.Width, iszRadius.Height,
            fpAngle, ipbLargeArc, ipbSweep,
            opoToPoint.X, opoToPoint.Y,
            out numSegments
            );

        if (numSegments == -1)
        {
            gphGraphics.__n7d5afe4c73b4bbb146123225(new hrv(ipoFromPoint, ipoFromPoint));
        }
        else if (numSegments == 0)
        {
            gphGraphics.__n7d5afe4c73b4bbb146123225(new hrv(ipoFromPoint, opoToPoint));
        }
        else
        {
            for (int i = 0; i < arcPoints.Count; i += 3)
            {
                wvt curve = new wvt(
                    (i == 0) ? ipoFromPoint : arcPoints[i - 1],
                    arcPoints[i],
                    arcPoints[i + 1],
                    arcPoints[i + 2]
                    );
                gphGraphics.__n7d5afe4c73b4bbb146123225(curve);
            }
        }
    }

    /// <summary>
    /// Converts an endpoint-form elliptical arc into cubic control points. The half chord is
    /// rotated into the ellipse's frame and divided by the radii. When it does not fit (lambda
    /// above 1), the radii grow by sqrt(lambda) and the centre is the chord midpoint; otherwise the
    /// centre is offset to the side chosen by the two flags. matr maps the unit circle back to the
    /// ellipse.
    /// </summary>
    private static List<PointF> ComputeArcPoints(float x1, float y1, float xRadius, float yRadius, float angle,
        bool largeArcFlag, bool sweepFlag, float x2, float y2, out int numSegments)
    {
        const float TINY_NUM = 1e-12f;

        bool bScaled = false;
        numSegments = -1;

        float dx2 = (x2 - x1) / 2f;
        float dy2 = (y2 - y1) / 2f;
        float lambda = dx2 * dx2 + dy2 * dy2;

        // Coincident endpoints leave numSegments at -1 and return no points.
        if (lambda < TINY_NUM)
        {
            return null;
        }

        if (!CheckRadius(lambda, TINY_NUM, ref xRadius) || !CheckRadius(lambda, TINY_NUM, ref yRadius))
        {
            numSegments = 0;
            return null;
        }

        if (xRadius == 0f || yRadius == 0f)
        {
            numSegments = 0;
            return null;
        }

        // Degrees to radians, negated; 0.017453292 is pi/180.
        angle = -angle * 0.017453292f;
        float cosAngle = (float)Math.Cos(angle);
        float sinAngle = (float)Math.Sin(angle);

        float temp = dx2 * cosAngle - dy2 * sinAngle;
        dy2 = dx2 * sinAngle + dy2 * cosAngle;
        dx2 = temp;
        dx2 /= xRadius;
        dy2 /= yRadius;
        lambda = dx2 * dx2 + dy2 * dy2;

        float cxp;
        float cyp;
        // A chord of 10 with radii 2 gives a normalised half chord of 2.5 and lambda 6.25, so the
        // radii grow by 2.5 to 5 and the arc becomes half an ellipse through both points.
        if (lambda > 1f)
        {
            temp = (float)Math.Sqrt(lambda);
            xRadius *= temp;
            yRadius *= temp;
            cxp = cyp = 0f;
            bScaled = true;
            dx2 /= temp;
            dy2 /= temp;
        }
        else
        {
            temp = (float)Math.Sqrt((1f - lambda) / lambda);
            if (largeArcFlag != sweepFlag)
            {
                cxp = -temp * dy2;
                cyp = temp * dx2;
            }
            else
            {
                cxp = temp * dy2;
                cyp = -temp * dx2;
            }
        }

        PointF startVec = new PointF(-dx2 - cxp, -dy2 - cyp);
        PointF endVec = new PointF(dx2 - cxp, dy2 - cyp);

        esv matr = new esv(cosAngle * xRadius, -sinAngle * xRadius, sinAngle * yRadius, cosAngle * yRadius, (x2 + x1) / 2f, (y2 + y1) / 2f);
        // In the unscaled case, the centre offset (cxp, cyp), mapped through the matrix's linear
        // part, is added as a translation.
        if (!bScaled)
        {
            matr.bhqn(matr.bhrd() * cxp + matr.bhrf() * cyp, matr.bhre() * cxp + matr.bhrg() * cyp, MatrixOrder.Append);
        }

        float cos;
        float sin;
        ComputeArcStep(startVec, endVec, largeArcFlag, sweepFlag, out cos, out sin, out numSegments);
        // v is the control-point length for one segment on the unit circle, negated for a negative
        // sweep.
        float v = ComputeBezierFactor(cos, 1f);
        if (!sweepFlag)
        {
            v = -v;
        }

        float n = -v * startVec.Y;
        float h = v * startVec.X;

        List<PointF> arcPoints = new List<PointF>();
        PointF u = startVec;
        float cx;
        float cy;
        // Each loop step rotates the unit vector by the step angle and emits two tangent control
        // points plus the end point, all mapped through matr; the final segment toward endVec is
        // emitted after the loop.
        for (int i = 1; i < numSegments; ++i)
        {
            PointF q = new PointF(u.X * cos - u.Y * sin, u.X * sin + u.Y * cos);
            cy = -v * q.Y;
            cx = v * q.X;
            arcPoints.Add(matr.bhqk(new PointF(u.X + n, u.Y + h)));
            arcPoints.Add(matr.bhqk(new PointF(q.X - cy, q.Y - cx)));
            arcPoints.Add(matr.bhqk(q));
            u = q;
            n = cy;
            h = cx;
        }

        cy = -v * endVec.Y;
        cx = v * endVec.X;
        arcPoints.Add(matr.bhqk(new PointF(u.X + n, u.Y + h)));
        arcPoints.Add(matr.bhqk(new PointF(endVec.X - cy, endVec.Y - cx)));
        // The last point is the exact end point rather than a mapped one, so rounding cannot leave
        // a gap.
        arcPoints.Add(new PointF(x2, y2));
        return arcPoints;
    }

    /// <summary>
    /// A radius is usable when its square exceeds length times tolerance. A usable negative radius
    /// becomes 0, which ComputeArcPoints then turns into a straight line.
    /// </summary>
    private static bool CheckRadius(float fLength, float fTolerance, ref float fRadius)
    {
        bool bValid = fRadius * fRadius > fLength * fTolerance;
        if (bValid && fRadius < 0f)
        {
            fRadius = 0f;
        }

        return bValid;
    }

    /// <summary>
    /// Returns the per-segment rotation and the segment count. The dot and cross products of the
    /// two unit vectors are the cosine and sine of the full angle. A non-negative cosine gives 1
    /// segment for a small arc, returning those values as they are, or 4 for a large one; a
    /// negative cosine gives 2 or 3. Otherwise the angle is wrapped to the sweep direction and
    /// divided by the count.
    /// </summary>
    private static void ComputeArcStep(PointF oU, PointF oV, bool bLargeArcFlag, bool bSweepFlag,
        out float cosOut, out float sinOut, out int numSegsOut)
    {
        cosOut = oU.X * oV.X + oU.Y * oV.Y;
        sinOut = oU.X * oV.Y - oU.Y * oV.X;
        if (cosOut >= 0f)
        {
            if (!bLargeArcFlag)
            {
                numSegsOut = 1;
                return;
            }

            numSegsOut = 4;
        }
        else
        {
            numSegsOut = bLargeArcFlag ? 3 : 2;
        }

        float deltaAngle = (float)Math.Atan2(sinOut, cosOut);
        if (bSweepFlag)
        {
            if (deltaAngle < 0f)
            {
                deltaAngle += 6.2831855f;
            }
        }
        else
        {
            if (deltaAngle > 0f)
            {
                deltaAngle -= 6.2831855f;
            }
        }

        deltaAngle /= numSegsOut;
        cosOut = (float)Math.Cos(deltaAngle);
        sinOut = (float)Math.Sin(deltaAngle);
    }

    /// <summary>
    /// Control-point length for an arc step on a circle of radius fRadius. With radius 1, half
    /// becomes cos²(θ/2) and diff sin²(θ/2), so the result is 4(1 − cos(θ/2)) / (3 sin(θ/2)); a 90°
    /// step gives about 0.5523. Degenerate or negligible steps give 0.
    /// </summary>
    private static float ComputeBezierFactor(float fCos, float fRadius)
    {
        float radiusSquared = fRadius * fRadius;
        float result = 0f;
        float half = (radiusSquared + fCos) / 2f;
        if (half < 0f)
        {
            return result;
        }

        float diff = radiusSquared - half;
        if (diff <= 0f)
        {
            return result;
        }

        diff = (float)Math.Sqrt(diff);
        half = (float)Math.Sqrt(half);
        result = 4f * (fRadius - half) / 3f;
        if (result <= diff * 1e-06f)
        {
            result = 0f;
        }
        else
        {
            result = 4f * (fRadius - half) / diff / 3f;
        }

        return result;
    }

    /// <summary>
    /// Orders stops by ascending offset; NormalizeStops uses it to re-sort its output.
    /// </summary>
    private sealed class StopOffsetComparer
        : IComparer<idb>
    {
        public int Compare(idb a, idb b)
        {
            float aOffset = a.cbzt();
            int result = aOffset.CompareTo(b.cbzt());

            return result;
        }
    }

    /// <summary>
    /// One line of laid-out text: parallel per-entry lists (code units, glyph count, glyph index,
    /// offset, fallback width, advance, spacing, path) plus the text they cover. An entry with
    /// glyph index -1 is plain text. TextLayoutEngine passes the u and v offsets in the advance and
    /// spacing slots.
    /// </summary>
    private sealed class TextLine
    {
        private juf font;
        private string text;
        private IList<int> codeUnitCounts;
        private IList<int> glyphCounts;
        private IList<int> glyphIndexes;
        private IList<quq> paths;
        /// <summary>
        /// An offset of -1 means the entry's fallback width is used instead.
        /// </summary>
        private IList<float> offsets;
        private IList<float> fallbackWidths;
        private IList<float> advances;
        private IList<float> spacings;
        private bool isRightToLeft;
        private bool underlined;
        /// <summary>
        /// Filled lazily by LayoutSegments on the first GetWidth call.
        /// </summary>
        private IList<float> positions;
        private float extent;
        private float leadingWidth;
        private float trailingWidth;
        private PointF origin;

        internal TextLine(juf oFont, bool bRightToLeft)
        {
            codeUnitCounts = new List<int>();
            glyphCounts = new List<int>();
            glyphIndexes = new List<int>();
            paths = new List<quq>();
            offsets = new List<float>();
            fallbackWidths = new List<float>();
            advances = new List<float>();
            spacings = new List<float>();
            positions = new List<float>();
            font = oFont;
            isRightToLeft = bRightToLeft;
        }

        internal string GetText()
        {
            return text;
        }

        internal juf GetFont()
        {
            return font;
        }

        internal IList<int> GetGlyphIndexes()
        {
            return glyphIndexes;
        }

        internal IList<float> GetOffsets()
        {
            return offsets;
        }

        internal float GetLeadingWidth()
        {
            return leadingWidth;
        }

        internal void SetLeadingWidth(float value)
        {
            leadingWidth = value;
        }

        internal IList<float> GetAdvances()
        {
            return advances;
        }

        internal float GetTrailingWidth()
        {
            return trailingWidth;
        }

        internal void SetTrailingWidth(float value)
        {
            trailingWidth = value;
        }

        internal IList<float> GetSpacings()
        {
            return spacings;
        }

        internal bool IsUnderlined()
        {
            return underlined;
        }

        internal PointF GetOrigin()
        {
            return origin;
        }

        internal void SetOrigin(PointF value)
        {
            origin = value;
        }

        /// <summary>
        /// For a text-only entry (glyph index -1), advance and spacing are stored as 0 and instead
        /// become the line's leading and trailing widths, replacing earlier values. The underline
        /// flag takes the latest value.
        /// </summary>
        internal void AddGlyph(int codeUnitCount, int glyphCount, int glyphIndex, float offset, float fallbackWidth, float advance, float spacing, quq path, bool bUnderlined)
        {
            codeUnitCounts.Add(codeUnitCount);
            glyphCounts.Add(glyphCount);
            glyphIndexes.Add(glyphIndex);
            offsets.Add(offset);
            fallbackWidths.Add(fallbackWidth);
            advances.Add(glyphIndex == -1 ? 0f : advance);
            if (glyphIndex == -1)
            {
                SetLeadingWidth(advance);
            }

            spacings.Add(glyphIndex == -1 ? 0f : spacing);
            if (glyphIndex == -1)
            {
                SetTrailingWidth(spacing);
            }

            paths.Add(path);
            underlined = bUnderlined;
        }

        internal void AppendText(string value, bool bUnderlined)
        {
            text += value;
            underlined = bUnderlined;
        }

        /// <summary>
        /// Adds text together with a text-only entry carrying its offset and fallback width.
        /// </summary>
        internal void AppendText(string value, float offset, float fallbackWidth, bool bUnderlined)
        {
            text += value;
            AddGlyph(1, 1, -1, offset, fallbackWidth, 0f, 0f, null, bUnderlined);
            underlined = bUnderlined;
        }

        /// <summary>
        /// An entry can join this line when its values match the line's leading and trailing
        /// widths, or when both the line's last path and the new path are present.
        /// </summary>
        internal bool CanAppendSegment(float leading, float trailing, quq p)
        {
            if (GetLeadingWidth().Equals(leading) && GetTrailingWidth().Equals(trailing))
            {
                return true;
            }

            return paths.Count > 0 && paths[paths.Count - 1] != null && p != null;
        }

        /// <summary>
        /// True when any offset is 0 or more; ArrangeLines uses it to choose the column step.
        /// </summary>
        internal bool HasPositiveOffset()
        {
            foreach (float value in offsets)
            {
                if (value >= 0f)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false only when every entry is plain text with offset -1 and advance and spacing
        /// 0; any glyph or nonzero metric returns true.
        /// </summary>
        internal bool IsBlank()
        {
            for (int i = 0; i < offsets.Count; i++)
            {
                if (glyphIndexes[i] < 0 && offsets[i].Equals(-1f) && advances[i].Equals(0f))
                {
                    if (!spacings[i].Equals(0f))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Lays entries out from the origin in the text direction, each moving by its offset or
        /// fallback width, and records the farthest reach. Origin 10 with offsets [5, -1 with
        /// fallback 3] gives positions 10 and 15 and extent 8; right to left, the extent is
        /// negative.
        /// </summary>
        internal void LayoutSegments()
        {
            float x = GetOrigin().X;
            float direction = isRightToLeft ? -1 : 1;
            float extreme = x;

            for (int i = 0; i < offsets.Count; i++)
            {
                float v = offsets[i].Equals(-1f) ? fallbackWidths[i] : offsets[i];
                extreme = isRightToLeft ? Math.Min(extreme, x - v) : Math.Max(extreme, x + v);
                positions.Add(x);
                x += direction * v;
            }

            extent = extreme - GetOrigin().X;
        }

        /// <summary>
        /// Lays out only once; later origin changes do not recompute the width.
        /// </summary>
        internal float GetWidth()
        {
            if (positions.Count == 0)
            {
                LayoutSegments();
            }

            return Math.Abs(extent);
        }

        /// <summary>
        /// Returns null for a line of plain text only; otherwise it adds one builder entry per list
        /// entry, with a glyph only where the index is not -1.
        /// </summary>
        internal sch BuildStyledRun()
        {
            if (!IsBlank())
            {
                return null;
            }

            sch.sci oBuilder = new sch.sci();

            for (int i = 0; i < offsets.Count; i++)
            {
                sch.scj oGlyph = null;
                if (glyphIndexes[i] != -1)
                {
                    oGlyph = new sch.scj();
                    oGlyph.euiq(codeUnitCounts[i]);
                    oGlyph.euis(glyphCounts[i]);
                    oGlyph.euiu(glyphIndexes[i]);
                }

                slp pathToFill = paths[i] == null ? null : new slp(paths[i]);
                oBuilder.euik(oGlyph, offsets[i], advances[i], spacings[i], pathToFill);
            }

            return oBuilder.euil();
        }
    }

    /// <summary>
    /// Collects outline commands into the quq it was given. A move starts a new closed figure, and
    /// lines and curves extend the current figure, creating one if none is open. A close opens a
    /// fresh figure only when one exists. Each figure is added to the path as soon as it is
    /// created.
    /// </summary>
    internal sealed class GlyphOutlineSink
        : iv
        , evx
    {
        private quq path;
        private PointF lastPoint;
        private yfl currentFigure;

        public GlyphOutlineSink(quq oPath)
        {
            lastPoint = PointF.Empty;
            currentFigure = null;
            path = oPath;
        }

        public void __na75c4b9560658fe42ef1def4(hlq operand)
        {
            currentFigure = CreateFigure();
            lastPoint = new PointF((float)operand.byrv(), (float)operand.byrx());
        }

        public void __nd49efc7afd5cc62e860e1e7d(gsc operand)
        {
            currentFigure = currentFigure ?? CreateFigure();

            PointF oMovePoint = new PointF((float)operand.bubt(), (float)operand.bubv());
            currentFigure.gerw(lastPoint, oMovePoint);
            lastPoint = oMovePoint;
        }

        public void __nebf5554e1d8743eefe1ee06f(pbn operand)
        {
            currentFigure = currentFigure ?? CreateFigure();

            PointF oControlPoint1 = new PointF((float)operand.edpn(), (float)operand.edpp());
            PointF oControlPoint2 = new PointF((float)operand.edpr(), (float)operand.edpt());
            PointF oNewCurvePoint = new PointF((float)operand.edpv(), (float)operand.edpx());

            currentFigure.__n7d5afe4c73b4bbb146123225(new wvt(lastPoint, oControlPoint1, oControlPoint2, oNewCurvePoint));
            lastPoint = oNewCurvePoint;
        }

        public void __n353a17eda26eb33e912a4a7c()
        {
            if (currentFigure != null)
                currentFigure = CreateFigure();
        }

        private yfl CreateFigure()
        {
            yfl figure = new yfl();
            figure.gerq(true);

            path.__n7d5afe4c73b4bbb146123225(figure);
            return figure;
        }
    }

    /// <summary>
    /// Splits a glyph run into TextLine objects, positions them end to end, and then arranges them
    /// for vertical, right-to-left or left-to-right output. A new line starts when segment metrics
    /// or the underline flag change, and for every entry when isVertical is set.
    /// </summary>
    private sealed class TextLayoutEngine
    {
        private FontCache fontCache;
        private IList<TextLine> lines;
        private string text;
        private SortedList<int, epo> styleRuns;
        private PointF origin;
        private juf font;
        private bool isVertical;
        private bool isRightToLeft;
        private xrq rotation;

        internal TextLayoutEngine(FontCache oFontCache, string sText, SortedList<int, epo> oPositions, PointF oTextStartPoint, juf oFont, bool bVertical, bool bRightToLeft, xrq oRotation)
        {
            fontCache = oFontCache;
            lines = new List<TextLine>();
            text = sText;
            styleRuns = oPositions;
            origin = oTextStartPoint;
            font = oFont;
            isVertical = bVertical;
            isRightToLeft = bRightToLeft;
            rotation = oRotation;
        }

        internal IList<TextLine> GetLines()
        {
            return lines;
        }

        /// <summary>
        /// Walks styleRuns positions from 0 to the highest key, then the characters left over.
        /// bUseGlyphIndexes comes from the font: when set, missing glyph indexes are looked up from
        /// characters and every entry gets an outline path.
        /// </summary>
        internal void LayoutText()
        {
            bool bUseGlyphIndexes = font.cpxm().bcad();
            int nChar = 0;
            int nPendingGlyphs = 0;
            bool bUnderlined = isRightToLeft;

            for (int nPosition = 0; styleRuns != null && styleRuns.Count > 0 && nPosition <= styleRuns.Keys[styleRuns.Keys.Count - 1]; nPosition++)
            {
                // A position without a run, outside glyph-index mode, is one plain character with
                // its font width; it is invalid while glyphs of an earlier cluster are still
                // pending.
                if (!styleRuns.ContainsKey(nPosition) && !bUseGlyphIndexes)
                {
                    if (nPendingGlyphs > 0)
                    {
                        ThrowInvalidRuns();
                    }

                    bUnderlined = !string.IsNullOrEmpty(text) && hev.bxji(text[nChar]);
                    if (text.Length > 0)
                    {
                        AppendText(text[nChar].ToString(), -1f, font.cpyf(text[nChar]), bUnderlined);
                    }

                    nChar++;
                    continue;
                }

                int nPendingChars = 0;
                // Characters are consumed only when no glyphs of a cluster are pending, so a
                // cluster of one code unit and three glyphs takes one character at its first
                // position and none at the next two.
                bool bHasText = text.Length > 0 && nPendingGlyphs == 0;
                if (bHasText)
                {
                    bUnderlined = hev.bxji(text[nChar]);
                }

                bool bHasGlyph = styleRuns.ContainsKey(nPosition) && styleRuns[nPosition].bhbg() != null;
                if (nPendingGlyphs > 0 && !bUseGlyphIndexes && !bHasGlyph)
                {
                    ThrowInvalidRuns();
                }

                if (nPendingGlyphs > 0)
                {
                    nPendingGlyphs--;
                }

                // Run values are scaled by cpxt()/100, so an advance of 50 with cpxt() 12 gives 6.
                // A missing run, or an advance of -1, leaves -1, meaning the glyph width is used.
                float advance = styleRuns.ContainsKey(nPosition) && !styleRuns[nPosition].bhbh().Equals(-1f)
                    ? styleRuns[nPosition].bhbh() * font.cpxt() / 100f
                    : -1f;
                float uOffset = styleRuns.ContainsKey(nPosition) ? styleRuns[nPosition].bhbi() * font.cpxt() / 100f : 0f;
                float vOffset = styleRuns.ContainsKey(nPosition) ? styleRuns[nPosition].bhbj() * font.cpxt() / 100f : 0f;

                int nCodeUnits = bHasGlyph ? styleRuns[nPosition].bhbg().ffbi() : 1;
                int nGlyphs = bHasGlyph ? styleRuns[nPosition].bhbg().ffbj() : 1;
                int nGlyphIndex = bHasGlyph ? styleRuns[nPosition].bhbg().ffbk() : -1;
                if (nGlyphIndex == -1 && bUseGlyphIndexes && text.Length > 0)
                {
                    nGlyphIndex = font.cpxm().bbyg().cmpp(text[nChar]).gfir();
                }

                float width = -1f;
                // Only glyph-index mode, or a run that names a glyph, gets an outline path.
                quq oPath = !bUseGlyphIndexes && !bHasGlyph ? null : GetGlyphPath(nGlyphIndex, out width);
                if (oPath == null && !bUseGlyphIndexes && bHasGlyph)
                {
                    ThrowInvalidRuns();
                }

                if (oPath == null && bHasText)
                {
                    width = font.cpyf(text[nChar]);
                }

                // Offset is the glyph width when a path exists and no explicit advance was given,
                // otherwise the explicit advance or -1. Fallback width is -1 when an explicit
                // advance exists. uOffset and vOffset go into the advance and spacing slots.
                AddGlyphEntry(nCodeUnits, nGlyphs, nGlyphIndex, oPath != null && advance.Equals(-1f) ? width : advance, !advance.Equals(-1f) ? -1f : width, uOffset, vOffset, oPath, bUnderlined);
                nPendingChars += nCodeUnits - 1;
                nPendingGlyphs += nGlyphs - 1;
                // Consumes nCodeUnits characters for this position, so a cluster whose ffbi() is 2
                // takes two characters for one glyph.
                while (bHasText && nPendingChars >= 0)
                {
                    AppendText(text[nChar].ToString(), bUnderlined);
                    nPendingChars--;
                    nChar++;
                }
            }

            // Characters beyond the last run position are added one by one with their font width,
            // as plain text or as looked-up glyphs.
            for (; nChar < text.Length; nChar++)
            {
                char ch = text[nChar];
                bUnderlined = hev.bxji(ch);
                float dx = font.cpyf(ch);
                if (!bUseGlyphIndexes)
                {
                    AppendText(ch.ToString(), -1f, dx, bUnderlined);
                }
                else
                {
                    int nGlyphIndex = font.cpxm().bbyg().cmpp(text[nChar]).gfir();
                    float dxLocal;
                    AddGlyphEntry(1, 1, nGlyphIndex, dx, -1f, 0f, 0f, GetGlyphPath(nGlyphIndex, out dxLocal), bUnderlined);
                    AppendText(ch.ToString(), bUnderlined);
                }
            }

            // PositionLines must run before ArrangeLines, which adjusts the origins it sets.
            PositionLines();
            ArrangeLines();
        }

        /// <summary>
        /// Throws ArgumentException naming the text and the run list.
        /// </summary>
        private void ThrowInvalidRuns()
        {
            throw new ArgumentException(KeyLookup.bznf(179130175) + text + KeyLookup.bznf(179130354) + (styleRuns != null ? styleRuns.ToString() : null) + KeyLookup.bznf(178952877));
        }

        /// <summary>
        /// Loads the typeface for the font once per FontCache. The font file is read fully into an
        /// aye and turned into an fwb, and an empty glyph-path cache is registered for it. The
        /// using block disposes the file stream.
        /// </summary>
        private fwb GetGlyphTypeface()
        {
            fwb oTypeface = null;
            if (fontCache.GetFontsByKey().TryGetValue(font.cpxm(), out oTypeface))
            {
                return oTypeface;
            }

            using (Stream oFile = font.cpxm().bcah().__nbdff3ab1aa4a2cba1df06099())
            {
                aye oGlyfAccessor = new aye(zon.TTF, (qev)new ayp(new BinaryReader(oFile).ReadBytes((int)oFile.Length)));
                oTypeface = fwb.bomm(oGlyfAccessor);
                fontCache.GetFontsByKey().Add(font.cpxm(), oTypeface);
                fontCache.GetGlyphPathsByFont().Add(oTypeface, new Dictionary<int, quq>());
            }

            return oTypeface;
        }

        /// <summary>
        /// Returns the cached outline for a glyph id, building it on first use with Winding fill
        /// through GlyphOutlineSink. The matrix scales by bbyk()*10, flips y and moves by (bbym() -
        /// bbyk())*10. charWidth is recomputed on every call as axdf() scaled by cpxt()/bbyk().
        /// </summary>
        private quq GetGlyphPath(int glyphId, out float charWidth)
        {
            fwb oTypeface = GetGlyphTypeface();
            quq oGlyphAsPath;
            if (!fontCache.GetGlyphPathsByFont()[oTypeface].TryGetValue(glyphId, out oGlyphAsPath))
            {
                quq oPath = new quq();
                oPath.enoe(FillMode.Winding);
                oGlyphAsPath = oPath;

                GlyphOutlineSink oPathBuilder = new GlyphOutlineSink(oPath);
                awe oGlyfDrawer = new kn(oPathBuilder);
                oGlyfDrawer.__ne761c7ef30784381da2d6e7c((eqq)oTypeface, (uint)glyphId, new rjr(new double[] { font.cpxm().bbyk() * 10d, 0d, 0d, -font.cpxm().bbyk() * 10d, 0d, (font.cpxm().bbym() - font.cpxm().bbyk()) * 10d }));
                fontCache.GetGlyphPathsByFont()[oTypeface].Add(glyphId, oGlyphAsPath);
            }

            cyb glyph = oTypeface.__na702406bf35c5551353cbdc5(new nps((uint)glyphId));
            charWidth = (float)(glyph.axdf() * font.cpxt() / font.cpxm().bbyk());
            return oGlyphAsPath;
        }

        /// <summary>
        /// Vertical text starts a new line for every entry, as does an empty line list.
        /// </summary>
        private bool NeedsNewLine(float leading, float trailing, quq p)
        {
            if (isVertical || lines.Count == 0)
            {
                return true;
            }

            return !lines[lines.Count - 1].CanAppendSegment(leading, trailing, p);
        }

        /// <summary>
        /// Reads the last line, so at least one line must exist. AddGlyphEntry and the offset
        /// overload of AppendText check the other overload first. The two-argument AppendText is
        /// reached only after an entry was added.
        /// </summary>
        private bool NeedsNewLine(bool bUnderlined)
        {
            return lines[lines.Count - 1].IsUnderlined() != bUnderlined;
        }

        private void AddGlyphEntry(int codeUnitCount, int glyphCount, int glyphIndex, float offset, float fallbackWidth, float advance, float spacing, quq path, bool bUnderlined)
        {
            if (NeedsNewLine(advance, spacing, path) || NeedsNewLine(bUnderlined))
            {
                lines.Add(new TextLine(font, isRightToLeft));
            }

            lines[lines.Count - 1].AddGlyph(codeUnitCount, glyphCount, glyphIndex, offset, fallbackWidth, advance, spacing, path, bUnderlined);
        }

        private void AppendText(string symbol, bool bUnderlined)
        {
            if (NeedsNewLine(bUnderlined))
            {
                lines.Add(new TextLine(font, isRightToLeft));
            }

            lines[lines.Count - 1].AppendText(symbol, bUnderlined);
        }

        private void AppendText(string symbol, float offset, float fallbackWidth, bool bUnderlined)
        {
            if (NeedsNewLine(0f, 0f, null) || NeedsNewLine(bUnderlined))
            {
                lines.Add(new TextLine(font, isRightToLeft));
            }

            lines[lines.Count - 1].AppendText(symbol, offset, fallbackWidth, bUnderlined);
        }

        /// <summary>
        /// Places lines end to end from the run origin in the text direction: widths 8 and 5 from x
        /// 10, left to right, give origins 10 and 18.
        /// </summary>
        private void PositionLines()
        {
            float x = origin.X;
            float direction = isRightToLeft ? -1 : 1;

            for (int i = 0; i < lines.Count; i++)
            {
                TextLine line = lines[i];
                line.SetOrigin(new PointF(x, origin.Y));
                x += direction * line.GetWidth();
            }
        }

        /// <summary>
        /// Vertical: each line becomes a column. Its x is moved by the first entry's advance and
        /// the leading width, and its y is half of cpyg(text) less the first spacing and the
        /// trailing width. Those first-entry values are then zeroed so they are not applied twice.
        /// Right to left, the line order is reversed. Otherwise, leading and trailing widths are
        /// folded into the origin and cleared.
        /// </summary>
        private void ArrangeLines()
        {
            if (isVertical)
            {
                float offset = (float)GetGlyphTypeface().__nbbc51808dac1cf5e8b22e0ff().__n46dbb5c436427eeb69be6cb6(font.cpxt());
                for (int i = 0; i < lines.Count; i++)
                {
                    TextLine line = lines[i];
                    line.SetOrigin(new PointF(
                        offset + line.GetAdvances()[0] + line.GetLeadingWidth(),
                        font.cpyg(line.GetText()) / 2f - line.GetSpacings()[0] - line.GetTrailingWidth()
                        ));

                    // The next column moves by cpxt() when no offset is 0 or more, otherwise by
                    // the line's first offset.
                    offset += !line.HasPositiveOffset() ? font.cpxt() : line.GetOffsets()[0];

                    line.GetOffsets()[0] = 0f;
                    line.SetLeadingWidth(0f);
                    line.SetTrailingWidth(0f);
                    line.GetAdvances()[0] = 0f;
                    line.GetSpacings()[0] = 0f;
                }
            }
            else if (isRightToLeft)
            {
                List<TextLine> oLinesReversed = new List<TextLine>();

                for (int i = lines.Count - 1; i >= 0; i--)
                {
                    oLinesReversed.Add(lines[i]);
                }

                lines = oLinesReversed;
            }
            else
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    TextLine line = lines[i];
                    line.SetOrigin(new PointF(
                        line.GetOrigin().X + (isRightToLeft ? -1 : 1) * line.GetLeadingWidth(),
                        line.GetOrigin().Y - line.GetTrailingWidth())
                        );

                    line.SetLeadingWidth(0f);
                    line.SetTrailingWidth(0f);
                }
            }
        }
    }

    /// <summary>
    /// Orders stops by ascending offset before NormalizeStops.
    /// </summary>
    private sealed class AscendingStopComparer
        : IComparer<idb>
    {
        public int Compare(idb a, idb b)
        {
            float aOffset = a.cbzt();
            int result = aOffset.CompareTo(b.cbzt());

            return result;
        }
    }

    /// <summary>
    /// Base for layouts that take a wo and return a replacement from Apply.
    /// </summary>
    private abstract class LineLayoutBase
    {
        protected wo owner;

        protected LineLayoutBase(wo oText)
        {
            owner = oText;
        }

        internal abstract wo Apply();
    }

    /// <summary>
    /// Typefaces keyed by font, and glyph outlines keyed by typeface, shared by all
    /// TextLayoutEngine instances of one renderer.
    /// </summary>
    private sealed class FontCache
    {
        private Dictionary<dux, fwb> fontsByKey;
        private Dictionary<fwb, Dictionary<int, quq>> glyphPathsByFont;

        public FontCache()
        {
            fontsByKey = new Dictionary<dux, fwb>();
            glyphPathsByFont = new Dictionary<fwb, Dictionary<int, quq>>();
        }

        internal Dictionary<dux, fwb> GetFontsByKey()
        {
            return fontsByKey;
        }

        internal Dictionary<fwb, Dictionary<int, quq>> GetGlyphPathsByFont()
        {
            return glyphPathsByFont;
        }
    }

    /// <summary>
    /// Rebuilds a right-to-left text item in reversed order. spacingInfo is built only when agkn()
    /// is present; without it, the getters return null, -1 or 0, and only font widths are used.
    /// </summary>
    private sealed class GlyphSpacingLayout
        : LineLayoutBase
    {
        private sch.sck spacingInfo;

        internal GlyphSpacingLayout(wo oText)
            : base(oText)
        {
            if (owner.agkn() != null)
                spacingInfo = new sch.sck(owner.agkn(), owner.__n2380027fc3a24fac457b6aa7().Length, null);
        }

        private sch.scj GetGlyph(int index)
        {
            return spacingInfo == null ? null : spacingInfo.eujh(index);
        }

        private slp GetPath(int index)
        {
            return spacingInfo == null ? null : spacingInfo.euji(index);
        }

        private float GetAdvance(int index)
        {
            return spacingInfo == null ? -1f : spacingInfo.euje(index);
        }

        private float GetUOffset(int index)
        {
            return spacingInfo == null ? 0f : spacingInfo.eujf(index);
        }

        private float GetVOffset(int index)
        {
            return spacingInfo == null ? 0f : spacingInfo.eujg(index);
        }

        /// <summary>
        /// Walks backwards from the item's start x, subtracting each glyph's natural advance plus
        /// the previous glyph's excess, so the reversed text ends where the original began. Each
        /// slot stores -1 when its advance is unchanged, otherwise the adjusted advance. With
        /// natural widths 5 and 6 and an explicit first advance of 7, x moves back 5 then 8 and the
        /// slots are 7 and 8.
        /// </summary>
        internal override wo Apply()
        {
            float totalAdvance = 0f;
            IList<float> advances = new List<float>();

            int indexOfChar = 0;
            int indexOfGlyph = 0;

            float x = owner.agkc().X;
            float uOffset = GetUOffset(indexOfGlyph);
            float vOffset = GetVOffset(indexOfGlyph);

            slp oPath = GetPath(indexOfGlyph);
            float curAdvance = oPath != null && oPath.ewqv() != null
                ? GetAdvance(indexOfGlyph)
                : owner.agju().cpyf(owner.__n2380027fc3a24fac457b6aa7()[indexOfChar]);
            float realAdvance = !GetAdvance(indexOfGlyph).Equals(-1f) ? GetAdvance(indexOfGlyph) : curAdvance;

            advances.Add(curAdvance.Equals(realAdvance) ? -1f : realAdvance);
            totalAdvance += curAdvance;

            sch.scj oGlyph = GetGlyph(indexOfGlyph);
            if (oGlyph != null)
            {
                // For a cluster, euip() minus euir() extra characters are consumed along with this
                // glyph.
                indexOfChar += oGlyph.euip() - oGlyph.euir();
            }

            indexOfChar++;
            indexOfGlyph++;
            x -= curAdvance;

            while (spacingInfo != null && indexOfGlyph < spacingInfo.eujd())
            {
                oPath = GetPath(indexOfGlyph);
                float delta = realAdvance - curAdvance;
                float nextAdvance = oPath != null && oPath.ewqv() != null
                    ? GetAdvance(indexOfGlyph)
                    : owner.agju().cpyf(owner.__n2380027fc3a24fac457b6aa7()[indexOfChar]);
                x -= delta + nextAdvance;
                curAdvance = nextAdvance;
                realAdvance = !GetAdvance(indexOfGlyph).Equals(-1f) ? GetAdvance(indexOfGlyph) : nextAdvance;
                float totalNextAdvance = nextAdvance + delta;
                advances.Add((oPath == null || oPath.ewqv() == null) && nextAdvance.Equals(totalNextAdvance) ? -1f : totalNextAdvance);
                totalAdvance += totalNextAdvance;

                oGlyph = GetGlyph(indexOfGlyph);
                if (oGlyph != null)
                {
                    indexOfChar += oGlyph.euip() - oGlyph.euir();
                }

                indexOfChar++;
                indexOfGlyph++;
            }

            // Characters not covered by glyph entries use plain font widths.
            while (indexOfChar < owner.__n2380027fc3a24fac457b6aa7().Length)
            {
                float delta = realAdvance - curAdvance;
                float nextAdvance = owner.agju().cpyf(owner.__n2380027fc3a24fac457b6aa7()[indexOfChar]);
                x -= delta + nextAdvance;
                curAdvance = nextAdvance;
                realAdvance = !GetAdvance(indexOfChar).Equals(-1f) ? GetAdvance(indexOfChar) : nextAdvance;
                float totalNextAdvance = nextAdvance + delta;
                advances.Add(nextAdvance.Equals(totalNextAdvance) ? -1f : totalNextAdvance);
                totalAdvance += totalNextAdvance;
                indexOfChar++;
            }

            // The start point also removes the first entry's u and v offsets.
            PointF textStart = new PointF(x - uOffset, owner.agkc().Y - vOffset);

            IList<sch.scj> reversedGlyphs = new List<sch.scj>();
            IList<float> reversedAdvances = new List<float>();
            IList<slp> reversedPaths = new List<slp>();
            // Glyphs, paths and advances are read in reverse slot order, and the text is reversed
            // character by character, so the new item runs in the opposite order.
            for (int i = advances.Count - 1; i >= 0; i--)
            {
                reversedGlyphs.Add(GetGlyph(i));
                reversedAdvances.Add(advances[i]);
                reversedPaths.Add(GetPath(i));
            }

            advances = reversedAdvances;
            string reversedText = string.Empty;
            for (int i = owner.__n2380027fc3a24fac457b6aa7().Length - 1; i >= 0; i--)
            {
                reversedText += owner.__n2380027fc3a24fac457b6aa7()[i].ToString();
            }

            sch.sci textBuilder = new sch.sci();
            for (int i = 0; i < advances.Count; i++)
            {
                textBuilder.euik(reversedGlyphs[i], advances[i], 0f, 0f, reversedPaths[i]);
            }

            wo result = new wo(owner.agju(), owner.agjw(), owner.agjz(), textStart, reversedText, new SizeF(totalAdvance, owner.agju().cpyh(reversedText).Height), 0f);
            result.agko(textBuilder.euil());
            return result;
        }
    }
}
