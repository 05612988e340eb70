/*
 * Builds a page's drawing instructions as an in-memory list of operator objects, then turns that
 * list into compressed stream bytes on request. Every builder interface this class exposes returns
 * the same instance, so calls made through any of them append to the one shared operator list in
 * call order. CreateWithFlag serializes the list, Flate-encodes it, writes it into the parent
 * stream object's session and then resets the list for a new batch. Text helpers open and close
 * text blocks around what they write, tracked by a flag, unless a block is already open. A cursor
 * lets callers collect only the operators appended since their last collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Text;

/// <summary>
/// Records the drawing instructions to a list; the list is compressed and
/// written to the parent's content stream when it is flushed.
/// </summary>
internal sealed class ContentStreamBuilder : INode2, IPageFactory, IGraphicsBuilder, IPathBuilder2, IMatrixTransform, ITransformBuilder, IFluentBuilder2, IPageFactoryExtended, IContentBuilder, IOutlineCollection
{
    /// <summary>
    /// The stream object that flushed bytes are written into, through either its Sdl list or its
    /// Abma session.
    /// </summary>
    private IStreamObject parent;
    /// <summary>
    /// Resource map used to look up fonts and, cast to DocumentContext, to create string objects,
    /// so it must really be a DocumentContext for the text methods to work.
    /// </summary>
    private IDocumentNodeMap style;
    /// <summary>
    /// True while a begin-text operator has been appended without its matching end; SaveState2
    /// refuses to open a second block.
    /// </summary>
    private bool inText;
    /// <summary>
    /// Cleared only by the three-argument constructor; when false, every colour-space and general
    /// colour call throws before appending anything.
    /// </summary>
    private readonly bool colorSpacesAllowed = true;
    private readonly List<IContentWriter2> operators = new List<IContentWriter2>();
    /// <summary>
    /// Index of the last operator already handed out by CollectTrailingOperators; -1 means none
    /// yet.
    /// </summary>
    private int cursor = -1;

    public ContentStreamBuilder(IPageContext page)
    {
        // When the page has no content stream yet, an empty Flate-filtered stream is created and
        // registered with a fresh object number and generation 0, so the parent set below is never
        // left unset by this path.
        if (page.GetResources().GetParent() == null)
        {
            // if there isn't a placeholder set, we create one here
            IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.FlateDecode);
            // The page is cast to DocumentContext here and below, so a page of any other type
            // fails with an invalid cast.
            INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary((DocumentContext)page, default(bool?));
            IStreamSession content = PdfObjectFactory.CreateStreamContent(filter, dictionary, new byte[0]);
            PdfStream stream = PdfObjectFactory.CreateStream((DocumentContext)page, content);
            IChannelState reference = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)page, page.GetDocument().NextObjectNumber(), 0, stream);
            page.GetResources().SetContents(reference);
        }

        SetParent(page.GetResources().GetParent());
        SetStyle(page.GetResources().GetStyle());
    }

    public ContentStreamBuilder(PdfStream pdoc, IDocumentNodeMap wh)
        : this(pdoc, wh, false)
    {
    }

    /// <summary>
    /// Passing true for readOnlyColorSpaces makes the colour-space and general colour methods
    /// throw, while path, text and direct device-colour calls still work.
    /// </summary>
    public ContentStreamBuilder(PdfStream pdoc, IDocumentNodeMap wh, bool readOnlyColorSpaces)
    {
        style = wh;
        parent = pdoc;
        colorSpacesAllowed = !readOnlyColorSpaces;
    }

    public List<IContentWriter2> GetChildren() => operators;

    public IDocumentNodeMap GetStyle() => style;

    public void SetStyle(IDocumentNodeMap value)
    {
        style = value;
    }

    public IStreamObject GetParent() => parent;

    public void SetParent(IStreamObject value)
    {
        parent = value;
    }

    /// <summary>
    /// These factory methods all return this, so switching interfaces in a fluent chain keeps
    /// appending to the same operator list.
    /// </summary>
    public IGraphicsBuilder CreateB() => this;

    public IPathBuilder2 CreateC() => this;

    public IMatrixTransform CreateD() => this;

    public ITransformBuilder CreateE() => this;

    public IFluentBuilder2 CreateF() => this;

    public IPageFactoryExtended CreateG() => this;

    public IContentBuilder CreateH() => this;

    INode2 IPageFactory.CreateA() => this;

    public ITransformBuilder SaveState()
    {
        operators.Add(new SaveStateOperatorHandler());
        return this;
    }

    public ITransformBuilder RestoreState()
    {
        operators.Add(new GRestoreOperation());
        return this;
    }

    public ITransformBuilder ConcatMatrix(double a, double b, double c, double d, double e, double f)
    {
        operators.Add(new ConcatMatrixCommand(a, b, c, d, e, f));
        return this;
    }

    public ITransformBuilder SetMiterLimitOp(double v)
    {
        operators.Add(new LineWidthOperator(v));
        return this;
    }

    public ITransformBuilder SetGraphicsState(LineCapKind2 c)
    {
        operators.Add(new LineCapState(c));
        return this;
    }

    public ITransformBuilder SetRenderingIntent(BrushInfo d)
    {
        operators.Add(new LineJoinOperand(d));
        return this;
    }

    public ITransformBuilder SetFlatness(double h)
    {
        operators.Add(new MiterLimitOperator(h));
        return this;
    }

    public ITransformBuilder SetDashPattern(double[] p, double phase)
    {
        operators.Add(new DashPattern(p, phase));
        return this;
    }

    public ITransformBuilder SetColorRendering(RenderingIntent2 c)
    {
        operators.Add(new RenderingIntentOperator(c));
        return this;
    }

    public ITransformBuilder SetLineWidthOp(double d)
    {
        operators.Add(new SetFlatCommand(d));
        return this;
    }

    public ITransformBuilder SetNamedResource(string t)
    {
        operators.Add(new ExtGStateOperator(t));
        return this;
    }

    public IContentBuilder AddMarkedContentTag(string tag)
    {
        operators.Add(new MarkedContentTag(tag));
        return this;
    }

    public IContentBuilder AddMarkedContent(string tag, Dictionary<string, PdfValue> properties)
    {
        MarkedContentBlock block = new MarkedContentBlock();
        block.GetOperands().Add(new PdfValue(tag));
        if (properties != null)
        {
            block.GetOperands().Add(new PdfValue(properties));
        }

        operators.Add(block);
        return this;
    }

    public IContentBuilder BeginMarkedContent()
    {
        operators.Add(new MarkedContentFactory());
        return this;
    }

    public IContentBuilder ShowNamedText(string name)
    {
        operators.Add(new TextOperation(name));
        return this;
    }

    public IContentBuilder ShowNamedTextWithOptions(string name, Dictionary<string, PdfValue> options)
    {
        operators.Add(new NamedOperator(name, options));
        return this;
    }

    public IPathBuilder2 StrokePath()
    {
        operators.Add(new StrokeOperator());
        return this;
    }

    public IPathBuilder2 FillPath()
    {
        operators.Add(new ClosePathStrokeCommand());
        return this;
    }

    public IPathBuilder2 ClipPath()
    {
        operators.Add(new FillOperatorFactory());
        return this;
    }

    public IPathBuilder2 EoFillPath()
    {
        operators.Add(new EoFillOperator());
        return this;
    }

    public IPathBuilder2 Restore()
    {
        operators.Add(new FillStrokeState());
        return this;
    }

    public IPathBuilder2 TransformMatrix()
    {
        operators.Add(new EoFillStrokeHandler());
        return this;
    }

    public IPathBuilder2 ScaleMatrix()
    {
        operators.Add(new ClosePathFillStrokeCommand());
        return this;
    }

    public IPathBuilder2 RotateMatrix()
    {
        operators.Add(new ClosePathFillStrokeFactory());
        return this;
    }

    public IPathBuilder2 TranslateMatrix()
    {
        operators.Add(new PathOperatorFactory());
        return this;
    }

    public IPathBuilder2 ResetMatrix()
    {
        operators.Add(new ClipOperatorFactory());
        return this;
    }

    public IPathBuilder2 EoClipPath()
    {
        operators.Add(new ClipOperatorFactory2());
        return this;
    }

    /// <summary>
    /// With wrapInState, a non-empty list that does not both start with a save and end with a
    /// restore gets one of each added around it. For example [Save, X] becomes [Save, Save, X,
    /// Restore]. An empty list is never wrapped.
    /// </summary>
    public INode2 CreateWithFlag(bool wrapInState = true)
    {
        if (wrapInState)
        {
            if (operators.Count > 0)
            {
                if (!(operators[0] is SaveStateOperatorHandler) || !(operators[operators.Count - 1] is GRestoreOperation))
                {
                    operators.Insert(0, new SaveStateOperatorHandler());
                    operators.Add(new GRestoreOperation());
                }
            }
        }

        // Operators are written one after another in list order into this buffer; the writer's
        // using block closes before the bytes are taken out.
        MemoryStream buffer = new MemoryStream();
        using (IByteWriter writer = PdfObjectFactory.CreateStreamReader(buffer))
        {
            writer.Seek(0, System.IO.SeekOrigin.End);
            foreach (IContentWriter2 op in operators)
            {
                op.WriteTo(writer);
            }
        }

        {
            IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.FlateDecode);
            buffer.Seek(0, System.IO.SeekOrigin.Begin);
            // The whole serialized batch is Flate-encoded in one call, and the same FlateDecode
            // filter is then passed to the session so the stored filter matches the bytes.
            byte[] data = ObjectFactory8.Create(ObjectKind3.FlateDecode).Encode(buffer.ToArray(), new object[0]);
            buffer.Dispose();
            // With an Sdl list present, the bytes go to the stream held by its last entry, and
            // that stream's session is disposed after the write.
            if (GetParent().GetSdl() != null)
            {
                IMutableNodeList list = GetParent().GetSdl();
                PdfStream stream = (PdfStream)list[list.GetCount() - 1].GetWav().Value();
                // The session's existing identity is passed back, so the write targets the same
                // stream object instead of a new one.
                stream.GetSession().Write(filter, stream.GetSession().GetIdentity(), new MemoryStream(data));
                stream.GetSession().Dispose();
            }
            else if (GetParent().GetAbma() != null)
            {
                // Without an Sdl list, the Abma node's session receives the bytes and is then
                // disposed.
                IStreamSession session = GetParent().GetAbma().GetSession();
                session.Write(filter, session.GetIdentity(), new MemoryStream(data));
                session.Dispose();
            }

            // The list is cleared and the text flag reset after writing, so the same builder can
            // record and flush a new batch. The cursor is reset too, so a later
            // CollectTrailingOperators call starts counting from the start of the new batch.
            operators.Clear();
            cursor = -1;
            inText = false;
            return this;
        }
    }

    /// <summary>
    /// Operators already recorded are discarded, the given ones take their place, and the batch is
    /// flushed at once with save/restore wrapping.
    /// </summary>
    public INode2 CreateFromList(List<IContentWriter2> ops)
    {
        operators.Clear();
        operators.AddRange(ops);
        CreateWithFlag(true);
        return this;
    }

    /// <summary>
    /// Appends the three parts of an inline image in order: the begin marker, the image header with
    /// width, height, colour space and bits per component, then the pixel data Flate-encoded.
    /// </summary>
    public IPageFactoryExtended CreateWithBuffer(int w, int h, IImageProcessor cs, int bpc, byte[] data)
    {
        operators.Add(new InlineImageOperatorFactory());
        operators.Add(new InlineImageOperator(w, h, cs, bpc));
        operators.Add(new InlineImage(ObjectFactory8.Create(ObjectKind3.FlateDecode).Encode(data, new object[0])));
        return this;
    }

    public IFluentBuilder2 WithName(string ops)
    {
        operators.Add(new XObjectImageOperator(ops));
        return this;
    }

    /// <summary>
    /// Draws the named XObject into a box by first translating to (x, y) and then scaling by (w, h)
    /// inside a saved state. With x=10, y=20, w=100, h=50 the unit square's corner (1,1) scales to
    /// (100,50) and translates to (110,70), so the image fills (10,20)–(110,70).
    /// </summary>
    public IFluentBuilder2 WithRegion(string name, int x, int y, int w, int h)
    {
        CreateE().SaveState();
        ConcatMatrix(1, 0, 0, 1, x, y);
        ConcatMatrix(w, 0, 0, h, 0, 0);
        WithName(name);
        CreateE().RestoreState();
        return this;
    }

    /// <summary>
    /// Same sequence as the integer overload, with float coordinates.
    /// </summary>
    public IFluentBuilder2 WithRegion(string name, float x, float y, float w, float h)
    {
        CreateE().SaveState();
        ConcatMatrix(1, 0, 0, 1, x, y);
        ConcatMatrix(w, 0, 0, h, 0, 0);
        WithName(name);
        CreateE().RestoreState();
        return this;
    }

    /// <summary>
    /// Opens a text block; calling it again before RestoreState2 throws, which keeps text blocks
    /// from nesting.
    /// </summary>
    public IGraphicsBuilder SaveState2()
    {
        if (inText)
        {
            throw new InvalidOperationException(StringDecoder2.DecodeString(1581180741));
        }
        inText = true;
        operators.Add(new BeginTextCommand());
        return this;
    }

    public IGraphicsBuilder RestoreState2()
    {
        // The flag is cleared even if no block was open, so an unmatched call still appends an end
        // operator.
        inText = false;
        operators.Add(new TextEndOperatorFactory());
        return this;
    }

    public IGraphicsBuilder MoveTo2(double x, double y)
    {
        operators.Add(new TextOffsetOperation(x, y));
        return this;
    }

    public IGraphicsBuilder LineTo2(double x, double y)
    {
        operators.Add(new TextPositionOperator(x, y));
        return this;
    }

    public IGraphicsBuilder ClosePath()
    {
        operators.Add(new MoveToNextLineMapper());
        return this;
    }

    public IGraphicsBuilder CurveTo(double a, double b, double c, double d, double e, double f)
    {
        operators.Add(new TextMatrixOperator(a, b, c, d, e, f));
        return this;
    }
    /// <summary>
    /// Uses a font size of 12 when none is given.
    /// </summary>
    public IGraphicsBuilder AddText(string txt, double x, double y, FontDescriptor4 fnt)
    {
        AddText(txt, x, y, fnt, 12);
        return this;
    }
    /// <summary>
    /// No font operator is written here, so the text uses whatever font state is already current.
    /// Splitting on CR and LF separately turns "a\r\nb" into "a", "" and "b"; the empty middle
    /// entry is skipped later by WriteTextLines.
    /// </summary>
    public IGraphicsBuilder AddText(string txt, double x, double y)
    {
        ITextCursor[] spans;
        string[] lines = txt.Split('\r', '\n');
        spans = new ITextCursor[lines.Length];
        for (int i = 0; i < lines.Length; i++)
        {
            spans[i] = PdfObjectFactory.CreateStringObjectFromText(lines[i], (DocumentContext)GetStyle());
        }

        // Outside a text block, a block is opened and closed just for this text; inside one, lines
        // are written into it directly.
        if (!inText)
        {
            SaveState2();
            WriteTextLines(x, y, spans);
            RestoreState2();
        }
        else
        {
            WriteTextLines(x, y, spans);
        }

        return this;
    }

    public IGraphicsBuilder AddText(string txt, double x, double y, FontDescriptor4 fnt, double size)
    {
        // The font is resolved by key in the style map, and its value is written as the font name
        // operand.
        INamedValue font = GetStyle().FindByKey(fnt);
        ITextCursor[] spans;
        string[] lines = txt.Split('\r', '\n');
        spans = new ITextCursor[lines.Length];
        for (int i = 0; i < lines.Length; i++)
        {
            spans[i] = PdfObjectFactory.CreateStringObjectFromText(lines[i], (DocumentContext)GetStyle());
        }

        WriteTextSpans(x, y, font, size, spans);
        return this;
    }

    public IGraphicsBuilder AddTextWithFontLookup(string txt, double x, double y, string fnt, double size)
    {
        // Only an exact name match is looked up here; if the style map has no entry for the font,
        // FindByNode is used to obtain one.
        IFontHost ff = GetStyle().GetDocument().GetFontRepository().FindFontExact(fnt);
        INamedValue font;
        if (!GetStyle().TryFindByNode(ff, out font))
        {
            font = GetStyle().FindByNode(ff);
        }

        string[] tmp = txt.Split('\r', '\n');
        ITextCursor[] spans = new ITextCursor[tmp.Length];
        for (int i = 0; i < tmp.Length; i++)
        {
            ITextCursor span;
            // A line the font cannot encode falls back to a plain text string, so no null span
            // is left in the array.
            if (!ff.TryGetSpan(tmp[i], out span, null) || span == null)
            {
                span = PdfObjectFactory.CreateStringObjectFromText(tmp[i], (DocumentContext)GetStyle());
            }
            spans[i] = span;
        }

        WriteTextSpans(x, y, font, size, spans);
        return this;
    }

    public IGraphicsBuilder AddTextWithFontName(string txt, double x, double y, string fnt, double size)
    {
        try
        {
            // Unlike AddTextWithFontLookup, this lookup is not exact, and each line is encoded as
            // Unicode rather than through the font.
            IFontHost ff = GetStyle().GetDocument().GetFontRepository().FindFont(fnt);
            INamedValue font;
            if (!GetStyle().TryFindByNode(ff, out font))
            {
                font = GetStyle().FindByNode(ff);
            }

            string[] tmp = txt.Split('\r', '\n');
            ITextCursor[] spans = new ITextCursor[tmp.Length];
            for (int i = 0; i < tmp.Length; i++)
            {
                spans[i] = PdfObjectFactory.CreateStringObjectWithEncoding(tmp[i], (DocumentContext)GetStyle(), false, ImageFormat2.Unicode);
            }

            WriteTextSpans(x, y, font, size, spans);
        }
        catch (InvalidOperationFailure)
        {
            // An InvalidOperationFailure from the lookup or encoding falls back to writing the
            // text without choosing a font.
            AddText(txt, x, y);
        }

        return this;
    }

    public IGraphicsBuilder AddTextWithFont(string t, double x, double y, IFontHost ff, double size)
    {
        INamedValue font;
        // The font host is registered in the style map through FindByNode when TryFindByNode finds
        // no entry for it.
        if (!GetStyle().TryFindByNode(ff, out font))
        {
            font = GetStyle().FindByNode(ff);
        }

        string[] tmp = t.Split('\r', '\n');
        ITextCursor[] spans = new ITextCursor[tmp.Length];
        for (int i = 0; i < tmp.Length; i++)
        {
            ITextCursor span;
            // As in AddTextWithFontLookup, a line the font cannot turn into a span becomes a plain
            // text string.
            if (!ff.TryGetSpan(tmp[i], out span, null) || span == null)
            {
                span = PdfObjectFactory.CreateStringObjectFromText(tmp[i], (DocumentContext)GetStyle());
            }
            spans[i] = span;
        }

        WriteTextSpans(x, y, font, size, spans);
        return this;
    }

    public IGraphicsBuilder SetLineWidth(double px)
    {
        operators.Add(new CharacterSpacingOperator(px));
        return this;
    }

    public IGraphicsBuilder SetMiterLimit(double px)
    {
        operators.Add(new WordSpacingOperator(px));
        return this;
    }

    public IGraphicsBuilder SetFlatness2(double px)
    {
        operators.Add(new TextScalingOperand(px));
        return this;
    }

    public IGraphicsBuilder SetTextLeading(double px)
    {
        operators.Add(new TextLeadingOperator(px));
        return this;
    }

    public IGraphicsBuilder SetFontSize(string fontName, double size)
    {
        operators.Add(new FontSelector(fontName, size));
        return this;
    }

    public IGraphicsBuilder SetTextRenderingMode(TextRenderingMode mode)
    {
        operators.Add(new TextRenderingState(mode));
        return this;
    }

    public IGraphicsBuilder SetOpacity(double px)
    {
        operators.Add(new TextRiseOperator(px));
        return this;
    }

    /// <summary>
    /// Appends the stroke colour-space operator naming the space; any kind outside the eleven
    /// listed throws ArgumentOutOfRangeException, and a read-only builder throws before the kind is
    /// checked.
    /// </summary>
    public IMatrixTransform Transform(IImageProcessor cs)
    {
        EnsureColorSpacesAllowed();
        switch (cs.GetFilter())
        {
            case ColorSpaceKind.DeviceGray:
            case ColorSpaceKind.DeviceRGB:
            case ColorSpaceKind.DeviceCMYK:
            case ColorSpaceKind.CalGray:
            case ColorSpaceKind.CalRGB:
            case ColorSpaceKind.Lab:
            case ColorSpaceKind.ICCBased:
            case ColorSpaceKind.Indexed:
            case ColorSpaceKind.Pattern:
            case ColorSpaceKind.Separation:
            case ColorSpaceKind.DeviceN:
                operators.Add(new StrokeColorSpaceCommand(cs.GetColorSpace().GetName()));
                return this;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Fill-side counterpart of Transform, with the same accepted kinds and the same exceptions.
    /// </summary>
    public IMatrixTransform Concat(IImageProcessor cs)
    {
        EnsureColorSpacesAllowed();
        switch (cs.GetFilter())
        {
            case ColorSpaceKind.DeviceGray:
            case ColorSpaceKind.DeviceRGB:
            case ColorSpaceKind.DeviceCMYK:
            case ColorSpaceKind.CalGray:
            case ColorSpaceKind.CalRGB:
            case ColorSpaceKind.Lab:
            case ColorSpaceKind.ICCBased:
            case ColorSpaceKind.Indexed:
            case ColorSpaceKind.Pattern:
            case ColorSpaceKind.Separation:
            case ColorSpaceKind.DeviceN:
                operators.Add(new SetColorSpaceOperator(cs.GetColorSpace().GetName()));
                return this;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Stroke colour: gray and the simple spaces take their numbers from ValueMapBase values, while
    /// ICCBased, Pattern, Separation and DeviceN convert each component node to a PdfValue so that
    /// non-numeric operands are kept.
    /// </summary>
    public IMatrixTransform Apply(IDataSource2 color)
    {
        EnsureColorSpacesAllowed();
        switch (color.GetRoot())
        {
            case ColorSpaceKind.DeviceGray:
                operators.Add(new GrayStrokeOperator((color as ValueMapBase).GetValues()));
                break;
            case ColorSpaceKind.DeviceRGB:
            case ColorSpaceKind.DeviceCMYK:
            case ColorSpaceKind.CalGray:
            case ColorSpaceKind.CalRGB:
            case ColorSpaceKind.Lab:
            case ColorSpaceKind.Indexed:
                operators.Add(new ColorStrokeOperator((color as ValueMapBase).GetValues()));
                break;
            case ColorSpaceKind.ICCBased:
            case ColorSpaceKind.Pattern:
            case ColorSpaceKind.Separation:
            case ColorSpaceKind.DeviceN:
                List<PdfValue> arr = new List<PdfValue>(color.GetComponents().Count);
                foreach (IStreamObject p in color.GetComponents())
                {
                    arr.Add(NodeConversion.FromNode(p));
                }
                operators.Add(new ColorStrokeHandler(arr));
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }

    /// <summary>
    /// Fill colour: unlike Apply, the simple spaces other than gray also build their operands from
    /// the converted component nodes.
    /// </summary>
    public IMatrixTransform ApplyInverse(IDataSource2 color)
    {
        EnsureColorSpacesAllowed();
        switch (color.GetRoot())
        {
            case ColorSpaceKind.DeviceGray:
                operators.Add(new GrayFillColorOperator((color as ValueMapBase).GetValues()));
                break;
            case ColorSpaceKind.DeviceRGB:
            case ColorSpaceKind.DeviceCMYK:
            case ColorSpaceKind.CalGray:
            case ColorSpaceKind.CalRGB:
            case ColorSpaceKind.Lab:
            case ColorSpaceKind.Indexed:
                List<PdfValue> arr = new List<PdfValue>(color.GetComponents().Count);
                foreach (IStreamObject p in color.GetComponents())
                {
                    arr.Add(NodeConversion.FromNode(p));
                }
                operators.Add(new ColorFillOperator(arr));
                break;
            case ColorSpaceKind.ICCBased:
            case ColorSpaceKind.Pattern:
            case ColorSpaceKind.Separation:
            case ColorSpaceKind.DeviceN:
                List<PdfValue> arr2 = new List<PdfValue>(color.GetComponents().Count);
                foreach (IStreamObject p in color.GetComponents())
                {
                    arr2.Add(NodeConversion.FromNode(p));
                }
                operators.Add(new SetAdvancedColorOperatorFactory(arr2));
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }

    /// <summary>
    /// This method and the direct RGB, gray and CMYK setters below do not call
    /// EnsureColorSpacesAllowed, so they still work on a read-only builder.
    /// </summary>
    public IMatrixTransform Scale2(double r, double g, double b)
    {
        operators.Add(new RgbStrokeOperatorProvider(r, g, b));
        return this;
    }

    public IMatrixTransform Scale(double r, double g, double b)
    {
        operators.Add(new RgbColorPainter(r, g, b));
        return this;
    }

    public IMatrixTransform RotateX(double d)
    {
        operators.Add(new GrayStrokeOperator(d));
        return this;
    }

    public IMatrixTransform RotateY(double d)
    {
        operators.Add(new GrayFillColorOperator(d));
        return this;
    }

    public IMatrixTransform SetMatrix(double c, double m, double y, double k)
    {
        operators.Add(new CmykStrokeWriter(c, m, y, k));
        return this;
    }

    public IMatrixTransform Multiply(double c, double m, double y, double k)
    {
        operators.Add(new CmykColorOperator(c, m, y, k));
        return this;
    }

    public IPathBuilder2 QuadTo(double a, double b, double c, double d)
    {
        operators.Add(new RectangleOperation(a, b, c, d));
        return this;
    }

    public IPathBuilder2 LineTo(double x, double y)
    {
        operators.Add(new MoveToPoint(x, y));
        return this;
    }

    public IPathBuilder2 MoveTo(double x, double y)
    {
        operators.Add(new LineToOperator(x, y));
        return this;
    }

    public IPathBuilder2 BezierTo(double x1, double y1, double x2, double y2, double x3, double y3)
    {
        operators.Add(new CurveCommand2(x1, y1, x2, y2, x3, y3));
        return this;
    }

    public IPathBuilder2 ArcTo(double a, double b, double c, double d)
    {
        operators.Add(new BezierCurveOperator(a, b, c, d));
        return this;
    }

    public IPathBuilder2 RectTo(double a, double b, double c, double d)
    {
        operators.Add(new CurveVOperator(a, b, c, d));
        return this;
    }

    public IPathBuilder2 CloseSubpath()
    {
        operators.Add(new ClosePathOperatorHandler());
        return this;
    }

    /// <summary>
    /// Hands this builder to the list, which adds its own operators to it.
    /// </summary>
    void IOutlineCollection.AddTo(ContentOperatorList wr)
    {
        wr.AddOperatorsTo(this);
    }

    /// <summary>
    /// Copies only the operators after the cursor, then moves the cursor to the last index.
    /// Starting at -1 with 3 operators, indices 0–2 are copied and the cursor becomes 2; after 2
    /// more are appended, the next call copies 3–4 and sets it to 4. On an empty list the cursor
    /// stays at -1.
    /// </summary>
    public void CollectTrailingOperators(List<IContentWriter2> a)
    {
        for (int i = GetCursor() + 1; i < operators.Count; i++)
        {
            a.Add(operators[i]);
        }

        SetCursor(operators.Count - 1);
    }

    /// <summary>
    /// Behaves exactly like CollectTrailingOperators, including advancing the cursor.
    /// </summary>
    public void RemoveRemovedOperators(List<IContentWriter2> a)
    {
        CollectTrailingOperators(a);
    }

    public int GetCursor()
    {
        return cursor;
    }

    public void SetCursor(int val)
    {
        cursor = val;
    }

    #region DrawText
    /// <summary>
    /// Moves to (x, y), then always paints the first line, even when it is empty. Each later line
    /// is appended with a new-line text operator, except lines that are empty or whose text starts
    /// with CR or LF. The span's reference number and generation go into the key only when a
    /// reference exists.
    /// </summary>
    private void WriteTextLines(double x, double y, ITextCursor[] spans)
    {
        MoveTo2(x, y);
        ITextCursor span = spans[0];
        operators.Add(new TextPainter2(new SignatureKey(span.ReadLine(),
            span.IsAtEnd(), span.GetState(),
            span.GetReference() == null ? null : new int?(span.GetReference().Number()),
            span.GetReference() == null ? null : new int?(span.GetReference().Generation()))));
        for (int i = 1; i < spans.Length; i++)
        {
            span = spans[i];
            if (!string.IsNullOrEmpty(span.ReadLine()))
            {
                if (span.ReadLine()[0] != '\r' && span.ReadLine()[0] != '\n')
                {
                    operators.Add(new TextLinePainter(new SignatureKey(span.ReadLine(),
                        span.IsAtEnd(), span.GetState(),
                        span.GetReference() == null ? null : new int?(span.GetReference().Number()),
                        span.GetReference() == null ? null : new int?(span.GetReference().Generation())
                    )));
                }
            }
        }

        // After the lines are written, a resource entry named by a decoded constant is ensured in
        // the style map.
        PdfObjectFactory.EnsureResourceEntry(GetStyle(), StringDecoder2.DecodeString(1580483930));
    }

    /// <summary>
    /// The font operator is written inside the text block in both branches, so it never lands
    /// outside a begin/end text pair that this method opens.
    /// </summary>
    private void WriteTextSpans(double x, double y, INamedValue font, double size, ITextCursor[] spans)
    {
        if (!inText)
        {
            SaveState2();
            SetFontSize(font.GetValue(), size);
            WriteTextLines(x, y, spans);
            RestoreState2();
        }
        else
        {
            SetFontSize(font.GetValue(), size);
            WriteTextLines(x, y, spans);
        }
    }
    #endregion

    /// <summary>
    /// Shared guard for the colour-space and general colour methods; it throws when the builder was
    /// constructed with read-only colour spaces.
    /// </summary>
    private void EnsureColorSpacesAllowed()
    {
        if (!colorSpacesAllowed)
        {
            throw new InvalidOperationException(StringDecoder2.DecodeString(1581180798));
        }
    }
}
