/*
 * Turns a page tree of groups, paths, text, images and anchors into one markup string by walking
 * each top-level group recursively and emitting element text as it goes. GetHtmlPage drives one
 * page: it can first mirror the y axis with FlipVisitor, writes a header sized from the page or a
 * limit rectangle, and renders the groups through ProcessOperator. Only after that does it place
 * the definitions that rendering collected in m_softMasks and m_graphicStates ahead of the body,
 * so clip, gradient, pattern, style and font ids are assigned during the walk. Binary data goes to
 * an IStringEncoder when one is set and is otherwise inlined as base64. The static Export methods
 * build a throwaway instance for one page, while the list constructor indexes anchors across pages
 * so that RenderPage can be called per index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// An instance carries state across the recursive rendering calls. Between pages only m_softMasks
/// and m_currentResCounter are cleared, so one instance keeps its fonts, style keys, group and
/// resource counters, and the link-tag flag across every page it renders.
/// </summary>
internal sealed class SvgExporter
{
    #region Fields

    /// <summary>
    /// Optional resource sink. When it is set, image and font bytes are handed to it and the markup
    /// refers to the key it returns. When it is null, the bytes are written inline as base64.
    /// </summary>
    private IStringEncoder m_accDocument;
    /// <summary>
    /// When true, GetHtmlPage writes the box-style header, using either the limit rectangle or the
    /// page size, instead of separate width and height values.
    /// </summary>
    private bool m_flag_;
    /// <summary>
    /// When true, each top-level group gets an extra 1.3333 scale appended to its transform in
    /// ProcessOperator. The constructor sets this from useSourcePageSizeIfPossible.
    /// </summary>
    private bool m_includeMarkup = true;
    /// <summary>
    /// Target resolution for bitmap downsampling. Null disables resizing, and see NeedToResizeImage
    /// for the other cases that skip it.
    /// </summary>
    private int? m_resolution_;
    /// <summary>
    /// Read only by RenderPage, where it decides whether FlipVisitor mirrors the page first. The
    /// constructor fills it from its includeMarkup argument.
    /// </summary>
    private bool m_useOldMethodCheck;
    /// <summary>
    /// Set only by the list constructor, so RenderPage works only on instances built that way.
    /// </summary>
    private readonly List<ResizableBox> m_pages;
    /// <summary>
    /// Used by GetLinkTarget to build file names for links into other pages.
    /// </summary>
    private readonly string m_sHtmlFilename;
    /// <summary>
    /// Index of the page that RenderPage is currently rendering. It selects which anchors are
    /// emitted and decides whether an internal link stays on the same page. The static export paths
    /// leave it at 0.
    /// </summary>
    private int m_globalCounter;
    /// <summary>
    /// Running numbers that keep the resource names passed to the sink distinct within this
    /// instance.
    /// </summary>
    private int m_imgCounter;
    private int m_fontCounter;
    /// <summary>
    /// Numbers the definition groups created in ProcessOperator. It is never reset, so ids stay
    /// distinct across pages of one instance.
    /// </summary>
    private int m_groupCounter;
    /// <summary>
    /// Numbers clip definitions on the current page. It is reset to 0 after each page and combined
    /// with m_sIdModifier to form the clip id.
    /// </summary>
    private int m_currentResCounter;
    /// <summary>
    /// Id prefix built from the page level in GetHtmlPage. Every clip and group id is derived from
    /// it, so it must be set before ProcessOperator runs.
    /// </summary>
    private string m_sIdModifier;
    /// <summary>
    /// Set once a group or path carries an external-style hyperlink. GetHtmlPage then adds one
    /// extra style entry, and the flag stays set for later pages of the instance.
    /// </summary>
    private bool m_needForTemporaryDisablingTag;

    // limiting rectangle, if specified then it used for page width, height and rotation calculation
    private RectangleF m_limit_rect = Rectangle.Empty;

    /// <summary>
    /// Fonts whose definitions have already been written to m_graphicStates. RenderText checks this
    /// list so that each font is embedded only once per instance.
    /// </summary>
    private IList<StyledFont> m_pageShadingsList = new List<StyledFont>();

    /// <summary>
    /// Anchors grouped by page index, filled by CollectGlyphs and emitted at the end of the
    /// top-level group for the current page.
    /// </summary>
    private OrderedDictionary2<int, List<AttributeElement>> m_glyphsDicDP = new OrderedDictionary2<int, List<AttributeElement>>();

    /// <summary>
    /// Maps each anchor name to the index of the page holding it, so GetLinkTarget can point
    /// internal links at the right page file.
    /// </summary>
    private OrderedDictionary2<string, int> m_SecondLevelFilesDic = new OrderedDictionary2<string, int>();

    /// <summary>
    /// Keys of style entries already appended to m_graphicStates, covering style classes, the
    /// effect entry and the link-tag entry, so each is written once.
    /// </summary>
    private HashSet<string> m_FontDictionary = new HashSet<string>();

    /// <summary>
    /// Definition buffer for the current page, holding clips, definition groups, gradients and
    /// patterns. It is emptied in GetHtmlPage's finally block, and its current length also serves
    /// as the id source in AppendGradient and AppendImagePattern.
    /// </summary>
    private StringBuilder m_softMasks = new StringBuilder();
    /// <summary>
    /// Style and font definitions. GetHtmlPage wraps them into m_softMasks once the body has been
    /// rendered.
    /// </summary>
    private StringBuilder m_graphicStates = new StringBuilder();

    #endregion

    #region Nested Objects

    /// <summary>
    /// Mirrors the page vertically by rewriting positions and transforms in place, turning a y
    /// coordinate into pageHeight minus y. Because the elements are modified, visiting the same
    /// page twice flips it back.
    /// </summary>
    internal sealed class FlipVisitor : ElementVisitor
    {
        /// <summary>
        /// Captured from the page in VisitPage. The element visits depend on that call having
        /// happened first, otherwise they flip around 0.
        /// </summary>
        private float pageHeight;

        public override void VisitPage(ResizableBox page)
        {
            pageHeight = page.GetHeight();
        }

        public override void VisitText(TextElement text)
        {
            // Text without a transform simply has its y mirrored. For example, with a page height
            // of 800 a y of 100 becomes 700.
            if (text.GetTransform() == null)
            {
                text.SetPosition(new PointF(text.GetPosition().X, pageHeight - text.GetPosition().Y));
                return;
            }

            // The prepended flip turns the glyphs' local y axis over, and the appended flip with a
            // pageHeight offset mirrors the result on the page. The two flips together move the
            // text without drawing it upside down.
            text.GetTransform().Multiply(new TransformMatrix2(1f, 0f, 0f, -1f, 0f, 0f), MatrixOrder.Prepend);
            text.GetTransform().Multiply(new TransformMatrix2(1f, 0f, 0f, -1f, 0f, pageHeight), MatrixOrder.Append);
        }

        public override void VisitImage(ImageElement5 image)
        {
            // A negative height marks an image stored upside down. Its parent group receives a y
            // flip, and a parent with no transform gets a fresh matrix first so that the
            // multiplication has a target.
            if (image.GetSize().Height < 0f)
            {
                GroupElement2 parent = image.GetParent() as GroupElement2;
                if (parent != null)
                {
                    if (parent.GetTransform() == null)
                    {
                        parent.SetTransform(new TransformMatrix2());
                    }

                    parent.GetTransform().Multiply(new TransformMatrix2(1f, 0f, 0f, -1f, 0f, 0f));
                }
            }
        }

        public override void VisitShape(PathElement shape)
        {
            if (shape.GetTransform() == null)
            {
                // Paths without a transform start from an explicit identity matrix so that the
                // page flip below can be appended.
                shape.SetTransform(new TransformMatrix2(1f, 0f, 0f, 1f, 0f, 0f));
            }

            // Mirrors the path on the page. A point at y 100 on a page 800 high ends up at 700.
            shape.GetTransform().Multiply(new TransformMatrix2(1f, 0f, 0f, -1f, 0f, pageHeight), MatrixOrder.Append);
        }

        public override void VisitGroup(GroupElement2 group)
        {
            // Applies only to groups that carry a transform and hold exactly one image. The
            // prepended matrix maps the image's own w by h box into a unit square with y inverted:
            // (0,0) goes to (0,1) and (w,h) goes to (1,0). The appended matrix then mirrors the
            // group on the page.
            if (group.GetTransform() != null && group.Count() == 1 && group[0] is ImageElement5)
            {
                ImageElement5 image = group[0] as ImageElement5;
                group.GetTransform().Multiply(new TransformMatrix2(1f / image.GetSize().Width, 0f, 0f, -1f / image.GetSize().Height, 0f, 1f), MatrixOrder.Prepend);
                group.GetTransform().Multiply(new TransformMatrix2(1f, 0f, 0f, -1f, 0f, pageHeight), MatrixOrder.Append);
            }
        }
    }

    #endregion

    #region Constructors

    public SvgExporter() { }

    /// <summary>
    /// Prepares an instance for rendering several pages through RenderPage. Note the crossing of
    /// the arguments: useSourcePageSizeIfPossible controls the top-level scale, includeMarkup
    /// controls the flip, and a non-empty clipBounds switches to the box-style header.
    /// </summary>
    public SvgExporter(List<ResizableBox> pages, string sHtmlFilename, bool includeMarkup, RectangleF clipBounds, bool useSourcePageSizeIfPossible)
    {
        m_sHtmlFilename = sHtmlFilename;
        m_pages = pages;
        m_includeMarkup = useSourcePageSizeIfPossible;
        m_limit_rect = clipBounds;
        if (!m_limit_rect.IsEmpty)
        {
            m_flag_ = true;
        }

        m_useOldMethodCheck = includeMarkup;

        // Anchors have to be indexed before any page renders, because a link on an early page can
        // target an anchor on a later one.
        CollectGlyphs();
    }

    #endregion

    #region Static Members

    /// <summary>
    /// Culture used for explicit number formatting of coordinates, sizes and opacities. Its name
    /// comes from the string table.
    /// </summary>
    private static CultureInfo cultureInfo_0 = new CultureInfo(StringTable5.Lookup(-844749351));

    /// <summary>
    /// The counter is thread-static, so each thread numbers its pages independently and
    /// ResetGlobalCounter affects only the calling thread.
    /// </summary>
    [ThreadStatic]
    private static int g_GraphStatesGlobal = 0;

    #endregion

    /// <summary>
    /// Walks every page's direct children. Each AttributeElement is added to its page's anchor list
    /// and its name is recorded against the page index. A page with no anchors gets no entry in
    /// m_glyphsDicDP.
    /// </summary>
    private void CollectGlyphs()
    {
        for (int i = 0; i < m_pages.Count; i++)
        {
            ResizableBox page = m_pages[i];
            for (int t = 0; t < page.Count(); t++)
            {
                AttributeElement info = page[t] as AttributeElement;
                if (info != null)
                {
                    List<AttributeElement> glyphs;

                    if (!m_glyphsDicDP.TryGetValue(i, out glyphs))
                    {
                        glyphs = new List<AttributeElement>();
                        m_glyphsDicDP.Add(i, glyphs);
                    }

                    glyphs.Add(info);
                    m_SecondLevelFilesDic.Add(info.GetName(), i);
                }
            }
        }
    }

    /// <summary>
    /// Renders one page on a temporary instance and passes the UTF-8 bytes of the result to the
    /// sink. A null sink raises ArgumentException before any work is done.
    /// </summary>
    public static void ExportToSink(ResizableBox accExtPage, bool blnUseOldMethodCheck, IStringEncoder accNextExtDocument, int? resolution)
    {
        if (accNextExtDocument == null)
        {
            throw new ArgumentException(StringTable5.Lookup(-844373155));
        }

        SvgExporter helper = new SvgExporter();
        helper.m_accDocument = accNextExtDocument;

        helper.m_resolution_ = resolution;

        // No limit rectangle is passed and m_flag_ stays false, so the header uses separate width
        // and height values. m_includeMarkup keeps its default of true, so top-level groups are
        // scaled.
        string sResult = helper.GetHtmlPage(accExtPage, blnUseOldMethodCheck, RectangleF.Empty);

        accNextExtDocument.Decode(Encoding.UTF8.GetBytes(sResult), StringTable5.Lookup(-844737760));
    }

    /// <summary>
    /// Shortcut for ExportRegionToString with no limit rectangle, the top-level scale enabled and
    /// no resolution limit.
    /// </summary>
    public static string ExportToString(ref ResizableBox accExtPage, bool blnUseOldMethodCheck)
    {
        return ExportRegionToString(ref accExtPage, blnUseOldMethodCheck, RectangleF.Empty, true, default(int?));
    }

    /// <summary>
    /// Renders one page to a string. No sink is set, so images and fonts are inlined as base64. A
    /// non-empty limitRect turns on the box-style header filled with that rectangle.
    /// </summary>
    public static string ExportRegionToString(ref ResizableBox accExtPage, bool blnUseOldMethodCheck, RectangleF limitRect, bool useSourcePageSizeIfPossible, int? resolution)
    {
        SvgExporter helper = new SvgExporter();
        helper.m_includeMarkup = useSourcePageSizeIfPossible;
        helper.m_resolution_ = resolution;

        if (!limitRect.IsEmpty)
        {
            helper.m_flag_ = true;
        }
        return helper.GetHtmlPage(accExtPage, blnUseOldMethodCheck, limitRect);
    }

    public static void ExportWithOptions(ref ResizableBox accExtPage, ExportOptions4 options)
    {
        ExportWithOptions(ref accExtPage, options, RectangleF.Empty, false, default(int?));
    }

    /// <summary>
    /// Renders with flags taken from options and writes the result to the options' destination. A
    /// null destination raises ArgumentException.
    /// </summary>
    public static void ExportWithOptions(ref ResizableBox accExtPage, ExportOptions4 options, RectangleF limitRect, bool useSourcePageSizeIfPossible, int? resolution)
    {
        if (options.GetDestination() == null)
        {
            throw new ArgumentException(StringTable5.Lookup(-844373155));
        }

        SvgExporter helper = new SvgExporter();
        helper.m_accDocument = options.GetDestination();
        // When the options request the box header and limitRect is empty, GetHtmlPage fills that
        // header with the page width and height.
        helper.m_flag_ = options.GetUseViewBox();
        helper.m_includeMarkup = options.GetUseMarkup();
        helper.m_resolution_ = resolution;

        string results = helper.GetHtmlPage(accExtPage, options.GetUseOldMethod(), limitRect);

        // The useSourcePageSizeIfPossible flag selects the destination's string overload of
        // Decode; otherwise the text is sent as UTF-8 bytes.
        if (useSourcePageSizeIfPossible)
        {
            options.GetDestination().Decode(results, StringTable5.Lookup(-844737760));
            return;
        }

        options.GetDestination().Decode(Encoding.UTF8.GetBytes(results), StringTable5.Lookup(-844737760));
    }

    /// <summary>
    /// Restarts the per-page number written into the header, for the calling thread only.
    /// </summary>
    public static void ResetGlobalCounter()
    {
        g_GraphStatesGlobal = 0;
    }

    /// <summary>
    /// Requires the list constructor. The index is stored first because ProcessOperator and
    /// GetLinkTarget read m_globalCounter to choose anchors and decide which links are local.
    /// </summary>
    public string RenderPage(int pageAbsoluteIndex)
    {
        m_globalCounter = pageAbsoluteIndex;
        return GetHtmlPage(m_pages[m_globalCounter], m_useOldMethodCheck, m_limit_rect);
    }

    #region Auxiliary functions (private)

    /// <summary>
    /// Renders a page in three stages: header, body, then definitions collected during the body,
    /// which are placed between the header and the body. The body is built into sGlyph first
    /// because m_softMasks and m_graphicStates are only complete after the traversal.
    /// </summary>
    private string GetHtmlPage(ResizableBox accPdfPage, bool blnUseOldMethodCheck, RectangleF limitRect)
    {
        CultureInfo culture = null;
        try
        {
            culture = Thread.CurrentThread.CurrentCulture;
            // Switching to the invariant culture makes AppendFormat and Convert.ToString write
            // numbers with a period as the decimal mark. The original culture is restored in
            // finally, even when rendering throws.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // The flip rewrites the page's elements in place, so every later step sees the
            // mirrored coordinates.
            if (blnUseOldMethodCheck)
            {
                FlipVisitor visitor = new FlipVisitor();
                accPdfPage.Accept(visitor);
            }

            float fWidth = accPdfPage.GetRoundedWidth();
            float fHeight = accPdfPage.GetRoundedHeight();
            StringBuilder sbResult = new StringBuilder(StringTable5.Lookup(-844373136));
            sbResult.Append(StringTable5.Lookup(-844373213));
            sbResult.Append(StringTable5.Lookup(-844373111));
            // Pre-increments the thread-static counter, so the first page on a thread gets 1, the
            // next 2, and so on.
            sbResult.Append(++g_GraphStatesGlobal).Append('"');
            // There are three header forms. With m_flag_ set and a limit rectangle, its X, Y,
            // Width and Height are written. With m_flag_ set and no rectangle, the rounded page
            // width and height are written. Otherwise width and height go into two separate
            // attributes.
            if (m_flag_)
            {
                if (!limitRect.IsEmpty)
                {
                    sbResult.AppendFormat(StringTable5.Lookup(-844370824), limitRect.X, limitRect.Y, limitRect.Width, limitRect.Height);
                }
                else
                    sbResult.AppendFormat(StringTable5.Lookup(-844370749), fWidth, fHeight);
            }
            else
            {
                sbResult.AppendFormat(StringTable5.Lookup(-844370814), fWidth);
                sbResult.AppendFormat(StringTable5.Lookup(-844370785), fHeight);
            }

            // The page level becomes part of every id on this page, so this assignment must come
            // before the group loop.
            m_sIdModifier = StringTable5.Lookup(-844730138) + accPdfPage.GetLevel() + StringTable5.Lookup(-844748075);
            sbResult.Append(StringTable5.Lookup(-844708931));
            string sGlyph = string.Empty;
            int graphicsState = 0;

            // Only GroupElement2 children are rendered, each starting at level 0 and therefore
            // eligible for the top-level scale. Other direct children, such as anchors, are
            // handled inside ProcessOperator.
            for (int i = 0; i < accPdfPage.Count(); i++)
            {
                if (accPdfPage[i] is GroupElement2)
                {
                    GroupElement2 currentOperator = (GroupElement2) accPdfPage[i];
                    sGlyph = sGlyph + ProcessOperator(accPdfPage, currentOperator, graphicsState);
                }
            }

            // The HashSet Add returns false when the key is already present, so this entry is
            // appended at most once per instance even though the flag stays set.
            if (m_needForTemporaryDisablingTag && m_FontDictionary.Add(StringTable5.Lookup(-844370773)))
            {
                m_graphicStates.Append(StringTable5.Lookup(-844370773));
            }

            // Style and font definitions are wrapped and placed after the clips and gradients
            // already in m_softMasks. Nothing is written when there are none.
            if (m_graphicStates.Length != 0)
            {
                m_softMasks.Append(StringTable5.Lookup(-844370611));
                m_softMasks.Append(m_graphicStates);
                m_softMasks.Append(StringTable5.Lookup(-844370571));
            }

            // The definitions block is emitted only when something was collected, so a page with
            // no clips, gradients, patterns, fonts or styles has no empty wrapper.
            if (m_softMasks.Length != 0)
            {
                sbResult.Append(StringTable5.Lookup(-844370686));
                sbResult.Append(m_softMasks);
                sbResult.Append(StringTable5.Lookup(-844370669));
            }
            sbResult.Append(sGlyph);
            sbResult.Append(StringTable5.Lookup(-844370652));

            return sbResult.ToString();
        }
        finally
        {
            // Clears the definition buffer and the clip counter for the next page. The Capacity
            // reset also releases the buffer's memory.
            m_softMasks.Length = 0;
            m_softMasks.Capacity = 0;
            m_currentResCounter = 0;
            if (culture != null)
            {
                // Setup culture for the thread back to its currect culture
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }

    /// <summary>
    /// Returns iLevel tab characters. Zero or negative levels give an empty string.
    /// </summary>
    private static string GetIndent(int iLevel)
    {
        int iInd = iLevel;
        if (iInd > 0)
        {
            return new string('\t', iInd);
        }
        return string.Empty;
    }

    /// <summary>
    /// Copies the rectangle's region into a new bitmap by drawing the source offset by the
    /// rectangle's negative origin. For a rectangle of (20, 30, 100, 50) the result is 100 by 50
    /// with the source drawn at (-20, -30). Width and height go through Convert.ToInt32, which
    /// rounds half to even, so 10.5 becomes 10.
    /// </summary>
    internal static Bitmap CropBitmap(Bitmap bitmap, RectangleF rectangleF)
    {
        var clipped = new Bitmap(Convert.ToInt32(rectangleF.Width), Convert.ToInt32(rectangleF.Height));

        using (var g = Graphics.FromImage(clipped))
        {
            g.DrawImage(bitmap, -rectangleF.X, -rectangleF.Y);
        }
        return clipped;
    }

    /// <summary>
    /// Downsamples to m_resolution_. The scale is target DPI divided by the source's horizontal
    /// DPI: a 2000 by 1000 bitmap at 300 DPI with a target of 150 gets a scale of 0.5 and becomes
    /// 1000 by 500 at 150 DPI. When no resize is needed the same instance is returned, which
    /// callers detect by reference before disposing.
    /// </summary>
    private Bitmap ResizeImage(Bitmap originalBitmap)
    {
        if (!NeedToResizeImage(originalBitmap))
            return originalBitmap;
        // Reading .Value is valid here because NeedToResizeImage has already confirmed that a
        // value exists.
        float resizeScale = m_resolution_.Value/originalBitmap.HorizontalResolution;


        int width = (int) (originalBitmap.Width*resizeScale);
        int height = (int) (originalBitmap.Height*resizeScale);

        Bitmap resultBitmap = new Bitmap(width, height);
        resultBitmap.SetResolution(m_resolution_.Value, m_resolution_.Value);

        using (Graphics graphics = Graphics.FromImage(resultBitmap))
        {
            graphics.DrawImage(originalBitmap, 0, 0, width, height);
        }

        return resultBitmap;
    }

    /// <summary>
    /// A resize happens only when a resolution is set, that resolution is not 96, and it is below
    /// the bitmap's horizontal DPI. A target of 400 for a 300 DPI image therefore leaves the image
    /// as it is.
    /// </summary>
    private bool NeedToResizeImage(Bitmap originalBitmap)
    {
        if (!m_resolution_.HasValue || m_resolution_.Value == 96 || m_resolution_.Value >= originalBitmap.HorizontalResolution)
            return false;
        return true;
    }

    /// <summary>
    /// Emits one image element placed at the model's location and sized by the model's size. The
    /// pixels are re-encoded as PNG when they are clipped, resized or not already PNG.
    /// </summary>
    private string Draw(ImageElement5 model, int lvl)
    {
        Image originalImage = model.GetImage();
        Bitmap image = null;

        // Metafiles are rasterized into a new Bitmap at their own size. Every other image is cast
        // directly, so those images must already be Bitmap instances.
        if (originalImage.RawFormat.Equals(ImageFormat.Wmf) || originalImage.RawFormat.Equals(ImageFormat.Emf))
        {
            image = new Bitmap(originalImage, originalImage.Width, originalImage.Height);
        }
        else
        {
            image = (Bitmap)originalImage;
        }

        StringBuilder sb = new StringBuilder();
        sb.Append(string.Format(StringTable5.Lookup(-844370634), GetIndent(lvl)));

        byte[] buffer;
        SizeF size = model.GetSize();
        float nWidth = size.Width;
        SizeF size2 = model.GetSize();
        float nHeight = size2.Height;

        sb.Append(string.Format(StringTable5.Lookup(-844370492), model.GetLocation().X.ToString(cultureInfo_0), model.GetLocation().Y.ToString(cultureInfo_0)));
        // A finite clip region is intersected with the image's pixel bounds, and only that part is
        // cropped, resized if needed and stored as PNG.
        if (model.GetResources() != null && !model.GetResources().IsInfinite())
        {
            CompileContext clipRegion = model.GetResources();
            GraphicsUnit unit = GraphicsUnit.Pixel;
            RectangleF bounds = originalImage.GetBounds(ref unit);
            model.GetBounds();
            bounds = clipRegion.Intersect(bounds);
            using (Bitmap cropedBitmap = CropBitmap(image, bounds))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    Bitmap outputBitmap = ResizeImage(cropedBitmap);
                    outputBitmap.Save(ms, ImageFormat.Png);
                    // Disposes the resized copy only; the cropped bitmap is disposed by its using
                    // block.
                    if (outputBitmap != cropedBitmap) outputBitmap.Dispose();
                    buffer = ms.ToArray();
                }
            }
        }
        else if (ImageFormat.Png.Equals(originalImage.RawFormat))
        {
            if (NeedToResizeImage(image))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    Bitmap resizedBitmap = ResizeImage(image);

                    resizedBitmap.Save(ms, ImageFormat.Png);
                    if (resizedBitmap != image) resizedBitmap.Dispose();
                    buffer = ms.ToArray();
                }
            }
            else
            {
                // An unresized PNG keeps the model's original bytes and skips re-encoding.
                buffer = model.GetBytes();
            }
        }
        else                // if image in other format
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Bitmap outputBitmap = ResizeImage(image);

                outputBitmap.Save(ms, ImageFormat.Png);
                if (outputBitmap != image) outputBitmap.Dispose();
                buffer = ms.ToArray();
            }
        }

        // With a sink, the PNG bytes are registered under a numbered name and only the returned
        // key is written. Without a sink, the bytes are embedded as base64.
        if (m_accDocument != null)
        {
            string strKeyImg = m_accDocument.Encode(buffer, ResourceKind.Image, StringTable5.Lookup(-844370467) + (++m_imgCounter) + StringTable5.Lookup(-844750529));
            sb.Append(StringTable5.Lookup(-844370449)).Append('"').Append(strKeyImg).Append('"');
        }
        else
        {
            sb.Append(StringTable5.Lookup(-844370436));
            sb.Append(StringTable5.Lookup(-844749156));
            sb.Append(StringTable5.Lookup(-844706312));
            sb.Append(Convert.ToBase64String(buffer) + StringTable5.Lookup(-844745277));
        }

        sb.Append(string.Format(StringTable5.Lookup(-844370531), nWidth.ToString(cultureInfo_0), nHeight.ToString(cultureInfo_0)));
        sb.Append(StringTable5.Lookup(-844706391));
        // Only the metafile conversion made here is disposed; the model still owns the original
        // image.
        if (!ReferenceEquals(image, originalImage))
        {
            image.Dispose();
        }
        return sb.ToString();
    }

    /// <summary>
    /// Renders one group and everything beneath it, returning the markup and adding clip and
    /// definition entries to m_softMasks on the way. Nested groups recurse with iLevel + 1, which
    /// is used for both indentation and the top-level checks.
    /// </summary>
    private string ProcessOperator(ResizableBox bndPage, GroupElement2 opr, int iLevel)
    {
        // A non-empty clip path becomes a numbered clip definition. Its id is m_sIdModifier plus
        // the incremented m_currentResCounter, and ProcessProperties and OpenClipGroup refer to
        // that same number.
        if (opr.GetClipPath() != null && opr.GetClipPath().Count() != 0)
        {
            m_currentResCounter++;
            m_softMasks.AppendFormat(StringTable5.Lookup(-844370499), GetIndent(iLevel + 1), m_sIdModifier + m_currentResCounter);
            m_softMasks.Append(RenderPath(opr.GetClipPath(), false, iLevel + 2, true));
            m_softMasks.AppendFormat(StringTable5.Lookup(-844370338), GetIndent(iLevel + 1));
        }

        FluentWriter kobMtrx = new FluentWriter();
        kobMtrx.WriteSpace().WriteSpaces(iLevel).OpenBlock();

        // Apply the orientation scaling
        if (iLevel == 0 && m_includeMarkup)
        {
            // The transform is modified on the group itself, so rendering the same page again
            // applies the scale a second time. A coordinate of 72 becomes about 96.
            opr.SetTransform(opr.GetTransform() ?? new TransformMatrix2());
            opr.GetTransform().Scale(1.3333f, 1.3333f, MatrixOrder.Append);
            kobMtrx.WriteTransform(opr.GetTransform());
        }
        else if (opr.GetTransform() != null)
        {
            kobMtrx.WriteTransform(opr.GetTransform());
        }

        bool bRenderingMode = false;
        string strRenderingMode = string.Empty;

        // When the group has AncestorNode children, ProcessProperties defers the clip reference to
        // wrapper blocks around the drawable children. Otherwise it writes the reference directly
        // on this group.
        if (opr.GetClipPath() != null)
        {
            if (opr.GetClipPath().Count() != 0)
            {
                ProcessProperties(opr, kobMtrx, out bRenderingMode, out strRenderingMode);
            }
        }

        // Only a hyperlink of the default kind with a target is written on the group. Recording
        // the flag makes GetHtmlPage add its extra style entry.
        if (opr.GetHyperlink() != null
            && opr.GetHyperlink().GetKind() == default(SlideJumpType)
            && !string.IsNullOrEmpty(opr.GetHyperlink().GetTarget()))
        {
            m_needForTemporaryDisablingTag = true;
            kobMtrx.Write(string.Format(StringTable5.Lookup(-844370328), SecurityElement.Escape(opr.GetHyperlink().GetTarget())));
        }

        kobMtrx.EndEmptyTag();

        string groupId = string.Empty;
        IList<PathElement> deferredPaths = new List<PathElement>();
        bool clipGroupOpen = false;

        // Children are written in order. Consecutive drawable children share one clip wrapper,
        // opened by OpenClipGroup and closed when an AncestorNode child arrives or the loop ends.
        for (int i = 0; i < opr.Count(); i++)
        {
            AncestorNode pattern = opr[i] as AncestorNode;
            if (pattern != null)
            {
                // An AncestorNode starts a new block, so any open clip wrapper must be closed
                // first to keep the nesting balanced.
                if (clipGroupOpen)
                {
                    kobMtrx.WriteSpace().WriteSpaces(iLevel).CloseCurrent();
                    clipGroupOpen = false;
                }

                bool isDefinition = false;
                string kindKey = StringTable5.Lookup(-844737472);
                // A node counts as a definition either when its kind attribute, lowercased,
                // matches the table entry, or when its alignment is the enum default.
                if ((pattern.GetAttributes().ContainsKey(kindKey) && pattern.GetAttributes()[kindKey].ToLower() == StringTable5.Lookup(-844711913))
                    || pattern.GetAlignment() == default(Alignment3))
                {
                    isDefinition = true;
                    // Each new definition closes the block left open by the previous one, so at
                    // most one definition block is open at a time.
                    if (!string.IsNullOrEmpty(groupId))
                    {
                        kobMtrx.WriteSpace().WriteSpaces(iLevel).CloseCurrent();
                    }

                    // The group counter is not reset per page, so the second definition overall
                    // gets 2 no matter which page it is on.
                    groupId = string.Format(StringTable5.Lookup(-844370402), m_sIdModifier, ++m_groupCounter);
                    m_softMasks.AppendFormat(StringTable5.Lookup(-844370400), groupId);
                    // Definition children are rendered into m_softMasks instead of the body. Each
                    // child is cast to GroupElement2, so any other child type throws.
                    for (int iLocalIndx = 0; iLocalIndx < pattern.Count(); iLocalIndx++)
                    {
                        m_softMasks.Append(ProcessOperator(bndPage, (GroupElement2) pattern[iLocalIndx], iLevel + 1));
                    }
                    m_softMasks.Append(StringTable5.Lookup(-844370375));
                }

                // Path children of nodes with this kind are collected and drawn after the whole
                // child loop, so they end up on top of the group's other content.
                if (pattern.GetAttributes().ContainsKey(kindKey) && pattern.GetAttributes()[kindKey].ToLower() == StringTable5.Lookup(-844714341))
                {
                    for (int n = 0; n < pattern.Count(); n++)
                    {
                        if (pattern[n] is PathElement)
                        {
                            deferredPaths.Add((PathElement) pattern[n]);
                        }
                    }
                }

                string cssStyle = string.Empty;
                string flagsKey = StringTable5.Lookup(-844174088);
                // A non-zero style class takes precedence over the attribute value. Either one
                // becomes a lowercased key whose style entry is appended to m_graphicStates the
                // first time it appears.
                if (pattern.GetAttributes().ContainsKey(flagsKey) || pattern.GetStyleClass() != 0)
                {
                    string strTextFlag;
                    if (pattern.GetStyleClass() != 0)
                    {
                        strTextFlag = pattern.GetStyleClass().ToString().ToLower();
                    }
                    else
                        strTextFlag = pattern.GetAttributes()[flagsKey].ToLower();

                    if (!m_FontDictionary.Contains(strTextFlag))
                    {
                        m_FontDictionary.Add(strTextFlag);
                        string cssLink = string.Concat(
                            StringTable5.Lookup(-844757322),
                            SecurityElement.Escape(strTextFlag),
                            StringTable5.Lookup(-845088589),
                            string.Format(StringTable5.Lookup(-844370231), FluentWriter.NormalizeTag(strTextFlag)),
                            StringTable5.Lookup(-844370208));
                        m_graphicStates.Append(cssLink);
                    }

                    cssStyle += strTextFlag;
                }

                // An effect attribute or HasEffect adds a shared entry, registered once and
                // appended to the class list after a separator.
                if (pattern.GetAttributes().ContainsKey(StringTable5.Lookup(-844174189)) || pattern.HasEffect())
                {
                    string superOrSubs = StringTable5.Lookup(-844357200);
                    if (!m_FontDictionary.Contains(superOrSubs))
                    {
                        m_FontDictionary.Add(superOrSubs);
                        string cssLink = string.Concat(
                            StringTable5.Lookup(-844757322),
                            superOrSubs,
                            StringTable5.Lookup(-845088589),
                            string.Format(StringTable5.Lookup(-844370187), FluentWriter.NormalizeTag(superOrSubs)),
                            StringTable5.Lookup(-844370208));
                        m_graphicStates.Append(cssLink);
                    }
                    cssStyle = cssStyle + StringTable5.Lookup(-844756260) + superOrSubs;
                }

                kobMtrx.WriteSpace().WriteSpaces(iLevel).OpenBlock();

                if (cssStyle != string.Empty)
                    kobMtrx.Write(string.Format(StringTable5.Lookup(-844370303), SecurityElement.Escape(cssStyle)));

                if (!string.IsNullOrEmpty(groupId))
                    kobMtrx.Write(string.Format(StringTable5.Lookup(-844370274), groupId));

                // The block's opacity attribute is omitted when there is no opacity or when it
                // equals 1.
                if (pattern.GetOpacity() != null && pattern.GetOpacity() != 1f)
                    kobMtrx.Write(string.Format(StringTable5.Lookup(-844370251), pattern.GetOpacity()));

                // This is the deferred clip reference from ProcessProperties. It applies only when
                // the group actually has a clip.
                if (bRenderingMode && opr.GetClipPath() != null && opr.GetClipPath().Count() != 0)
                {
                    kobMtrx.Write(string.Format(StringTable5.Lookup(-844370112), strRenderingMode));
                }

                kobMtrx.EndEmptyTag();

                // A definition's content already went to m_softMasks. Its block remains open here
                // and is closed by the next definition or after the loop.
                if (isDefinition)
                {
                    continue;
                }

                // Non-definition children are rendered inline inside the block just opened, and
                // that block is closed in the else branch below.
                for (int bndW = 0; bndW < pattern.Count(); bndW++)
                {
                    kobMtrx.Write(ProcessOperator(bndPage, (GroupElement2) pattern[bndW], iLevel + 1));
                }
            }

            QuadShape quad = opr[i] as QuadShape;
            PathElement shape = opr[i] as PathElement;
            BitmapElement polyline = opr[i] as BitmapElement;
            TextElement text = opr[i] as TextElement;

            // Each drawable type is checked in turn. The first match opens the shared clip wrapper
            // when one is needed and writes the element one level deeper.
            if (quad != null)
            {
                OpenClipGroup(kobMtrx, iLevel, bRenderingMode, strRenderingMode, ref clipGroupOpen);
                kobMtrx.Write(RenderQuad(i, quad, iLevel + 1));
            }
            else if (shape != null)
            {
                OpenClipGroup(kobMtrx, iLevel, bRenderingMode, strRenderingMode, ref clipGroupOpen);
                kobMtrx.Write(RenderPath(shape, true, iLevel + 1, false));
            }
            else if (polyline != null)
            {
                OpenClipGroup(kobMtrx, iLevel, bRenderingMode, strRenderingMode, ref clipGroupOpen);
                kobMtrx.Write(RenderPolyline(bndPage, polyline, iLevel + 1));
            }
            else if (text != null)
            {
                OpenClipGroup(kobMtrx, iLevel, bRenderingMode, strRenderingMode, ref clipGroupOpen);
                kobMtrx.Write(RenderText(bndPage, text, iLevel + 1));
            }
            else
            {
                // Groups and images can both be tested for the same child, since these checks do
                // not exclude each other.
                GroupElement2 group = opr[i] as GroupElement2;
                if (group != null)
                {
                    OpenClipGroup(kobMtrx, iLevel, bRenderingMode, strRenderingMode, ref clipGroupOpen);
                    kobMtrx.Write(ProcessOperator(bndPage, group, iLevel + 1));
                }

                ImageElement5 image = opr[i] as ImageElement5;
                if (image != null)
                {
                    OpenClipGroup(kobMtrx, iLevel, bRenderingMode, strRenderingMode, ref clipGroupOpen);
                    RenderLinkedImage(kobMtrx, image, iLevel);
                }

                // Closes the block opened for a non-definition AncestorNode child.
                if (pattern != null)
                {
                    kobMtrx.WriteSpace().WriteSpaces(iLevel).CloseCurrent();
                }
            }
        }

        // Closing order at the end of the loop: first the clip wrapper, then the last definition
        // block, before the deferred paths are written.
        if (clipGroupOpen)
        {
            kobMtrx.WriteSpace().WriteSpaces(iLevel).CloseCurrent();
        }

        if (!string.IsNullOrEmpty(groupId))
        {
            kobMtrx.WriteSpace().WriteSpaces(iLevel).CloseCurrent();
        }

        // Deferred paths are drawn after every child and outside the definition block.
        foreach (PathElement deferred in deferredPaths)
        {
            kobMtrx.Write(RenderPath(deferred, true, iLevel + 1, false));
        }

        List<AttributeElement> anchors;
        // Only the top-level group writes anchors, and only when anchors were indexed for the page
        // in m_globalCounter. Instances created by the static exports have none.
        if (iLevel == 0 && m_glyphsDicDP.Count > 0 && m_glyphsDicDP.TryGetValue(m_globalCounter, out anchors))
        {
            foreach (AttributeElement anchor in anchors)
            {
                kobMtrx.Write(RenderAnchor(anchor, iLevel + 1));
            }
        }

        kobMtrx.WriteSpace().WriteSpaces(iLevel).CloseCurrent();
        return kobMtrx.GetText();
    }

    /// <summary>
    /// Opens a wrapper carrying the deferred clip reference. It does this only when deferral is
    /// active and no wrapper is open, and the caller's flag keeps track of whether one is open.
    /// </summary>
    private void OpenClipGroup(FluentWriter kobMtrx, int iLevel, bool bRenderingMode, string strRenderingMode, ref bool isOpen)
    {
        if (bRenderingMode && !isOpen)
        {
            kobMtrx.WriteSpace().WriteSpaces(iLevel).OpenBlock();
            kobMtrx.Write(string.Format(StringTable5.Lookup(-844370112), strRenderingMode));
            kobMtrx.EndEmptyTag();
            isOpen = true;
        }
    }

    /// <summary>
    /// A default-kind link with a target wraps the image in a link element one level deeper and
    /// draws the image one level deeper still. Without a link the image is drawn at iLevel + 1.
    /// </summary>
    private void RenderLinkedImage(FluentWriter kobMtrx, ImageElement5 image, int iLevel)
    {
        bool hasLink = image.GetMetadata() != null
            && image.GetMetadata().GetKind() == default(SlideJumpType)
            && !string.IsNullOrEmpty(image.GetMetadata().GetTarget());
        if (hasLink)
        {
            iLevel++;
            kobMtrx.WriteSpace();
            kobMtrx.WriteSpaces(iLevel).OpenElement(StringTable5.Lookup(-844883722));
            kobMtrx.Write(string.Format(StringTable5.Lookup(-844370078), SecurityElement.Escape(image.GetMetadata().GetTarget())));
            kobMtrx.EndEmptyTag();
            kobMtrx.Write(Draw(image, iLevel + 1));
            kobMtrx.WriteSpace();
            kobMtrx.WriteSpaces(iLevel).CloseElement();
            return;
        }

        kobMtrx.Write(Draw(image, iLevel + 1));
    }

    /// <summary>
    /// Writes a single standalone curve element. The child's position within its group is passed on
    /// as the segment index.
    /// </summary>
    private static string RenderQuad(int index, QuadShape quad, int iLevel)
    {
        StringBuilder sb = new StringBuilder(string.Format(StringTable5.Lookup(-844370167), GetIndent(iLevel)));
        sb.Append(GetQuadPath(index, quad) + StringTable5.Lookup(-844745277));
        sb.Append(StringTable5.Lookup(-844370139));
        sb.Append(StringTable5.Lookup(-844369970));
        return sb.ToString();
    }

    /// <summary>
    /// Chooses where the clip reference goes. If any AncestorNode child exists, the reference is
    /// returned for later wrappers. Otherwise it is written on the group now.
    /// </summary>
    private void ProcessProperties(GroupElement2 bytData, FluentWriter kobMtrx, out bool bRenderingMode, out string strRenderingMode)
    {
        bRenderingMode = false;
        strRenderingMode = string.Empty;
        for (int i = 0; i < bytData.Count(); i++)
        {
            if (bytData[i] is AncestorNode)
            {
                bRenderingMode = true;
                // Uses the counter value that ProcessOperator has just incremented, so it points
                // to this group's own clip.
                strRenderingMode = m_sIdModifier + m_currentResCounter;
            }
        }

        if (!bRenderingMode)
        {
            kobMtrx.Write(string.Format(StringTable5.Lookup(-844370112), m_sIdModifier + m_currentResCounter));
        }
    }

    /// <summary>
    /// Returns the y value as it was given; the page argument is not consulted.
    /// </summary>
    private static float Trnfrm(ResizableBox accPage, float bndY)
    {
        float ret = bndY;
        return ret;
    }

    /// <summary>
    /// Writes one cubic segment from its start, two control points and end. The last argument tells
    /// the writer whether this is a later segment (index other than 0).
    /// </summary>
    private static string GetQuadPath(int index, QuadShape quad)
    {
        FluentWriter writer = new FluentWriter();
        writer.WriteCurve(quad.GetShape().GetStart(), quad.GetShape().GetControl1(), quad.GetShape().GetControl2(), quad.GetShape().GetEnd(), index != 0);
        return writer.GetText();
    }

    /// <summary>
    /// An external target is only escaped. An internal target resolves to a fragment on this page
    /// when its anchor is on the current page or unknown, and to another page's file otherwise.
    /// </summary>
    private string GetLinkTarget(ActionReader link)
    {
        if (!link.IsInternal())
        {
            return SecurityElement.Escape(link.GetTarget());
        }

        int pageIndex;
        if (!m_SecondLevelFilesDic.TryGetValue(link.GetTarget(), out pageIndex) || pageIndex == m_globalCounter)
        {
            return '#' + SecurityElement.Escape(link.GetTarget());
        }

        // For an output named doc.html and an anchor on page index 2, this builds doc-3.html
        // followed by a hash and the escaped anchor name. Page numbers in file names are 1-based.
        return string.Concat(
            Path.GetFileNameWithoutExtension(m_sHtmlFilename),
            '-',
            pageIndex + 1,
            Path.GetExtension(m_sHtmlFilename),
            '#',
            SecurityElement.Escape(link.GetTarget()));
    }

    /// <summary>
    /// Renders a path element, optionally wrapped in a link. withPaint adds stroke and fill; isClip
    /// marks output meant for clip definitions, which are rendered without paint. Any clip path of
    /// its own is written to m_softMasks by a recursive call.
    /// </summary>
    private string RenderPath(PathElement path, bool withPaint, int iLevel, bool isClip)
    {
        StringBuilder sb = new StringBuilder();

        bool hasLink = path.GetHyperlink() != null
            && path.GetHyperlink().GetKind() == default(SlideJumpType)
            && !string.IsNullOrEmpty(path.GetHyperlink().GetTarget());
        // A link sets the flag that adds the extra style entry, and the target goes through
        // GetLinkTarget so that anchors on other pages resolve.
        if (hasLink)
        {
            m_needForTemporaryDisablingTag = true;
            sb.Append(string.Format(StringTable5.Lookup(-844369965), GetIndent(iLevel), GetLinkTarget(path.GetHyperlink())));
        }

        sb.Append(string.Format(StringTable5.Lookup(-844370046), GetIndent(iLevel), SecurityElement.Escape(path.GetId())));
        if (isClip)
        {
            sb.Append(StringTable5.Lookup(-844370024));
        }

        // A path without a transform is given a default-constructed matrix, which is stored on the
        // element and written with the others.
        path.SetTransform(path.GetTransform() ?? new TransformMatrix2());
        if (path.GetTransform() != null)
        {
            sb.Append(string.Format(StringTable5.Lookup(-844369987),
                path.GetTransform().GetM11().ToString(cultureInfo_0),
                path.GetTransform().GetM12().ToString(cultureInfo_0),
                path.GetTransform().GetM21().ToString(cultureInfo_0),
                path.GetTransform().GetM22().ToString(cultureInfo_0),
                path.GetTransform().GetDx().ToString(cultureInfo_0),
                path.GetTransform().GetDy().ToString(cultureInfo_0)));
        }

        // Works like group clipping: the counter is incremented, the reference is written on this
        // path, and the clip geometry is added as a definition.
        if (path.GetClipPath() != null && path.GetClipPath().Count() != 0)
        {
            m_currentResCounter++;
            sb.AppendFormat(StringTable5.Lookup(-844370112), m_sIdModifier + m_currentResCounter);
            m_softMasks.AppendFormat(StringTable5.Lookup(-844370499), GetIndent(iLevel + 1), m_sIdModifier + m_currentResCounter);
            m_softMasks.Append(RenderPath(path.GetClipPath(), false, iLevel + 2, true));
            m_softMasks.AppendFormat(StringTable5.Lookup(-844370338), GetIndent(iLevel + 1));
        }

        sb.Append(StringTable5.Lookup(-844371863));
        // Figures contribute their own segments, and their indices restart at 0 within each
        // figure, so each figure begins with its own move. A closed figure ends with z. Segments
        // placed directly in the path use the path's child index.
        for (int i = 0; i < path.Count(); i++)
        {
            PathBuilder7 figure = path[i] as PathBuilder7;
            if (figure != null)
            {
                for (int j = 0; j < figure.Count(); j++)
                {
                    if (figure[j] is QuadShape)
                    {
                        sb.Append(GetQuadPath(j, (QuadShape) figure[j]));
                    }
                    if (figure[j] is BitmapElement)
                    {
                        sb.Append(GetLinePath(j, (BitmapElement) figure[j]));
                    }
                }

                if (figure.IsClosed())
                {
                    sb.Append('z');
                }
            }
            else
            {
                if (path[i] is QuadShape)
                {
                    sb.Append(GetQuadPath(i, (QuadShape) path[i]));
                }
                if (path[i] is BitmapElement)
                {
                    sb.Append(GetLinePath(i, (BitmapElement) path[i]));
                }
            }
        }
        sb.Append('"');

        if (withPaint)
        {
            float strokeOpacity = 1f;
            float fillOpacity = 1f;
            // Stroke settings are written only when the path has a pen. A solid color becomes hex
            // channels, and an alpha below 255 becomes the stroke opacity, so 128 gives about
            // 0.502. Gradient and image brushes are written as definitions and referenced by id.
            if (path.GetPen() != null)
            {
                if (path.GetPen().GetBrush() != null)
                {
                    ContextBinding strokeColor = path.GetPen().GetBrush() as ContextBinding;
                    if (strokeColor != null && strokeColor.GetSource() != null)
                    {
                        sb.Append(string.Concat(
                            StringTable5.Lookup(-844371842),
                            Conversions.FormatIntWithPatternK(strokeColor.GetSource().GetRed()),
                            Conversions.FormatIntWithPatternK(strokeColor.GetSource().GetGreen()),
                            Conversions.FormatIntWithPatternK(strokeColor.GetSource().GetBlue()),
                            StringTable5.Lookup(-844745277)));
                        if (strokeColor.GetSource().GetAlpha() != 255)
                        {
                            strokeOpacity = strokeColor.GetSource().GetAlpha() / 255f;
                        }
                    }
                    else if (path.GetPen().GetBrush() is BoundsProvider)
                    {
                        AppendGradient(path.GetPen().GetBrush() as BoundsProvider, sb, StringTable5.Lookup(-844371955));
                    }
                    else if (path.GetPen().GetBrush() is LinearGradient2 || path.GetPen().GetBrush() is ImageAsset)
                    {
                        AppendImagePattern(path, path.GetPen().GetBrush(), sb, StringTable5.Lookup(-844371955));
                    }
                }

                // Width, cap, join and dash values are written for every pen, even when its brush
                // matched none of the cases above. Caps other than Square and Round write nothing.
                sb.Append(string.Format(StringTable5.Lookup(-844371933), path.GetPen().GetWidth()));

                switch (path.GetPen().GetLineCap())
                {
                    case LineCap.Square:
                        sb.Append(StringTable5.Lookup(-844371911));
                        break;
                    case LineCap.Round:
                        sb.Append(StringTable5.Lookup(-844371750));
                        break;
                }

                switch (path.GetPen().GetLineJoin())
                {
                    case LineJoin.Round:
                        sb.Append(StringTable5.Lookup(-844371716));
                        break;
                    case LineJoin.Miter:
                        sb.Append(StringTable5.Lookup(-844371811));
                        break;
                    case LineJoin.Bevel:
                        sb.Append(StringTable5.Lookup(-844371778));
                        break;
                    case LineJoin.MiterClipped:
                        sb.Append(StringTable5.Lookup(-844371617));
                        break;
                }

                if (path.GetPen().GetDashPattern().Length > 0)
                {
                    sb.Append(StringTable5.Lookup(-844371589));
                    for (int d = 0; d < path.GetPen().GetDashPattern().Length; d++)
                    {
                        if (d > 0)
                        {
                            sb.Append(',');
                        }
                        // Dash values go through Convert.ToString, which uses the current culture.
                        // That culture is invariant during GetHtmlPage, so decimals come out with
                        // a period.
                        sb.Append(Convert.ToString(path.GetPen().GetDashPattern()[d]));
                    }
                    sb.Append('"');
                }
            }
            else
            {
                sb.Append(StringTable5.Lookup(-844371695));
            }

            // The fill is handled like the stroke, except that only a solid color also writes the
            // fill rule (Winding or Alternate) and sets fillOpacity. Gradients and patterns leave
            // it at 1.
            if (path.GetBrush() != null)
            {
                if (path.GetBrush() is ContextBinding)
                {
                    ContextBinding fillColor = (ContextBinding) path.GetBrush();
                    sb.Append(string.Format(StringTable5.Lookup(-844371668),
                        Conversions.FormatIntWithPatternK(fillColor.GetSource().GetRed()),
                        Conversions.FormatIntWithPatternK(fillColor.GetSource().GetGreen()),
                        Conversions.FormatIntWithPatternK(fillColor.GetSource().GetBlue())));
                    if (fillColor.GetSource().GetAlpha() != 255)
                    {
                        fillOpacity = fillColor.GetSource().GetAlpha() / 255f;
                    }

                    switch (path.GetFillMode())
                    {
                        case FillMode.Winding:
                            sb.Append(StringTable5.Lookup(-844371517));
                            break;
                        case FillMode.Alternate:
                            sb.Append(StringTable5.Lookup(-844371496));
                            break;
                    }
                }
                else if (path.GetBrush() is BoundsProvider)
                {
                    AppendGradient(path.GetBrush() as BoundsProvider, sb, StringTable5.Lookup(-844371459));
                }
                else if (path.GetBrush() is LinearGradient2 || path.GetBrush() is ImageAsset)
                {
                    AppendImagePattern(path, path.GetBrush(), sb, StringTable5.Lookup(-844371459));
                }
            }
            else
            {
                sb.Append(StringTable5.Lookup(-844371563));
            }

            // Equal opacities other than 1 are combined into a single attribute. For example, a
            // stroke and a fill that both have alpha 128 produce one opacity of about 0.502.
            // Otherwise each one that differs from 1 gets its own attribute.
            if (strokeOpacity.Equals(fillOpacity) && !fillOpacity.Equals(1f))
            {
                sb.Append(string.Format(StringTable5.Lookup(-844370251), fillOpacity));
            }
            else
            {
                if (!strokeOpacity.Equals(1f))
                {
                    sb.Append(string.Format(StringTable5.Lookup(-844371550), strokeOpacity.ToString(cultureInfo_0)));
                }
                if (!fillOpacity.Equals(1f))
                {
                    sb.Append(string.Format(StringTable5.Lookup(-844371386), fillOpacity.ToString(cultureInfo_0)));
                }
            }

            // A fully transparent fill adds one more attribute beyond the fill opacity.
            if (fillOpacity == 0f)
            {
                sb.Append(StringTable5.Lookup(-844371364));
            }
        }

        sb.Append(StringTable5.Lookup(-844784768));
        if (hasLink)
        {
            sb.Append(string.Format(StringTable5.Lookup(-844371329), GetIndent(iLevel)));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Writes a linear gradient definition into m_softMasks and appends a reference to it to
    /// target, formatted with format. The id is the buffer length plus one: 1 for an empty buffer,
    /// and larger afterwards because each definition makes the buffer longer.
    /// </summary>
    private void AppendGradient(BoundsProvider gradient, StringBuilder target, string format)
    {
        string id = (m_softMasks.Length + 1).ToString();
        StringBuilder sb = new StringBuilder();
        sb.Append(GetIndent(1)).Append(StringTable5.Lookup(-844371456));
        if (gradient.GetTransform() != null)
        {
            sb.AppendFormat(StringTable5.Lookup(-844369987),
                gradient.GetTransform().GetM11().ToString(cultureInfo_0),
                gradient.GetTransform().GetM12().ToString(cultureInfo_0),
                gradient.GetTransform().GetM21().ToString(cultureInfo_0),
                gradient.GetTransform().GetM22().ToString(cultureInfo_0),
                gradient.GetTransform().GetDx().ToString(cultureInfo_0),
                gradient.GetTransform().GetDy().ToString(cultureInfo_0));
        }

        // PointF.IsEmpty is true only at (0,0), so a gradient that starts or ends at the origin
        // falls back to the rectangle's X, Y, Right and Top.
        if (!gradient.GetStartPoint().IsEmpty && !gradient.GetEndPoint().IsEmpty)
        {
            sb.AppendFormat(StringTable5.Lookup(-844371398),
                id,
                gradient.GetStartPoint().X.ToString(cultureInfo_0),
                gradient.GetStartPoint().Y.ToString(cultureInfo_0),
                gradient.GetEndPoint().X.ToString(cultureInfo_0),
                gradient.GetEndPoint().Y.ToString(cultureInfo_0));
        }
        else
        {
            sb.AppendFormat(StringTable5.Lookup(-844371398),
                id,
                gradient.GetRectangle().X.ToString(cultureInfo_0),
                gradient.GetRectangle().Y.ToString(cultureInfo_0),
                gradient.GetRectangle().Right.ToString(cultureInfo_0),
                gradient.GetRectangle().Top.ToString(cultureInfo_0));
        }

        // Without a stop list, only the start and end colors are written. With stops, each offset
        // becomes a rounded percentage, so a stop size of 0.25 gives 25.
        if (gradient.GetStops() == null)
        {
            sb.AppendFormat(StringTable5.Lookup(-844371211), ToHexColor(gradient.GetStartColor()));
            sb.AppendFormat(StringTable5.Lookup(-844371302), ToHexColor(gradient.GetEndColor()));
        }
        else
        {
            foreach (FontSpec stop in gradient.GetStops())
            {
                sb.AppendFormat(StringTable5.Lookup(-844371123), ToHexColor(stop.GetStyle()), (int)Math.Round(stop.GetSize() * 100f));
            }
        }

        sb.AppendFormat(StringTable5.Lookup(-844371088), GetIndent(1));
        m_softMasks.Append(sb).Append('\n');
        target.Append(string.Format(format, id));
    }

    /// <summary>
    /// Writes an image-pattern definition and references it from target. A gradient brush is
    /// rasterized first; otherwise the brush must be an ImageAsset.
    /// </summary>
    private void AppendImagePattern(PathElement path, BrushBase3 brush, StringBuilder target, string format)
    {
        LinearGradient2 gradient = brush as LinearGradient2;
        RectangleF pathBounds = new BoundsCalculator4().GetBounds(path);
        ImageAsset asset = gradient != null ? RasterizeGradient(gradient, pathBounds) : (ImageAsset) brush;
        ImageData2 info = ImageCodec.ReadInfo(asset.GetBytes());
        RectangleF imageRect = new RectangleF(0f, 0f, info.GetWidth(), info.GetHeight());
        // A rasterized gradient with Clamp wrapping uses a tile that spans the path's bounds.
        // Every other case tiles at the image's own pixel size read from its bytes.
        RectangleF tileRect = gradient != null && asset.GetWrapMode() == WrapMode.Clamp ? pathBounds : imageRect;
        string id = (m_softMasks.Length + 1).ToString();

        StringBuilder sb = new StringBuilder();
        sb.Append(GetIndent(1)).Append(StringTable5.Lookup(-844371180));
        if (asset.GetTransform() != null)
        {
            sb.AppendFormat(StringTable5.Lookup(-844371163),
                asset.GetTransform().GetM11().ToString(cultureInfo_0),
                asset.GetTransform().GetM12().ToString(cultureInfo_0),
                asset.GetTransform().GetM21().ToString(cultureInfo_0),
                asset.GetTransform().GetM22().ToString(cultureInfo_0),
                asset.GetTransform().GetDx().ToString(cultureInfo_0),
                asset.GetTransform().GetDy().ToString(cultureInfo_0));
        }

        sb.AppendFormat(StringTable5.Lookup(-844370982), id, tileRect.Width.ToString(cultureInfo_0), tileRect.Height.ToString(cultureInfo_0));
        sb.AppendFormat(StringTable5.Lookup(-844370634), GetIndent(2));
        sb.Append(StringTable5.Lookup(-844371018));
        sb.Append(string.Format(StringTable5.Lookup(-844370531), imageRect.Width.ToString(cultureInfo_0), imageRect.Height.ToString(cultureInfo_0)));
        // The bytes are embedded in the same way as in Draw: as a key from the sink when one is
        // set, and as base64 otherwise.
        if (m_accDocument != null)
        {
            string strKeyImg = m_accDocument.Encode(asset.GetBytes(), ResourceKind.Image, StringTable5.Lookup(-844370467) + (++m_imgCounter) + StringTable5.Lookup(-844750529));
            sb.Append(StringTable5.Lookup(-844370449)).Append('"').Append(strKeyImg).Append('"');
        }
        else
        {
            sb.Append(StringTable5.Lookup(-844370436));
            sb.Append(StringTable5.Lookup(-844749156));
            sb.Append(StringTable5.Lookup(-844706312));
            sb.Append(Convert.ToBase64String(asset.GetBytes()) + StringTable5.Lookup(-844745277));
        }

        sb.Append(StringTable5.Lookup(-844706391));
        sb.AppendFormat(StringTable5.Lookup(-844368829), GetIndent(1)).Append('\n');
        m_softMasks.Append(sb);
        target.AppendFormat(format, id);
    }

    /// <summary>
    /// Joins the points as x and y pairs. Each y passes through Trnfrm and both values are
    /// formatted with cultureInfo_0.
    /// </summary>
    private static string GetPolylinePoints(ResizableBox page, BitmapElement polyline)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < polyline.GetPoints().Count; i++)
        {
            PointF point = polyline.GetPoints()[i];
            sb.Append(string.Format(StringTable5.Lookup(-844177309), point.X.ToString(cultureInfo_0), Trnfrm(page, point.Y).ToString(cultureInfo_0)));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Writes a standalone polyline element from the formatted points, followed by fixed trailing
    /// attributes.
    /// </summary>
    private static string RenderPolyline(ResizableBox page, BitmapElement polyline, int iLevel)
    {
        string result = string.Format(StringTable5.Lookup(-844368802), GetIndent(iLevel), GetPolylinePoints(page, polyline));
        result += StringTable5.Lookup(-844745277);
        result += StringTable5.Lookup(-844370139);
        result += StringTable5.Lookup(-844369970);
        return result;
    }

    /// <summary>
    /// Builds a color string from a fixed prefix and the red, green and blue channels; alpha is not
    /// included.
    /// </summary>
    private static string ToHexColor(ColorValue6 color)
    {
        string result = StringTable5.Lookup(-844751025);
        result += Conversions.FormatIntWithPatternK(color.GetRed());
        result += Conversions.FormatIntWithPatternK(color.GetGreen());
        result += Conversions.FormatIntWithPatternK(color.GetBlue());
        return result;
    }

    /// <summary>
    /// Reads up to GetLength bytes, stopping early when the stream ends. If the stream is shorter,
    /// the rest of the buffer stays zero-filled.
    /// </summary>
    private byte[] ReadStreamBytes(StreamSource source)
    {
        byte[] buffer = new byte[source.GetLength()];
        using (Stream stream = source.GetStream())
        {
            int offset = 0;
            int read;
            while (offset < buffer.Length && (read = stream.Read(buffer, offset, buffer.Length - offset)) > 0)
            {
                offset += read;
            }
        }
        return buffer;
    }

    /// <summary>
    /// Draws a path-gradient brush onto a canvas covering the gradient path's bounds clipped to
    /// clip, and returns it as a PNG asset that carries the transform needed to place it back.
    /// </summary>
    private static ImageAsset RasterizeGradient(LinearGradient2 gradient, RectangleF clip)
    {
        BoundsCalculator4 calculator = new BoundsCalculator4();
        RectangleF bounds = calculator.GetBounds(gradient.GetPath());
        RectangleF area = bounds;
        area.Intersect(clip);
        // The canvas size is rounded up, so an area of 10.2 by 5.7 gives an 11 by 6 canvas.
        RasterCanvas canvas = new RasterCanvas((int)Math.Ceiling(area.Width), (int)Math.Ceiling(area.Height));
        using (PathGradientBrush brush = (PathGradientBrush) BrushFactory.CreateBrush(gradient, true))
        {
            // Keeps the brush's own transform for the asset, then replaces it with a shift that
            // moves the area's corner to the canvas origin. Only positive offsets are shifted: a
            // Left of 40 with a Top of -5 gives a shift of (-40, 0).
            TransformMatrix2 originalTransform = MatrixConverter.FromMatrix(brush.Transform);
            brush.Transform = new Matrix(1f, 0f, 0f, 1f, area.Left > 0f ? -area.Left : 0f, area.Top > 0f ? -area.Top : 0f);
            using (GraphicsScope scope = new GraphicsScope(canvas))
            {
                scope.GetGraphics().FillRectangle(brush, 0f, 0f, canvas.GetWidth(), canvas.GetHeight());
            }

            ImageAsset asset = new ImageAsset(canvas.GetImage());
            asset.SetFormat(ImageFormat.Png);
            asset.SetTransform(originalTransform);
            // Prepends the opposite shift, (40, 0) in that example, so the image appears at its
            // original place under the brush's transform.
            asset.GetTransform().Multiply(new TransformMatrix2(1f, 0f, 0f, 1f, area.Left > 0f ? area.Left : 0f, area.Top > 0f ? area.Top : 0f), MatrixOrder.Prepend);
            asset.SetWrapMode(gradient.GetWrapMode());
            return asset;
        }
    }

    /// <summary>
    /// Emits one text run. The font is embedded on its first use, the text is cleaned, and the run
    /// is optionally wrapped in a link. Positions are written either per character or as a single
    /// x, and style comes from the font and color.
    /// </summary>
    private string RenderText(ResizableBox page, TextElement text, int iLevel)
    {
        bool hasLink = false;
        // Each font is embedded once per instance. Its bytes are read from the font's stream and
        // sent to the sink or inlined as base64.
        if (!m_pageShadingsList.Contains(text.GetFont()))
        {
            m_graphicStates.Append(StringTable5.Lookup(-844737309));
            m_graphicStates.AppendFormat(StringTable5.Lookup(-844368770), SecurityElement.Escape(text.GetFont().FontName()));
            if (m_accDocument != null)
            {
                byte[] fontBytes = ReadStreamBytes(text.GetFont().Font().GetStreamSource());
                string fontKey = m_accDocument.EncodeWithCharset(fontBytes, StringTable5.Lookup(-844368876) + (++m_fontCounter) + StringTable5.Lookup(-844748759));
                m_graphicStates.AppendFormat(StringTable5.Lookup(-844368859), fontKey);
            }
            else
            {
                m_graphicStates.AppendFormat(StringTable5.Lookup(-844368835), Convert.ToBase64String(ReadStreamBytes(text.GetFont().Font().GetStreamSource())));
            }
            m_graphicStates.Append(StringTable5.Lookup(-844748287));
            m_pageShadingsList.Add(text.GetFont());
        }

        // The regex replacement runs first and the result is then trimmed. FixCombiningMark sees
        // the trimmed text.
        string content = Regex.Replace(text.GetText(), StringTable5.Lookup(-844368643), StringTable5.Lookup(-844756260)).Trim();
        content = FixCombiningMark(content);

        FluentWriter writer = new FluentWriter();
        writer.WriteSpace().WriteSpaces(iLevel);

        if (text.GetHyperlink() != null)
        {
            // Page-number links with a target get a link wrapper. When the target equals the
            // link's page number as text, it is formatted through the table entry first.
            if (text.GetHyperlink().GetKind() == SlideJumpType.PageNum && !string.IsNullOrEmpty(text.GetHyperlink().GetTarget()))
            {
                hasLink = true;
                string target = SecurityElement.Escape(text.GetHyperlink().GetTarget());
                // This comparison uses the raw target, while the formatting uses the escaped one.
                if (text.GetHyperlink().GetTarget() == text.GetHyperlink().GetPageNumber().ToString())
                {
                    target = string.Format(StringTable5.Lookup(-844368730), target);
                }

                iLevel++;
                writer.OpenElement(StringTable5.Lookup(-844883722));
                writer.Write(string.Format(StringTable5.Lookup(-844370328), target));
                writer.EndEmptyTag().WriteSpace().WriteSpaces(iLevel);
            }
        }

        // Default-kind links get a wrapper of their own. Each wrapper raises iLevel so that the
        // text inside is indented one level deeper.
        if (text.GetHyperlink() != null
            && text.GetHyperlink().GetKind() == default(SlideJumpType)
            && !string.IsNullOrEmpty(text.GetHyperlink().GetTarget()))
        {
            hasLink = true;
            iLevel++;
            writer.OpenElement(StringTable5.Lookup(-844883722));
            writer.Write(string.Format(StringTable5.Lookup(-844370078), SecurityElement.Escape(text.GetHyperlink().GetTarget())));
            writer.EndEmptyTag().WriteSpace().WriteSpaces(iLevel);
        }

        writer.OpenInline();
        text.SetTransform(text.GetTransform() ?? new TransformMatrix2());
        if (text.GetTransform() != null)
        {
            writer.WriteTransform(text.GetTransform());
        }

        string positionX;
        // Per-character advances produce a list of x positions. Without them, the run's single x
        // is written.
        if (text.GetCharWidths() != null)
        {
            positionX = GetCharacterPositions(text).TrimStart(' ');
        }
        else
        {
            positionX = text.GetPosition().X.ToString(cultureInfo_0);
        }

        writer.WriteNamedString(StringTable5.Lookup(-844726322), positionX).WriteNamedFloat(StringTable5.Lookup(-844726311), Trnfrm(page, text.GetPosition().Y));

        FormatExporter style = writer.Export();
        style.WriteMode(text.GetRenderMode());
        // An empty color falls back to a fixed fill value and the run's opacity is not written.
        if (!text.GetColor().IsEmpty())
        {
            style.WriteFill(text.GetColor(), text.GetOpacity());
        }
        else
        {
            style.WriteFill(StringTable5.Lookup(-844747028));
        }

        style.WriteFontFamily(text.GetFont().FontName());
        if (text.GetFont().IsItalic())
        {
            style.WriteFontStyle(StringTable5.Lookup(-844748461));
        }
        if (text.GetFont().IsBold())
        {
            style.WriteFontWeight(StringTable5.Lookup(-844748619));
        }

        style.EndStyle().WriteNamedFloat(StringTable5.Lookup(-844736787), text.GetFont().Size()).EndEmptyTag().WriteEscaped(content).CloseCurrent();

        // Writes a single closing for the link wrapper and steps the indentation back by one.
        if (hasLink)
        {
            iLevel--;
            writer.WriteSpace().WriteSpaces(iLevel).Write(StringTable5.Lookup(-844368569));
        }

        return writer.GetText();
    }

    /// <summary>
    /// Only a one-character string in the range U+0300 to U+036F is changed. A lone U+0301 gets the
    /// prefix, while e followed by U+0301 is left as it is because its length is 2.
    /// </summary>
    private string FixCombiningMark(string value)
    {
        // a lone combining diacritical mark gets a leading separator
        if (value.Length == 1 && value[0] >= '\u0300' && value[0] <= '\u036F')
        {
            value = StringTable5.Lookup(-844756260) + value;
        }
        return value;
    }

    /// <summary>
    /// Accumulates x from the run's start. A per-character width of -1 means the font's measured
    /// width is used instead. A position is recorded for every visible character and for the first
    /// character of each whitespace run in the middle. With x 10, widths of 5 and the text ab c,
    /// the list is 10, 15, 20, 25 in that order.
    /// </summary>
    private static string GetCharacterPositions(TextElement text)
    {
        // Trailing spaces are dropped, so they produce no positions. The width map is still built
        // from the untrimmed length.
        string content = text.GetText().TrimEnd(' ');
        StringBuilder sb = new StringBuilder();
        float position = text.GetPosition().X;
        MeshData.MeshChannelMap widths = new MeshData.MeshChannelMap(text.GetCharWidths(), text.GetText().Length, null);
        float measured;
        float width;
        int count = widths.Count();
        for (int i = 0; i < count && i < content.Length; i++)
        {
            // Leading whitespace is skipped without an entry, because the list is still empty at
            // that point. The first visible character then records its position through the i > 0
            // check below.
            if (char.IsWhiteSpace(content[i]))
            {
                if (sb.ToString() != string.Empty)
                {
                    sb.Append(StringTable5.Lookup(-844756260) + position.ToString(cultureInfo_0));
                }

                while (i < content.Length && char.IsWhiteSpace(content[i]))
                {
                    measured = text.GetFont().MeasureSize(content[i].ToString()).Width;
                    width = widths.GetWeight(i);
                    // Advances past every character of the whitespace run, so that the next check
                    // records the position of the first character after it.
                    position += width.Equals(-1f) ? measured : width;
                    i++;
                }
            }
            else if (sb.ToString() == string.Empty)
            {
                sb.Append(StringTable5.Lookup(-844756260) + position.ToString(cultureInfo_0));
            }

            if (i > 0)
            {
                sb.Append(StringTable5.Lookup(-844756260) + position.ToString(cultureInfo_0));
            }

            // A whitespace run made of characters other than spaces can reach the end of the text,
            // and the loop stops there.
            if (i >= content.Length)
            {
                break;
            }

            measured = text.GetFont().MeasureSize(content[i].ToString()).Width;
            width = widths.GetWeight(i);
            position += width.Equals(-1f) ? measured : width;
        }
        return sb.ToString();
    }

    /// <summary>
    /// Only the first point of the first segment starts with a move; every other point continues
    /// the path with a line. This keeps a multi-segment figure as one connected outline.
    /// </summary>
    private static string GetLinePath(int index, BitmapElement polyline)
    {
        FluentWriter writer = new FluentWriter();
        for (int i = 0; i < polyline.GetPoints().Count; i++)
        {
            PointF point = polyline.GetPoints()[i];
            if (index == 0 && i == 0)
            {
                writer.WriteMoveTo(point);
            }
            else
            {
                writer.WriteLineTo(point);
            }
        }
        return writer.GetText();
    }

    /// <summary>
    /// Turns an anchor into an unpainted single-point path whose id is the anchor's name, which is
    /// what the fragment links from GetLinkTarget point to.
    /// </summary>
    private string RenderAnchor(AttributeElement anchor, int iLevel)
    {
        PathElement path = new PathElement();
        path.SetId(anchor.GetName());
        PathBuilder7 figure = new PathBuilder7();
        path.AddFigure(figure);
        figure.AddPoints(new PointF[] { anchor.GetPosition() });
        return RenderPath(path, false, iLevel + 1, false);
    }

    #endregion
}
