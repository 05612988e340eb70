/*
 * Records drawing callbacks as a scaled page model and writes the collected pages into a package
 * archive that is saved to the output stream. Each OnBeginPage creates a PageLinks page, shrinking
 * sizes larger than 1584 units and keeping that factor in scale for every later coordinate.
 * Layout, paragraph, batch and cell calls open and close nested objects through the stacks,
 * attaching each one to its parent or to the page. Label turns text into runs, and Merge
 * rasterizes metafile regions into JPEG images. OnEndPage queues the finished page in the layout
 * state, which Render's WriteDocument later passes to the builder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.IO;
using System.Globalization;

internal partial class DocumentRenderer2 : GraphicsRecorder
{
    private PageLinks page;
    private Paragraph paragraph;
    private ItemBatch batch;
    private CellSource cell;
    private FloatingShape shape;
    private EmptyParagraph layout;
    private EmptyParagraph lastLayout;
    private ItemBatch lastBatch;
    private LayoutState3 state;
    private ConversionContext context;
    /// <summary>
    /// Counts rasterized blocks; Merge increments it before each bitmap and AddImage stores it as
    /// the image's SortKey, so later images get higher keys.
    /// </summary>
    private int imageIndex;
    private bool paragraphClosed;
    /// <summary>
    /// Cap on the extra top spacing: when half of a TopMargin value is above it, Apply subtracts
    /// this amount once more.
    /// </summary>
    private float spacingLimit = 2f;
    private Stream stream;
    /// <summary>
    /// Holds outer paragraphs while a paragraph is open inside a cell; Begin pops them back in
    /// reverse order.
    /// </summary>
    private Stack<Paragraph> paragraphStack = new Stack<Paragraph>();
    private Stack<CellSource> cellStack = new Stack<CellSource>();
    private Stack<ItemBatch> batchStack = new Stack<ItemBatch>();
    /// <summary>
    /// Factor from FitPage, 1 unless the page was shrunk; every incoming coordinate and size is
    /// multiplied by it.
    /// </summary>
    private float scale = 1f;
    private ActionReader reader;
    /// <summary>
    /// True once a superscript or subscript size has already been enlarged for the current font on
    /// the current line, so it is not enlarged again.
    /// </summary>
    private bool scriptSized;
    private StyledFont lastFont;
    /// <summary>
    /// Set by Label when the previous text contained the looked-up line-end string; the next Label
    /// copies it into startsLine.
    /// </summary>
    private bool pendingBreak = true;
    private bool startsLine;

    internal DocumentRenderer2(ConversionContext doc, Stream stream)
    {
        this.stream = stream;
        this.context = doc;
    }

    public ConversionContext GetDocument()
    {
        return this.context;
    }

    protected Stream GetStream()
    {
        return this.stream;
    }

    /// <summary>
    /// Must run before Render, because WriteDocument calls into the state created here.
    /// </summary>
    public virtual void Initialize()
    {
        this.state = new LayoutState3();
        this.imageIndex = 0;
    }

    /// <summary>
    /// Drops references to the previous page's objects and empties the nesting stacks before a new
    /// render.
    /// </summary>
    private void ClearMembers()
    {
        this.page = null;
        this.paragraph = null;
        this.batch = null;
        this.cell = null;
        this.shape = null;
        this.layout = null;
        this.lastLayout = null;
        this.lastBatch = null;

        this.paragraphStack.Clear();
        this.paragraphStack = null;
        this.cellStack.Clear();
        this.cellStack = null;
        this.batchStack.Clear();
        this.batchStack = null;
    }

    protected Document8 BuildRenderContext(PackageArchive archive)
    {
        // The archive is opened with the provider's stream before the document reads it through
        // eaqo.
        archive.Open(StreamProvider2.cmmo().cmmn());

        Document8 document = new Document8(this.context);
        document.eaqo(archive);

        return document;
    }

    /// <summary>
    /// Resets members, builds the document over a fresh archive, writes it and saves the archive
    /// into the stream given to the constructor.
    /// </summary>
    public virtual RenderResult Render()
    {
        this.ClearMembers();

        PackageArchive archive = new PackageArchive();
        Document8 document = this.BuildRenderContext(archive);

        RenderResult result = new RenderResult();

        this.WriteDocument(result, document, archive);
        archive.Save(this.stream);
        // Rewinds only a non-empty stream, so callers read the saved package from its start.
        if (this.stream.Length > 0)
        {
            this.stream.Seek(0, SeekOrigin.Begin);
        }

        return result;
    }

    /// <summary>
    /// Passes the result and then a builder over document and archive to the state, timing the
    /// builder step for the trace log, then finalizes the document and archive output.
    /// </summary>
    private void WriteDocument(RenderResult result, Document8 document, PackageArchive archive)
    {
        this.state.__n8d45fdb1f73ef778fcb18512(result);
        Stopwatch s = new Stopwatch();
        s.Start();
        TraceLog.Write(StringTable5.Lookup(-843772652), this);
        BuilderContext builder = new BuilderContext(document, archive);
        this.state.__n8d45fdb1f73ef778fcb18512(builder);
        s.Stop();
        TraceLog.Write(string.Format(StringTable5.Lookup(-843772622), s.Elapsed.TotalSeconds.ToString()), this);
        document.eaqp(result);
        archive.ComposeOutput();
        document.eaqt(archive, true);
    }

    public override void OnLayerBegun()
    {
    }

    public override void OnPage()
    {
    }

    /// <summary>
    /// Scales a page so that neither side exceeds 1584 while keeping its aspect ratio, and stores
    /// the factor in scale. Example: w=2000, h=1000 gives ratio 0.5, scale 0.792, w=1584, h=792.
    /// Pages within the limit keep scale 1.
    /// </summary>
    private void FitPage(ref float w, ref float h)
    {
        scale = 1f;
        if (h <= 1584f && w <= 1584f)
            return;
        float wh = 1f;
        if (w > h)
        {
            wh = h / w;
            scale = 1584f / w;
            w = 1584f;
            h = 1584f * wh;
        }
        else
        {
            wh = w / h;
            scale = 1584f / h;
            h = 1584f;
            w = 1584f * wh;
        }
    }

    public override void OnBeginPage(float width, float height)
    {
        this.FitPage(ref width, ref height);

        this.page = new PageLinks();
        this.page.edyx(width);
        this.page.edyz(height);
    }

    public override void OnBeginPage(float width, float height, AttributeSet mapProp)
    {
        this.FitPage(ref width, ref height);

        this.page = new PageLinks();
        this.page.edyx(width);
        this.page.edyz(height);

        // In the main text story the margins are left unset and only the page size is recorded.
        if (this.context.afwg().bsdq() == StoryType.MainText)
        {
            return;
        }

        // Margins arrive unscaled and are multiplied by scale to match the fitted page size.
        this.page.edzb((float)mapProp[PropertyKey.LeftMargin] * this.scale);
        this.page.edzd((float)mapProp[PropertyKey.RightMargin] * this.scale);
        if (this.page.edzc() > 5f)
        {
            this.page.edzd(5f);
        }
        this.page.edzf((float)mapProp[PropertyKey.TopMargin] * this.scale);
        this.page.edzh(0f);
    }

    public override void OnEndPage()
    {
        // Shape layouts are reconciled with link areas only when overlap handling is enabled.
        if (this.GetDocument().afwg().bsdm.dknu() != OverlapMode.None)
            this.Trace();

        this.RegisterSection(this.page);

        // No page event is sent when there is no afwj target or the output format is DocX.
        if (this.context.afwj() == null
            || this.context.afwh() == Aspose.Doc.wordcore.DocFormat.DocX)
            return;

        this.context.afwj().__nb8b1b685d5153caceda66d4f(new PageEvent(1, 0, PageEvent.BreakKind.None));
    }

    internal virtual void RegisterSection(PageLinks section)
    {
        Queue<PageLinks> queue = this.state.cmvb();
        queue.Enqueue(section);
    }

    /// <summary>
    /// Starts a plain layout with four scaled values; a stale lastBatch is dropped when no batch is
    /// open, so Apply's top spacing then goes to this layout.
    /// </summary>
    public override void Append2(float width1, float height1, float width2, float height2)
    {
        if (this.lastBatch != null && this.batch == null)
            this.lastBatch = null;

        EmptyParagraph attr = new EmptyParagraph();

        attr.feuq(width1 * this.scale);
        attr.feuu(height1 * this.scale);
        attr.feuw(width2 * this.scale);
        attr.feuy(height2 * this.scale);

        this.layout = attr;
        this.lastLayout = this.layout;
    }

    /// <summary>
    /// Builds a layout from whichever paragraph properties are present; absent keys leave the
    /// EmptyParagraph defaults. It becomes both the current and last layout, and is attached to the
    /// open shape if there is one.
    /// </summary>
    public override void AppendPath(AttributeSet mapProp)
    {
        this.pendingBreak = true;
        if (this.lastBatch != null)
            if (this.batch == null)
                this.lastBatch = null;

        EmptyParagraph attr = new EmptyParagraph();

        if (mapProp.dtcd(PropertyKey.TabPosition))
            attr.feva((float)mapProp[PropertyKey.TabPosition] * this.scale);
        if (mapProp.dtcd(PropertyKey.ListTextPosition))
            attr.fevc((float)mapProp[PropertyKey.ListTextPosition] * this.scale);
        if (mapProp.dtcd(PropertyKey.LineInterval))
            attr.feve((float)mapProp[PropertyKey.LineInterval] * this.scale);
        if (mapProp.dtcd(PropertyKey.FirstLineHeight))
            attr.feui = (float)mapProp[PropertyKey.FirstLineHeight] * this.scale;

        // The value comes from page.edyw(), which Merge also uses as the page width, minus the
        // right margin plus 5.1, all scaled. Example: width 600, margin 50, scale 1 gives 544.9.
        if (mapProp.dtcd(PropertyKey.RightMargin))
            attr.feuu(this.page.edyw() - ((float)mapProp[PropertyKey.RightMargin] + 5.1f) * this.scale);
        if (mapProp.dtcd(PropertyKey.LeftMargin))
            attr.feuq((float)mapProp[PropertyKey.LeftMargin] * this.scale);
        if (mapProp.dtcd(PropertyKey.FirstLineLeftMargin))
            attr.feus((float)mapProp[PropertyKey.FirstLineLeftMargin] * this.scale);
        if (mapProp.dtcd(PropertyKey.TopMargin))
            attr.feuw((float)mapProp[PropertyKey.TopMargin] * this.scale);
        if (mapProp.dtcd(PropertyKey.BottomMargin))
            attr.feuy((float)mapProp[PropertyKey.BottomMargin] * this.scale);
        if (mapProp.dtcd(PropertyKey.TabsPositions))
        {
            List<float[]> array = (List<float[]>)mapProp[PropertyKey.TabsPositions];
            foreach (float[] tab in array)
            {
                // Outside cells and shapes the first tab value is scaled and made relative to
                // page.edza(); inside either, the second value is used scaled; the third is passed
                // unchanged.
                attr.feuo(this.cell == null && this.shape == null ? tab[0] * this.scale - this.page.edza() : tab[1] * this.scale, tab[2]);
            }
        }
        if (mapProp.dtcd(PropertyKey.HorizontalAlignment))
        {
            attr.fevg((Alignment)mapProp[PropertyKey.HorizontalAlignment]);
        }

        this.layout = attr;
        if (this.shape != null)
        {
            this.shape.auhj().Add(this.layout);
        }
        this.lastLayout = this.layout;
    }

    /// <summary>
    /// Ends the current layout; text added afterwards without a new layout has none to attach to.
    /// </summary>
    public override void Fill()
    {
        this.layout = null;
    }

    /// <summary>
    /// The rectangle is scaled into page units; the shape stays current until Flatten adds it to
    /// the page.
    /// </summary>
    public override void AddRectangle(RectangleF shapeRect)
    {
        FloatingShape image = new FloatingShape(new RectangleF(
            shapeRect.X * this.scale, shapeRect.Y * this.scale,
            shapeRect.Width * this.scale, shapeRect.Height * this.scale));
        this.shape = image;
    }

    public override void Flatten()
    {
        if (this.shape == null) return;
        this.page.edyv().Add(this.shape);
        this.shape = null;
    }

    /// <summary>
    /// Adds scaled top margin to the previous batch if one is tracked, else to the last layout,
    /// then opens a new paragraph. Example: v=10 exceeds 2*spacingLimit, so a batch grows by 10 and
    /// then shrinks by 2, net 8; v=3 adds the full 3.
    /// </summary>
    public override void Apply(AttributeSet mapProp)
    {
        if (mapProp.dtcd(PropertyKey.TopMargin))
        {
            float v = (float)mapProp[PropertyKey.TopMargin] * this.scale;
            if (this.lastBatch != null)
            {
                this.lastBatch.SetItemSize(this.lastBatch.GetItemSize() + v);
                if ((v * 0.5) > spacingLimit)
                    this.lastBatch.SetItemSize(this.lastBatch.GetItemSize() - spacingLimit);
            }
            else if (this.lastLayout != null)
            {
                this.lastLayout.feuy(v);
                // feuy is called a second time here, with feux() minus spacingLimit.
                if ((v * 0.5) > spacingLimit)
                    this.lastLayout.feuy(this.lastLayout.feux() - spacingLimit);
            }
        }

        Paragraph para = new Paragraph();

        // Inside a cell the outer paragraph is saved so Begin can restore it, and the new
        // paragraph is flagged through dvxz.
        if (this.cell != null)
        {
            this.paragraphStack.Push(this.paragraph);
            para.dvxz(true);
        }

        this.paragraph = para;
    }

    /// <summary>
    /// Closes the paragraph opened by Apply: inside a cell it joins the cell's list and the outer
    /// paragraph returns; otherwise it goes onto the page and paragraphClosed is set.
    /// </summary>
    public override void Begin()
    {
        if (this.paragraphStack.Count > 0 && this.cell != null)
        {
            this.cell.fijf().Add(this.paragraph);
            this.paragraph = this.paragraphStack.Pop();
            return;
        }

        this.page.edyv().Add(this.paragraph);
        this.paragraph = null;

        this.paragraphClosed = true;
    }

    /// <summary>
    /// Opens a batch whose item size is the scaled offset, saving any open batch so Clear4 can
    /// restore it.
    /// </summary>
    public override void OnBeginHeading(float offset, AttributeSet mapProp)
    {
        ItemBatch line = new ItemBatch();
        if (this.batchStack != null)
            this.batchStack.Push(this.batch);
        line.SetItemSize(offset * scale);
        this.batch = line;
    }

    /// <summary>
    /// Closes the current batch: it becomes lastBatch for Apply's spacing, is added to the open
    /// paragraph if any, and the enclosing batch is restored or cleared.
    /// </summary>
    public override void Clear4()
    {
        this.lastBatch = this.batch;
        if (this.paragraph != null)
        {
            this.paragraph.dvxx().Add(this.batch);
        }
        if (this.batchStack.Count > 0)
        {
            this.batch = this.batchStack.Pop();
            return;
        }
        this.batch = null;
    }

    /// <summary>
    /// While set, AppendText creates StyledRun objects tied to this reader instead of plain runs.
    /// </summary>
    public override void SetReader(ActionReader actionReader)
    {
        this.reader = actionReader;
    }

    public override void Transform()
    {
        this.reader = null;
    }

    /// <summary>
    /// Opens a cell with a scaled offset and flag, pushing any open cell; Rotate closes it in the
    /// reverse order.
    /// </summary>
    public override void Scale(float offset, AttributeSet mapProp, bool hp)
    {
        CellSource tabStop = new CellSource();
        if (this.cell != null)
            this.cellStack.Push(this.cell);
        tabStop.fijd(offset * scale);
        tabStop.fije(hp);
        this.cell = tabStop;
    }

    /// <summary>
    /// The closed cell goes into the current batch's items when a batch is open, and the enclosing
    /// cell becomes current again.
    /// </summary>
    public override void Rotate()
    {
        if (this.batch != null)
            this.batch.GetItems().Add(this.cell);
        if (this.cellStack.Count > 0)
        {
            this.cell = this.cellStack.Pop();
            return;
        }
        this.cell = null;
    }

    /// <summary>
    /// Splits text into bidirectional runs and appends one styled run per piece to the given
    /// layout, preceded by a hyperlink run when one is detected.
    /// </summary>
    private void AppendText(string text, StyledFont fontInfo, string name, float size, bool isBold, bool isItalic, Color color, EmptyParagraph link, AttributeSet mapProp)
    {
        FormattedTextRun te;
        // Text inside cells has the looked-up string removed before splitting.
        if (this.cell != null)
            text = text.Replace(StringTable5.Lookup(-844753817), String.Empty);
        float ssh = 0f;
        if (mapProp.dtcd(PropertyKey.LetterSpacing))
            ssh = (float)mapProp[PropertyKey.LetterSpacing];
        foreach (BidiUtil.BidiRun fragmentInfo in BidiUtil.SplitRuns(text))
        {
            if (this.reader != null)
                te = new StyledRun(reader);
            else
                te = new FormattedTextRun();

            te.SetText(fragmentInfo.GetText());
            // The piece's right-to-left flag is what is passed to SetUnderline, and IsUnderline
            // reads it back below.
            te.SetUnderline(fragmentInfo.IsRtl());
            te.SetFontSize(ssh);

            // A piece not flagged this way is set bold when any character is a control character
            // or above 127.
            if (!te.IsUnderline())
                foreach (char c in fragmentInfo.GetText())
                    if (c < ' ' || c > 127)
                    {
                        te.SetBold(true);
                        break;
                    }

            if (fontInfo != null)
                size = fontInfo.Size();

            // The enlargement guard is reset at the start of a line or when the font object
            // changes.
            if (this.startsLine || !ReferenceEquals(this.lastFont, fontInfo))
            {
                this.scriptSized = false;
            }

            if (mapProp.dtcd(PropertyKey.Superscript))
            {
                switch ((ScriptLevel)mapProp[PropertyKey.Superscript])
                {
                    case ScriptLevel.Superscript:
                        te.SetKind(FormattedTextRun.CIssTypes.Superscript);
                        // A superscript or subscript size is multiplied by 1.5 and rounded to the
                        // nearest half. Example: 10 gives round(30)/2 = 15; 7.3 gives
                        // round(21.9)/2 = 11. The guard stays set only with a shared font, whose
                        // size is updated below, so later runs on that font are not enlarged
                        // twice.
                        size = scriptSized ? size : (float)Math.Round(size * 1.5f * 2f) / 2f;
                        scriptSized = fontInfo != null;
                        break;
                    case ScriptLevel.Subscript:
                        te.SetKind(FormattedTextRun.CIssTypes.Subscript);
                        size = scriptSized ? size : (float)Math.Round(size * 1.5f * 2f) / 2f;
                        scriptSized = fontInfo != null;
                        break;
                    case ScriptLevel.Regular:
                        te.SetKind(FormattedTextRun.CIssTypes.Normal);
                        scriptSized = false;
                        break;
                }
            }

            this.lastFont = fontInfo;
            // Without a font object, name, scaled size, bold and italic go on the run's metrics;
            // with one, the run takes the font as parent and the possibly enlarged size is written
            // back to that font.
            if (fontInfo == null)
            {
                te.GetMetrics().dzsp(name);
                te.GetMetrics().dzsr(size * this.scale);
                te.GetMetrics().dzst(isBold);
                te.GetMetrics().dzsv(isItalic);
            }
            else
            {
                te.SetParent(fontInfo);
                fontInfo.SetSize(size);

                if (mapProp.dtcd(PropertyKey.Width))
                    te.SetBaseline((float)mapProp[PropertyKey.Width]);
            }
            te.SetTextColor(color);

            // Hyperlink detection runs only for line-starting text outside shapes in Doc format;
            // ehtm may rewrite the text, and the link run is added ahead of the text run.
            if (this.shape == null && this.context.afwh() == Aspose.Doc.wordcore.DocFormat.Doc && !String.IsNullOrEmpty(te.GetText()) && this.startsLine)
            {
                string url = te.GetText();
                Hyperlink3 nl = Hyperlink3.ehtm(ref url);
                if (nl != null)
                {
                    te.SetText(url);
                    nl.SetParent(fontInfo);
                    nl.SetTextColor(color);
                    link.fevh().Add(nl);
                }
            }

            link.fevh().Add(te);
        }
    }

    /// <summary>
    /// Routes text: outside shapes and when it does not begin with a carriage return it goes to
    /// cell or flow handling; otherwise it is appended to the current layout, which is added to the
    /// page when no shape is open.
    /// </summary>
    private void AddText(string text, StyledFont font_info, string name, float size, bool isBold, bool isItalic, Color color, AttributeSet mapProp)
    {
        if (this.shape == null && text.IndexOf('\r') != 0)
        {
            if (this.cell != null)
            {
                this.AddCellText(text, font_info, name, size, isBold, isItalic, color, mapProp);
            }
            else
            {
                this.AddFlowText(text, font_info, name, size, isBold, isItalic, color, mapProp);
            }
        }
        else
        {
            this.AppendText(text, font_info, name, size, isBold, isItalic, color, this.layout, mapProp);
            if (this.shape == null)
                this.page.edyv().Add(this.layout);
        }
        this.paragraphClosed = false;
    }

    /// <summary>
    /// Splits cell text on carriage returns and gives each piece its own layout copy in the cell.
    /// Example: "ab\rcd" gives "ab" and "cd"; the first piece continues the cell's last layout when
    /// that one was derived from the current layout.
    /// </summary>
    private void AddCellText(string text, StyledFont font_info, string name, float size, bool isBold, bool isItalic, Color color, AttributeSet mapProp)
    {
        string[] ss = text.Split(new char[] { '\r' });
        for (int i = 0; i < ss.Length; i++)
        {
            if (i == 0 && cell.fijf().Count > 0)
            {
                EmptyParagraph prev = cell.fijf()[cell.fijf().Count - 1] as EmptyParagraph;
                if (prev != null && ReferenceEquals(prev.feuf, this.layout))
                {
                    this.AppendText(ss[i], font_info, name, size, isBold, isItalic, color, prev, mapProp);
                    continue;
                }
            }

            var link = new EmptyParagraph(this.layout);
            // Every piece but the last has feuy set to 0, and every piece after the first has feuw
            // set to 0, so only the outer ends keep the layout's values.
            if (i != ss.Length - 1)
                link.feuy(0f);
            if (i == 0)
            {
                // For the first piece the size comes from the font's Height, and feve takes the
                // layout's first-line value.
                if (font_info != null)
                    size = font_info.Height();

                link.feve(this.layout.feui);
            }
            if (i > 0 && ss.Length > 1)
                link.feuw(0f);

            if (this.cell != null)
            {
                // Empty pieces, such as the one after a trailing carriage return, are added as
                // empty runs; others get their carriage return back.
                if (ss[i].Length == 0)
                    this.AppendText(String.Empty, font_info, name, size, isBold, isItalic, color, link, mapProp);
                else
                    this.AppendText(ss[i] + '\r', font_info, name, size, isBold, isItalic, color, link, mapProp);

                this.cell.fijf().Add(link);
            }

            this.lastLayout = link;
        }
    }

    /// <summary>
    /// Label marks whether this text starts a line from the previous call's flag, records the
    /// element ID on the open shape, reads font and colour (black by default) and passes them to
    /// AddText.
    /// </summary>
    public override void Label(string text, AttributeSet mapProp)
    {
        this.startsLine = this.pendingBreak;
        this.pendingBreak = text.Contains(StringTable5.Lookup(-844753817));
        if (this.shape != null)
            if (mapProp.dtcd(PropertyKey.ElementID))
                this.shape.auhi().Add(int.Parse((string)mapProp[PropertyKey.ElementID]));

        StyledFont ft = (StyledFont)mapProp[PropertyKey.Font];

        System.Drawing.Color color = System.Drawing.Color.Black;
        if (mapProp.dtcd(PropertyKey.Color))
        {
            color = (System.Drawing.Color)mapProp[PropertyKey.Color];
        }

        this.AddText(text, ft, string.Empty, 0f, false, false, color, mapProp);
    }

    /// <summary>
    /// Scales location and size, tags the image with the current imageIndex and adds it to the page
    /// items.
    /// </summary>
    internal void AddImage(PointF location, SizeF size, byte[] data, bool hidden, bool selected, bool marked)
    {
        CanvasItem imageAttr = new CanvasItem();

        imageAttr.SetSize(new SizeF(size.Width * scale, size.Height * scale));
        imageAttr.SetData(data);
        imageAttr.SetHidden(hidden);
        imageAttr.SetSelected(selected);
        imageAttr.SetMarked(marked);
        imageAttr.SortKey = imageIndex;
        imageAttr.SetLocation(new PointF(location.X * scale, location.Y * scale));

        this.page.edyv().Add(imageAttr);
    }

    /// <summary>
    /// Rasterizes a metafile group: the whole group is used as one block clipped to the page when
    /// RequiresFullArea says so, else ContentRegionAnalyzer extracts blocks. Page size is divided
    /// by scale back to source units.
    /// </summary>
    public override void Merge(GroupElement2 im, Dictionary<PathElement, int> metafileProps)
    {
        float wu = this.page.edyw() / scale;
        float wv = this.page.edyy() / scale;
        SizeF s = new SizeF(wu, wv);

        List<ContentRegionAnalyzer.ExtractedBlock> serts;
        if (RequiresFullArea(im))
        {
            var d = ClipToPage(im, s);
            serts = new List<ContentRegionAnalyzer.ExtractedBlock>();
            serts.Add(new ContentRegionAnalyzer.ExtractedBlock(im, d));
        }
        else
        {
            serts = new ContentRegionAnalyzer().ExtractRegions(im, s, page);
        }

        PageRenderer5 renderer = new PageRenderer5(null);
        // Pixel factors are the context values divided by 96, used for bitmap size and resolution.
        float k = this.context.afwl() / 96f;
        float kl = this.context.afwn() / 96f;

        foreach (ContentRegionAnalyzer.ExtractedBlock desc in serts)
        {
            // Empty or inverted blocks are skipped without consuming an image index.
            if (desc.GetBounds5().Width <= 0f || desc.GetBounds5().Height <= 0f)
            {
                continue;
            }

            // A margin of 2 units is added to each dimension, half on each side. Example: width
            // 100 with k=1 gives a 102-pixel-wide bitmap.
            float diag = 2f;
            float diag1 = 2f;

            var xc = (int)Math.Ceiling((desc.GetBounds5().Width + diag) * k);
            var yc = (int)Math.Ceiling((desc.GetBounds5().Height + diag1) * kl);

            imageIndex++;
            using (Bitmap bitmap = new Bitmap(xc, yc, PixelFormat.Format32bppArgb))
            {
                bitmap.SetResolution(96f * k, 96f * kl);

                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    renderer.VisitPage(new ResizableBox(page.edyw(), page.edyy()));
                    // The bitmap is filled with the block's colour before the element is drawn
                    // over it.
                    using (SolidBrush brush = new SolidBrush(desc.GetColor()))
                        graphics.FillRectangle(brush, 0f, 0f,
                            bitmap.Width + diag, bitmap.Height + diag1);
                    // The transform scales by 0.75 and shifts the block's top-left, less half the
                    // margin, to the bitmap origin.
                    using (System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(
                        0.75f, 0f,
                        0f, 0.75f,
                        (-desc.GetBounds5().X + diag / 2f) * 0.75f,
                        (-desc.GetBounds5().Y + diag1 / 2f) * 0.75f
                    ))
                        graphics.Transform = matrix;

                    renderer.Render(desc.GetElement(), graphics, bitmap);

                    using (MemoryStream ms = new MemoryStream())
                    {
                        bitmap.Save(ms, ImageFormat.Jpeg);
                        // The image is placed at the block's position less half the margin, with
                        // the enlarged size, so it covers the padded area.
                        this.AddImage(new PointF(desc.GetBounds5().X - diag / 2f, desc.GetBounds5().Y - diag1 / 2f),
                            new SizeF(desc.GetBounds5().Width + diag, desc.GetBounds5().Height + diag1),
                            ms.ToArray(), true, true, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks recursively whether a group must be rasterized as one block: a centred node, a node
    /// whose type is not Emf, or a factor below 1 anywhere in the tree answers true.
    /// </summary>
    private static bool RequiresFullArea(Element4 a)
    {
        AncestorNode node = a as AncestorNode;
        if (node != null)
        {
            if (node.hbqb().HasValue && node.hbqb().Value == Alignment3.Center)
            {
                return true;
            }
            if (node.hbpz() != MetafileType.Emf)
            {
                return true;
            }
            float? factor = node.hbpx();
            if (factor.HasValue && node.hbpx().Value < 1f)
            {
                return true;
            }
        }
        Container3 paras = a as Container3;
        if (paras == null || paras.__n64eb089132e564ee1e3fe61e() <= 0)
        {
            return false;
        }
        for (int i = 0; i < paras.__n64eb089132e564ee1e3fe61e(); i++)
        {
            if (RequiresFullArea(paras[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Intersects the group's bounds with the page. Example: bounds (-10,-10)-(50,50) on a 100x100
    /// page give (0,0)-(50,50). Empty bounds or no overlap yield the whole page.
    /// </summary>
    private static RectangleF ClipToPage(GroupElement2 m, SizeF pageSize)
    {
        RectangleF _f = RectangleF.Empty;
        {
            var bb = new BoundsCalculator4();
            _f = bb.gpga(m);

            if (_f.IsEmpty)
            {
                return RectangleF.FromLTRB(0f, 0f, pageSize.Width, pageSize.Height);
            }

            var l = Math.Max(0f, _f.Left);
            var t = Math.Max(0f, _f.Top);
            var r = Math.Min(pageSize.Width, _f.Right);
            var b = Math.Min(pageSize.Height, _f.Bottom);
            if (r <= l || b <= t)
            {
                return RectangleF.FromLTRB(0f, 0f, pageSize.Width, pageSize.Height);
            }

            return RectangleF.FromLTRB(l, t, r, b);
        }
    }

    /// <summary>
    /// Indexes the page's floating shapes by their rectangles, then for each link area clears the
    /// layouts of shapes fully inside it whose recorded element IDs are all below the area's
    /// edzk().
    /// </summary>
    private void Trace()
    {
        List<SpatialIndex.IndexEntry> lines = new List<SpatialIndex.IndexEntry>();
        FloatingShape image;
        foreach (IAttachable element in this.page.edyv())
        {
            image = element as FloatingShape;
            if (image == null)
                continue;

            lines.Add(new SpatialIndex.IndexEntry(image.auhk(), image));
        }
        SpatialIndex tracer = new SpatialIndex();
        tracer.bypm(new List<SpatialIndex.IndexEntry>(lines));
        foreach (PageLinks.LinkArea tag in this.page.edyu())
        {
            List<object> hss = new List<object>();
            tracer.bypn(tag.edzl(), hss);
            List<FloatingShape> hls = new List<FloatingShape>();
            foreach (FloatingShape sh in hss)
            {
                hls.Add(sh);
            }
            foreach (FloatingShape img in hls)
            {
                // A shape counts as fully inside when its intersection with the area equals its
                // own rectangle.
                if (RectangleF.Intersect(tag.edzl(), img.auhk()).Equals(img.auhk()))
                {
                    bool allow = true;

                    foreach (int m in img.auhi())
                    {
                        if (tag.edzk() <= m)
                        {
                            allow = false;
                            break;
                        }
                    }
                    if (allow)
                    {
                        img.auhj().Clear();
                    }
                }
            }
        }
    }

    public override void Dispose()
    {
    }

    public override void VisitLabel(LabelShape a)
    {
    }

    public override void Finish()
    {
    }
}
