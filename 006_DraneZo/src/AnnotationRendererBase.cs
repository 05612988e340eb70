/*
 * Turns PDF content streams into lists of operator objects and plays them onto a PageRenderer2,
 * then draws the page's annotations on top. The Render overloads get their operator lists from
 * GetPageItems or ReadContentOperatorsDetailed. Those open the content as a byte Stream, split it
 * into operand and operator tokens against the shared ContentOperatorParser, and build each
 * IContentWriter2 through the indexer. ProcessOperators then runs a font pre-pass and loads bitmap
 * keys. It hands each operator the renderer, while OperatorScope counts save and restore operators
 * so that unmatched saves are restored at the end. An annotation either replays its appearance
 * stream, mapped into its rectangle, or gets an operator list built for its subtype.
 * AnnotationContext exposes the same setup and teardown to callers that feed operators one at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using DraneZo;
using DraneZo.Annotations;
using PointF = System.Drawing.PointF;
using RectangleF = System.Drawing.RectangleF;

/// <summary>
/// Carries per-instance rendering flags that callers set before a render. The parser, the operand
/// buffer and the graphics-state name counter persist across calls on the same instance.
/// </summary>
internal abstract class AnnotationRendererBase : IPageRenderer3
{
    /// <summary>
    /// Copied into renderer.SetMarked by the Render overloads that create a renderer. When the
    /// renderer is marked, PrepareFonts runs its font-embedding pre-pass.
    /// </summary>
    private bool enabled;
    /// <summary>
    /// Read only in ReadContentOperatorsDetailed, where true makes parsed operator lists come from,
    /// and go into, the registry's parsed-contents cache keyed by the content object.
    /// </summary>
    private bool antiAliased;
    /// <summary>
    /// Read and written only through IsTextHinted and SetTextHinted in this class.
    /// </summary>
    private bool textHinted;
    /// <summary>
    /// Suffix for the next graphics-state name made by CreateExtGState. It grows by one on each
    /// call and is never reset, so names stay distinct for the life of the instance.
    /// </summary>
    private int extGStateIndex;
    /// <summary>
    /// Set to true by ReadContentOperatorsDetailed when parsing throws ParseException, and read
    /// back through IsReady.
    /// </summary>
    private bool suppressed;
    /// <summary>
    /// When true, SharedServices caching is switched on for the length of each operator playback
    /// and switched off again in a finally block.
    /// </summary>
    private bool cached;
    /// <summary>
    /// May be null. Render checks it before reading the font settings, but ApplyRenderingOptions
    /// receives it as is.
    /// </summary>
    private RenderingOptions options;
    /// <summary>
    /// Chooses the parsing path in ParseToken: when true, AddTextOperator keeps only a subset of
    /// operators; when false, AddOperator keeps all of them.
    /// </summary>
    private bool streamMode;
    /// <summary>
    /// Always empty, because it is readonly and only set by its initializer. GetName returns it.
    /// </summary>
    private readonly string name = string.Empty;
    /// <summary>
    /// Prefix joined with extGStateIndex to name the graphics-state dictionaries added to the
    /// renderer's resources.
    /// </summary>
    private string extGStatePrefix = StringDecoder2.GetString(1581179187);
    /// <summary>
    /// Supplies operator objects by name through the indexer, and takes the reader in ParseStream.
    /// In offsets-only mode it also collects token start positions. SetDocument can replace it.
    /// </summary>
    private ContentOperatorParser parser = new ContentOperatorParser();
    /// <summary>
    /// A single operand buffer shared by every parse on this instance. It is cleared at the start
    /// of each parse and after each operator is built.
    /// </summary>
    private readonly List<PdfValue> operands = new List<PdfValue>();

    protected AnnotationRendererBase()
    {
    }

    internal ContentOperatorParser GetDocument()
    {
        return parser;
    }

    internal void SetDocument(ContentOperatorParser value)
    {
        parser = value;
    }

    /// <summary>
    /// Returns the suppressed flag, which turns true after a content stream failed to parse with
    /// ParseException.
    /// </summary>
    public bool IsReady()
    {
        return suppressed;
    }

    public void SetSuppressed(bool value)
    {
        suppressed = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public bool IsCached()
    {
        return cached;
    }

    public void SetCached(bool value)
    {
        cached = value;
    }

    public RenderingOptions GetOptions()
    {
        return options;
    }

    public void SetOptions(RenderingOptions value)
    {
        options = value;
    }

    public bool IsAntiAliased()
    {
        return antiAliased;
    }

    public void SetAntiAliased(bool value)
    {
        antiAliased = value;
    }

    public bool IsTextHinted()
    {
        return textHinted;
    }

    public void SetTextHinted(bool value)
    {
        textHinted = value;
    }

    public bool IsStreamMode()
    {
        return streamMode;
    }

    public void SetStreamMode(bool value)
    {
        streamMode = value;
    }

    /// <summary>
    /// Resolves an operator name through the current parser. AddOperator and ReadInlineImage get
    /// every operator object they add to a list from here.
    /// </summary>
    public IContentWriter2 this[string operatorName]
    {
        get
        {
            return GetDocument()[operatorName];
        }
    }

    public string GetName()
    {
        return name;
    }

    /// <summary>
    /// Builds a new renderer for a stream-level render, copies the marked flag and options into it,
    /// and plays the stream's operators. Unlike the page overloads, it pushes no resource map,
    /// draws no annotations and does not call OnEnd on the canvas.
    /// </summary>
    public IPageContext2 Render(IPdfDocument document, IStreamObject content, IDocumentNodeMap nodeMap, IAttributeStore attributes, IMatrix matrix)
    {
        DocumentContext context = nodeMap;
        List<IContentWriter2> operators = GetPageItems(content, context);
        PageRenderer2 renderer = PdfObjectFactory.CreateDocumentWithPages(document, nodeMap, attributes, matrix);
        renderer.SetMarked(enabled);
        renderer.SetRenderingOptions(GetOptions());
        ProcessOperators(renderer, operators);
        return renderer.GetCanvas();
    }

    /// <summary>
    /// Plays a stream's operators on a renderer the caller already configured. No options or marked
    /// flag are applied here, and the canvas is not ended.
    /// </summary>
    public IPageContext2 Render(IPdfDocument document, IStreamObject content, IDocumentNodeMap nodeMap, PageRenderer2 renderer)
    {
        DocumentContext context = nodeMap;
        List<IContentWriter2> operators = GetPageItems(content, context);
        ProcessOperators(renderer, operators);
        return renderer.GetCanvas();
    }

    /// <summary>
    /// Parses the page contents wrapped in a save and restore pair, plays them, then draws the
    /// annotations and ends the canvas. RenderPageAnnotations pops a content level when the page
    /// has annotations, so the caller's renderer must hold a level to pop.
    /// </summary>
    public IPageContext2 Render(IPdfDocument document, IPageContext page, PageRenderer2 renderer)
    {
        IStreamObject contents = page.GetResources().GetContents();
        List<IContentWriter2> operators = ReadContentOperatorsDetailed(contents, (DocumentContext)page, true, false);
        ProcessOperators(renderer, operators);
        RenderPageAnnotations(page, renderer);
        renderer.GetCanvas().OnEnd();
        return renderer.GetCanvas();
    }

    /// <summary>
    /// Plays an already built operator list and ends the canvas, so the caller does not need to end
    /// it again.
    /// </summary>
    public IPageContext2 Render(List<IContentWriter2> operators, PageRenderer2 renderer)
    {
        ProcessOperators(renderer, operators);
        renderer.GetCanvas().OnEnd();
        return renderer.GetCanvas();
    }

    public IPageContext2 Render(IPdfDocument document, IPageContext page, IAttributeStore attributes)
    {
        PageRenderer2 renderer;
        return Render(document, page, attributes, out renderer);
    }

    /// <summary>
    /// Full page render: builds the renderer, applies the options, pushes the page's resource map,
    /// plays the content and then the annotations. The finally block pops one content level even
    /// when playback throws.
    /// </summary>
    public IPageContext2 Render(IPdfDocument document, IPageContext page, IAttributeStore attributes, out PageRenderer2 renderer)
    {
        IStreamObject contents = page.GetResources().GetContents();
        List<IContentWriter2> operators = ReadContentOperatorsDetailed(contents, (DocumentContext)page, true, false);
        renderer = PdfObjectFactory.CreateDocumentWithPages(document, page, attributes);
        renderer.SetMarked(enabled);
        renderer.SetRenderingOptions(GetOptions());
        // Options are applied to a GraphicsRenderer2 canvas here and again at the start of
        // ProcessOperators.
        if (renderer.GetCanvas() is GraphicsRenderer2)
        {
            ((GraphicsRenderer2)renderer.GetCanvas()).ApplyRenderingOptions(GetOptions());
        }
        renderer.PushContent(page.GetResources().GetResourceMap());
        // The font settings go through FontCatalog.GetInstance(), and this method never resets
        // them, so they are still in force for any later work that uses that catalog.
        if (GetOptions() != null)
        {
            FontCatalog.GetInstance().SetIgnoreResourceFontErrors(GetOptions().IgnoreResourceFontErrors);
            // An empty or missing default font name leaves whatever default the catalog already
            // had.
            if (!string.IsNullOrEmpty(GetOptions().DefaultFontName))
            {
                FontCatalog.GetInstance().SetDefaultFontName(GetOptions().DefaultFontName);
            }
        }
        try
        {
            ProcessOperators(renderer, operators);
            RenderPageAnnotations(page, renderer);
        }
        finally
        {
            renderer.PopContent();
        }
        return renderer.GetCanvas();
    }

    /// <summary>
    /// Finds the appearance stream for an annotation's normal state. The appearance entry is
    /// followed through GetWav when it has one, and it must pass HasOsu, otherwise null is
    /// returned. If the annotation has a name-valued state entry, the normal sub-entry is searched
    /// for a child named by that state, then for one fixed fallback key. Last, the normal entry
    /// itself is returned when it HasWav. Callers test that the appearance key exists before
    /// calling, because the indexer on the next line is used unchecked.
    /// </summary>
    internal static IChannelState ResolveNormalAppearance(INamedValueMap annotation)
    {
        IChannelState result = null;
        IStreamObject appearanceEntry = annotation[StringDecoder2.GetString(1580665644)];
        IStreamObject appearanceObject;
        if (appearanceEntry.HasWav())
        {
            appearanceObject = appearanceEntry.GetWav().Value();
        }
        else
        {
            appearanceObject = appearanceEntry;
        }
        // Without HasOsu the appearance can't be read as a named map, so there is nothing to
        // choose from.
        if (!appearanceObject.HasOsu())
        {
            return result;
        }
        INamedValueMap appearance = appearanceObject.GetNamedMap();
        IStreamObject stateEntry = annotation.GetChild(StringDecoder2.GetString(1581216452));
        // Only a name-valued state entry starts the per-state lookup. Other kinds skip straight to
        // the final fallback.
        if (stateEntry != null && stateEntry.HasYuv())
        {
            INamedValue state = stateEntry.GetYuv();
            IStreamObject normal = appearance.GetChild(StringDecoder2.GetString(1580565994));
            if (normal != null)
            {
                if (normal.HasOsu() || normal.HasWav())
                {
                    INamedValueMap states = normal.GetNamedMap();
                    // The state's own name is the key. For example, a state named S picks the
                    // child S if that child HasWav.
                    IStreamObject selected = states.GetChild(state.GetValue());
                    if (selected != null && selected.HasWav())
                    {
                        result = selected.GetWav();
                        return result;
                    }
                    // When the named state is missing or has no GetWav value, one fixed key in the
                    // same sub-dictionary is tried before giving up on the per-state branch.
                    if (states.ContainsKey(StringDecoder2.GetString(1581164895)) && states[StringDecoder2.GetString(1581164895)].HasWav())
                    {
                        result = states[StringDecoder2.GetString(1581164895)].GetWav();
                        return result;
                    }
                }
            }
        }
        // Final fallback, used when no state matched: the normal entry is returned only if it
        // HasWav itself. A normal entry holding a sub-dictionary of states yields null here.
        if (appearance.ContainsKey(StringDecoder2.GetString(1580565994)) && appearance[StringDecoder2.GetString(1580565994)].HasWav())
        {
            result = appearance[StringDecoder2.GetString(1580565994)].GetWav();
        }
        return result;
    }

    /// <summary>
    /// Reads the first four array elements as corner coordinates. Non-numeric elements become 0,
    /// and the corners are sorted so that width and height are never negative. Example: [100, 50,
    /// 20, 10] gives left 20, top 10, right 100, bottom 50, so width 80 and height 40. The array
    /// must have at least four elements.
    /// </summary>
    private RectangleF ToRectangle(IMutableNodeList values)
    {
        float x1 = values[0].HasSm() ? values[0].GetSm().ToFloat() : 0f;
        float y1 = values[1].HasSm() ? values[1].GetSm().ToFloat() : 0f;
        float x2 = values[2].HasSm() ? values[2].GetSm().ToFloat() : 0f;
        float y2 = values[3].HasSm() ? values[3].GetSm().ToFloat() : 0f;
        return RectangleF.FromLTRB(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2));
    }

    /// <summary>
    /// Maps all four corners through the matrix and returns their axis-aligned bounds, so a rotated
    /// or skewed box still gives an enclosing rectangle. Example: rect (0, 0, 10, 5) under a matrix
    /// with a=2, d=1, e=3 and b=c=f=0 gives corners with x from 3 to 23, which is the box (3, 0,
    /// 20, 5).
    /// </summary>
    private RectangleF TransformBounds(TransformMatrix4 matrix, RectangleF rect)
    {
        PointF topLeft = new PointF(rect.X, rect.Y);
        PointF bottomLeft = new PointF(rect.X, rect.Bottom);
        PointF bottomRight = new PointF(rect.Right, rect.Bottom);
        PointF topRight = new PointF(rect.Right, rect.Y);
        topLeft = matrix.Transform(topLeft);
        bottomLeft = matrix.Transform(bottomLeft);
        bottomRight = matrix.Transform(bottomRight);
        topRight = matrix.Transform(topRight);
        float left = Math.Min(Math.Min(topLeft.X, bottomLeft.X), Math.Min(bottomRight.X, topRight.X));
        float top = Math.Min(Math.Min(topLeft.Y, bottomLeft.Y), Math.Min(bottomRight.Y, topRight.Y));
        float right = Math.Max(Math.Max(topLeft.X, bottomLeft.X), Math.Max(bottomRight.X, topRight.X));
        float bottom = Math.Max(Math.Max(topLeft.Y, bottomLeft.Y), Math.Max(bottomRight.Y, topRight.Y));
        return RectangleF.FromLTRB(left, top, right, bottom);
    }

    /// <summary>
    /// Runs each annotation's appearance stream through ExecuteContentOperators. That pass only
    /// resolves fonts, renders text elements and recurses into forms; it does not call
    /// SetContentStream on each operator as ProcessOperators does. Each annotation sits in its own
    /// try block, so one that throws is skipped and the rest still run.
    /// </summary>
    public void RenderAnnotations(IPageContext page, PageRenderer2 renderer)
    {
        if (page.GetResources().GetAnnotations() == null || page.GetResources().GetAnnotations().GetCount() == 0)
        {
            return;
        }
        foreach (IStreamObject item in page.GetResources().GetAnnotations())
        {
            try
            {
                INamedValueMap annotation = item.GetNamedMap();
                INamedValueMap annotationMap = annotation.GetNamedMap();
                if (!annotation.ContainsKey(StringDecoder2.GetString(1580665644)))
                {
                    continue;
                }
                IChannelState appearance = ResolveNormalAppearance(annotationMap);
                // Continues only if the resolved appearance has a stream, either directly through
                // HasAbma or one level down through GetWav().Value().
                if (appearance == null || !appearance.HasAbma() && (!appearance.HasWav() || !appearance.GetWav().Value().HasAbma()))
                {
                    continue;
                }
                List<IContentWriter2> operators = GetPageItems((IStreamObject)appearance.GetAbma(), (DocumentContext)page);
                // An optional graphics-state entry on the appearance is pushed as a content level.
                // The finally block pops it only if it was pushed, so the renderer's stack stays
                // balanced even when execution throws.
                IStreamObject graphicsState = appearance.GetNamedMap().GetChild(StringDecoder2.GetString(1580206073));
                bool statePushed = false;
                if (graphicsState != null)
                {
                    renderer.PushContent(PdfObjectFactory.CreateGraphicsState(graphicsState.GetNamedMap()));
                    statePushed = true;
                }
                try
                {
                    ExecuteContentOperators(renderer, operators);
                }
                finally
                {
                    if (statePushed)
                    {
                        renderer.PopContent();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in one annotation is ignored, so the loop goes on with the next one.
                CommonHelpers.IgnoreException(ex);
            }
        }
    }

    /// <summary>
    /// Pops one content level, then renders every annotation that is not a ValueProvider2 and has a
    /// named map. This runs only when the page has at least one annotation. There is no
    /// per-annotation catch here, so an exception from one annotation ends the loop and reaches the
    /// Render caller.
    /// </summary>
    private void RenderPageAnnotations(IPageContext page, PageRenderer2 renderer)
    {
        if (page.GetResources().GetAnnotations() == null || page.GetResources().GetAnnotations().GetCount() == 0)
        {
            return;
        }
        renderer.PopContent();
        foreach (IStreamObject item in page.GetResources().GetAnnotations())
        {
            if (item is ValueProvider2)
            {
                continue;
            }
            INamedValueMap annotation = item.GetNamedMap();
            if (annotation == null)
            {
                continue;
            }
            RenderAnnotationBody(page, renderer, annotation);
        }
    }

    /// <summary>
    /// Draws one annotation in one of two ways. If it has an appearance key, the appearance stream
    /// is replayed, mapped into the annotation's rectangle and clipped to its box, or turned into a
    /// drawn check mark. If it has no appearance key but has a subtype, a save/restore-wrapped
    /// operator list is built by the Draw method chosen by the lowercased subtype. An annotation
    /// with neither draws nothing.
    /// </summary>
    internal void RenderAnnotationBody(IPageContext page, PageRenderer2 renderer, INamedValueMap annotation)
    {
        INamedValueMap dict = annotation.GetNamedMap();
        string subtype = string.Empty;
        if (dict.ContainsKey(StringDecoder2.GetString(1580230355)))
        {
            if (dict[StringDecoder2.GetString(1580230355)].GetYuv() != null)
            {
                subtype = dict[StringDecoder2.GetString(1580230355)].GetYuv().GetValue();
            }
        }
        AnnotationFlags flags = AnnotationFlags.Default;
        if (dict.ContainsKey(StringDecoder2.GetString(1580565794)))
        {
            // The flags entry is read as an integer and cast bit for bit. Without the entry, the
            // flags stay Default.
            flags = (AnnotationFlags)dict.GetChild(StringDecoder2.GetString(1580565794)).GetSm().ToInt();
        }
        if (annotation.ContainsKey(StringDecoder2.GetString(1580665644)))
        {
            IChannelState appearance = ResolveNormalAppearance(dict);
            // The same stream test as in RenderAnnotations: without a drawable stream there is
            // nothing to replay.
            if (appearance == null || !appearance.HasAbma() && (!appearance.HasWav() || !appearance.GetWav().Value().HasAbma()))
            {
                return;
            }
            bool hidden = (flags & AnnotationFlags.Hidden) == AnnotationFlags.Hidden;
            bool noView = (flags & AnnotationFlags.NoView) == AnnotationFlags.NoView;
            // On the appearance path, Hidden or NoView suppresses drawing completely. On the built
            // path, only DrawPopup checks these flags.
            if (hidden | noView)
            {
                return;
            }
            List<IContentWriter2> operators = GetPageItems((IStreamObject)appearance.GetAbma(), (DocumentContext)page);
            bool isCheckBox = false;
            bool isOnState = false;
            bool drawCheckMark = false;
            // drawCheckMark is true only when the device carries UseFontGlyphs with a false flag.
            // If the attribute is missing, the appearance is replayed as it is.
            if (renderer.GetCanvas().Device().HasAttribute(OptionKey.UseFontGlyphs))
            {
                drawCheckMark = !((FlagOperand)renderer.GetCanvas().Device().GetAttribute(OptionKey.UseFontGlyphs)).GetFlag();
            }
            string fieldType = null;
            // Reads a name-valued field-type entry. One particular value marks the annotation as a
            // check box, which is the only way isCheckBox becomes true.
            if (dict.ContainsKey(StringDecoder2.GetString(1581196324)))
            {
                INamedValue fieldTypeName = dict.GetChild(StringDecoder2.GetString(1581196324)).GetYuv();
                if (fieldTypeName != null)
                {
                    fieldType = fieldTypeName.GetValue();
                    if (fieldTypeName.GetValue() == StringDecoder2.GetString(1581216402))
                    {
                        isCheckBox = true;
                    }
                }
            }
            // An annotation of one specific subtype that has no field type and no particular
            // linking key is skipped. The other two conditions are checked only when the subtype
            // matches.
            if (subtype.Length > 0 && subtype == StringDecoder2.GetString(1581219144) && fieldType == null && !dict.ContainsKey(StringDecoder2.GetString(1580231945)))
            {
                return;
            }
            // A check box counts as on only when its state entry is a name equal to one fixed
            // value. Any other value, or a missing entry, leaves it off.
            if (isCheckBox && dict.ContainsKey(StringDecoder2.GetString(1580565914)))
            {
                INamedValue state = dict.GetChild(StringDecoder2.GetString(1580565914)).GetYuv();
                if (state != null && state.GetValue() == StringDecoder2.GetString(1581164953))
                {
                    isOnState = true;
                }
            }
            // Placement happens only when the annotation has its rectangle entry. Otherwise the
            // appearance operators are played in their own coordinates, with no added matrix or
            // clip.
            if (dict.ContainsKey(StringDecoder2.GetString(1580457747)))
            {
                // The form matrix comes from the appearance stream's dictionary, and identity is
                // used when it is absent. With fewer than five numbers, only the first four are
                // read and the translation is zero; otherwise indexes 0 to 5 are read.
                IMutableNodeList matrixValues = ((INamedValueMap)appearance.GetAbma()).ContainsKey(StringDecoder2.GetString(1580336656)) ? ((INamedValueMap)appearance.GetAbma())[StringDecoder2.GetString(1580336656)].GetSdl() : null;
                TransformMatrix4 formMatrix = new TransformMatrix4(1f, 0f, 0f, 1f, 0f, 0f);
                if (matrixValues != null)
                {
                    if (matrixValues.GetCount() < 5)
                    {
                        formMatrix = new TransformMatrix4(matrixValues[0].GetSm().ToFloat(), matrixValues[1].GetSm().ToFloat(), matrixValues[2].GetSm().ToFloat(), matrixValues[3].GetSm().ToFloat(), 0f, 0f);
                    }
                    else
                    {
                        formMatrix = new TransformMatrix4(matrixValues[0].GetSm().ToFloat(), matrixValues[1].GetSm().ToFloat(), matrixValues[2].GetSm().ToFloat(), matrixValues[3].GetSm().ToFloat(), matrixValues[4].GetSm().ToFloat(), matrixValues[5].GetSm().ToFloat());
                    }
                }
                RectangleF rect = ToRectangle(annotation.GetNamedMap()[StringDecoder2.GetString(1580457747)].GetSdl());
                // The appearance's bounding box is used when present, else the annotation
                // rectangle. It is then pushed through the form matrix so the scale is measured in
                // page units.
                RectangleF bbox = ((INamedValueMap)appearance.GetAbma()).ContainsKey(StringDecoder2.GetString(1580232462)) ? ToRectangle(((INamedValueMap)appearance.GetAbma())[StringDecoder2.GetString(1580232462)].GetSdl()) : rect;
                RectangleF transformed = TransformBounds(formMatrix, bbox);
                // Turns the rectangle into scale factors and an offset that map the transformed
                // box onto it. Example: rect (100, 200, 50, 20) and transformed box (10, 0, 100,
                // 40) give width 0.5, height 0.5 and X = 100 - 10 × 0.5 = 95. The box's left edge,
                // x = 10, then lands at 10 × 0.5 + 95 = 100.
                if (transformed != RectangleF.Empty)
                {
                    rect.Width /= transformed.Width;
                    rect.Height /= transformed.Height;
                    rect.X -= transformed.X * rect.Width;
                    rect.Y -= transformed.Y * rect.Height;
                }
                // The placement scale and offset are combined with the form matrix into the single
                // matrix concatenated before the appearance operators.
                TransformMatrix4 matrix = new TransformMatrix4(rect.Width, 0f, 0f, rect.Height, rect.X, rect.Y);
                matrix.Multiply(formMatrix);
                List<IContentWriter2> wrapped = new List<IContentWriter2>();
                // Check-mark branch: all operators outside text objects are kept, text between
                // begin-text and end-text is dropped, and each end-text is replaced by a filled
                // cross. Example: a transformed box 20 high and 20 wide gives thickness 1.6,
                // centre (10, 10), left 0 and right 20. The arms run to the corners inset by
                // margin 1.5, for example (3.1, 18.5) at top left. Because left and right are
                // taken as centre x minus and plus centre y, the cross spans a square as wide as
                // the box is high.
                if (isCheckBox & isOnState & drawCheckMark)
                {
                    // The save, the matrix and the restore at the end keep the added matrix and
                    // cross confined to this annotation.
                    wrapped.Add(new SaveStateOperatorHandler());
                    wrapped.Add(new ConcatMatrixCommand(matrix.GetA(), matrix.GetB(), matrix.GetC(), matrix.GetD(), matrix.GetE(), matrix.GetF()));
                    bool inText = false;
                    for (int index = 0; index < operators.Count; index++)
                    {
                        OperatorBase op = (OperatorBase)operators[index];
                        // inText is set by begin-text and cleared by end-text; every operator seen
                        // while it is set is left out of the wrapped list.
                        if (op is BeginTextCommand)
                        {
                            inText = true;
                        }
                        else if (op is TextEndOperatorFactory)
                        {
                            inText = false;
                            double height = transformed.Height;
                            double thickness = transformed.Height * 0.08;
                            double margin = 1.5;
                            float centerX = transformed.Width / 2f;
                            float centerY = transformed.Height / 2f;
                            float left = centerX - centerY;
                            float right = centerX + centerY;
                            wrapped.Add(new MoveToPoint(centerX, centerY + thickness));
                            wrapped.Add(new LineToOperator(left + margin + thickness, height - margin));
                            wrapped.Add(new LineToOperator(left + margin, height - margin - thickness));
                            wrapped.Add(new LineToOperator(centerX - thickness, centerY));
                            wrapped.Add(new LineToOperator(left + margin, margin + thickness));
                            wrapped.Add(new LineToOperator(left + margin + thickness, margin));
                            wrapped.Add(new LineToOperator(centerX, centerY - thickness));
                            wrapped.Add(new LineToOperator(right - thickness - margin, margin));
                            wrapped.Add(new LineToOperator(right - margin, margin + thickness));
                            wrapped.Add(new LineToOperator(centerX + thickness, centerY));
                            wrapped.Add(new LineToOperator(right - margin, height - thickness - margin));
                            wrapped.Add(new LineToOperator(right - margin - thickness, height - margin));
                            wrapped.Add(new FillOperatorFactory());
                        }
                        else if (!inText)
                        {
                            wrapped.Add((IContentWriter2)op);
                        }
                    }
                    wrapped.Add(new GRestoreOperation());
                    operators = wrapped;
                }
                else
                {
                    // Normal branch: saves state, applies the placement matrix, clips to the
                    // untransformed bounding box in form space, then replays every appearance
                    // operator and restores.
                    wrapped.Add(new SaveStateOperatorHandler());
                    wrapped.Add(new ConcatMatrixCommand(matrix.GetA(), matrix.GetB(), matrix.GetC(), matrix.GetD(), matrix.GetE(), matrix.GetF()));
                    wrapped.Add(new RectangleOperation(bbox.X, bbox.Y, bbox.Width, bbox.Height));
                    wrapped.Add(new ClipOperatorFactory2());
                    wrapped.Add(new PathOperatorFactory());
                    for (int index = 0; index < operators.Count; index++)
                    {
                        wrapped.Add(operators[index]);
                    }
                    wrapped.Add(new GRestoreOperation());
                    operators = wrapped;
                }
            }
            bool statePushed = false;
            IStreamObject graphicsState = appearance.GetNamedMap().GetChild(StringDecoder2.GetString(1580206073));
            // The appearance's graphics-state entry is pushed only if it has a named map, and it
            // is popped in the finally block so a throwing operator can't leave it on the stack.
            if (graphicsState != null && graphicsState.GetNamedMap() != null)
            {
                renderer.PushContent(PdfObjectFactory.CreateGraphicsState(graphicsState.GetNamedMap()));
                statePushed = true;
            }
            try
            {
                // This path uses ProcessOperators, so operators draw through SetContentStream,
                // with font preparation and save/restore balancing applied.
                ProcessOperators(renderer, operators);
            }
            finally
            {
                if (statePushed)
                {
                    renderer.PopContent();
                }
            }
        }
        else if (subtype.Length > 0)
        {
            // Width 1 is used unless the border entry holds a numeric width sub-entry.
            double borderWidth = 1d;
            // Dispatch compares the lowercased subtype with fixed strings, while the two special
            // cases below compare the original subtype ignoring case under the current culture.
            string kind = subtype.ToLower();
            if (dict.ContainsKey(StringDecoder2.GetString(1581216291)))
            {
                INamedValueMap border = dict.GetChild(StringDecoder2.GetString(1581216291)).GetNamedMap();
                if (border.ContainsKey(StringDecoder2.GetString(1580565906)))
                {
                    borderWidth = border.GetChild(StringDecoder2.GetString(1580565906)).GetSm().ToDouble();
                }
            }
            double[] strokeColor;
            double[] fillColor;
            ReadColors(dict, out strokeColor, out fillColor);
            INamedValueMap extGState;
            // Creates a graphics-state resource only for the subtype also sent to DrawHighlight,
            // or when the annotation has the opacity entry. extGState stays null otherwise.
            string extGStateName = PrepareExtGState(renderer, dict, subtype, out extGState);
            List<IContentWriter2> operators = new List<IContentWriter2>();
            operators.Add(new SaveStateOperatorHandler());
            if (extGStateName != null)
            {
                operators.Add(new ExtGStateOperator(extGStateName));
            }
            // For these three subtypes, two of which go to DrawSquare and to the closed
            // DrawPolyline below, stroke and fill colours come separately from the two colour
            // arrays. A missing array sets no colour.
            if (kind == StringDecoder2.GetString(1580454560) || kind == StringDecoder2.GetString(1580584386) || kind == StringDecoder2.GetString(1580374483))
            {
                if (strokeColor != null)
                {
                    operators.Add(new RgbStrokeOperatorProvider(strokeColor[0], strokeColor[1], strokeColor[2]));
                }
                if (fillColor != null)
                {
                    operators.Add(new RgbColorPainter(fillColor[0], fillColor[1], fillColor[2]));
                }
            }
            else
            {
                // For every other subtype, the stroke colour also fills. One subtype falls back to
                // white when no colour is given, and another draws white when its border width is
                // exactly 0, even if it has a colour.
                bool useColor = false;
                if (strokeColor != null)
                {
                    useColor = true;
                }
                else if (string.Equals(subtype, StringDecoder2.GetString(1581219097), StringComparison.CurrentCultureIgnoreCase))
                {
                    strokeColor = new double[] { 1d, 1d, 1d };
                    useColor = true;
                }
                if (borderWidth == 0d && string.Equals(subtype, StringDecoder2.GetString(1580727573), StringComparison.CurrentCultureIgnoreCase))
                {
                    useColor = false;
                }
                if (useColor)
                {
                    operators.Add(new RgbStrokeOperatorProvider(strokeColor[0], strokeColor[1], strokeColor[2]));
                    operators.Add(new RgbColorPainter(strokeColor[0], strokeColor[1], strokeColor[2]));
                }
                else
                {
                    // Without a usable colour, only a white fill colour is set; the stroke colour
                    // stays unchanged.
                    operators.Add(new RgbColorPainter(1d, 1d, 1d));
                }
            }
            // Subtypes that match none of these names still get the save, the colour operators and
            // the restore, but draw nothing.
            if (kind == StringDecoder2.GetString(1580669769))
            {
                DrawTextIcon(renderer, dict, operators, borderWidth, flags);
            }
            else if (kind == StringDecoder2.GetString(1580697464))
            {
                DrawLine(renderer, dict, operators, borderWidth);
            }
            else if (kind == StringDecoder2.GetString(1580374497))
            {
                DrawPolyline(renderer, dict, operators, false, borderWidth, false);
            }
            else if (kind == StringDecoder2.GetString(1580374483))
            {
                DrawPolyline(renderer, dict, operators, true, borderWidth, fillColor != null);
            }
            else if (kind == StringDecoder2.GetString(1580454560))
            {
                DrawSquare(renderer, dict, operators, borderWidth, strokeColor != null, fillColor != null);
            }
            else if (kind == StringDecoder2.GetString(1580674466))
            {
                DrawHighlight(renderer, dict, operators, extGState);
            }
            else if (kind == StringDecoder2.GetString(1581165849))
            {
                DrawStrikeOut(renderer, dict, operators, extGState);
            }
            else if (kind == StringDecoder2.GetString(1580697638))
            {
                DrawUnderline(renderer, dict, operators, extGState);
            }
            else if (kind == StringDecoder2.GetString(1581164152))
            {
                DrawSquiggly(dict, operators);
            }
            else if (kind == StringDecoder2.GetString(1581206118))
            {
                DrawPopup(renderer, dict, flags, operators);
            }
            // Matches the save added at the start of the list, so state changes made by any Draw
            // method end with this annotation.
            operators.Add(new GRestoreOperation());
            ProcessOperators(renderer, operators);
        }
    }

    /// <summary>
    /// Places a 20 by 20 unit icon. With NoZoom the icon is scaled to fill the rectangle; otherwise
    /// it is translated so its top lines up with the rectangle's top. Example: rect (10, 100, 40,
    /// 40) gives scale 2 at (10, 100) with NoZoom, else a translation to (10, 120), because Bottom
    /// is 140.
    /// </summary>
    private void DrawTextIcon(PageRenderer2 renderer, INamedValueMap annotation, List<IContentWriter2> operators, double borderWidth, AnnotationFlags flags)
    {
        IMutableNodeList rectValues = (IMutableNodeList)annotation.GetChild(StringDecoder2.GetString(1580457747));
        RectangleF rect = ToRectangle(rectValues);
        if ((flags & AnnotationFlags.NoZoom) == AnnotationFlags.NoZoom)
        {
            operators.Add(new ConcatMatrixCommand(rect.Width / 20f, 0d, 0d, rect.Height / 20f, rect.X, rect.Y));
        }
        else
        {
            operators.Add(new ConcatMatrixCommand(1d, 0d, 0d, 1d, rect.X, rect.Bottom - 20f));
        }
        string iconName = string.Empty;
        // The icon name defaults to empty when the entry is missing or not a name, and NameToIcon
        // receives the empty string in that case.
        IStreamObject iconEntry = annotation[StringDecoder2.GetString(1580722739)];
        if (iconEntry != null)
        {
            if (iconEntry.GetYuv() != null)
            {
                iconName = iconEntry.GetYuv().GetValue();
            }
        }
        TextIcon icon = TextIconConverter.NameToIcon(iconName);
        foreach (Operator op in new TextIconAppearance().GetIconOperators(icon))
        {
            operators.Add(op.ToContentWriter());
        }
    }

    /// <summary>
    /// Sets the line width, then draws only when the coordinate entry has exactly four numbers;
    /// otherwise the list holds just the width change. The stroke comes after any arrow operators,
    /// so arrow paths built as path operators are painted by the same stroke.
    /// </summary>
    private void DrawLine(PageRenderer2 renderer, INamedValueMap annotation, List<IContentWriter2> operators, double borderWidth)
    {
        operators.Add(new LineWidthOperator(borderWidth));
        if (annotation.ContainsKey(StringDecoder2.GetString(1580565978)))
        {
            IMutableNodeList coordinates = annotation.GetChild(StringDecoder2.GetString(1580565978)).GetSdl();
            if (coordinates.GetCount() == 4)
            {
                double x1 = coordinates[0].GetSm().ToDouble();
                double y1 = coordinates[1].GetSm().ToDouble();
                double x2 = coordinates[2].GetSm().ToDouble();
                double y2 = coordinates[3].GetSm().ToDouble();
                operators.Add(new MoveToPoint(x1, y1));
                operators.Add(new LineToOperator(x2, y2));
                if (annotation.ContainsKey(StringDecoder2.GetString(1580384899)))
                {
                    IMutableNodeList endings = annotation.GetChild(StringDecoder2.GetString(1580384899)).GetSdl();
                    // Line endings need exactly two entries and two non-origin endpoints.
                    // PointF.IsEmpty is true only at (0, 0), so a line touching the origin gets no
                    // endings.
                    if (endings.GetCount() == 2)
                    {
                        PointF start = new PointF((float)x1, (float)y1);
                        PointF end = new PointF((float)x2, (float)y2);
                        if (!start.IsEmpty && !end.IsEmpty)
                        {
                            LineArrowBuilder builder = new LineArrowBuilder(endings, start, end);
                            IList<IContentWriter2> arrows = builder.BuildArrows();
                            if (arrows.Count > 0)
                            {
                                operators.AddRange(arrows);
                            }
                        }
                    }
                }
                operators.Add(new StrokePathOperator());
            }
        }
    }

    /// <summary>
    /// Builds a path from pairs of vertex numbers: the first pair moves, the later pairs draw
    /// lines, and closed adds a line back to the first vertex. With an odd count no path is built,
    /// but the stroke, or the fill branch, is still added.
    /// </summary>
    private void DrawPolyline(PageRenderer2 renderer, INamedValueMap annotation, List<IContentWriter2> operators, bool closed, double borderWidth, bool fill)
    {
        operators.Add(new LineWidthOperator(borderWidth));
        if (annotation.ContainsKey(StringDecoder2.GetString(1581208011)))
        {
            IMutableNodeList vertices = annotation.GetChild(StringDecoder2.GetString(1581208011)).GetSdl();
            int index = 0;
            double firstX = 0d;
            double firstY = 0d;
            bool first = true;
            IList<KeyValuePair<double, double>> points = new List<KeyValuePair<double, double>>();
            if (vertices.GetCount() % 2 == 0)
            {
                for (; index * 2 + 1 < vertices.GetCount(); index++)
                {
                    double x = vertices[index * 2].GetSm().ToDouble();
                    double y = vertices[index * 2 + 1].GetSm().ToDouble();
                    points.Add(new KeyValuePair<double, double>(x, y));
                    if (first)
                    {
                        first = false;
                        firstX = x;
                        firstY = y;
                    }
                    if (index == 0)
                    {
                        operators.Add(new MoveToPoint(x, y));
                    }
                    else
                    {
                        operators.Add(new LineToOperator(x, y));
                    }
                }
                if (closed)
                {
                    operators.Add(new LineToOperator(firstX, firstY));
                }
            }
            // Fill branch: fills the path, then strokes a rectangle with its corner at the first
            // vertex. Its width is the x distance to the second vertex and its height is the y
            // distance to the last vertex. Example: (10,10), (50,10), (50,30), (10,30) gives rect
            // (10, 10, 40, 20). This indexes points[0] and points[1].
            if (fill)
            {
                operators.Add(new FillOperatorFactory());
                KeyValuePair<double, double> origin = points[0];
                KeyValuePair<double, double> point = points[1];
                double width = Math.Abs(point.Key - origin.Key);
                point = points[points.Count - 1];
                double height = Math.Abs(point.Value - origin.Value);
                operators.Add(new RectangleOperation(origin.Key, origin.Value, width, height));
                operators.Add(new StrokePathOperator());
                return;
            }
            operators.Add(new StrokePathOperator());
        }
    }

    /// <summary>
    /// Insets the rectangle by half the border width so the stroke stays inside the annotation
    /// rectangle. Example: [0, 0, 100, 50] with border 2 gives x 1, y 1, width 100 - 1 - 1 = 98 and
    /// height 50 - 1 - 1 = 48. The fill is added before the stroke, so the border paints over the
    /// fill.
    /// </summary>
    private void DrawSquare(PageRenderer2 renderer, INamedValueMap annotation, List<IContentWriter2> operators, double borderWidth, bool stroke, bool fill)
    {
        operators.Add(new LineWidthOperator(borderWidth));
        if (annotation.ContainsKey(StringDecoder2.GetString(1580457747)))
        {
            IMutableNodeList rect = annotation.GetChild(StringDecoder2.GetString(1580457747)).GetSdl();
            if (rect.GetCount() == 4)
            {
                double x = rect[0].GetSm().ToDouble() + borderWidth / 2d;
                double y = rect[1].GetSm().ToDouble() + borderWidth / 2d;
                double width = rect[2].GetSm().ToDouble() - x - borderWidth / 2d;
                double height = rect[3].GetSm().ToDouble() - y - borderWidth / 2d;
                if (fill)
                {
                    operators.Add(new RectangleOperation(x, y, width, height));
                    operators.Add(new FillOperatorFactory());
                }
                if (stroke)
                {
                    operators.Add(new RectangleOperation(x, y, width, height));
                    operators.Add(new StrokePathOperator());
                }
            }
        }
    }

    /// <summary>
    /// Fills each group of eight quad-point numbers as its own four-point path. If the count is not
    /// a multiple of eight, or the entry is missing, the whole four-number rectangle is filled
    /// instead. A count of zero passes the multiple-of-eight test and draws nothing.
    /// </summary>
    private void DrawHighlight(PageRenderer2 renderer, INamedValueMap annotation, List<IContentWriter2> operators, INamedValueMap extGState)
    {
        if (annotation.ContainsKey(StringDecoder2.GetString(1580457747)))
        {
            IMutableNodeList rect = annotation.GetChild(StringDecoder2.GetString(1580457747)).GetSdl();
            IStreamObject quadPointsEntry = annotation.GetChild(StringDecoder2.GetString(1581210002));
            if (quadPointsEntry != null)
            {
                IMutableNodeList quadPoints = quadPointsEntry.GetSdl();
                if (quadPoints.GetCount() % 8 == 0)
                {
                    for (int quad = 0; quad * 8 + 7 < quadPoints.GetCount(); quad++)
                    {
                        double x1 = quadPoints[quad * 8].GetSm().ToDouble();
                        double y1 = quadPoints[quad * 8 + 1].GetSm().ToDouble();
                        double x2 = quadPoints[quad * 8 + 2].GetSm().ToDouble();
                        double y2 = quadPoints[quad * 8 + 3].GetSm().ToDouble();
                        double x3 = quadPoints[quad * 8 + 4].GetSm().ToDouble();
                        double y3 = quadPoints[quad * 8 + 5].GetSm().ToDouble();
                        double x4 = quadPoints[quad * 8 + 6].GetSm().ToDouble();
                        double y4 = quadPoints[quad * 8 + 7].GetSm().ToDouble();
                        // When points 2 and 4 share x within 0.01, points 3 and 4 are swapped so
                        // the path runs around the quad. Example: (0,10), (50,10), (0,0), (50,0)
                        // has x2 = x4 = 50, so the path becomes (0,10), (50,10), (50,0), (0,0), a
                        // rectangle instead of a bow tie.
                        if (PdfUtility.AreEqualWithinTolerance(x2, x4, 0.01))
                        {
                            double swapX = x3;
                            double swapY = y3;
                            x3 = x4;
                            y3 = y4;
                            x4 = swapX;
                            y4 = swapY;
                        }
                        operators.Add(new MoveToPoint(x1, y1));
                        operators.Add(new LineToOperator(x2, y2));
                        operators.Add(new LineToOperator(x3, y3));
                        operators.Add(new LineToOperator(x4, y4));
                        operators.Add(new FillOperatorFactory());
                    }
                    return;
                }
            }
            if (rect.GetCount() == 4)
            {
                double x = rect[0].GetSm().ToDouble();
                double y = rect[1].GetSm().ToDouble();
                double width = rect[2].GetSm().ToDouble() - x;
                double height = rect[3].GetSm().ToDouble() - y;
                operators.Add(new RectangleOperation(x, y, width, height));
                operators.Add(new FillOperatorFactory());
            }
        }
    }

    /// <summary>
    /// Draws a zigzag per quad: 3-unit steps, with amplitude and baseline offset each 10% of the
    /// quad height, alternating above and below the baseline and starting upward. Example: height
    /// 10 from bottom 0 gives points at y 2 and 0 around baseline 1. A width of 7 from x 0 gives
    /// steps at 3, 6 and 9, so the quad loop can end past the right edge.
    /// </summary>
    private void DrawSquiggly(INamedValueMap annotation, List<IContentWriter2> operators)
    {
        if (annotation.ContainsKey(StringDecoder2.GetString(1580457747)))
        {
            IMutableNodeList rect = annotation.GetChild(StringDecoder2.GetString(1580457747)).GetSdl();
            IMutableNodeList quadPoints = null;
            if (annotation.ContainsKey(StringDecoder2.GetString(1581210002)))
            {
                quadPoints = annotation.GetChild(StringDecoder2.GetString(1581210002)).GetSdl();
            }
            if (quadPoints != null && quadPoints.GetCount() % 8 == 0)
            {
                for (int quad = 0; quad * 8 + 7 < quadPoints.GetCount(); quad++)
                {
                    double x1 = quadPoints[quad * 8].GetSm().ToDouble();
                    double y1 = quadPoints[quad * 8 + 1].GetSm().ToDouble();
                    double x2 = quadPoints[quad * 8 + 2].GetSm().ToDouble();
                    double y2 = quadPoints[quad * 8 + 3].GetSm().ToDouble();
                    double x3 = quadPoints[quad * 8 + 4].GetSm().ToDouble();
                    double y3 = quadPoints[quad * 8 + 5].GetSm().ToDouble();
                    double x4 = quadPoints[quad * 8 + 6].GetSm().ToDouble();
                    double y4 = quadPoints[quad * 8 + 7].GetSm().ToDouble();
                    if (PdfUtility.AreEqualWithinTolerance(x2, x4, 0.01))
                    {
                        double swapX = x3;
                        double swapY = y3;
                        x3 = x4;
                        y3 = y4;
                        x4 = swapX;
                        y4 = swapY;
                    }
                    // The quad's bounds come from its corners after the swap: top from points 1
                    // and 4, bottom from points 3 and 2, left from points 1 and 3, right from
                    // points 2 and 4.
                    double top = Math.Max(y1, y4);
                    double bottom = Math.Min(y3, y2);
                    double left = Math.Min(x1, x3);
                    double right = Math.Max(x2, x4);
                    double height = top - bottom;
                    double step = 3d;
                    double amplitude = height * 0.1;
                    double offset = height * 0.1;
                    double lineWidth = 0.5;
                    operators.Add(new MoveToPoint(left, bottom + offset));
                    double x = left;
                    bool up = true;
                    while (x < right)
                    {
                        double nextX = x + step;
                        double nextY = bottom + offset + (up ? amplitude : -amplitude);
                        // The line width is re-added before every segment, always with the same
                        // 0.5 value.
                        operators.Add(new LineWidthOperator(lineWidth));
                        operators.Add(new LineToOperator(nextX, nextY));
                        x = nextX;
                        up = !up;
                    }
                    operators.Add(new StrokePathOperator());
                }
                return;
            }
            if (rect.GetCount() == 4)
            {
                double rectX = rect[0].GetSm().ToDouble();
                double rectY = rect[1].GetSm().ToDouble();
                double rectWidth = rect[2].GetSm().ToDouble() - rectX;
                double rectHeight = rect[3].GetSm().ToDouble() - rectY;
                double step = 3d;
                double amplitude = rectHeight * 0.1;
                double offset = rectHeight * 0.1;
                double lineWidth = 0.5;
                operators.Add(new MoveToPoint(rectX, rectY + offset));
                double x = rectX;
                bool up = true;
                // The fallback loop tests x + step, so unlike the quad loop its last point never
                // goes past the rectangle's right edge.
                while (x + step < rectX + rectWidth)
                {
                    double nextX = x + step;
                    double nextY = rectY + offset + (up ? amplitude : -amplitude);
                    operators.Add(new LineWidthOperator(lineWidth));
                    operators.Add(new LineToOperator(nextX, nextY));
                    x = nextX;
                    up = !up;
                }
                operators.Add(new StrokePathOperator());
            }
        }
    }

    /// <summary>
    /// Strokes one horizontal line per quad. Its width is a thirteenth of the height, and it is
    /// placed at half the height minus that width above the bottom. Example: height 13 gives width
    /// 1, with the line at bottom + 5.5. If there are no usable quads, the same rule is applied to
    /// the whole rectangle.
    /// </summary>
    private void DrawStrikeOut(PageRenderer2 renderer, INamedValueMap annotation, List<IContentWriter2> operators, INamedValueMap extGState)
    {
        if (annotation.ContainsKey(StringDecoder2.GetString(1580457747)))
        {
            IMutableNodeList rect = annotation.GetChild(StringDecoder2.GetString(1580457747)).GetSdl();
            IMutableNodeList quadPoints = null;
            if (annotation.ContainsKey(StringDecoder2.GetString(1581210002)))
            {
                quadPoints = annotation.GetChild(StringDecoder2.GetString(1581210002)).GetSdl();
            }
            if (quadPoints != null && quadPoints.GetCount() % 8 == 0)
            {
                for (int quad = 0; quad * 8 + 7 < quadPoints.GetCount(); quad++)
                {
                    double x1 = quadPoints[quad * 8].GetSm().ToDouble();
                    double y1 = quadPoints[quad * 8 + 1].GetSm().ToDouble();
                    double x2 = quadPoints[quad * 8 + 2].GetSm().ToDouble();
                    double y2 = quadPoints[quad * 8 + 3].GetSm().ToDouble();
                    double x3 = quadPoints[quad * 8 + 4].GetSm().ToDouble();
                    double y3 = quadPoints[quad * 8 + 5].GetSm().ToDouble();
                    double x4 = quadPoints[quad * 8 + 6].GetSm().ToDouble();
                    double y4 = quadPoints[quad * 8 + 7].GetSm().ToDouble();
                    if (PdfUtility.AreEqualWithinTolerance(x2, x4, 0.01))
                    {
                        double swapX = x3;
                        double swapY = y3;
                        x3 = x4;
                        y3 = y4;
                        x4 = swapX;
                        y4 = swapY;
                    }
                    double top = Math.Max(y1, y4);
                    double bottom = Math.Min(y3, y2);
                    double left = Math.Min(x1, x3);
                    double width = Math.Max(x2, x4) - left;
                    double height = top - bottom;
                    double middle = height / 2d - height / 13d;
                    double lineWidth = height / 13d;
                    operators.Add(new LineWidthOperator(lineWidth));
                    operators.Add(new MoveToPoint(left, bottom + middle));
                    operators.Add(new LineToOperator(left + width, bottom + middle));
                    operators.Add(new StrokePathOperator());
                }
                return;
            }
            if (rect.GetCount() == 4)
            {
                double x = rect[0].GetSm().ToDouble();
                double y = rect[1].GetSm().ToDouble();
                double rectWidth = rect[2].GetSm().ToDouble() - x;
                double rectHeight = rect[3].GetSm().ToDouble() - y;
                double middle = rectHeight / 2d - rectHeight / 13d;
                double lineWidth = rectHeight / 13d;
                operators.Add(new LineWidthOperator(lineWidth));
                operators.Add(new MoveToPoint(x, y + middle));
                operators.Add(new LineToOperator(x + rectWidth, y + middle));
                operators.Add(new StrokePathOperator());
            }
        }
    }

    private void DrawUnderline(PageRenderer2 renderer, INamedValueMap annotation, List<IContentWriter2> operators, INamedValueMap extGState)
    {
        if (annotation.ContainsKey(StringDecoder2.GetString(1580457747)))
        {
            IMutableNodeList rect = annotation.GetChild(StringDecoder2.GetString(1580457747)).GetSdl();
            IMutableNodeList quadPoints = annotation.GetChild(StringDecoder2.GetString(1581210002)).GetSdl();
            if (quadPoints.GetCount() % 8 == 0)
            {
                for (int quad = 0; quad * 8 + 7 < quadPoints.GetCount(); quad++)
                {
                    double x1 = quadPoints[quad * 8].GetSm().ToDouble();
                    double y1 = quadPoints[quad * 8 + 1].GetSm().ToDouble();
                    double x2 = quadPoints[quad * 8 + 2].GetSm().ToDouble();
                    double y2 = quadPoints[quad * 8 + 3].GetSm().ToDouble();
                    double x3 = quadPoints[quad * 8 + 4].GetSm().ToDouble();
                    double y3 = quadPoints[quad * 8 + 5].GetSm().ToDouble();
                    double x4 = quadPoints[quad * 8 + 6].GetSm().ToDouble();
                    double y4 = quadPoints[quad * 8 + 7].GetSm().ToDouble();
                    if (PdfUtility.AreEqualWithinTolerance(x2, x4, 0.01))
                    {
                        double swapX = x3;
                        double swapY = y3;
                        x3 = x4;
                        y3 = y4;
                        x4 = swapX;
                        y4 = swapY;
                    }
                    double startTop = Math.Max(y1, y4);
                    double endTop = Math.Max(y1, y4);
                    double startBottom = Math.Min(y3, y2);
                    double endBottom = Math.Min(y3, y2);
                    double left = Math.Min(x1, x3);
                    double right = Math.Max(x2, x4);
                    // Start and end heights are computed from identical inputs, so the line is
                    // always horizontal.
                    double startY = startBottom + (startTop - startBottom) * 0.15;
                    double endY = endBottom + (endTop - endBottom) * 0.15;
                    operators.Add(new MoveToPoint(left, startY));
                    operators.Add(new LineToOperator(right, endY));
                    operators.Add(new StrokePathOperator());
                }
                return;
            }
            if (rect.GetCount() == 4)
            {
                double x = rect[0].GetSm().ToDouble();
                double y = rect[1].GetSm().ToDouble();
                double width = rect[2].GetSm().ToDouble() - x;
                double height = rect[3].GetSm().ToDouble() - y;
                operators.Add(new RectangleOperation(x, y, width, height));
                operators.Add(new FillOperatorFactory());
            }
        }
    }

    /// <summary>
    /// Draws an open popup only when the open flag is true, the Hidden and NoView flags are clear
    /// and the rectangle exists. It draws a pale fill, a grey border, an inner border and corner
    /// marks, then a header with title and date, a separator and the body text, all clipped to the
    /// rectangle inside a save/restore pair.
    /// </summary>
    private void DrawPopup(PageRenderer2 renderer, INamedValueMap annotation, AnnotationFlags flags, List<IContentWriter2> operators)
    {
        bool open = false;
        if (annotation.ContainsKey(StringDecoder2.GetString(1581208130)))
        {
            IStreamObject openEntry = annotation.GetChild(StringDecoder2.GetString(1581208130));
            if (openEntry.HasFwk())
            {
                open = openEntry.GetFwk().GetValue();
            }
        }
        if (!open || (flags & AnnotationFlags.Hidden) == AnnotationFlags.Hidden || (flags & AnnotationFlags.NoView) == AnnotationFlags.NoView)
        {
            return;
        }
        if (!annotation.ContainsKey(StringDecoder2.GetString(1580457747)))
        {
            return;
        }
        RectangleF rect = ToRectangle(annotation.GetChild(StringDecoder2.GetString(1580457747)).GetSdl());
        double fillRed = 1d;
        double fillGreen = 0.99;
        double fillBlue = 0.82;
        double borderRed = 0.6;
        double borderGreen = 0.6;
        double borderBlue = 0.6;
        string extGStateName = null;
        // A graphics state with both opacity entries at 0.9 is made only when the renderer has
        // content resources. Otherwise no state operator is added and the popup draws opaque.
        if (renderer.GetContent() != null)
        {
            INamedValueMap extGState = null;
            extGStateName = CreateExtGState(renderer, out extGState);
            extGState.SetChild(StringDecoder2.GetString(1580644808), (IStreamObject)PdfObjectFactory.CreateRealNumber(0.9));
            extGState.SetChild(StringDecoder2.GetString(1580205998), (IStreamObject)PdfObjectFactory.CreateRealNumber(0.9));
        }
        operators.Add(new SaveStateOperatorHandler());
        operators.Add(new RectangleOperation(rect.X, rect.Y, rect.Width, rect.Height));
        operators.Add(new ClipOperatorFactory2());
        if (extGStateName != null)
        {
            operators.Add(new ExtGStateOperator(extGStateName));
        }
        operators.Add(new RgbColorPainter(fillRed, fillGreen, fillBlue));
        operators.Add(new RectangleOperation(rect.X, rect.Y, rect.Width, rect.Height));
        operators.Add(new FillOperatorFactory());
        operators.Add(new LineWidthOperator(0.5));
        operators.Add(new RgbStrokeOperatorProvider(borderRed, borderGreen, borderBlue));
        operators.Add(new RectangleOperation(rect.X, rect.Y, rect.Width, rect.Height));
        operators.Add(new StrokePathOperator());
        double inset = 2d;
        // The inner border, inset 2 units, is drawn only when both sides exceed 4, so it can't
        // invert on tiny popups.
        if (rect.Width > 2d * inset && rect.Height > 2d * inset)
        {
            operators.Add(new RectangleOperation(rect.X + inset, rect.Y + inset, rect.Width - 2d * inset, rect.Height - 2d * inset));
            operators.Add(new StrokePathOperator());
        }
        // Two diagonal strokes sit at each bottom corner, but only when both sides exceed 10.
        // Example: with left and bottom at 0, they run (8,2) to (2,8) and (5,2) to (2,5).
        if (rect.Width > 10f && rect.Height > 10f)
        {
            double left = rect.X;
            double right = rect.X + rect.Width;
            double bottom = rect.Y;
            operators.Add(new MoveToPoint(left + 8d, bottom + 2d));
            operators.Add(new LineToOperator(left + 2d, bottom + 8d));
            operators.Add(new MoveToPoint(left + 5d, bottom + 2d));
            operators.Add(new LineToOperator(left + 2d, bottom + 5d));
            operators.Add(new MoveToPoint(right - 8d, bottom + 2d));
            operators.Add(new LineToOperator(right - 2d, bottom + 8d));
            operators.Add(new MoveToPoint(right - 5d, bottom + 2d));
            operators.Add(new LineToOperator(right - 2d, bottom + 5d));
            operators.Add(new StrokePathOperator());
        }
        string contents = null;
        string title = null;
        INamedValueMap parent = null;
        // Contents and title come from the annotation, falling back to the linked parent. The
        // modification date is taken the other way round: parent first, then the annotation.
        if (annotation.ContainsKey(StringDecoder2.GetString(1580231945)))
        {
            parent = annotation.GetChild(StringDecoder2.GetString(1580231945)).GetNamedMap();
        }
        if (annotation.ContainsKey(StringDecoder2.GetString(1580249440)))
        {
            contents = annotation.GetChild(StringDecoder2.GetString(1580249440)).GetEpg().ReadLine();
        }
        else if (parent != null && parent.ContainsKey(StringDecoder2.GetString(1580249440)))
        {
            contents = parent.GetChild(StringDecoder2.GetString(1580249440)).GetEpg().ReadToken();
        }
        if (annotation.ContainsKey(StringDecoder2.GetString(1580565898)))
        {
            title = annotation.GetChild(StringDecoder2.GetString(1580565898)).GetEpg().ReadLine();
        }
        else if (parent != null && parent.ContainsKey(StringDecoder2.GetString(1580565898)))
        {
            title = parent.GetChild(StringDecoder2.GetString(1580565898)).GetEpg().ReadLine();
        }
        ITextCursor modified = null;
        if (parent != null && parent.ContainsKey(StringDecoder2.GetString(1580565970)))
        {
            modified = parent.GetChild(StringDecoder2.GetString(1580565970)).GetEpg();
        }
        else if (annotation.ContainsKey(StringDecoder2.GetString(1580565970)))
        {
            modified = annotation.GetChild(StringDecoder2.GetString(1580565970)).GetEpg();
        }
        string date = string.Empty;
        if (modified != null)
        {
            date = FormatDate(modified);
        }
        // Both fonts are looked up in the renderer's content by key. GetValue is then called on
        // them whenever a title, date or body text is drawn.
        INamedValue regularFont = renderer.GetContent().FindByKey(FontDescriptor4.Helvetica);
        INamedValue boldFont = renderer.GetContent().FindByKey(FontDescriptor4.HelveticaBold);
        operators.Add(new BeginTextCommand());
        operators.Add(new RgbColorPainter(0d, 0d, 0d));
        double padding = 5d;
        // Text is laid out downward from the top inside 5 units of padding. Example: rect Y 100
        // and height 200 start at y 295; a title moves it to 286, and a date then brings it to 286
        // - 12 - 4 = 270.
        double y = rect.Y + rect.Height - padding;
        double x = rect.X + padding;
        double titleSize = 9d;
        double textSize = 10d;
        if (!string.IsNullOrEmpty(title))
        {
            operators.Add(new FontSelector(boldFont.GetValue(), titleSize));
            y -= titleSize;
            operators.Add(new TextOffsetOperation(x, y));
            operators.Add(new TextPainter2(new SignatureKey(title, false, null, null, null)));
            if (!string.IsNullOrEmpty(date))
            {
                // The date is placed with an offset of (0, -12), and the y bookkeeping below adds
                // the same offset to the title's position, treating it as relative to the title
                // line.
                double lineOffset = -(textSize + 2d);
                operators.Add(new FontSelector(regularFont.GetValue(), textSize));
                operators.Add(new TextOffsetOperation(0d, lineOffset));
                operators.Add(new TextPainter2(new SignatureKey(date, false, null, null, null)));
                y = y + lineOffset - 4d;
            }
            else
            {
                y -= 2d;
            }
        }
        else if (!string.IsNullOrEmpty(date))
        {
            operators.Add(new FontSelector(regularFont.GetValue(), textSize));
            y -= textSize;
            operators.Add(new TextOffsetOperation(x, y));
            operators.Add(new TextPainter2(new SignatureKey(date, false, null, null, null)));
            y -= 4d;
        }
        else
        {
            // With neither title nor date, the header space still shrinks y by 11, so the
            // separator keeps a gap below the top.
            y -= titleSize + 2d;
        }
        operators.Add(new TextEndOperatorFactory());
        double separatorY = y;
        operators.Add(new SaveStateOperatorHandler());
        operators.Add(new LineWidthOperator(0.5));
        operators.Add(new RgbStrokeOperatorProvider(0.5, 0.5, 0.5));
        operators.Add(new MoveToPoint(rect.X + padding, separatorY));
        operators.Add(new LineToOperator(rect.X + rect.Width - padding, separatorY));
        operators.Add(new StrokePathOperator());
        operators.Add(new GRestoreOperation());
        // The body text starts 6 units below the separator line.
        y -= 6d;
        string richText = MarkupAnnotation.GetRichText(parent);
        string defaultStyle = string.Empty;
        if (annotation.ContainsKey(StringDecoder2.GetString(1581218477)))
        {
            defaultStyle = annotation.GetChild(StringDecoder2.GetString(1581218477)).GetEpg().ReadLine();
        }
        double bottomY = rect.Y + padding;
        // topY is kept at least 1 above bottomY, so a cramped popup still gets a non-inverted text
        // rectangle.
        double topY = y > bottomY ? y : bottomY + 1d;
        Rectangle textRect = new Rectangle(rect.X + padding, bottomY, rect.X + rect.Width - padding, topY, true);
        // Rich text from the parent takes priority when IsRichText accepts it. Otherwise plain
        // contents are laid out left-aligned in the regular font at size 10, and with neither
        // nothing is written.
        if (!string.IsNullOrEmpty(richText) && FreeTextAnnotation.IsRichText(richText))
        {
            TextOperatorBuilder builder = new TextOperatorBuilder();
            Rectangle bounds = new Rectangle(rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height, true);
            foreach (Operator op in builder.BuildRotatedText(richText, defaultStyle, textRect, textRect, 0d, bounds, renderer.GetContent(), textRect, annotation))
            {
                operators.Add(op.ToWriter());
            }
        }
        else if (!string.IsNullOrEmpty(contents))
        {
            TextOperatorBuilder builder = new TextOperatorBuilder();
            foreach (Operator op in builder.BuildFieldAppearance(contents, textRect, regularFont.GetValue(), 10d, HorizontalAlignment.Left, Justification.Left, null, textRect, renderer.GetContent(), annotation as IChannelState, 0d, false))
            {
                operators.Add(op.ToWriter());
            }
        }
        // Closes the save added before the popup's clip.
        operators.Add(new GRestoreOperation());
    }

    /// <summary>
    /// Parses the text as a timestamp, attaches its offset, converts the result to the local time
    /// zone of the running machine and formats it with a fixed pattern in the invariant culture.
    /// The same date can therefore print differently on machines in different zones.
    /// </summary>
    private string FormatDate(ITextCursor value)
    {
        ITimestamped timestamp = PdfObjectFactory.CreateStringTimestamp(value);
        DateTime date = timestamp.GetDate();
        DateTimeOffset dateWithOffset = new DateTimeOffset(date, timestamp.GetOffset());
        return dateWithOffset.ToLocalTime().ToString(StringDecoder2.GetString(1581179329), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Creates a graphics state when the subtype is the one drawn by DrawHighlight, or when an
    /// opacity entry exists. The opacity is written to two keys of that state, for example 0.5 to
    /// both. The highlight subtype also gets one fixed name-valued entry, whether or not opacity is
    /// present.
    /// </summary>
    private string PrepareExtGState(PageRenderer2 renderer, INamedValueMap annotation, string subtype, out INamedValueMap extGState)
    {
        string extGStateName = null;
        extGState = null;
        if (subtype.ToLower() == StringDecoder2.GetString(1580674466) || annotation.ContainsKey(StringDecoder2.GetString(1580205998)))
        {
            extGStateName = CreateExtGState(renderer, out extGState);
        }
        if (annotation.ContainsKey(StringDecoder2.GetString(1580205998)))
        {
            double opacity = annotation.GetChild(StringDecoder2.GetString(1580205998)).GetSm().ToDouble();
            extGState.SetChild(StringDecoder2.GetString(1580205998), (IStreamObject)PdfObjectFactory.CreateRealNumber(opacity));
            extGState.SetChild(StringDecoder2.GetString(1580644808), (IStreamObject)PdfObjectFactory.CreateRealNumber(opacity));
        }
        if (subtype.ToLower() == StringDecoder2.GetString(1580674466))
        {
            extGState.SetChild(StringDecoder2.GetString(1580205985), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1581203484)));
        }
        return extGStateName;
    }

    /// <summary>
    /// Makes sure the renderer's content has the graphics-state sub-dictionary, then adds a new
    /// empty dictionary under prefix + index. Example: the third call on an instance uses the
    /// suffix 2. The returned name is what ExtGStateOperator refers to.
    /// </summary>
    private string CreateExtGState(PageRenderer2 renderer, out INamedValueMap extGState)
    {
        if (!((INamedValueMap)renderer.GetContent()).ContainsKey(StringDecoder2.GetString(1580250524)))
        {
            ((INamedValueMap)renderer.GetContent()).SetChild(StringDecoder2.GetString(1580250524), (IStreamObject)PdfObjectFactory.CreateStreamDictionary((DocumentContext)renderer.GetContent(), null));
        }
        INamedValueMap states = ((INamedValueMap)renderer.GetContent()).GetChild(StringDecoder2.GetString(1580250524)).GetNamedMap();
        string stateName = extGStatePrefix + extGStateIndex.ToString();
        extGStateIndex++;
        states.SetChild(stateName, (IStreamObject)PdfObjectFactory.CreateStreamDictionary((DocumentContext)renderer.GetContent(), null));
        extGState = states.GetChild(stateName).GetNamedMap();
        return stateName;
    }

    /// <summary>
    /// Turns the two colour arrays into RGB triples through ToRgbTriple. Stroke components are
    /// capped at 1, with no lower bound, so [1.2, 0.5, 0] becomes [1, 0.5, 0]; fill components are
    /// not capped. A missing entry leaves its output null.
    /// </summary>
    private static void ReadColors(INamedValueMap annotation, out double[] strokeColor, out double[] fillColor)
    {
        strokeColor = null;
        fillColor = null;
        if (annotation.ContainsKey(StringDecoder2.GetString(1580565778)))
        {
            IMutableNodeList color = annotation.GetChild(StringDecoder2.GetString(1580565778)).GetSdl();
            strokeColor = PdfUtility.ToRgbTriple(color);
            for (int index = 0; index < strokeColor.Length; index++)
            {
                if (strokeColor[index] > 1d)
                {
                    strokeColor[index] = 1d;
                }
            }
        }
        if (annotation.ContainsKey(StringDecoder2.GetString(1581218381)))
        {
            IMutableNodeList interior = annotation.GetChild(StringDecoder2.GetString(1581218381)).GetSdl();
            fillColor = PdfUtility.ToRgbTriple(interior);
        }
    }

    /// <summary>
    /// Parses without the save/restore wrapper and without offsets-only mode. This is the form used
    /// for appearance and form streams.
    /// </summary>
    public List<IContentWriter2> GetPageItems(IStreamObject content, DocumentContext context)
    {
        return ReadContentOperatorsDetailed(content, context, false, false);
    }

    /// <summary>
    /// Parses a content object into operators. When antiAliased is true, a list already cached for
    /// the same object is returned without parsing, and the new result is cached with its length.
    /// The content must be a NodeBase3 because its registry is reached through that cast.
    /// </summary>
    public List<IContentWriter2> ReadContentOperatorsDetailed(IStreamObject content, DocumentContext context, bool wrapInState, bool offsetsOnly)
    {
        ResourceRegistry registry = ((NodeBase3)content).GetResolvedSettings().GetRegistry();
        List<IContentWriter2> cachedOperators;
        if (antiAliased)
        {
            registry.GetParsedContents().TryGet(content, out cachedOperators);
            if (cachedOperators != null)
            {
                return cachedOperators;
            }
        }
        List<IContentWriter2> result = new List<IContentWriter2>();
        long length;
        Stream stream = this.OpenStream(content, out length);
        // Resets the stream position, because the multi-stream OpenStream leaves its MemoryStream
        // at the end after writing and a decoder stream may have been read before.
        stream.Seek(0L, SeekOrigin.Begin);
        if (wrapInState)
        {
            result.Add(new SaveStateOperatorHandler());
        }
        // A ParseException keeps the operators built so far and sets the suppressed flag; other
        // exceptions reach the caller. The restore in the finally block keeps the wrapped list
        // balanced in both cases.
        try
        {
            operands.Clear();
            ParseStream(stream, offsetsOnly, operands, result);
        }
        catch (ParseException)
        {
            SetSuppressed(true);
        }
        finally
        {
            if (wrapInState)
            {
                result.Add(new GRestoreOperation());
            }
        }
        // A list cut short by a ParseException is cached as well, so later calls with caching on
        // reuse the partial result.
        if (antiAliased)
        {
            registry.GetParsedContents().Put(content, result, length);
        }
        return result;
    }

    /// <summary>
    /// Reads tokens until the reader position reaches the stream length. It returns early when a
    /// token read leaves the position unchanged before the end, so unreadable input can't loop
    /// forever. In offsets-only mode, each token's start position goes to the parser.
    /// </summary>
    private void ParseStream(Stream stream, bool offsetsOnly, List<PdfValue> values, List<IContentWriter2> result)
    {
        using (IStreamReader2 reader = PdfObjectFactory.OpenDocumentStreamLazy(stream))
        {
            // The parser keeps this reader, so the shared parser must not parse two streams at
            // once.
            parser.SetReader(reader);
            long length = reader.Length();
            long position = reader.Position();
            while (position < length)
            {
                if (offsetsOnly)
                {
                    parser.GetOffsets().Add(reader.Position());
                }
                ParseToken(offsetsOnly, values, result, reader, position);
                long previous = position;
                position = reader.Position();
                if (previous == position && !reader.EndOfStream())
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Collects operands, then reads the token after them. In offsets-only mode it reports only
    /// whether the token was an operator and builds nothing. Otherwise it builds through
    /// AddOperator, or through AddTextOperator in stream mode.
    /// </summary>
    internal bool ParseToken(bool offsetsOnly, List<PdfValue> values, List<IContentWriter2> result, IStreamReader2 reader, long start)
    {
        ReadOperands(values, reader, start);
        bool isOperator;
        string token = reader.ReadLine(out isOperator);
        if (offsetsOnly)
        {
            return isOperator;
        }
        try
        {
            return !IsStreamMode() ? AddOperator(token, values, result, reader, isOperator) : AddTextOperator(token, values, result, reader);
        }
        finally
        {
            // The operand list is reused for the next token, so it is emptied after each operator
            // has been built from it.
            values.Clear();
        }
    }

    /// <summary>
    /// Collects operands until the value reader yields no value, which marks the operator token. A
    /// value that fails conversion is skipped and reading continues after the seek done by
    /// TryReadValue.
    /// </summary>
    private static void ReadOperands(List<PdfValue> values, IStreamReader2 reader, long start)
    {
        while (true)
        {
            reader.Reset();
            PdfValue? value;
            if (!TryReadValue(reader, start, out value))
            {
                continue;
            }
            if (!value.HasValue)
            {
                break;
            }
            values.Add(value.Value);
        }
    }

    private static bool TryReadValue(IStreamReader2 reader, long start, out PdfValue? value)
    {
        // The start position ensures that the seek after a failure moves forward by at least one
        // byte.
        long before = reader.Position();
        try
        {
            value = ValueWriter5.Default.Read(reader);
        }
        catch (ConversionException2)
        {
            // Moves past the failing value so that the next attempt begins at a new position.
            // Seeking back to the same spot would fail the same way every time.
            reader.Seek(Math.Max(reader.Position(), before + 1L), SeekOrigin.Begin);
            value = null;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Picks a byte source by content kind: a stream, an array of streams, text, a name, or a null
    /// value, which gives an empty stream of length 0. Any other kind throws
    /// InvalidOperationException.
    /// </summary>
    internal Stream OpenStream(IStreamObject content, out long length)
    {
        PdfStream stream = content.GetAbma();
        if (stream != null)
        {
            return OpenStream(stream, out length);
        }
        IMutableNodeList array = content.GetSdl();
        if (array != null)
        {
            return OpenStream(array, out length);
        }
        ITextCursor text = content.GetEpg();
        if (text != null)
        {
            return OpenStream(text, out length);
        }
        INamedValue nameValue = content.GetYuv();
        if (nameValue != null)
        {
            return OpenStream(nameValue, out length);
        }
        if (content.GetNullValue() != null)
        {
            length = 0L;
            return new MemoryStream();
        }
        throw new InvalidOperationException(StringDecoder2.GetString(1581179371));
    }

    /// <summary>
    /// Builds a stream from a fixed prefix plus the name's text in UTF-8. The length counts
    /// characters, which equals the byte count only for ASCII text.
    /// </summary>
    private static Stream OpenStream(INamedValue nameValue, out long length)
    {
        string text = StringDecoder2.GetString(1580711127) + nameValue.GetValue();
        length = text.Length;
        return new MemoryStream(Encoding.UTF8.GetBytes(text));
    }

    /// <summary>
    /// The length comes from ReadLine on the cursor, while the bytes come from ReadToken on the
    /// same cursor.
    /// </summary>
    private static Stream OpenStream(ITextCursor text, out long length)
    {
        length = text.ReadLine().Length;
        return new MemoryStream(Encoding.UTF8.GetBytes(text.ReadToken()));
    }

    /// <summary>
    /// Joins the decoded data of every stream element, writing one space byte between parts so
    /// tokens at a boundary do not run together. Elements that are not streams are skipped.
    /// Example: streams of 10 and 20 bytes give 31 bytes in memory, but a reported length of 30,
    /// since the separators are not counted.
    /// </summary>
    private static Stream OpenStream(IMutableNodeList array, out long length)
    {
        length = 0L;
        MemoryStream result = new MemoryStream();
        int bufferSize = 4096;
        byte[] buffer = new byte[bufferSize];
        bool first = true;
        foreach (IStreamObject item in array)
        {
            PdfStream stream = item.GetAbma();
            if (stream != null)
            {
                using (stream.GetDecoder())
                {
                    if (!first)
                    {
                        result.WriteByte((byte)32);
                    }
                    first = false;
                    Stream data = stream.GetDecoder().GetStream();
                    data.Seek(0L, SeekOrigin.Begin);
                    int read;
                    while ((read = data.Read(buffer, 0, bufferSize)) != 0)
                    {
                        result.Write(buffer, 0, read);
                    }
                    length = length + stream.GetDecoder().GetLength();
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the decoder's stream directly, so reading it advances the decoder's own position.
    /// </summary>
    private static Stream OpenStream(PdfStream stream, out long length)
    {
        length = stream.GetDecoder().GetLength();
        return stream.GetDecoder().GetStream();
    }

    /// <summary>
    /// A recognised token is built with the current operands, and an inline-image operator then
    /// reads its binary data at once. With empty text, or at the end of the stream, an unrecognised
    /// token adds nothing and the method returns false.
    /// </summary>
    private bool AddOperator(string token, IList<PdfValue> values, List<IContentWriter2> result, IStreamReader2 reader, bool isOperator)
    {
        if (isOperator)
        {
            IContentWriter2 op = this[token];
            op.SetOperators(values);
            result.Add(op);
            InlineImageOperator inlineImage = op as InlineImageOperator;
            if (inlineImage != null)
            {
                ReadInlineImage(result, reader, inlineImage);
            }
            return true;
        }
        // The token was not recognised as a whole operator, so it is split: characters are added
        // one at a time and an operator is emitted once the prefix is known and no longer known
        // name continues it. Every split operator shares the same operand list.
        if (token != string.Empty && !reader.EndOfStream())
        {
            StringBuilder pending = new StringBuilder();
            string text = token;
            for (int index = 0; index < text.Length; index++)
            {
                char symbol = text[index];
                pending.Append(symbol);
                string candidate = pending.ToString();
                // Example of the split rule, assuming names A, AB and X are known and ABX is not:
                // A is held back because AB continues it, AB is emitted, then X is emitted. A
                // leftover unknown tail throws ParseException.
                isOperator = IsOperator(candidate) && !HasLongerOperator(text, index + 1, candidate);
                if (isOperator)
                {
                    IContentWriter2 op = this[candidate];
                    op.SetOperators(values);
                    result.Add(op);
                    pending.Length = 0;
                }
            }
            if (pending.Length > 0)
            {
                throw new ParseException(StringDecoder2.GetString(1581179265));
            }
        }
        return isOperator;
    }

    /// <summary>
    /// Looks at most two characters ahead to see whether a longer known name starts with the
    /// prefix. Example: prefix A in ABC with next 1 tests AB, then ABC.
    /// </summary>
    private bool HasLongerOperator(string text, int next, string prefix)
    {
        for (int i = next; i < text.Length && i < next + 2; i++)
        {
            prefix += text[i].ToString();
            if (IsOperator(prefix))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Skips the separator after the data-start keyword, then reads the image bytes. It reads up to
    /// the end marker when the fourth entry is zero and either an entry value exists or the
    /// component count is unknown; otherwise it reads a computed byte count. The bytes become the
    /// single operand of the operator named by the same resource string used as the end marker.
    /// </summary>
    private void ReadInlineImage(List<IContentWriter2> result, IStreamReader2 reader, InlineImageOperator imageOperator)
    {
        SkipImageDataStart(reader);
        int components = GetColorComponents(imageOperator);
        bool readToMarker = false;
        if (imageOperator.GetFourthIntEntry() == 0)
        {
            PdfValue? entry = imageOperator.GetEntryValue();
            readToMarker = entry.HasValue || components == 0;
        }
        byte[] data = readToMarker ? ReadUntilEndImage(reader) : ReadImageData(reader, imageOperator, components);
        IContentWriter2 image = this[StringResources.StringResource29];
        (image as InlineImage).SetOperators(new PdfValue[] { new PdfValue(data) });
        result.Add(image);
    }

    /// <summary>
    /// Collects bytes one at a time until the marker text matches and IsEndImageMarker confirms it.
    /// It then steps over the two marker characters, and it stops at the end of the stream if the
    /// marker never appears.
    /// </summary>
    private byte[] ReadUntilEndImage(IStreamReader2 reader)
    {
        List<byte> data = new List<byte>();
        do
        {
            if (reader.Matches(StringResources.StringResource29, false) && IsEndImageMarker(reader))
            {
                reader.Seek(2L, SeekOrigin.Current);
                break;
            }
            data.Add(reader.ReadRawByte());
        }
        while (!reader.EndOfStream());
        return data.ToArray();
    }

    /// <summary>
    /// Uses the declared byte count, or computes (second × components × first + 7) / 8 bytes per
    /// row times the third entry. Example: 10, 3 and 8 give 247 / 8 = 30 bytes per row, so 5 rows
    /// give 150 bytes. The count is clamped to the remaining bytes, and overflow falls back to the
    /// remaining bytes.
    /// </summary>
    private static byte[] ReadImageData(IStreamReader2 reader, InlineImageOperator imageOperator, int components)
    {
        long remaining = Math.Max(0L, reader.Length() - reader.Position());
        long declared = imageOperator.GetFourthIntEntry();
        if (declared == 0)
        {
            try
            {
                declared = checked(((long)imageOperator.GetSecondIntEntry() * (long)components * imageOperator.GetFirstIntEntry() + 7L) / 8L * imageOperator.GetThirdIntEntry());
            }
            catch (OverflowException)
            {
                declared = remaining;
            }
        }
        // A negative declared count reads nothing, and a count larger than the rest of the stream
        // reads only what is left.
        if (declared < 0L)
        {
            declared = 0L;
        }
        if (declared > remaining)
        {
            declared = remaining;
        }
        int length = (int)Math.Min(declared, (long)int.MaxValue);
        byte[] data = new byte[length];
        reader.ReadBuffer(data, 0, length);
        // After the fixed-size read, any bytes up to the end marker are discarded, and the marker
        // itself is stepped over.
        do
        {
            if (reader.Matches(StringResources.StringResource29, false))
            {
                reader.Seek(2L, SeekOrigin.Current);
                break;
            }
            reader.ReadRawByte();
        }
        while (!reader.EndOfStream());
        return data;
    }

    /// <summary>
    /// Maps the colour entry to a component count: three fixed names give 1, 3 and 4. Without a
    /// colour entry, a first entry of 1 with a true boolean entry also gives 1. Anything else gives
    /// 0, which makes ReadInlineImage read up to the end marker.
    /// </summary>
    private static int GetColorComponents(InlineImageOperator imageOperator)
    {
        string colorSpace = string.Empty;
        PdfValue? entry;
        imageOperator.GetEntries().TryGetValue(StringDecoder2.GetString(1580231921), out entry);
        if (!entry.HasValue)
        {
            if (imageOperator.GetFirstIntEntry() == 1 && imageOperator.GetEntries().TryGetValue(StringDecoder2.GetString(1580231431), out entry) && entry.HasValue && entry.Value.Kind == ValueKind.Boolean)
            {
                if (entry.Value.GetBool())
                {
                    return 1;
                }
            }
        }
        if (entry.HasValue && entry.Value.Kind == ValueKind.Name)
        {
            colorSpace = entry.Value.GetString();
        }
        if (colorSpace == StringDecoder2.GetString(1580633118))
        {
            return 1;
        }
        if (colorSpace == StringDecoder2.GetString(1580633129))
        {
            return 3;
        }
        if (colorSpace == StringDecoder2.GetString(1580633103))
        {
            return 4;
        }
        return 0;
    }

    /// <summary>
    /// In stream mode, only tokens starting with T, q, Q, D, a single quote or a double quote, plus
    /// the exact token cm, become operators. An inline-image start has its data skipped up to the
    /// marker, and other tokens are dropped. Any non-empty token returns true, so parsing goes on.
    /// </summary>
    private bool AddTextOperator(string token, IList<PdfValue> values, List<IContentWriter2> result, IStreamReader2 reader)
    {
        if (token != string.Empty)
        {
            char first = token[0];
            if (first == 'T' || (first == 'q' || first == 'Q' || first == 'D' || first == '\'' || first == '"' || first == 'c' && token.Length == 2 && token[1] == 'm'))
            {
                IContentWriter2 op = this[token];
                op.SetOperators(values);
                result.Add(op);
            }
            else if (first == 'B' && token.Length == 2 && token[1] == 'I')
            {
                do
                {
                    if (reader.Matches(StringResources.StringResource29, false))
                    {
                        reader.Seek(2L, SeekOrigin.Current);
                        break;
                    }
                    reader.ReadRawByte();
                }
                while (!reader.EndOfStream());
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Steps over one separator after the image-data keyword: a fixed two-character sequence, a
    /// newline or a space. At most one separator is removed, so further whitespace stays in the
    /// image data.
    /// </summary>
    private static void SkipImageDataStart(IStreamReader2 reader)
    {
        if (reader.Matches(StringDecoder2.GetString(1580694430), false))
        {
            reader.Seek(2L, SeekOrigin.Current);
            return;
        }
        if (reader.PeekChar() == '\n')
        {
            reader.Seek(1L, SeekOrigin.Current);
            return;
        }
        if (reader.PeekChar() == ' ')
        {
            reader.Seek(1L, SeekOrigin.Current);
        }
    }

    /// <summary>
    /// Confirms a marker candidate at the current position. The character after it must be
    /// whitespace other than a tab. Then the character before it is tested, then the two characters
    /// before it, then the next five characters against four patterns. The finally block always
    /// restores the position, so the caller's reads are unaffected.
    /// </summary>
    private bool IsEndImageMarker(IStreamReader2 reader)
    {
        long position = reader.Position();
        try
        {
            reader.Seek(position + 2L, SeekOrigin.Begin);
            char next = reader.PeekChar();
            if (PdfUtility.IsWhitespace(next) && !PdfUtility.IsTab(next))
            {
                reader.Seek(position - 1L, SeekOrigin.Begin);
                if (PdfUtility.IsSpaceOrLineBreak(reader.PeekChar()))
                {
                    return true;
                }
                reader.Seek(position - 2L, SeekOrigin.Begin);
                if (reader.Matches(StringDecoder2.GetString(1581179310), false))
                {
                    return true;
                }
                reader.Seek(position, SeekOrigin.Begin);
                string ahead = reader.PeekString(5);
                if (ahead == StringDecoder2.GetString(1581179297) || ahead == StringDecoder2.GetString(1581179317) || ahead == StringDecoder2.GetString(1581178953) || ahead == StringDecoder2.GetString(1581178973))
                {
                    return true;
                }
            }
            return false;
        }
        finally
        {
            reader.Seek(position, SeekOrigin.Begin);
        }
    }

    private bool IsOperator(string token)
    {
        return ContentOperatorParser.IsKnownOperator(token);
    }

    /// <summary>
    /// Plays the operators on the renderer: options, font pre-pass, caching, bitmap keys, then
    /// SetContentStream on each operator in order. In the finally block, caching is turned off and
    /// every save left open is restored. Subclasses can replace this step.
    /// </summary>
    protected virtual void ProcessOperators(PageRenderer2 renderer, List<IContentWriter2> operators)
    {
        if (renderer.GetCanvas() is GraphicsRenderer2)
        {
            (renderer.GetCanvas() as GraphicsRenderer2).ApplyRenderingOptions(GetOptions());
        }
        PrepareFonts(renderer, operators);
        if (IsCached())
        {
            SharedServices.GetService().SetCaching(true);
        }
        BitmapCache2.GetOrCreate(renderer.GetContent().Context()).LoadKeys(operators);
        OperatorScope scope = new OperatorScope(renderer);
        int index = 0;
        try
        {
            for (int count = operators.Count; index < count; index++)
            {
                IContentWriter2 op = operators[index];
                if (index + 1 < count)
                {
                    // Before each operator runs, the canvas is labelled with the next operator's
                    // name, so the last operator gets no label.
                    renderer.GetCanvas().Label(operators[index + 1].GetName());
                }
                scope.Track(op);
                op.SetContentStream(renderer);
            }
        }
        finally
        {
            if (IsCached())
            {
                SharedServices.GetService().SetCaching(false);
            }
            scope.CloseScope();
        }
    }

    /// <summary>
    /// Runs only when the renderer is marked and the registry has no pre-saved TrueType fonts yet.
    /// It executes the operators once under a default font session set as the parent context, then
    /// embeds the fonts found; the session is disposed afterwards.
    /// </summary>
    private static void PrepareFonts(PageRenderer2 renderer, List<IContentWriter2> operators)
    {
        if (renderer.IsMarked() && renderer.GetContent().Context().GetRegistry().GetPreSavedNewTtfFonts().GetFonts().Count == 0)
        {
            IFontSession session = DefaultStyleFactory.CreateDefault();
            using (session)
            {
                renderer.SetParentContext(session);
                ExecuteContentOperators(renderer, operators);
                renderer.EmbedTrueTypeFonts();
            }
        }
    }

    /// <summary>
    /// A non-drawing pass that follows the current font through save and restore, renders text
    /// elements with it and recurses into form XObjects. The renderer's page index serves as a
    /// recursion depth counter: it goes up on entry and back down in the finally block. Fallback
    /// CJK fonts are registered once all operators are done.
    /// </summary>
    internal static void ExecuteContentOperators(PageRenderer2 renderer, List<IContentWriter2> operators)
    {
        int depth = renderer.GetPageIndex();
        renderer.SetPageIndex(depth + 1);
        try
        {
            Stack<IFontHost> fontStack = new Stack<IFontHost>();
            IFontHost font = null;
            foreach (IContentWriter2 op in operators)
            {
                if (op is TextRendererBase)
                {
                    // Text before any font selection is skipped, since there is no font to render
                    // it with.
                    if (font != null)
                    {
                        ((TextRendererBase)op).RenderElement(renderer, font);
                    }
                }
                else if (op is FontSelector)
                {
                    font = ((FontSelector)op).ResolveFont(renderer);
                }
                else if (op is SaveStateOperatorHandler)
                {
                    fontStack.Push(font);
                }
                else if (op is GRestoreOperation)
                {
                    // A restore with no matching save makes Pop throw on the empty stack; that is
                    // caught and clears the font.
                    try
                    {
                        font = fontStack.Pop();
                    }
                    catch (Exception)
                    {
                        font = null;
                    }
                }
                else if (op is XObjectImageOperator)
                {
                    // Beyond 100 nested levels the whole pass stops, skipping the rest of the
                    // operators and the fallback-font step, while the finally block still restores
                    // the depth.
                    if (renderer.GetPageIndex() > 100)
                    {
                        return;
                    }
                    string imageName = ((XObjectImageOperator)op).GetImageName();
                    if (renderer.GetContent().GetFirst() != null && renderer.GetContent().GetFirst().ContainsKey(imageName))
                    {
                        PdfStream stream = renderer.GetContent().GetFirst()[imageName].GetAbma();
                        IBoundsProvider form = null;
                        ResourceRegistry registry = renderer.GetContent().Context().GetRegistry();
                        // Forms are built once per stream and cached in the registry. With no
                        // registry, form stays null and the XObject is ignored.
                        if (registry != null && !registry.GetXObjects().TryGet(stream, out form))
                        {
                            form = PdfObjectFactory.CreateFieldByType(stream, renderer.GetContent());
                            registry.GetXObjects().Put(stream, form);
                        }
                        ISheetContainer container = form as ISheetContainer;
                        if (container != null)
                        {
                            renderer.PushContent(container.GetBorder());
                            try
                            {
                                DocumentContext context = container.GetBorder();
                                // The form is parsed by a new DefaultRenderSettings instance, so
                                // this instance's caching and stream-mode flags do not apply to
                                // it. The form's border is pushed as content for the recursion and
                                // popped in the finally block.
                                List<IContentWriter2> formOperators = ((IPageRenderer3)new DefaultRenderSettings()).GetPageItems(container, context);
                                ExecuteContentOperators(renderer, formOperators);
                            }
                            finally
                            {
                                renderer.PopContent();
                            }
                        }
                    }
                }
            }
            new CjkFontResolver(renderer).RegisterFallbackFonts();
        }
        finally
        {
            depth = renderer.GetPageIndex();
            renderer.SetPageIndex(depth - 1);
        }
    }

    protected virtual void OnAsyncComplete(IAsyncResult result)
    {
    }

    /// <summary>
    /// Creates a context for operators fed one by one after a font pre-pass and bitmap-key load
    /// over the given list.
    /// </summary>
    public AnnotationRendererBase.AnnotationContext CreateContext(List<IContentWriter2> operators, PageRenderer2 renderer)
    {
        return new AnnotationRendererBase.AnnotationContext(this, operators, renderer);
    }

    /// <summary>
    /// Creates a context without a list, so font preparation and bitmap-key loading are skipped.
    /// </summary>
    public AnnotationRendererBase.AnnotationContext CreateContext(PageRenderer2 renderer)
    {
        return new AnnotationRendererBase.AnnotationContext(this, renderer);
    }

    /// <summary>
    /// Spreads ProcessOperators over calls: construction does the setup, AddOperator plays one
    /// operator, and Complete undoes the setup and ends the canvas. Complete clears the scope, so
    /// AddOperator works only between construction and Complete.
    /// </summary>
    internal sealed class AnnotationContext
    {
        private readonly AnnotationRendererBase owner;
        private readonly List<IContentWriter2> operators;
        private readonly PageRenderer2 renderer;
        private AnnotationRendererBase.OperatorScope scope;

        internal AnnotationContext(AnnotationRendererBase owner, List<IContentWriter2> operators, PageRenderer2 renderer)
        {
            this.owner = owner;
            this.operators = operators;
            this.renderer = renderer;
            Initialize(false);
        }

        internal AnnotationContext(AnnotationRendererBase owner, PageRenderer2 renderer)
        {
            this.owner = owner;
            this.renderer = renderer;
            Initialize(true);
        }

        /// <summary>
        /// Repeats the setup steps of ProcessOperators in the same order. Caching turned on here
        /// stays on until Complete.
        /// </summary>
        private void Initialize(bool skipPreparation)
        {
            if (renderer.GetCanvas() is GraphicsRenderer2)
            {
                (renderer.GetCanvas() as GraphicsRenderer2).ApplyRenderingOptions(owner.GetOptions());
            }
            if (!skipPreparation)
            {
                AnnotationRendererBase.PrepareFonts(renderer, operators);
                BitmapCache2.GetOrCreate(renderer.GetContent().Context()).LoadKeys(operators);
            }
            if (owner.IsCached())
            {
                SharedServices.GetService().SetCaching(true);
            }
            scope = new AnnotationRendererBase.OperatorScope(renderer);
        }

        /// <summary>
        /// Turns caching off, restores any saves left open, then ends the canvas. This is the point
        /// where the context's setup is undone.
        /// </summary>
        public IPageContext2 Complete()
        {
            if (owner.IsCached())
            {
                SharedServices.GetService().SetCaching(false);
            }
            scope.CloseScope();
            renderer.GetCanvas().OnEnd();
            scope = null;
            return renderer.GetCanvas();
        }

        /// <summary>
        /// The following operator is used only to label the canvas; pass null for the last one.
        /// </summary>
        public void AddOperator(IContentWriter2 op, IContentWriter2 next)
        {
            if (next != null)
            {
                renderer.GetCanvas().Label(next.GetName());
            }
            scope.Track(op);
            op.SetContentStream(renderer);
        }
    }

    /// <summary>
    /// Counts net save minus restore operators during playback. Example: two saves and one restore
    /// leave depth 1, so CloseScope runs one restore. Extra restores drive the depth below zero,
    /// and then CloseScope adds none.
    /// </summary>
    private sealed class OperatorScope
    {
        private PageRenderer2 renderer;
        private int depth;

        public OperatorScope(PageRenderer2 renderer)
        {
            this.renderer = renderer;
        }

        public void Track(IContentWriter2 op)
        {
            if (op is SaveStateOperatorHandler)
            {
                depth++;
                return;
            }
            if (op is GRestoreOperation)
            {
                depth--;
            }
        }

        public void CloseScope()
        {
            for (; depth > 0; depth--)
            {
                new GRestoreOperation().SetContentStream(renderer);
            }
        }
    }

    internal delegate void ContentCallback(PageRenderer2 renderer, List<IContentWriter2> operators);
}
