/*
 * Keeps a settings block behind a provider interface, converts alignment kinds to and from
 * looked-up strings, pairs a paint with an opacity, and turns boxes taken from a queue into
 * converted boxes pushed to a sink. PageLoader must be given a store and a sink through SetStore
 * and SetCache before Reset is called. Reset drains the store, converts each box by the mode fixed
 * at construction, adds it to the sink, reports any exception to the sink and always calls
 * Complete. In Vectorized mode a box's children are moved into a group carrying a y-flipping
 * transform, sized from page info when options supply it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ReportSourceHolder : IBlockProvider
{
    /// <summary>
    /// Set only through SetSource and null until then. GetGlyphs hands it on through an explicit
    /// cast to IBlockProvider, which passes a null through unchanged.
    /// </summary>
    SettingsBlock settings;

    /// <summary>
    /// Looked up once per instance at construction and used as the third argument of the single
    /// table entry.
    /// </summary>
    private string signature = StringTable5.Lookup(-845109233);

    internal SettingsBlock GetSource()
    {

        return settings;
    }

    internal void SetSource(SettingsBlock value)
    {
        settings = value;

    }
    /// <summary>
    /// simple creator
    /// </summary>

    public ReportSourceHolder()
    {


    }

    /// <summary>
    /// Builds a new one-element array on every call, so a caller can change the array without
    /// affecting later calls.
    /// </summary>
    public QualifiedName2[] GetTables()
    {
        var detectors = new[]

        {
            new QualifiedName2(string.Empty, StringTable5.Lookup(-845013619), this.signature, StringTable5.Lookup(-845107405))

        };

        return detectors;
    }
    /// <summary>
    /// The entry carries whatever settings block SetSource last stored, or null if SetSource was
    /// never called.
    /// </summary>
    public ChildNode[] GetGlyphs()
    {
        var detectors = new[]

        {
            new ChildNode(StringTable5.Lookup(-844883722), StringTable5.Lookup(-845109232), (IBlockProvider)this.settings, StringTable5.Lookup(-845107458))
        };

        return detectors;
    }
}//eof class


/// <summary>
/// Maps each ElementKind to a looked-up name and parses names back to kinds.
/// </summary>
internal static class ValueNameConverter
{
    //---enum specific---

    public static string GetKindName(ElementKind a)
    {
        // Each listed kind has its own Lookup key. HC_xJustifyFlush returns null instead of a
        // string. Any other value, such as an integer cast to ElementKind, throws
        // ArgumentException.
        switch (a)
        {
            case	ElementKind.Left:return StringTable5.Lookup(-845108315);
            case	ElementKind.Center:return StringTable5.Lookup(-845095344);
            case	ElementKind.Right:return StringTable5.Lookup(-844740289);
            case	ElementKind.Justify:return StringTable5.Lookup(-844700447);
            case	ElementKind.StretchToFit:return StringTable5.Lookup(-844740331);
            case	ElementKind.None:return StringTable5.Lookup(-845095324);
            case	ElementKind.LeftJustified:return StringTable5.Lookup(-844985202);
            case	ElementKind.CenterHorizontal:return StringTable5.Lookup(-845095310);
            case	ElementKind.LeftOffset:return StringTable5.Lookup(-845095424);
            case	ElementKind.LeftOverhang:return StringTable5.Lookup(-845095407);
            case	ElementKind.CenterLeftOffset:return StringTable5.Lookup(-845105796);
            case	ElementKind.CenterLeftRightOffset:return StringTable5.Lookup(-845095379);
            case	ElementKind.RightOffset:return StringTable5.Lookup(-845105906);
            case	ElementKind.RightOverhang:return StringTable5.Lookup(-845095366);
            case	ElementKind.CenterRightOffset:return StringTable5.Lookup(-845105655);
            case	ElementKind.CenterScaled:return StringTable5.Lookup(-845095212);
            case	ElementKind.JS_Mixed:return StringTable5.Lookup(-845095196);
            case	ElementKind.HC_xHCenterScaled:return StringTable5.Lookup(-844747028);
            case	ElementKind.HC_xJustifyFlush:return null;
            default:
                {
                    throw new System.ArgumentException(StringTable5.Lookup(-845015779));
                }
        }
    } //eof method


    /// <summary>
    /// Uses string equality, so the match is case-sensitive, and the first match in this order
    /// wins. The keys for the first eighteen kinds are the same ones GetKindName uses.
    /// </summary>
    public static bool TryParseKind(string s, out ElementKind a)
    {

        if (s == StringTable5.Lookup(-845108315)) { a = ElementKind.Left;return true; }
        if (s == StringTable5.Lookup(-845095344)) { a = ElementKind.Center;return true; }
        if (s == StringTable5.Lookup(-844740289)) { a = ElementKind.Right;return true; }
        if (s == StringTable5.Lookup(-844700447)) { a = ElementKind.Justify;return true; }
        if (s == StringTable5.Lookup(-844740331)) { a = ElementKind.StretchToFit;return true; }
        if (s == StringTable5.Lookup(-845095324)) { a = ElementKind.None;return true; }
        if (s == StringTable5.Lookup(-844985202)) { a = ElementKind.LeftJustified;return true; }
        if (s == StringTable5.Lookup(-845095310)) { a = ElementKind.CenterHorizontal;return true; }
        if (s == StringTable5.Lookup(-845095424)) { a = ElementKind.LeftOffset;return true; }
        if (s == StringTable5.Lookup(-845095407)) { a = ElementKind.LeftOverhang;return true; }
        if (s == StringTable5.Lookup(-845105796)) { a = ElementKind.CenterLeftOffset;return true; }
        if (s == StringTable5.Lookup(-845095379)) { a = ElementKind.CenterLeftRightOffset;return true; }
        if (s == StringTable5.Lookup(-845105906)) { a = ElementKind.RightOffset;return true; }
        if (s == StringTable5.Lookup(-845095366)) { a = ElementKind.RightOverhang;return true; }
        if (s == StringTable5.Lookup(-845105655)) { a = ElementKind.CenterRightOffset;return true; }
        if (s == StringTable5.Lookup(-845095212)) { a = ElementKind.CenterScaled;return true; }
        if (s == StringTable5.Lookup(-845095196)) { a = ElementKind.JS_Mixed;return true; }
        if (s == StringTable5.Lookup(-844747028)) { a = ElementKind.HC_xHCenterScaled;return true; }
        if (s == StringTable5.Lookup(-844714411)) { a = ElementKind.HC_xJustifyFlush; return true; }

        // The out value must be assigned even on failure. Because Left is also a valid result,
        // callers must check the returned bool rather than the out value.
        a = ElementKind.Left;
        return false;
    } //eof method


    public static bool TryParseKindIgnoreCase(string s, out ElementKind a)
    {

        // ToLower with no argument uses the current culture. A null input stays null and is
        // compared as null against every entry.
        string k = s == null ? null : s.ToLower();



        if (k == StringTable5.Lookup(-845108315)) { a = ElementKind.Left;return true; }
        if (k == StringTable5.Lookup(-845095344)) { a = ElementKind.Center; return true; }
        if (k == StringTable5.Lookup(-844740289)) { a = ElementKind.Right;return true; }
        if (k == StringTable5.Lookup(-844700447)) { a = ElementKind.Justify;return true; }
        if (k == StringTable5.Lookup(-844740331)) { a = ElementKind.StretchToFit;return true; }
        if (k == StringTable5.Lookup(-845095181)) { a = ElementKind.None;return true; }
        if (k == StringTable5.Lookup(-844985202)) { a = ElementKind.LeftJustified;return true; }
        if (k == StringTable5.Lookup(-845095295)) { a = ElementKind.CenterHorizontal;return true; }
        if (k == StringTable5.Lookup(-845095265)) { a = ElementKind.LeftOffset;return true; }
        if (k == StringTable5.Lookup(-845095264)) { a = ElementKind.LeftOverhang;return true; }
        if (k == StringTable5.Lookup(-845104744)) { a = ElementKind.CenterLeftOffset;return true; }
        if (k == StringTable5.Lookup(-845095236)) { a = ElementKind.CenterLeftRightOffset;return true; }
        if (k == StringTable5.Lookup(-845104562)) { a = ElementKind.RightOffset;return true; }
        if (k == StringTable5.Lookup(-845095080)) { a = ElementKind.RightOverhang;return true; }
        if (k == StringTable5.Lookup(-845105655)) { a = ElementKind.CenterRightOffset;return true; }
        if (k == StringTable5.Lookup(-845095054)) { a = ElementKind.CenterScaled;return true; }
        if (k == StringTable5.Lookup(-845095095)) { a = ElementKind.JS_Mixed;return true; }
        if (k == StringTable5.Lookup(-844747028)) { a = ElementKind.HC_xHCenterScaled;return true; }
        if (k == StringTable5.Lookup(-844714411)) { a = ElementKind.HC_xJustifyFlush; return true; }

        // Same failure result as TryParseKind: Left with false.
        a = ElementKind.Left;
        return false;


    }
}//eof class

#region ShadedFill
internal sealed partial class ShadedFill
{
    /// <summary>
    /// Both fields are readonly, set once by the constructor and stored as given.
    /// </summary>
    private readonly FillPaint paint;

    private readonly float opacity;

    internal ShadedFill(FillPaint a, float m)
    {
        paint = a; opacity = m;
    }


    internal FillPaint GetPaint() { return paint; }

    internal float GetOpacity() { return opacity; }


} //eof class
#endregion ShadedFill



#region class PageLoader


/// <summary>
/// Moves boxes from an indexed queue to a frame sink, converting each one by the mode chosen at
/// construction.
/// </summary>
internal sealed class PageLoader : IRepository2<ResizableBox>, IBoundedCounter<ResizableBox>
{
    /// <summary>
    /// Fixed for the object's lifetime and applied by both Reset and ConvertAll.
    /// </summary>
    LoadMode mode;

    /// <summary>
    /// Stays null until SetStore is called. Reset refuses to run while it is null.
    /// </summary>
    IndexedPageQueue<ResizableBox> store = null;

    /// <summary>
    /// Stays null until SetCache is called. Reset checks it after the store.
    /// </summary>
    IFrameSink<ResizableBox> sink = null;




    internal PageLoader(LoadMode fmtypex)        {            mode = fmtypex;        }

    public IndexedPageQueue<ResizableBox> GetStore()
    {
        return this.store;

    } //eof method

    public void SetStore(IndexedPageQueue<ResizableBox> value)
    {

        this.store = value;
    } //eof method

    public IFrameSink<ResizableBox> GetCache()
    {
        return this.sink;

    } //eof method

    public void SetCache(IFrameSink<ResizableBox> value)
    {

        this.sink = value;

    } //eof method


    /// <summary>
    /// Always reports int.MaxValue, and SetCount discards its argument, so this object never limits
    /// the count.
    /// </summary>
    public int GetCount()
    {
        return int.MaxValue;
    }

    public void SetCount(int value)
    {
    }

    /// <summary>
    /// The null checks sit outside the try block. A missing provider therefore throws
    /// ArgumentException straight to the caller, is not passed to ReportError, and Complete is not
    /// called.
    /// </summary>
    public void Reset()
    {
        //did we set up our providers?
        if (null == store)
        {
            throw new ArgumentException(StringTable5.Lookup(-844221309));
        } //fi

        if (null == sink)
        {
            throw new ArgumentException(StringTable5.Lookup(-844221277));
        }


        try
        {
            TraceLog.Write(StringTable5.Lookup(-844750591), this);

            // Dequeues once per pass and stops at the first entry whose key is -1 or whose value
            // is null; that entry is discarded. Page and options are passed as null, so Vectorized
            // mode always takes the plain flip branch that uses the box's own height.
            for (KeyValuePair<int, ResizableBox> kvp = store.Dequeue(); kvp.Key != -1 && kvp.Value != null; kvp = store.Dequeue())
            {
                // The key is wrapped in an IntPair, the label is formatted with the key, and the
                // loader passes itself as the last argument.
                sink.Add(

                    new IntPair(kvp.Key)
                    , ConvertPage(kvp.Value, mode, null, null)
                    , String.Format(StringTable5.Lookup(-844174304), kvp.Key)
                    , this);
            } //eo for

        } //eo try
        catch (System.Exception ex)
        {
            // Any exception from dequeuing, converting or adding ends the loop without being
            // rethrown. Items already added to the sink stay there.
            sink.ReportError(ex);

        } //eo catch
        finally
        {

            //close up
            sink.Complete();

            // Written after sink.Complete, which the finally block runs whether the loop ended
            // normally or through a caught exception.
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
        }

    } //eo method


    /// <summary>
    /// Direct returns the same instance unchanged. Vectorized always builds a new box, and any
    /// other mode throws PdfException. The page-info branch is taken only when options is an
    /// SvgLoadOptions whose PageInfo is not null.
    /// </summary>
    private ResizableBox ConvertPage(ResizableBox a, LoadMode b, DraneZo.Page page, DraneZo.LoadOptions options)
    {
        switch (b)
        {
            case LoadMode.Direct:
                {
                    return a;
                }
            case LoadMode.Vectorized:
                {
                    DraneZo.SvgLoadOptions so = options as DraneZo.SvgLoadOptions;

                    var transform = null as TransformMatrix2;
                    var newSize = default(SizeF);
                    // In the else branch the size stays the box's own, unscaled. The translation
                    // term is the box height when page is null; otherwise it is
                    // page.PageInfo.Height, which requires that PageInfo is not null.
                    if ((null != so) && (null != so.PageInfo))
                    {
                        transform = CreatePageTransform(so.PageInfo, a.GetSize(), out newSize);
                    } //fi
                    else
                    {
                        //---create transform to flip y and take the page height when known
                        newSize = a.GetSize();
                        transform = new TransformMatrix2(
                            1.0f, 0.0f
                            , 0.0f, -1.0f
                            , 0.0f, page == null ? a.GetHeight() : (float)page.PageInfo.Height
                            );

                    }

                    //---rebuild our image
                    ResizableBox retval = RebuildWithTransform(a, newSize, transform);

                    //---goodness
                    return retval;
                }
            default:
                {
                    throw new DraneZo.PdfException(StringTable5.Lookup(-844174124));
                }
        }//eo switch
    }





    /// <summary>
    /// Converts every item in list order with the constructor's mode and the given page and
    /// options. It returns a new list with the same count, and in Direct mode that list holds the
    /// original instances. A null list throws when foreach starts.
    /// </summary>
    internal System.Collections.Generic.List<ResizableBox> ConvertAll(
        System.Collections.Generic.IList<ResizableBox> sl
        , DraneZo.Page pagex
        , DraneZo.LoadOptions lox)
    {
        var retval = new System.Collections.Generic.List<ResizableBox>();


        foreach (var item in sl)
        {
            retval.Add(

                ConvertPage(item, mode, pagex, lox)




    );

        } //eo foreach

        return retval;
    } //eof method


    /// <summary>
    /// PageInfo widths, heights and margins are scaled by 0.75, while the image size b is used as
    /// given. Example: with width 800 set, left margin 0, right margin 40 and image width 500, the
    /// width is 600 and the left offset is 600 - 500 - 30 = 70.
    /// </summary>
    private static TransformMatrix2 CreatePageTransform(DraneZo.PageInfo a, System.Drawing.SizeF b, out  System.Drawing.SizeF c)
    {
        //define page size and image offset
        double dmaLeft = 0.0d;
        double dmaBottom = 0.0d;
        double dmaWidth;
        // When the width is set, a nonzero left margin takes precedence over the right margin. If
        // both margins are zero, the left offset stays 0.
        if (a.IsWidthSet() && a.Width != 0)
        {
            //---width in points
            dmaWidth = a.Width * 0.75f;//72 points per inch = 96 px * 0.75

            //---and, offset left or right of image? use best guess logic here
            if (a.Margin.Left != 0)
            {
                //---page's left margin in pts
                dmaLeft = a.Margin.Left * 0.75f;
            } //fi
            else if (a.Margin.Right != 0)
            {//fi
                //---right border is offset left from the widest point
                dmaLeft = dmaWidth - b.Width - (a.Margin.Right * 0.75f);
            } //fi
        } //fi
        else
        {
            //---fall back to image size plus margins
            dmaWidth = b.Width + ((a.Margin.Left + a.Margin.Right) * .75f);
            // Without a set width, the left margin is used even when only the right margin is
            // nonzero. Example: image width 500 with margins 20 and 40 gives a width of 545 and a
            // left offset of 15.
            dmaLeft = a.Margin.Left * 0.75;
        }

        //---define height
        double dmaHeight;
        // Mirrors the width logic. A nonzero top margin takes precedence, and its scaled value
        // becomes the bottom offset fed to Translate.
        if (a.IsHeightSet() && a.Height != 0)
        {
            //---in points
            dmaHeight = a.Height * 0.75f;

            //---offset top of offset bottom of image?
            if (a.Margin.Top != 0)
            {
                //---use suggested margin top
                dmaBottom = a.Margin.Top * 0.75f;

            } //fi
            else if (a.Margin.Bottom != 0)
            {
                //---offset from max height
                dmaBottom = dmaHeight - b.Height - (a.Margin.Bottom * (0.75f));
            } //fi
        } //fi
        else
        {
            //---fall back to image size plus margins
            dmaHeight = b.Height + ((a.Margin.Bottom + a.Margin.Top) * 0.75f);
            // Example: image height 300 with top margin 20 and bottom margin 10 gives a height of
            // 322.5 and an offset of 15. The resulting c would be 545 by 322.5.
            dmaBottom = a.Margin.Top * 0.75f;
        } //esle

        //---our page size with margins
        c = new System.Drawing.SizeF((float)dmaWidth, (float)dmaHeight);

        //---our returned transform to flip y
        var retval = new TransformMatrix2(
            1.0f, 0.0f
            , 0.0f, -1.0f
            , 0.0f, (float)dmaHeight
            );

        //---offset for margin
        retval.Translate((float)dmaLeft, (float)dmaBottom);

        //---goodness
        return retval;

    } //eof method

    /// <summary>
    /// Adds each child of a, by index and in order, to a group that carries the transform, then
    /// wraps the group in a new box. The new box takes its size from s, not from a, and the child
    /// count is read again on every iteration.
    /// </summary>
    private static ResizableBox RebuildWithTransform(ResizableBox a, System.Drawing.SizeF s, TransformMatrix2 x)
    {
        var target = new GroupElement2();
        target.SetTransform(x);

        for (int iaPosx = 0; iaPosx < a.GetChildCount(); iaPosx++)
        {
            target.Add(a[iaPosx]);

        } //eo for



        var retval = new ResizableBox(s.Width, s.Height);
        retval.Add(target);
        return retval;
    } //eof method

    #endregion class PageLoader

} //eof class
