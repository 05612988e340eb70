/*
 * Builds a tree of page content from a sequence of drawing callbacks and writes the finished pages
 * out through an XSL writer. RichTextRenderer keeps one "current" object per kind of construct
 * (page, section, series, point, frame, paragraph) and saves the outer ones on stacks, so each
 * opening call (Apply, BeginSeries, Scale, AddRectangle) must be matched by its closing call
 * (Begin, Clear4, Rotate, Flatten) in nested order. Every incoming coordinate is multiplied by
 * scaleFactor, which BeginPage resets through FitToMaxSize. Merge rasterizes a group tree into
 * JPEG images placed on the current page. The remaining classes create and run a script parser,
 * map an enum or keyword to looked-up strings, resolve a named reference against a document scope,
 * and read an XML node into items, a value and a kind.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System;
using System.Runtime.CompilerServices;

/// <summary>
/// StartDocument must run before the first EndPage, because it creates pageList; BeginPage must run
/// before any call that adds to currentPage.
/// </summary>
internal sealed class RichTextRenderer : GraphicsRecorder
{
    /// <summary>
    /// FitToMaxSize runs first because it sets scaleFactor, which every later call on this page
    /// uses; hb is passed as the width and wb as the height. pageCount is the key AddImage uses to
    /// look up this page's link rectangles.
    /// </summary>
    public override void BeginPage(float hb, float wb)
    {
        FitToMaxSize(ref hb, ref wb);
        
        PageBox gn = new  PageBox();
        gn.SetWidth(hb);
        gn.SetHeight(wb);

        currentPage = gn;
        pageCount++;
    }

    /// <summary>
    /// Builds the page the same way as the two-argument overload; the attribute set c is not read.
    /// </summary>
    public override void BeginPage(float hb, float wb, AttributeSet c)
    {
        FitToMaxSize(ref hb, ref wb);
        
        PageBox tableRow = new  PageBox();
        tableRow.SetWidth(hb);
        tableRow.SetHeight(wb);

        currentPage = tableRow;
        pageCount++;
    }

    public override void EndPage()
    {
        // The page is not cleared here, so currentPage still refers to it until the next
        // BeginPage, and Merge reads its size after the page has ended.
        pageList.GetItems().Add(currentPage);
        if (options.GetPageHandler() != null)
        {
            options.GetPageHandler().OnPageEvent(new  PageEvent(1, 0, PageEvent.BreakKind.Page));
        }
    }

    public override void Append2(float left, float right, float top,
                                           float bottom)
    {
        // With no series open, a previously closed series is forgotten, so a later Apply with
        // TopMargin sets the new paragraph's height instead of widening that series.
        if (lastSeries != null && currentSeries == null)
        {
            lastSeries = null;
        }

        // The four arguments become left, top, width and height in that order, each multiplied by
        // scaleFactor. The paragraph is not added to a frame or page here; AddParagraphText adds
        // it when text arrives.
        PathShape2 para = new  PathShape2();
        para.SetLeft(left*scaleFactor);
        para.SetTop(right*scaleFactor);
        para.SetWidth(top*scaleFactor);
        para.SetHeight(bottom*scaleFactor);
        currentParagraph = para;
        lastParagraph = currentParagraph;
    }

    public override void AppendPath(AttributeSet c)
    {
        if (lastSeries != null && currentSeries == null)
        {
            lastSeries = null;
        }
        
        // Each attribute that is present is scaled by scaleFactor and copied onto the paragraph;
        // an absent attribute leaves the PathShape2 default in place.
        PathShape2 para = new PathShape2();
        if (c.Contains(PropertyKey.TabPosition))
        {
            para.SetLineWidth((float) c[PropertyKey.TabPosition]*scaleFactor);
        }
        if (c.Contains(PropertyKey.LineInterval))
        {
            para.SetPadding((float) c[PropertyKey.LineInterval]*scaleFactor);
        }
        
        if (c.Contains(PropertyKey.FirstLineHeight))
        {
            para.Offset = (float) c[PropertyKey.FirstLineHeight]*scaleFactor;
        }

        if (c.Contains(PropertyKey.RightMargin))
        {
            para.SetTop((float)c[PropertyKey.RightMargin] * scaleFactor);
        }
        if (c.Contains(PropertyKey.LeftMargin))
        {
            para.SetLeft((float)c[PropertyKey.LeftMargin] * scaleFactor);
        }

        if (c.Contains(PropertyKey.TopMargin))
        {
            para.SetWidth((float)c[PropertyKey.TopMargin] * scaleFactor);
            if (c.Contains(PropertyKey.CorrectionY))
            {
                // CorrectionY is added unscaled and the width is clamped at 0, and it is read only
                // when TopMargin is present. Example: TopMargin 10, scaleFactor 0.5, CorrectionY
                // -8 gives 5 - 8 = -3, stored as 0.
                para.SetWidth(Math.Max(para.GetWidth() + (float)c[PropertyKey.CorrectionY], 0));
            }
        }

        if (c.Contains(PropertyKey.BottomMargin))
        {
            para.SetHeight((float) c[PropertyKey.BottomMargin]*scaleFactor);
        }

        if (c.Contains(PropertyKey.TabsPositions))
        {
            List<float[]> tabPositions = (List<float[]>) c[PropertyKey.TabsPositions];

            foreach (float []tabPosition in tabPositions)
            {
                // Each entry needs at least three elements. Outside any point or frame, x is
                // element 0 scaled minus the page's left offset; otherwise x is element 1 scaled.
                // Element 2 is passed unscaled. Example: [100, 40, 1], scaleFactor 0.5, left
                // offset 10: outside gives 40, inside gives 20.
                para.AddPoint((currentPoint == null && currentFrame == null) ? ((tabPosition[0]*scaleFactor) - currentPage.GetLeftOffset()) : tabPosition[1]*scaleFactor, tabPosition[2]);
            }
        }

        if (c.Contains(PropertyKey.HorizontalAlignment))
        {
            para.SetBrush((Alignment) c[PropertyKey.HorizontalAlignment]);
        }
        
        currentParagraph = para;
        // Inside a frame the paragraph goes straight into the frame; outside one, AddParagraphText
        // adds it to the page instead.
        if (currentFrame != null)
        {
            currentFrame.GetItems().Add(currentParagraph);
        }

        lastParagraph = currentParagraph;
    }

    public override void Fill()
    {
        // lastParagraph is kept, so a later Apply can still set the height of the paragraph that
        // was just closed.
        currentParagraph = null;
    }

    public override void AddRectangle(RectangleF cell)
    {
        // The cell is scaled like all other coordinates. Any frame already open is replaced
        // without being added anywhere; Flatten adds the frame to the page.
        RectangleF cell1 = new RectangleF{
            X = cell.X * scaleFactor,
            Y = cell.Y * scaleFactor,
            Width = cell.Width * scaleFactor,
            Height = cell.Height * scaleFactor
        };
        FrameBlock table = new FrameBlock(cell1);
        currentFrame = table;
    }

    public override void Flatten()
    {
        // Does nothing when no frame is open, so repeated calls add the frame to the page only
        // once.
        if (currentFrame != null)
        {
            currentPage.GetItems().Add(currentFrame);
            currentFrame = null;
        }
    }

    public override void Apply(AttributeSet c)
    {
        float h;
        // A scaled TopMargin widens the most recently closed series if there is one; otherwise it
        // becomes the last paragraph's height. Example: series line width 20, TopMargin 10,
        // scaleFactor 1 gives 30.
        if (c.Contains(PropertyKey.TopMargin))
        {
            h = (float)c[PropertyKey.TopMargin] * scaleFactor;
            if (lastSeries != null)
            {
                lastSeries.SetLineWidth(lastSeries.GetLineWidth() + h);
            }
            else if (lastParagraph != null)
            {
                lastParagraph.SetHeight(h);
            }
        }
        
        SectionBlock h2 = new SectionBlock();

        // Inside an open point, the enclosing section is saved and the new one is marked nested;
        // Begin later restores the enclosing section.
        if (currentPoint != null)
        {
            sectionStack.Push(currentSection);
            h2.SetNested(true);
        }

        currentSection = h2;
    }

    public override void Begin()
    {
        // A nested section is attached to the open point and the outer section is restored.
        // Otherwise the section goes onto the page and no section stays open.
        if (sectionStack.Count > 0 && currentPoint != null)
        {
            currentPoint.GetSections().Add(currentSection);
            currentSection = sectionStack.Pop();
        }
        else
        {
            currentPage.GetItems().Add(currentSection);
            currentSection = null;
            // When no point is open, a red text run taken from the string table is added to the
            // page after the section, wrapped in its own PathShape2.
            if (currentPoint == null)
            {
                TextStyle2 lr = new  TextStyle2();
                lr.SetText(StringTable5.Lookup(-844753817));
                lr.SetForeColor(Color.Red);
                
                PathShape2 pr = new PathShape2();
                pr.GetSegments().Add(lr);
                currentPage.GetItems().Add(pr);
            }
        }
    }

    public override void BeginSeries(float f, AttributeSet c)
    {
        Series row = new  Series();
        // The enclosing series is saved, even when it is null, so Clear4's pop restores "no
        // series" correctly. The attribute set c is not read.
        if (seriesStack != null)
        {
            seriesStack.Push(currentSeries);
        }

        row.SetLineWidth(f*scaleFactor);
        currentSeries = row;
    }

    public override void Clear4()
    {
        // The closed series is kept in lastSeries for Apply, attached to the open section if there
        // is one, and then the enclosing series is restored.
        lastSeries = currentSeries;
        if (currentSection != null)
        {
            currentSection.GetSeries().Add(currentSeries);
        }
        if (seriesStack.Count > 0)
        {
            currentSeries = seriesStack.Pop();
        }
        else
        {
            currentSeries = null;
        }
    }

    public override void SetAction(ActionReader st)
    {
        // While an action is set, AddText creates AnchoredTextRun objects bound to it; Transform
        // clears it again.
        currentAction = st;
    }

    public override void Transform()
    {
        currentAction = null;
    }

    public override void Scale(float fWidth, AttributeSet config, bool fBeginTable)
    {
        // Opens a point with a scaled width and saves the enclosing point, which Rotate restores.
        SeriesPoint newTable = new SeriesPoint();
        if (null != currentPoint)
        {
            pointStack.Push(currentPoint);
        }
        newTable.SetWidth(fWidth*scaleFactor);
        newTable.SetIsStart(fBeginTable);
        currentPoint = newTable;
    }

    public override void Rotate()
    {
        // The closed point is added to the open series if there is one; without an open series it
        // is not kept anywhere.
        if (currentSeries != null)
        {
            currentSeries.GetEntries().Add(currentPoint);
        }
        if (pointStack.Count > 0)
        {
            currentPoint = pointStack.Pop();
        }
        else
        {
            currentPoint = null;
        }
    }

    public override void Repeat(int nScale, AttributeSet config)
    {
    }

    public override void Label(string sText, AttributeSet config)
    {
        // The Font entry is read without a Contains check. Missing entries default to black text,
        // a white highlight, and zero spacing, width and baseline.
        StyledFont font = (StyledFont)config[PropertyKey.Font];
        Color textColor = config.Contains(PropertyKey.Color) ? (Color) config[PropertyKey.Color] : Color.Black;
        Color highLight = config.Contains(PropertyKey.Highlight) ? (Color) config[PropertyKey.Highlight] : Color.White;
        // Letter spacing is rounded to two decimals: 1.2345 becomes 123.45, which rounds to 123
        // and is divided by 100 to give 1.23.
        float letterSpacing = config.Contains(PropertyKey.LetterSpacing)
            ? (float) Math.Round((float) config[PropertyKey.LetterSpacing]*100)/100
            : 0;
        float width = config.Contains(PropertyKey.Width) ? (float) config[PropertyKey.Width] : 0;
        float baseLine = config.Contains(PropertyKey.BaseLine) ? (float) config[PropertyKey.BaseLine] : 0;
        AddParagraphText(sText, font, string.Empty, 0, false, false, letterSpacing, textColor,
              highLight, width, baseLine
              );
    }

    /// <summary>
    /// Splits the text into bidirectional runs and appends one text run per piece to the given
    /// paragraph. fontName, bold and italic are not read, and fontSize is replaced by the font's
    /// own size when a font is given.
    /// </summary>
    private void AddText (string text, StyledFont font,
                                  string fontName, float fontSize,
                                  bool bold, bool italic, float letterSpacing, Color textColor,
                                  Color backgroundColor, PathShape2 paragraph, float width,
                                  float baseLine)
    {
        TextStyle2 textSpec;
        if (currentPoint != null)
        {
            // Inside a point, carriage returns become spaces before the split.
            text = text.Replace('\r', ' ');
        }
        var textSets = BidiUtil.SplitRuns(text);
        foreach (var textSet in textSets)
        {
            // Each piece gets its own run object; when an action is set, it is an AnchoredTextRun
            // tied to that action.
            var ut = currentAction == null ? new TextStyle2() : new AnchoredTextRun(currentAction);
            textSpec = ut;
            textSpec.SetText(textSet.GetText());
            // The piece's right-to-left flag is stored through SetIsUnderlined, and that stored
            // value then decides whether the character scan below runs.
            textSpec.SetIsUnderlined(textSet.IsRtl());
            textSpec.SetWidth(letterSpacing);
            if (!textSpec.IsUnderlined())
            {
                var _text = textSet.GetText();
                for (int ch = 0; ch < _text.Length; ch++)
                {
                    var character = _text[ch];
                    // A non-right-to-left piece with any character below 32 or above 127 has
                    // SetIsBold(true) called on it; the scan stops at the first such character.
                    if (character < 32 || character > 127)
                    {
                        textSpec.SetIsBold(true);
                        break;
                    }
                }
            }
            
            if (font != null)
            {
                fontSize = font.Size();
            }

            // baseLineScaled records that the current font object has already been enlarged. A
            // different font object, or extractLinks being on, resets it.
            if (extractLinks || !ReferenceEquals(lastFont, font))
                baseLineScaled = false;

            // A nonzero baseline is stored through SetSize, and the font size is multiplied by 1.5
            // and rounded to the nearest half. Example: 10 becomes 15, and 7 becomes 10.5. Because
            // SetSize below writes the enlarged size back into the shared font, the flag stops the
            // next run with the same font from enlarging it again.
            if (!baseLine.Equals(0))
            {
                textSpec.SetSize(baseLine);
                fontSize = !baseLineScaled 
                    ? (float) Math.Round(fontSize * 1.5f * 2) / 2
                    : fontSize;
                // After scaling, the flag is set only when there is a font to carry the enlarged
                // size.
                baseLineScaled = font != null;
            }
            else
            
                baseLineScaled = false;
            

            lastFont = font;
            if (font != null)
            {
                textSpec.SetFont(font);
                // The possibly enlarged size is written back into the font object itself, so later
                // pieces read it through font.Size().
                font.SetSize(fontSize);
                textSpec.SetHeight(width);
            }

            textSpec.SetForeColor(textColor);
            textSpec.SetBackColor(backgroundColor);
            // Outside a frame, with extractLinks on, LinkRun.Extract may shorten the text through
            // its ref argument. Any link run it returns is added before the remaining text.
            if (currentFrame == null && !string.IsNullOrEmpty(textSpec.Text()) && extractLinks)
            {
                var sr = textSpec.Text();
                LinkRun srand = LinkRun.Extract(ref sr);
                if (srand != null)
                {
                    textSpec.SetText(sr);
                    srand.SetFont(font);
                    srand.SetForeColor(textColor);
                    paragraph.GetSegments().Add(srand);
                }
            }
            paragraph.GetSegments().Add(textSpec);
        }
    }

    private void AddParagraphText (string text, StyledFont font, string fontName,
                                     float fontSize, bool bold, bool italic, float letterSpacing,
                                     Color textColor, Color backgroundColor, float width, float baseLine)
    {
        // Every call appends to currentParagraph, so a paragraph must be open, and outside a frame
        // the paragraph is added to the page after its runs.
        AddText(text, font, fontName, fontSize, bold, italic, letterSpacing, textColor,
              backgroundColor, currentParagraph, width, baseLine
             );
        if (currentFrame == null)
        {
            currentPage.GetItems().Add(currentParagraph);
        }
    }

    internal void AddImage(PointF point, SizeF size, byte[] data, bool jpegEncode, bool superSample, bool allowResize)
    {
        // The image's size and position are scaled, order takes the current imageCount, and the
        // visibility flag comes from allowResize.
        SortableElement drawer = new  SortableElement();
        drawer.SetSize(new SizeF(size.Width * scaleFactor, size.Height * scaleFactor));
        drawer.SetData(data);
        drawer.SetVisible(allowResize);
        drawer.order = imageCount;
        drawer.SetPosition(new PointF(point.X * scaleFactor, point.Y * scaleFactor));
        
        RectangleF rectangle = new RectangleF(point.X * scaleFactor, point.Y * scaleFactor,
            size.Width * scaleFactor, size.Height * scaleFactor);

        // Each link rectangle stored for the current page that overlaps the image sets the image's
        // owner. When several overlap, the last one enumerated wins.
        if (links.ContainsKey(pageCount))
        {
            foreach (var forElement in links[pageCount])
            {
                if (!RectangleF.Intersect(rectangle, forElement.Value).IsEmpty)
                {
                    drawer.SetOwner(forElement.Key);
                }
            }
        }
        
        currentPage.GetItems().Add(drawer);
    }

    public override void IndexNested(IDictionary<int, IDictionary<ActionReader, RectangleF>> links)
    {
        // Stores link rectangles keyed by page number, which AddImage matches against pageCount.
        this.links = links;
    }

    private void RemoveEmptyGroups (ref GroupElement2 doc)
    {
        int i = 0;
        // i advances only when an item is kept, because Remove shifts the later items down into
        // position i.
        while (i < doc.GetCount())
        {
            GroupElement2 container = doc[i] as GroupElement2;
            if (container == null)
            {
                i++;
                continue;
            }
            
            if (container.GetCount() == 0)
            {
                doc.Remove(container);
            }
            else
            {
                // A group emptied by the recursion is removed as well. Example: a group holding
                // only an empty group first loses that child, then becomes empty and is removed
                // itself.
                RemoveEmptyGroups(ref container);
                if (container.GetCount() == 0)
                {
                    doc.Remove(container);
                }
                else
                {
                    i++;
                }
            }
        }
    }

    public override void Merge(GroupElement2 textContainer, Dictionary<PathElement, int> formStorage)
    {
        // Empty groups are pruned first, so the layout never gets a region for a group that has no
        // content.
        RemoveEmptyGroups(ref textContainer);
        LayoutEngine layoutEngine = new LayoutEngine();
        List<LayoutEngine.PlacedNode> pages = null;
        // The page size is divided by scaleFactor to return to unscaled units. Full-page mode
        // places one region covering the whole page; otherwise LayoutEngine splits the content
        // using the keep-together option.
        if (options.GetRasterOptions().IsFullPage())
        {
            pages = new List<LayoutEngine.PlacedNode>();
            pages.Add(new LayoutEngine.PlacedNode(textContainer, new RectangleF(0f, 0f, currentPage.GetWidth() / scaleFactor, currentPage.GetHeight() / scaleFactor)));
        }
        else
        {
            pages = layoutEngine.ComputeLayout(textContainer, new SizeF(currentPage.GetWidth() / scaleFactor, currentPage.GetHeight() / scaleFactor), options.GetKeepTogether());
        }
        // Output pixels per unit are resolution / 96. Full-page mode fixes the resolution at 300,
        // so the scale is 3.125; the resolution option gives 2 when it is 192.
        int resolution = options.GetRasterOptions().IsFullPage() ? 300 : options.GetResolution();

        float scale = resolution / 96f;
        PageRenderer5 renderer = new PageRenderer5(null);
        foreach (LayoutEngine.PlacedNode page in pages)
        {
            // Regions with no width or no height are skipped and do not increase imageCount.
            if (page.GetBounds7().Width <= 0 || page.GetBounds7().Height <= 0)
                continue;
            imageCount++;
            int width = (int)Math.Round(page.GetBounds7().Width * scale);
            int height = (int)Math.Round(page.GetBounds7().Height * scale);
            // A positive size that rounds to zero pixels is forced to 1. Example: a height of 0.2
            // at scale 1 rounds to 0 and becomes 1.
            if (page.GetBounds7().Width * scale > 0 &&
                width == 0)
                width = 1;
            if (page.GetBounds7().Height * scale > 0 &&
                height == 0)
                height = 1;
            using (Bitmap bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                bmp.SetResolution(resolution, resolution);
                Graphics g = Graphics.FromImage(bmp);
                try
                {
                    g.Clear(Color.White);
                    g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                    g.FillRectangle(Brushes.White, 0, 0, bmp.Width, bmp.Height);
                    // The transform scales by 0.75 and shifts by the region's origin times 0.75,
                    // so the region's top-left corner is drawn at the bitmap's origin.
                    using (System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(0.75f, 0f, 0f,
                                                                      0.75f, -page.GetBounds7().X * 0.75f,
                                                                      -page.GetBounds7().Y * 0.75f))
                        g.Transform = matrix;
                        
                    renderer.Render(page.GetNode(), g, null);

                    using (MemoryStream stream = new MemoryStream())
                    {
                        // The bitmap is encoded as JPEG and added as an image at the region's
                        // position with a size of at least 1 x 1. AddImage applies scaleFactor
                        // again, which returns the unscaled layout units to page units.
                        bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        try
                        {
                            AddImage(new PointF(page.GetBounds7().X, page.GetBounds7().Y),
                                new SizeF(Math.Max(page.GetBounds7().Width, 1f),
                                    Math.Max(page.GetBounds7().Height, 1f)), stream.ToArray(), true, true, true);
                        }
                        catch (Exception ex)
                        {
                            // The error is written to the console and rethrown unchanged.
                            Console.WriteLine(ex);
                            throw;
                        }
                    }
                }
                finally
                {
                    if (g != null)
                    {
                        ((IDisposable) g).Dispose();
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// The page being filled. EndPage leaves it set, and the next BeginPage replaces it.
    /// </summary>
    private PageBox currentPage;
    private SectionBlock currentSection;
    private Series currentSeries;
    private SeriesPoint currentPoint;
    private FrameBlock currentFrame;
    private PathShape2 currentParagraph;
    /// <summary>
    /// The most recent paragraph, kept after Fill so Apply can set its height.
    /// </summary>
    private PathShape2 lastParagraph;
    /// <summary>
    /// The most recently closed series. Clear4 sets it; Append2 and AppendPath clear it when no
    /// series is open.
    /// </summary>
    private Series lastSeries;
    private ItemList6 pageList;
    /// <summary>
    /// Counts rendered regions; Merge increments it before each image, so image order starts at 1
    /// after StartDocument.
    /// </summary>
    private int imageCount;
    /// <summary>
    /// Counts BeginPage calls and selects the link rectangles for AddImage; StartDocument does not
    /// reset it.
    /// </summary>
    private int pageCount;
    private Stack<SectionBlock> sectionStack = new Stack<SectionBlock>();
    private Stack<SeriesPoint> pointStack = new Stack<SeriesPoint>();
    private Stack<Series> seriesStack = new Stack<Series>();
    /// <summary>
    /// Multiplier applied to all incoming coordinates, set per page by FitToMaxSize.
    /// </summary>
    private float scaleFactor = 1.0f;
    private RenderOptions3 options = null;
    private ActionReader currentAction;
    private IDictionary<int, IDictionary<ActionReader, RectangleF>> links;
    /// <summary>
    /// True when the font last used has already had its baseline enlargement applied.
    /// </summary>
    private bool baseLineScaled;
    private StyledFont lastFont;
    private bool extractLinks = false;

    internal RichTextRenderer(RenderOptions3 config)
    {
        // The options are read by EndPage and Merge, so they must be set before either call.
        options = config;
    }

    internal void StartDocument()
    {
        pageList = new ItemList6();
        imageCount = 0;
    }

    internal void WriteDocument(System.IO.Stream outputStream)
    {
        // The collected pages are handed as a visitor target to an XslTransformWriter, which
        // writes them to the stream together with the options.
        pageList
            .Accept(new  XslTransformWriter(outputStream,
                                                  options));
    }

    /// <summary>
    /// Caps the longer side at 1584 and scales the other to keep the aspect ratio. scaleFactor
    /// becomes 1584 / longer side, and every later coordinate is multiplied by it. Example: 3168 x
    /// 1584 gives ratio 0.5, scaleFactor 0.5, result 1584 x 792. If both sides are within 1584,
    /// scaleFactor is reset to 1.
    /// </summary>
    private void FitToMaxSize(ref float width, ref float height)
    {
        if (height <= 1584 && width <= 1584)
        {
            scaleFactor = 1;
            return;
        }

        float ratio = 1;

        // When the sides are equal, the else branch caps both: a 2000 x 2000 page gets scaleFactor
        // 0.792 and becomes 1584 x 1584.
        if (width > height)
        {
            ratio = height/width;
            scaleFactor = 1584/width;
            width = 1584f;
            height = 1584*ratio;
        }
        else
        {
            ratio = width/height;
            scaleFactor = 1584/height;
            height = 1584f;    
            width = 1584*ratio;
        }
    }

    public override void Dispose()
    {
    }

    public override void AddLabel(LabelShape buffer)
    {
    }

    public override void Finish()
    {
    }
}

/// <summary>
/// Wraps one parser made by the parser factory in the parameters' context; the three constructors
/// differ only in the source passed to it: a stream, a path, or neither.
/// </summary>
internal sealed class DocumentLoader3
{
    private ScriptParser parser;

    public DocumentLoader3(Stream stream, GraphicElement3 replaceTemplate, Document7 parameters)
    {
        parser = parameters.GetContext().GetParserFactory().CreateParser(stream, replaceTemplate, parameters);
    }

    public DocumentLoader3(string path, GraphicElement3 replaceTemplate, Document7 parameters)
    {
        parser = parameters.GetContext().GetParserFactory().CreateParser(path, replaceTemplate, parameters);
    }

    public DocumentLoader3(GraphicElement3 replaceTemplate, Document7 parameters)
    {
        parser = parameters.GetContext().GetParserFactory().CreateParser(replaceTemplate, parameters);
    }

    public LoadedResult LoadResult()
    {
        // Each call runs the same parser again.
        return parser.Execute();
    }

    public static void RunFile (string path, Document7 parameters)
    {
        // Sets the run-only flag on the parameters, then runs a new parser for the path with no
        // template and discards the result.
        parameters.SetRunOnly(true);
        parameters.GetContext().GetParserFactory().CreateParser(path, null, parameters).Execute();
    }

    internal void DispatchEvent(PendingState stream)
    {
        // Invokes the engine with the resource stream and a looked-up name, passing this loader
        // and the given state as the two arguments.
        ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), StringTable5.Lookup(-844728292), new  object[] {this, stream}
                                                                 );
    }

    internal long GetDataLength()
    {
        // Returns the parser's tick count.
        return parser.GetTicks();
    }
}

/// <summary>
/// Maps each LabelId to a string by its integer value, using an 18-entry table filled once in the
/// static constructor; values outside 0 to 17 throw IndexOutOfRangeException.
/// </summary>
internal sealed class LocalizedText
{
    public static string GetText (LabelId align)
    {
        return texts[(int)align];
    }
    
    static LocalizedText()
    {
        texts = new[]
        {
            StringTable5.Lookup(
                -844202876), StringTable5.Lookup(-844202850), StringTable5.Lookup(-844202826), StringTable5.Lookup(-844202660),
            StringTable5.Lookup(-844202637),
            StringTable5.Lookup(-844202739), StringTable5.Lookup(-844202711), StringTable5.Lookup(-844202552), StringTable5.Lookup(-844202517),
            StringTable5.Lookup(-844202605),
            StringTable5.Lookup(-844202583), StringTable5.Lookup(-844202412), StringTable5.Lookup(-844202385), StringTable5.Lookup(-844202492),
            StringTable5.Lookup(-844202449),
            StringTable5.Lookup(-844202273), StringTable5.Lookup(-844202353), StringTable5.Lookup(-844202325)
        };
    }

    private static string[] texts;
}

/// <summary>
/// Describes an enabled toggle option whose default value is Registry6.Defaults.DefaultFlag.
/// </summary>
internal sealed class OptionDescriptor : Descriptor2
{
    public override string GetDisplayName()
    {
        return StringTable5.Lookup(-844955362);
    }

    public override ValueKind3 GetValueKind()
    {
        return ValueKind3.Toggle;
    }

    public override bool IsEnabled()
    {
        return true;
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.DefaultFlag;
    }
}

/// <summary>
/// Describes a keyword-list option that reports itself as disabled; its 13 named values map
/// looked-up strings to keywords, and the default is the first entry's keyword.
/// </summary>
internal sealed class NamedValueRegistry : ColorKeywordBase
{
    public override string GetDisplayName()
    {
        return StringTable5.Lookup(-844724821);
    }

    public override ValueKind3 GetValueKind()
    {
        return ValueKind3.KeywordList;
    }

    public override bool IsEnabled()
    {
        return false;
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.Keyword1;
    }

    public override Registry2<CssValue> GetNamedValues()
    {
        return namedValues;
    }

    static NamedValueRegistry()
    {
        namedValues = new Registry2<CssValue>();
        namedValues.Add(StringTable5.Lookup(-844740210), Registry6.Defaults.Keyword1);
        namedValues.Add(StringTable5.Lookup(-844988638), Registry6.Defaults.Keyword2);
        namedValues.Add(StringTable5.Lookup(-844724744), Registry6.Defaults.Keyword3);
        namedValues.Add(StringTable5.Lookup(-844729412), Registry6.Defaults.Keyword4);
        namedValues.Add(StringTable5.Lookup(-844736838), Registry6.Defaults.Keyword5);
        namedValues.Add(StringTable5.Lookup(-844726658), Registry6.Defaults.Keyword6);
        namedValues.Add(StringTable5.Lookup(-844986811), Registry6.Defaults.Keyword7);
        namedValues.Add(StringTable5.Lookup(-844986807), Registry6.Defaults.Keyword8);
        namedValues.Add(StringTable5.Lookup(-844725359), Registry6.Defaults.Keyword9);
        namedValues.Add(StringTable5.Lookup(-845016950), Registry6.Defaults.Keyword10);
        namedValues.Add(StringTable5.Lookup(-844986787), Registry6.Defaults.Keyword11);
        namedValues.Add(StringTable5.Lookup(-844986772), Registry6.Defaults.Keyword12);
        namedValues.Add(StringTable5.Lookup(-844986759), Registry6.Defaults.Keyword13);
    }

    private static Registry2<CssValue> namedValues;
}

internal sealed class ElementEvaluator : Evaluator
{
    /// <summary>
    /// Builds the reference key from the name; the constructor body then replaces it with a key
    /// built from Source's name.
    /// </summary>
    public ElementEvaluator(ExpressionSource font)
        : this(font, new ValueBase2.ReferenceKey(font.GetName()))
    {
        key = new ValueBase2.ReferenceKey(((ExpressionSource)Source).GetName());
    }

    public ElementEvaluator(ExpressionSource font, ValueBase2.ReferenceKey mapInfo)
        : base(font)
    {
        key = mapInfo;
    }

    internal ValueBase2.ReferenceKey GetElementInfo()
    {
        return key;
    }

    /// <summary>
    /// True when the key's name is the Placeholder or Unset built-in.
    /// </summary>
    internal bool IsPlaceholder()
    {
        var kcod = key.Name;
        return kcod == BuiltinKind.Placeholder || kcod == BuiltinKind.Unset;
    }

    protected override object EvaluateValue(PageContext2 args)
    {
        // Looks the key up in the document scope, falling back to Value2.Undefined, then wraps the
        // result through the factory with the key's display name and the strict flag.
        var mapResult = args.document;
        var values = mapResult.GetScope().Values;
        var wprf = ConfigFlags.IsStrict();
        Value2 value;
        if (TypeResolver.TryResolve(values, key, out ValueBase2 resolved))
            value = resolved;
        else
            value = Value2.Undefined;
        var font = mapResult.Factory.Create(value, key.DisplayName, wprf, null);
        return font;
    }

    public override Value2 Evaluate(PageContext2 ab)
    {
        // The canvas is set to this evaluator's source before anything else, including the early
        // return for a preset undefined value.
        ab.SetCanvas(Source);
        var mapInfo = GetElementInfo();
        if (mapInfo.UndefinedValue != null)
            return mapInfo.UndefinedValue;
        
        var wprf = ConfigFlags.IsStrict();
        var result = ab.document;
        // A resolved key with no value produces a warning and a null return. An unresolved key
        // gets an undefined value created and registered, and that registered value is returned.
        if (TypeResolver.TryResolveValue(result.GetScope().Values, mapInfo, wprf, out var iAcc, out var trk))
        {
            if (trk == null)
                ReportUnresolved(result);
        }
        else
        {
            var font = result.Factory.Create(Value2.Undefined, mapInfo.DisplayName, wprf, null);
            trk = result.Register(font, true);
        }
        // A ReferenceValue is resolved before it is handed back.
        if (trk is ReferenceValue buyu)
            buyu.Resolve();
        return trk;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ReportUnresolved(ExecutionContext mapResult)
    {
        Diagnostics2.Warn(mapResult.GetLocation(),
            string.Format(StringTable5.Lookup(-843793193), key.Name.Text));
    }

    private readonly ValueBase2.ReferenceKey key;
}

/// <summary>
/// Holds what ParseNode reads from one XML node: an array of records, one parsed value and a kind.
/// </summary>
internal sealed class NodeContentReader
{
    private ValueRecord[] items;

    internal ValueRecord[] GetItems()
    {
        return items;
    }

    internal void SetItems(ValueRecord[] value)
    {
        items = value;
    }

    private object value;

    internal object GetValue()
    {
        return value;
    }

    internal void SetValue(object value)
    {
        this.value = value;
    }

    private ItemKind3 kind;

    internal ItemKind3 GetKind()
    {
        return kind;
    }

    internal void SetKind(ItemKind3 value)
    {
        kind = value;
    }

    internal static NodeContentReader ParseNode(System.Xml.XmlNode node)
    {
        // Children are read before attributes, so the kind is set after the items and value.
        NodeContentReader entity = new NodeContentReader();
        ReadChildren(node, entity);
        ReadAttributes(node, entity);
        return entity;
    }
    
    private static void ReadChildren(System.Xml.XmlNode node, NodeContentReader entity)
    {
        foreach (System.Xml.XmlNode childNode in node.ChildNodes)
        {
            // Child names are compared case-insensitively with looked-up strings. Unmatched
            // children are ignored, and when several value-bearing children match, the last one
            // read sets the value.
            if (childNode.LocalName.Equals(StringTable5.Lookup(-844457256), System.StringComparison.OrdinalIgnoreCase))
            {
                // The array has one slot per child node of the matching child, each filled by
                // ValueRecord.Parse.
                ValueRecord[] elements = new ValueRecord[childNode.ChildNodes.Count];
                for (int i = 0; i < childNode.ChildNodes.Count; i++)
                {
                    System.Xml.XmlNode graphicsNode = childNode.ChildNodes[i];
                    elements[i] = ValueRecord.Parse(graphicsNode);
                }
                entity.SetItems(elements);
            }
            else if (childNode.LocalName.Equals(StringTable5.Lookup(-844457237), System.StringComparison.OrdinalIgnoreCase))
                entity.SetValue(TextParser.Parse(childNode));
            else if (childNode.LocalName.Equals(StringTable5.Lookup(-844457232), System.StringComparison.OrdinalIgnoreCase))
                entity.SetValue(ParagraphParser.Parse(childNode));
            else if (childNode.LocalName.Equals(StringTable5.Lookup(-844187728), System.StringComparison.OrdinalIgnoreCase))
                entity.SetValue(ElementInfo.Parse(childNode));
            else if (childNode.LocalName.Equals(StringTable5.Lookup(-844187732), System.StringComparison.OrdinalIgnoreCase))
                entity.SetValue(ShapeParser.Parse(childNode));
            else if (childNode.LocalName.Equals(StringTable5.Lookup(-845039258), System.StringComparison.OrdinalIgnoreCase))
                entity.SetValue(FieldParser.Parse(childNode));
        }
    }
    
    private static void ReadKind(NodeContentReader entity, System.Xml.XmlAttribute attribute)
    {
        // Attribute values are matched case-insensitively; an unmatched value leaves the kind
        // unchanged.
        if (attribute.Value.Equals(StringTable5.Lookup(-844308472), System.StringComparison.OrdinalIgnoreCase))
        {
            entity.SetKind(ItemKind3.Normal);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844189519), System.StringComparison.OrdinalIgnoreCase))
        {
            entity.SetKind(ItemKind3.Alternate);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844457340), System.StringComparison.OrdinalIgnoreCase))
        {
            entity.SetKind(ItemKind3.Custom);
        }
    }
    private static void ReadAttributes(System.Xml.XmlNode node, NodeContentReader entity)
    {
        foreach (System.Xml.XmlAttribute attribute in node.Attributes)
        {
            // Only attributes whose local name matches the looked-up string are passed to
            // ReadKind; if several match, the last matching value wins.
            if (!attribute.LocalName.Equals(StringTable5.Lookup(-845006268), System.StringComparison.OrdinalIgnoreCase))
                continue;
            ReadKind(entity, attribute);
        }
    }
}
