/// <summary>
/// Collects page content from a sequence of drawing callbacks into an object tree and writes it out
/// as a document package. Starting a page creates a section scaled to fit within 1584 on each side.
/// Paragraph, clip, table, row and cell calls then build nested containers, and stacks keep the
/// outer table, row and cell while a nested one is open. Text calls split strings into lines and
/// bidirectional runs and attach them to the current paragraph, cell or clip, while DrawMap renders
/// graphics into JPEG images. Ending a figure queues the section, and WriteDocument runs a metrics
/// pass and a writer pass over the queue, then saves to the output stream and rewinds it.
/// </summary>
internal class DocumentWriter5 : PathRenderer2
{
    private FlowContainer currentSection;
    private ResourceList currentTable;
    private ItemCollection13 currentRow;
    private Channel currentCell;
    private ShapeCollection currentClip;
    private Polyline currentParagraph;
    /// <summary>
    /// Last paragraph built. StrokeWithStyle gives it the spacing that precedes a new table when no
    /// finished row is pending.
    /// </summary>
    private Polyline lastParagraph;
    /// <summary>
    /// Row most recently closed by Reset. StrokeWithStyle adds spacing to it before the next table.
    /// It is cleared as soon as a paragraph starts outside any open row.
    /// </summary>
    private ItemCollection13 lastRow;
    /// <summary>
    /// Created only by Initialize, so Initialize must run before any figure is ended or the
    /// document is written.
    /// </summary>
    private DisposableQueue sectionQueue;
    private DocumentSaveSettings saveSettings;
    private int imageCount;
    /// <summary>
    /// Set when a top-level table is closed and cleared by the next text. It stops AddSectionText
    /// from pulling the first line of a paragraph up.
    /// </summary>
    private bool tableJustClosed;
    private System.IO.Stream outputStream;
    /// <summary>
    /// When set, text formats are built from this key as NodeAcceptor instances rather than plain
    /// TextFormat objects.
    /// </summary>
    private ElementKey fontKey;
    /// <summary>
    /// Records that the shared font's size was already enlarged for superscript or subscript. It
    /// stops a later run from enlarging it again.
    /// </summary>
    private bool scriptSizeApplied;
    private TextFont lastFont;
    /// <summary>
    /// Holds the previous DrawString's endsWithBreak value. It controls script-size reset and
    /// marker handling for the text now being added.
    /// </summary>
    private bool previousEndedWithBreak;
    /// <summary>
    /// Subtracted from paragraph or row spacing when half the spacing exceeds it.
    /// </summary>
    private float spacingAdjustment = 2f;
    private System.Collections.Generic.Stack<ResourceList> tableStack = new System.Collections.Generic.Stack<ResourceList>();
    private System.Collections.Generic.Stack<Channel> cellStack = new System.Collections.Generic.Stack<Channel>();
    private System.Collections.Generic.Stack<ItemCollection13> rowStack = new System.Collections.Generic.Stack<ItemCollection13>();
    /// <summary>
    /// Page scale chosen by FitPageSize. Every incoming coordinate and size is multiplied by it, so
    /// the content shrinks together with an oversized page.
    /// </summary>
    private float scale = 1f;
    /// <summary>
    /// Starts true, so the first DrawString treats its text as following a break.
    /// </summary>
    private bool endsWithBreak = true;
    internal DocumentWriter5(DocumentSaveSettings settings, System.IO.Stream stream)
    {
        outputStream = stream;
        saveSettings = settings;
    }
    public DocumentSaveSettings GetDocument()
    {
        return saveSettings;
    }
    protected System.IO.Stream GetOutputStream()
    {
        return outputStream;
    }
    /// <summary>
    /// Builds a fresh section queue and restarts image numbering. Sections enqueued before this
    /// call are dropped.
    /// </summary>
    public virtual void Initialize()
    {
        sectionQueue = new DisposableQueue();
        imageCount = 0;
    }
    /// <summary>
    /// Drops every reference to the containers being built, so content half-open from an earlier
    /// pass is not carried into the written document.
    /// </summary>
    private void ResetState()
    {
        currentSection = null;
        currentTable = null;
        currentRow = null;
        currentCell = null;
        currentClip = null;
        currentParagraph = null;
        lastParagraph = null;
        lastRow = null;
        tableStack.Clear();
        tableStack = null;
        cellStack.Clear();
        cellStack = null;
        rowStack.Clear();
        rowStack = null;
    }
    /// <summary>
    /// Opens the saver over the stream returned by the embedded resource cache, then lets a new
    /// session load its package from that saver. The session uses the save settings given to the
    /// constructor.
    /// </summary>
    protected DocumentSession CreateWriter(DocumentSaver2 saver)
    {
        saver.Open((System.IO.Stream)EmbeddedResourceCache2.GetInstance().GetData());
        DocumentSession session = new DocumentSession(saveSettings);
        session.LoadPackage(saver);
        return session;
    }
    /// <summary>
    /// Queued sections are written into a package that is saved to the output stream. A non-empty
    /// stream is then rewound, so the caller can read it from the start without seeking.
    /// </summary>
    public virtual MetricsVisitor WriteDocument()
    {
        ResetState();
        DocumentSaver2 saver = new DocumentSaver2();
        DocumentSession session = CreateWriter(saver);
        MetricsVisitor metrics = new MetricsVisitor();
        WriteSections(metrics, session, saver);
        saver.Save(outputStream);
        if (outputStream.Length > 0L)
        {
            outputStream.Seek(0L, System.IO.SeekOrigin.Begin);
        }
        return metrics;
    }
    /// <summary>
    /// Cancellation is checked once before any work and then passed only to SaveAsync. Section
    /// writing itself runs synchronously and cannot be cancelled midway.
    /// </summary>
    public virtual async System.Threading.Tasks.Task<MetricsVisitor> WriteDocumentAsync(System.Threading.CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        ResetState();
        DocumentSaver2 saver = new DocumentSaver2();
        DocumentSession session = CreateWriter(saver);
        MetricsVisitor metrics = new MetricsVisitor();
        WriteSections(metrics, session, saver);
        await saver.SaveAsync(outputStream, cancellationToken).ConfigureAwait(false);
        if (outputStream.Length > 0L)
        {
            outputStream.Seek(0L, System.IO.SeekOrigin.Begin);
        }
        return metrics;
    }
    /// <summary>
    /// The metrics visitor walks the queue before the writer does. Its results are then used by
    /// ApplyPageSetup, which runs after the writing pass and before the index is written and the
    /// package saved.
    /// </summary>
    private void WriteSections(MetricsVisitor metrics, DocumentSession session, DocumentSaver2 saver)
    {
        sectionQueue.Accept(metrics);
        System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
        stopwatch.Start();
        TraceLog.WriteEntry(StringDecoder2.GetString(1579456188), this);
        DocWriter writer = new DocWriter(session, saver);
        sectionQueue.Accept(writer);
        stopwatch.Stop();
        // Logs the elapsed time of the writer pass alone, in seconds.
        TraceLog.WriteEntry(string.Format(StringDecoder2.GetString(1579454814), stopwatch.Elapsed.TotalSeconds.ToString()), this);
        session.ApplyPageSetup(metrics);
        saver.WriteIndex();
        session.SavePackage(saver, true);
    }
    public override void OnIndexChanged()
    {
    }
    public override void BeginFigure()
    {
    }
    private void FitPageSize(ref float width, ref float height)
    {
        // scale is reset to 1 for each page, so a page within the cap on both sides is not
        // scaled.
        scale = 1f;
        if (height <= 1584f && width <= 1584f)
        {
            return;
        }
        float ratio = 1f;
        // With the wider side capped, width 3168 and height 1000 give ratio 1000/3168, scale 0.5,
        // width 1584 and height 500. A square page takes the height branch below.
        if (width > height)
        {
            ratio = height / width;
            scale = 1584f / width;
            width = 1584f;
            height = 1584f * ratio;
            return;
        }
        // For example, width 1000 and height 3168 give scale 0.5, height 1584 and width 500. A
        // 2000 by 2000 page gives scale 0.792 and 1584 on both sides.
        ratio = width / height;
        scale = 1584f / height;
        height = 1584f;
        width = 1584f * ratio;
    }
    /// <summary>
    /// Starts a new section for a page. Any previous section must already have been queued by
    /// EndFigure, because the field is replaced here.
    /// </summary>
    public override void MoveTo(float width, float height)
    {
        FitPageSize(ref width, ref height);
        currentSection = new FlowContainer();
        currentSection.SetWidth(width);
        currentSection.SetHeight(height);
    }
    public override void MoveToWithStyle(float width, float height, ObjectMap style)
    {
        FitPageSize(ref width, ref height);
        currentSection = new FlowContainer();
        currentSection.SetWidth(width);
        currentSection.SetHeight(height);
        // Margins are copied from the style only when the layout mode is not the default value.
        // Otherwise the new section keeps its own margins.
        if (saveSettings.GetContext().GetLayoutMode() == default)
        {
            return;
        }
        currentSection.SetTop((float)style[StyleKey.LeftMargin] * scale);
        currentSection.SetLeft((float)style[StyleKey.RightMargin] * scale);
        // The left value is clamped to at most 5 after scaling. A scaled value of 12 becomes 5,
        // while 3 is kept.
        if (currentSection.GetLeft() > 5f)
        {
            currentSection.SetLeft(5f);
        }
        currentSection.SetRight((float)style[StyleKey.TopMargin] * scale);
        currentSection.SetBottom(0f);
    }
    /// <summary>
    /// Optionally empties clips hidden behind later text before queueing the section. For save
    /// options in a format other than DocX, it also sets a page range on them.
    /// </summary>
    public override void EndFigure()
    {
        if (GetDocument().GetContext().Options.GetOverlapHandling() != default)
        {
            RemoveCoveredShapes();
        }
        EnqueueSection(currentSection);
        if (saveSettings.GetSaveOptions() == null || saveSettings.GetFormat() == Aspose.Doc.wordcore.DocFormat.DocX)
        {
            return;
        }
        saveSettings.GetSaveOptions().SetPageRange(new Range(1, 0, default(Range.RangeKind)));
    }
    internal virtual void EnqueueSection(FlowContainer section)
    {
        sectionQueue.GetQueue().Enqueue(section);
    }
    public override void AppendRect(float left, float right, float top, float bottom)
    {
        // A row that is no longer open must not receive the spacing of the next table. Clearing it
        // lets StrokeWithStyle fall back to this paragraph.
        if (lastRow != null && currentRow == null)
        {
            lastRow = null;
        }
        Polyline paragraph = new Polyline();
        paragraph.SetThickness(left * scale);
        paragraph.SetOpacity(right * scale);
        paragraph.SetRotation(top * scale);
        paragraph.SetOffset(bottom * scale);
        currentParagraph = paragraph;
        lastParagraph = currentParagraph;
    }
    /// <summary>
    /// Builds a paragraph from whichever style keys are present, scaling each length. Keys that are
    /// absent leave the Polyline's own defaults in place.
    /// </summary>
    public override void AppendRectWithStyle(ObjectMap style)
    {
        endsWithBreak = true;
        if (lastRow != null)
        {
            if (currentRow == null)
            {
                lastRow = null;
            }
        }
        Polyline paragraph = new Polyline();
        if (style.ContainsKey(StyleKey.TabPosition))
        {
            paragraph.SetHeight((float)style[StyleKey.TabPosition] * scale);
        }
        if (style.ContainsKey(StyleKey.ListTextPosition))
        {
            paragraph.SetDepth((float)style[StyleKey.ListTextPosition] * scale);
        }
        if (style.ContainsKey(StyleKey.LineInterval))
        {
            paragraph.SetRadius((float)style[StyleKey.LineInterval] * scale);
        }
        if (style.ContainsKey(StyleKey.FirstLineHeight))
        {
            paragraph.Weight = (float)style[StyleKey.FirstLineHeight] * scale;
        }
        if (style.ContainsKey(StyleKey.RightMargin))
        {
            // The value is measured from the page width, which is already scaled; the margin and
            // the extra 5.1 are scaled. Example: width 600, margin 50 and scale 1 give 544.9.
            paragraph.SetOpacity(currentSection.GetWidth() - ((float)style[StyleKey.RightMargin] + 5.1f) * scale);
        }
        if (style.ContainsKey(StyleKey.LeftMargin))
        {
            paragraph.SetThickness((float)style[StyleKey.LeftMargin] * scale);
        }
        if (style.ContainsKey(StyleKey.FirstLineLeftMargin))
        {
            paragraph.SetAngle((float)style[StyleKey.FirstLineLeftMargin] * scale);
        }
        if (style.ContainsKey(StyleKey.TopMargin))
        {
            paragraph.SetRotation((float)style[StyleKey.TopMargin] * scale);
        }
        if (style.ContainsKey(StyleKey.BottomMargin))
        {
            // Like the other margins, the bottom margin is stored scaled.
            paragraph.SetOffset((float)style[StyleKey.BottomMargin] * scale);
        }
        if (style.ContainsKey(StyleKey.TabsPositions))
        {
            foreach (float[] tab in (System.Collections.Generic.List<float[]>)style[StyleKey.TabsPositions])
            {
                float position;
                // Inside a cell or clip the tab uses its second value directly. On the page it
                // uses the first value less the section top, for example 100 at scale 0.5 with top
                // 20 gives 30. The third value is passed through unscaled.
                if (currentCell != null || currentClip != null)
                {
                    position = tab[1] * scale;
                }
                else
                {
                    position = tab[0] * scale - currentSection.GetTop();
                }
                paragraph.AddPoint(position, tab[2]);
            }
        }
        if (style.ContainsKey(StyleKey.HorizontalAlignment))
        {
            paragraph.SetFill((Alignment3)style[StyleKey.HorizontalAlignment]);
        }
        currentParagraph = paragraph;
        // Paragraphs started while a clip is open go straight into the clip. AddText then does not
        // add them to the section a second time.
        if (currentClip != null)
        {
            currentClip.GetShapes().Add(currentParagraph);
        }
        lastParagraph = currentParagraph;
    }
    /// <summary>
    /// Detaches the current paragraph. lastParagraph stays set, so later spacing still reaches it.
    /// </summary>
    public override void ClosePath()
    {
        currentParagraph = null;
    }
    /// <summary>
    /// Opens a clip whose rectangle is scaled to page units. Stroke later adds it to the section.
    /// </summary>
    public override void ClipToRect(System.Drawing.RectangleF rect)
    {
        ShapeCollection clip = new ShapeCollection(new System.Drawing.RectangleF(){X = rect.X * scale, Y = rect.Y * scale, Width = rect.Width * scale, Height = rect.Height * scale});
        currentClip = clip;
    }
    /// <summary>
    /// A Stroke with no open clip does nothing.
    /// </summary>
    public override void Stroke()
    {
        if (currentClip == null)
        {
            return;
        }
        currentSection.GetChildren().Add(currentClip);
        currentClip = null;
    }
    public override void StrokeWithStyle(ObjectMap style)
    {
        float spacing;
        // The top margin is the space before the new table. It goes to the last closed row if one
        // is pending, or else replaces the last paragraph's offset.
        if (style.ContainsKey(StyleKey.TopMargin))
        {
            spacing = (float)style[StyleKey.TopMargin] * scale;
            if (lastRow != null)
            {
                ItemCollection13 row = lastRow;
                row.SetWidth(row.GetWidth() + spacing);
                // Large gaps are reduced by spacingAdjustment. Spacing 10 gives half 5, above 2,
                // so 8 is kept, while spacing 3 gives half 1.5 and stays 3.
                if (spacing * 0.5 > spacingAdjustment)
                {
                    lastRow.SetWidth(lastRow.GetWidth() - spacingAdjustment);
                }
            }
            else if (lastParagraph != null)
            {
                lastParagraph.SetOffset(spacing);
                if (spacing * 0.5 > spacingAdjustment)
                {
                    lastParagraph.SetOffset(lastParagraph.GetOffset() - spacingAdjustment);
                }
            }
        }
        ResourceList table = new ResourceList();
        // A table opened inside a cell is nested, so the outer table is pushed and restored by
        // Clip.
        if (currentCell != null)
        {
            tableStack.Push(currentTable);
            table.SetNested(true);
        }
        currentTable = table;
    }
    /// <summary>
    /// Closes the current table. A nested one is added to the open cell and the outer table is
    /// restored. A top-level one is added to the section, and tableJustClosed is set for the next
    /// text.
    /// </summary>
    public override void Clip()
    {
        if (tableStack.Count > 0 && currentCell != null)
        {
            currentCell.GetItems().Add(currentTable);
            currentTable = tableStack.Pop();
            return;
        }
        currentSection.GetChildren().Add(currentTable);
        currentTable = null;
        tableJustClosed = true;
    }
    /// <summary>
    /// The enclosing row, which may be null, is saved so Reset can restore it after this row
    /// closes. Only the width is taken from the arguments, and the style is not read.
    /// </summary>
    public override void SetWidthWithStyle(float width, ObjectMap style)
    {
        ItemCollection13 row = new ItemCollection13();
        if (rowStack != null)
        {
            rowStack.Push(currentRow);
        }
        row.SetWidth(width * scale);
        currentRow = row;
    }
    /// <summary>
    /// Closes the current row. It is kept as lastRow for following spacing, added to the open table
    /// if any, and the enclosing row is restored when one was pushed.
    /// </summary>
    public override void Reset()
    {
        lastRow = currentRow;
        if (currentTable != null)
        {
            currentTable.GetRows().Add(currentRow);
        }
        if (rowStack.Count > 0)
        {
            currentRow = rowStack.Pop();
            return;
        }
        currentRow = null;
    }
    public override void SetFont(ElementKey key)
    {
        fontKey = key;
    }
    /// <summary>
    /// Clears the key set by SetFont, so later text uses plain formats again.
    /// </summary>
    public override void Commit()
    {
        fontKey = null;
    }
    /// <summary>
    /// An open outer cell is pushed so a cell in a nested table does not lose it. End restores it.
    /// </summary>
    public override void BeginCell(float width, ObjectMap style, bool enabled)
    {
        Channel cell = new Channel();
        if (currentCell != null)
        {
            cellStack.Push(currentCell);
        }
        cell.SetValue(width * scale);
        cell.SetEnabled(enabled);
        currentCell = cell;
    }
    /// <summary>
    /// Closes the current cell by adding it to the open row, if any, and then restores the
    /// enclosing cell or clears the field.
    /// </summary>
    public override void End()
    {
        if (currentRow != null)
        {
            currentRow.GetItems().Add(currentCell);
        }
        if (cellStack.Count > 0)
        {
            currentCell = cellStack.Pop();
            return;
        }
        currentCell = null;
    }
    /// <summary>
    /// Adds one segment per bidirectional run of the text to the given paragraph. Each segment
    /// carries the run's text, its letter spacing, its script position, and either explicit font
    /// metrics or the shared font as parent.
    /// </summary>
    private void AddTextRuns(string text, TextFont font, string fontName, float fontSize, bool bold, bool italic, System.Drawing.Color color, Polyline paragraph, ObjectMap style)
    {
        if (currentCell != null)
        {
            text = text.Replace(StringDecoder2.GetString(1580706482), string.Empty);
        }
        float letterSpacing = 0f;
        if (style.ContainsKey(StyleKey.LetterSpacing))
        {
            letterSpacing = (float)style[StyleKey.LetterSpacing];
        }
        foreach (BidiText.BidiRun run in BidiText.BuildBidiRuns(text))
        {
            TextFormat format;
            if (fontKey != null)
            {
                format = new NodeAcceptor(fontKey);
            }
            else
            {
                format = new TextFormat();
            }
            format.SetName(run.GetText());
            format.SetUnderline(run.GetIsRtl());
            format.SetSize(letterSpacing);
            // IsUnderline reads back the run's right-to-left flag set just above. For
            // left-to-right runs, any character below space or above 127 sets the strike flag,
            // once per run.
            if (!format.IsUnderline())
            {
                string runText = run.GetText();
                for (int k = 0; k < runText.Length; k++)
                {
                    char ch = runText[k];
                    if (ch < ' ' || ch > 127)
                    {
                        format.SetStrike(true);
                        break;
                    }
                }
            }
            if (font != null)
            {
                fontSize = font.GetSize();
            }
            // A new line or a different font object means the enlarged script size has not yet
            // been applied to this font.
            if (previousEndedWithBreak || !object.ReferenceEquals(lastFont, font))
            {
                scriptSizeApplied = false;
            }
            if (style.ContainsKey(StyleKey.Superscript))
            {
                switch ((TextPosition)style[StyleKey.Superscript])
                {
                    case TextPosition.Superscript:
                    format.SetScript(TextFormat.CIssTypes.Superscript);
                    // The size is multiplied by 1.5 and rounded to the nearest half point, for
                    // example 7 becomes 10.5 and 7.3 becomes 11. Math.Round sends midpoints to
                    // even, so 3.5 gives 5.
                    fontSize = scriptSizeApplied ? fontSize : (float)System.Math.Round((double)(fontSize * 1.5f * 2f)) / 2f;
                    // Only a shared font keeps the enlarged size, written back by font.SetSize
                    // below. Without a font the flag stays false and each run is enlarged from the
                    // size passed in.
                    scriptSizeApplied = font != null;
                    break;
                    case TextPosition.Subscript:
                    format.SetScript(TextFormat.CIssTypes.Subscript);
                    fontSize = scriptSizeApplied ? fontSize : (float)System.Math.Round((double)(fontSize * 1.5f * 2f)) / 2f;
                    scriptSizeApplied = font != null;
                    break;
                    case TextPosition.Regular:
                    format.SetScript(TextFormat.CIssTypes.Normal);
                    scriptSizeApplied = false;
                    break;
                }
            }
            lastFont = font;
            if (font == null)
            {
                format.GetMetrics().SetFontName(fontName);
                format.GetMetrics().SetFontSize(fontSize * scale);
                format.GetMetrics().SetBold(bold);
                format.GetMetrics().SetItalic(italic);
            }
            else
            {
                format.SetParent(font);
                // The shared font object itself is resized, so every segment parented to it sees
                // the new size.
                font.SetSize(fontSize);
                if (style.ContainsKey(StyleKey.Width))
                {
                    format.SetSpacing((float)style[StyleKey.Width]);
                }
            }
            format.SetColor(color);
            // At the start of a new line outside clips, and only in the default format, a leading
            // marker is split off the run text. It is added as its own segment before the rest of
            // the text.
            if (currentClip == null && saveSettings.GetFormat() == default && !string.IsNullOrEmpty(format.GetName()) && previousEndedWithBreak)
            {
                string name = format.GetName();
                VersionSpec marker = VersionSpec.TryParse(ref name);
                if (marker != null)
                {
                    format.SetName(name);
                    marker.SetParent(font);
                    marker.SetColor(color);
                    paragraph.GetSegments().Add(marker);
                }
            }
            paragraph.GetSegments().Add(format);
        }
    }
    /// <summary>
    /// Text not inside a clip and not starting with a carriage return is split into lines, inside
    /// the open cell or on the section. Otherwise all of it goes into the current paragraph, which
    /// is added to the section when no clip holds it.
    /// </summary>
    private void AddText(string text, TextFont font, string fontName, float fontSize, bool bold, bool italic, System.Drawing.Color color, ObjectMap style)
    {
        // IndexOf returns -1 when there is no carriage return, so text without one also takes the
        // splitting path.
        if (currentClip == null && text.IndexOf('\r') != 0)
        {
            if (currentCell != null)
            {
                AddCellText(text, font, fontName, fontSize, bold, italic, color, style);
            }
            else
            {
                AddSectionText(text, font, fontName, fontSize, bold, italic, color, style);
            }
        }
        else
        {
            AddTextRuns(text, font, fontName, fontSize, bold, italic, color, currentParagraph, style);
            if (currentClip == null)
            {
                currentSection.GetChildren().Add(currentParagraph);
            }
        }
        tableJustClosed = false;
    }
    /// <summary>
    /// Empty lines are kept, so "a\r\rb" gives three cell paragraphs, the middle one with an empty
    /// run. Each line after the first starts a new copy of the current paragraph.
    /// </summary>
    private void AddCellText(string text, TextFont font, string fontName, float fontSize, bool bold, bool italic, System.Drawing.Color color, ObjectMap style)
    {
        string[] lines = text.Split('\r', System.StringSplitOptions.None);
        for (int j = 0; j < lines.Length; j++)
        {
            // The first line continues the cell's last paragraph when that paragraph came from the
            // same source, so one paragraph drawn in several calls stays together.
            if (j == 0 && currentCell.GetItems().Count > 0)
            {
                Polyline previous = currentCell.GetItems()[currentCell.GetItems().Count - 1] as Polyline;
                if (previous != null && object.ReferenceEquals(previous.source, currentParagraph))
                {
                    AddTextRuns(lines[j], font, fontName, fontSize, bold, italic, color, previous, style);
                    continue;
                }
            }
            Polyline line = new Polyline(currentParagraph);
            // Only the last line keeps the paragraph's bottom offset, and lines after the first
            // lose its top rotation. The spacing then sits once around the whole block.
            if (j != lines.Length - 1)
            {
                line.SetOffset(0f);
            }
            if (j == 0)
            {
                if (font != null)
                {
                    fontSize = font.GetLineGap();
                }
                // The first line takes its radius from the paragraph's first-line height (Weight).
                line.SetRadius(currentParagraph.Weight);
            }
            if (j > 0 && lines.Length > 1)
            {
                line.SetRotation(0f);
            }
            if (currentCell != null)
            {
                if (lines[j].Length == 0)
                {
                    AddTextRuns(string.Empty, font, fontName, fontSize, bold, italic, color, line, style);
                }
                else
                {
                    AddTextRuns(lines[j] + StringDecoder2.GetString(1580706482), font, fontName, fontSize, bold, italic, color, line, style);
                }
                currentCell.GetItems().Add(line);
            }
            lastParagraph = line;
        }
    }
    /// <summary>
    /// Empty pieces are dropped, so "a\r\rb" gives two lines. Each gets the break suffix because
    /// the text contained a carriage return, while text without one stays a single line with no
    /// suffix.
    /// </summary>
    private void AddSectionText(string text, TextFont font, string fontName, float fontSize, bool bold, bool italic, System.Drawing.Color color, ObjectMap style)
    {
        bool hasBreak = text.IndexOf('\r') != -1;
        string[] lines = text.Split(new char[]{'\r'}, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < lines.Length; i++)
        {
            if (hasBreak)
            {
                lines[i] += StringDecoder2.GetString(1580706482);
            }
            if (i == 0 && currentSection.GetChildren().Count > 0)
            {
                Polyline previous = currentSection.GetChildren()[currentSection.GetChildren().Count - 1] as Polyline;
                // When a marker line follows a break, the previous line's trailing carriage
                // returns are trimmed. The marker then starts a new paragraph instead of being
                // merged into the previous one.
                if (previousEndedWithBreak && VersionSpec.Match(lines[i]).Success)
                {
                    if (previous != null && object.ReferenceEquals(previous.source, currentParagraph) && previous.GetSegments().Count > 0)
                    {
                        TextFormat last = previous.GetSegments()[previous.GetSegments().Count - 1];
                        if (last != null)
                        {
                            last.SetName(last.GetName().TrimEnd('\r'));
                        }
                    }
                }
                else if (previous != null && object.ReferenceEquals(previous.source, currentParagraph))
                {
                    AddTextRuns(lines[i], font, fontName, fontSize, bold, italic, color, previous, style);
                    continue;
                }
            }
            Polyline line = new Polyline(currentParagraph);
            if (i != lines.Length - 1)
            {
                line.SetOffset(0f);
            }
            // For the first copy of the paragraph, the top rotation is reduced by radius minus
            // first-line height, unless a table was just closed. Rotation 12, radius 14 and Weight
            // 10 give 8.
            if (currentParagraph.GetCopyCount() == 1)
            {
                if (font != null)
                {
                    fontSize = font.GetLineGap();
                }
                if (!tableJustClosed)
                {
                    line.SetRotation(line.GetRotation() - (currentParagraph.GetRadius() - currentParagraph.Weight));
                }
            }
            if (currentParagraph.GetCopyCount() > 1)
            {
                line.SetRotation(0f);
            }
            AddTextRuns(lines[i], font, fontName, fontSize, bold, italic, color, line, style);
            currentSection.GetChildren().Add(line);
            lastParagraph = line;
        }
    }
    /// <summary>
    /// Shifts the break flag so AddText sees whether the previous text ended a line. It records
    /// element IDs on an open clip, which RemoveCoveredShapes later compares with segment indices.
    /// </summary>
    public override void DrawString(string text, ObjectMap style)
    {
        previousEndedWithBreak = endsWithBreak;
        endsWithBreak = text.Contains(StringDecoder2.GetString(1580706482));
        if (currentClip != null)
        {
            if (style.ContainsKey(StyleKey.ElementID))
            {
                currentClip.GetIndices().Add(int.Parse((string)style[StyleKey.ElementID]));
            }
        }
        TextFont font = (TextFont)style[StyleKey.Font];
        // Text with no color in its style is black.
        System.Drawing.Color color = System.Drawing.Color.Black;
        if (style.ContainsKey(StyleKey.Color))
        {
            color = (System.Drawing.Color)style[StyleKey.Color];
        }
        AddText(text, font, string.Empty, 0f, false, false, color, style);
    }
    /// <summary>
    /// Position and size arrive in unscaled units and are scaled here. Order is the image count at
    /// the time of the call, so the first image from DrawMap gets 1.
    /// </summary>
    internal void AddImage(System.Drawing.PointF position, System.Drawing.SizeF size, byte[] data, bool visible, bool enabled, bool locked)
    {
        RenderItem image = new RenderItem();
        image.SetSize(new System.Drawing.SizeF(size.Width * scale, size.Height * scale));
        image.SetData(data);
        image.SetVisible(visible);
        image.SetEnabled(enabled);
        image.SetLocked(locked);
        image.Order = imageCount;
        image.SetPosition(new System.Drawing.PointF(position.X * scale, position.Y * scale));
        currentSection.GetChildren().Add(image);
    }
    public override void DrawMap(StyledElement3 element, System.Collections.Generic.Dictionary<GraphicsPath2, int> map)
    {
        // Page size is converted back to unscaled units, because shape detection and bounds work
        // in the element's own coordinates.
        System.Drawing.SizeF pageSize = new System.Drawing.SizeF(currentSection.GetWidth() / scale, currentSection.GetHeight() / scale);
        System.Collections.Generic.List<ShapeDetector.DetectedShape> shapes;
        // Content with any transparency is rendered as one image over its visible bounds instead
        // of being split into detected shapes.
        if (HasTransparency(element))
        {
            System.Drawing.RectangleF visibleBounds = GetVisibleBounds(element, pageSize);
            shapes = new System.Collections.Generic.List<ShapeDetector.DetectedShape>(){new ShapeDetector.DetectedShape(element, visibleBounds)};
        }
        else
        {
            ShapeDetector detector = new ShapeDetector();
            shapes = detector.DetectShapes(element, pageSize, currentSection);
        }
        ElementRenderer4 renderer = new ElementRenderer4(null);
        // Bitmap pixels follow the save DPI relative to 96. At 192 DPI, bounds of 100 by 50 give a
        // 204 by 104 bitmap after adding the 2-unit padding.
        float scaleX = saveSettings.GetDpiX() / 96f;
        float scaleY = saveSettings.GetDpiY() / 96f;
        foreach (ShapeDetector.DetectedShape shape in shapes)
        {
            System.Drawing.RectangleF bounds = shape.GetBounds4();
            // Shapes with no area produce no image and do not advance the image count.
            if (bounds.Width <= 0f || bounds.Height <= 0f)
            {
                continue;
            }
            float padX = 2f;
            float padY = 2f;
            int width = (int)System.Math.Ceiling((double)((bounds.Width + padX) * scaleX));
            int height = (int)System.Math.Ceiling((double)((bounds.Height + padY) * scaleY));
            imageCount++;
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                bitmap.SetResolution(96f * scaleX, 96f * scaleY);
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    renderer.EnterEos(new SizedItem(currentSection.GetWidth(), currentSection.GetHeight()));
                    using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(shape.GetColor()))
                    {
                        graphics.FillRectangle(brush, 0f, 0f, bitmap.Width + padX, bitmap.Height + padY);
                    }
                    // The 0.75 scale and the offset move the shape's top-left corner to half the
                    // padding inside the bitmap.
                    using (System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(0.75f, 0f, 0f, 0.75f, (-bounds.X + padX / 2f) * 0.75f, (-bounds.Y + padY / 2f) * 0.75f))
                    {
                        graphics.Transform = matrix;
                    }
                    renderer.Render(shape.GetShape(), graphics, bitmap);
                    using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                    {
                        bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        // The image is placed half the padding up and left of the shape, so the
                        // padding surrounds it evenly.
                        System.Drawing.PointF position = new System.Drawing.PointF(bounds.X - padX / 2f, bounds.Y - padY / 2f);
                        AddImage(position, new System.Drawing.SizeF(bounds.Width + padX, bounds.Height + padY), stream.ToArray(), true, true, true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Walks the node tree depth first and stops at the first node that is isolated, has a
    /// non-default fill, or has opacity below 1. A node with no children and none of these returns
    /// false.
    /// </summary>
    private static bool HasTransparency(Node5 node)
    {
        ElementNode6 element = node as ElementNode6;
        if (element != null)
        {
            if (element.GetSpacing().HasValue && element.GetSpacing().Value == NodeKind.Isolated)
            {
                return true;
            }
            if (element.GetFill() != default || (element.GetOpacity().HasValue && element.GetOpacity().Value < 1f))
            {
                return true;
            }
        }
        CompositeNode4 composite = node as CompositeNode4;
        if (composite == null || composite.GetChildCount() <= 0)
        {
            return false;
        }
        for (int i = 0; i < composite.GetChildCount(); i++)
        {
            if (HasTransparency(composite[i]))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Clamps the measured bounds to the page. Bounds of -10,-10 to 50,50 on a 100 by 100 page give
    /// 0,0 to 50,50. Empty or fully off-page bounds fall back to the whole page.
    /// </summary>
    private static System.Drawing.RectangleF GetVisibleBounds(StyledElement3 element, System.Drawing.SizeF pageSize)
    {
        float left, top, right, bottom;
        BoundsCalculator2 calculator = new BoundsCalculator2();
        System.Drawing.RectangleF bounds = calculator.MeasureBounds(element);
        if (bounds.IsEmpty)
        {
            return System.Drawing.RectangleF.FromLTRB(0f, 0f, pageSize.Width, pageSize.Height);
        }
        left = System.Math.Max(0f, bounds.Left);
        top = System.Math.Max(0f, bounds.Top);
        right = System.Math.Min(pageSize.Width, bounds.Right);
        bottom = System.Math.Min(pageSize.Height, bounds.Bottom);
        if (right <= left || bottom <= top)
        {
            return System.Drawing.RectangleF.FromLTRB(0f, 0f, pageSize.Width, pageSize.Height);
        }
        return System.Drawing.RectangleF.FromLTRB(left, top, right, bottom);
    }
    /// <summary>
    /// Finds clips lying wholly inside a text segment and drawn before it, and empties their
    /// shapes. The clip containers stay in the section.
    /// </summary>
    private void RemoveCoveredShapes()
    {
        System.Collections.Generic.List<SpatialPartitioner.Item> items = new System.Collections.Generic.List<SpatialPartitioner.Item>();
        foreach (IVisitorSink child in currentSection.GetChildren())
        {
            ShapeCollection shapes = child as ShapeCollection;
            if (shapes == null)
            {
                continue;
            }
            items.Add(new SpatialPartitioner.Item(shapes.GetBounds(), shapes));
        }
        SpatialPartitioner tree = new SpatialPartitioner();
        // A spatial tree over the clip bounds limits each segment's check to clips whose bounds
        // intersect it.
        tree.BuildTree(new System.Collections.Generic.List<SpatialPartitioner.Item>(items));
        foreach (FlowContainer.Segment segment in currentSection.GetSegments())
        {
            System.Collections.Generic.List<object> found = new System.Collections.Generic.List<object>();
            tree.CollectIntersecting(segment.Bounds(), found);
            System.Collections.Generic.List<ShapeCollection> candidates = new System.Collections.Generic.List<ShapeCollection>();
            foreach (ShapeCollection shapes in found)
            {
                candidates.Add(shapes);
            }
            foreach (ShapeCollection shapes in candidates)
            {
                // The clip must lie entirely within the segment, meaning the intersection equals
                // the clip's own bounds.
                if (System.Drawing.RectangleF.Intersect(segment.Bounds(), shapes.GetBounds()).Equals(shapes.GetBounds()))
                {
                    bool covered = true;
                    // The clip is covered only if every element index is below the segment index.
                    // With index 5, {2,3} is cleared and {2,7} is kept, and a clip with no indices
                    // is always cleared.
                    foreach (int index in shapes.GetIndices())
                    {
                        if (segment.Index() <= index)
                        {
                            covered = false;
                            break;
                        }
                    }
                    if (covered)
                    {
                        shapes.GetShapes().Clear();
                    }
                }
            }
        }
    }
    public override void Dispose()
    {
    }
    public override void DrawShape(MultiLineLabel label)
    {
    }
    public override void Flush()
    {
    }
}
