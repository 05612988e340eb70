/*
 * Builds a node tree for one page from drawing callbacks: the constructor adds a page item to the
 * canvas entries, and every shape, clip, text run and marked-content scope afterwards becomes a
 * child of whichever container is current. Two stacks decide that container: nodeStack holds
 * nested content scopes, and clipStack holds clip elements opened inside the present scope;
 * CurrentContainer prefers the top of clipStack. Paint scopes and SaveState/RestoreState park and
 * restore whole clip stacks through clipStackHistory, so the open and close callbacks must arrive
 * in matching pairs. Text is either appended as text blocks or traced into glyph paths. Fills and
 * strokes become paths carrying paints, wrapped in a group when the blend mode is not Normal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using DraneZo.Text;

/// <summary>
/// Implements the base painter's callbacks by appending nodes rather than rasterising; the opening
/// and closing callbacks rely on each other's pushes and pops.
/// </summary>
internal sealed class PdfGraphicsRenderer : VectorPainterBase
{
    /// <summary>
    /// The canvas passed in must be an EntryCollection10, because the cast on the next line throws
    /// for anything else.
    /// </summary>
    public PdfGraphicsRenderer(IAttributeStore kCanvas, IMatrix baseMatrix) : base(RenderFlags2.Pdf, kCanvas, baseMatrix)
    {
        this.canvas = (EntryCollection10)kCanvas;
        // The root container sits at the bottom of nodeStack for the whole life of the renderer,
        // so CurrentContainer has a target before any scope is opened.
        this.nodeStack.Push(new StyledElement3());
        SizedItem page = new SizedItem((float)this.Width(), (float)this.Height());
        // clipStack is still empty here, so CurrentContainer returns the root just pushed and the
        // page owns the root.
        page.AddChild(this.CurrentContainer());
        this.canvas.GetEntries().Add(page);
        this.GraphicsState().SetFillColor(new ColorValue5(0, 0, 0));
        this.GraphicsState().SetStrokeColor(new ColorValue5(0, 0, 0));
        // flipMatrix starts as a vertical mirror and is combined here with a translation by the
        // page height.
        this.flipMatrix.Translate(0f, -this.Height());
        this.TransformStack(new Stack<IMatrix>());
        // With this on, BuildSegment keeps axis-aligned and rotated text alike as text blocks
        // unless another condition asks for paths.
        this.SetConvertTextToPaths(true);
    }

    public bool IsSuppressOutput()
    {
        return this.suppressOutput;
    }

    public void SetSuppressOutput(bool value)
    {
        this.suppressOutput = value;
    }

    internal bool IsInTextObject()
    {
        return this.inTextObject;
    }

    internal void SetInTextObject(bool value)
    {
        this.inTextObject = value;
    }

    internal bool IsEmitTextSegments()
    {
        return this.emitTextSegments;
    }

    /// <summary>
    /// OnPaintStyled and OnPaint pick their stack handling from this flag, so it must not change
    /// between a paired call to each, or the pop will not match the push.
    /// </summary>
    internal void SetEmitTextSegments(bool value)
    {
        this.emitTextSegments = value;
    }

    internal bool IsEmitClipPaths()
    {
        return this.emitClipPaths;
    }

    /// <summary>
    /// When true, OnPaint runs GrayscaleConverter over the node it closes.
    /// </summary>
    internal void SetEmitClipPaths(bool value)
    {
        this.emitClipPaths = value;
    }

    public bool IsSkipImages()
    {
        return this.skipImages;
    }

    /// <summary>
    /// FillPath2 does its work only while this is true.
    /// </summary>
    public void SetSkipImages(bool value)
    {
        this.skipImages = value;
    }

    internal bool IsForceTextPaths()
    {
        return this.forceTextPaths;
    }

    /// <summary>
    /// When true, BuildSegment traces every visible run into glyph outlines regardless of its
    /// transform.
    /// </summary>
    internal void SetForceTextPaths(bool value)
    {
        this.forceTextPaths = value;
    }

    public bool IsEmitTextBounds()
    {
        return this.emitTextBounds;
    }

    /// <summary>
    /// When true, AppendTextBlock attaches per-glyph advance and offset data to each text block.
    /// </summary>
    public void SetEmitTextBounds(bool value)
    {
        this.emitTextBounds = value;
    }

    internal bool IsUseNativeImages()
    {
        return this.useNativeImages;
    }

    /// <summary>
    /// RenderScope hands pattern fills to the fill's shape group only while this is true.
    /// </summary>
    internal void SetUseNativeImages(bool value)
    {
        this.useNativeImages = value;
    }

    internal string GetCurrentFontName()
    {
        return this.currentFontName;
    }

    internal void SetCurrentFontName(string value)
    {
        this.currentFontName = value;
    }

    internal bool IsConvertTextToPaths()
    {
        return this.convertTextToPaths;
    }

    /// <summary>
    /// When false, BuildSegment turns text blocks whose transform is not axis-aligned into paths.
    /// </summary>
    internal void SetConvertTextToPaths(bool value)
    {
        this.convertTextToPaths = value;
    }

    /// <summary>
    /// Opens a structure scope named tagName whose empty inner container receives later drawing
    /// until OnReset. The scope goes onto clipStack when a clip is open, otherwise onto nodeStack,
    /// and OnReset pops the same stack. The pair therefore balances only if no clip is opened or
    /// closed in between.
    /// </summary>
    public override void OnMessage(string tagName)
    {
        this.tagStack.Push(tagName);
        ElementNode6 structureElementNode = new ElementNode6(new Node5[0]);
        structureElementNode.GetResources().SetValue(StringDecoder2.GetString(1580725613), StringDecoder2.GetString(1581115781));
        structureElementNode.SetName(tagName);
        StyledElement3 opNode = new StyledElement3();
        structureElementNode.AddChild(opNode);
        if (this.clipStack.Count > 0)
        {
            CompositeNode4 parent = this.clipStack.Peek();
            // A null top leaves the structure element unattached, but its inner container is still
            // pushed, so output drawn into it does not reach the page.
            if (parent != null)
            {
                parent.AddChild(structureElementNode);
            }
            this.clipStack.Push(opNode);
            return;
        }
        CompositeNode4 parent2 = this.nodeStack.Peek();
        if (parent2 != null)
        {
            parent2.AddChild(structureElementNode);
        }
        this.nodeStack.Push(opNode);
    }

    /// <summary>
    /// Undoes OnMessage by popping clipStack if it has entries, otherwise nodeStack.
    /// </summary>
    public override void OnReset()
    {
        if (this.clipStack.Count > 0)
        {
            this.clipStack.Pop();
            return;
        }
        this.nodeStack.Pop();
    }

    /// <summary>
    /// Opens a paint scope. The group node is kept only when fill alpha differs from 1 or the blend
    /// mode is not Normal; for example, a fill alpha of 0.5 gives a group with opacity 0.5.
    /// Otherwise a plain container is pushed. The node is attached to its parent only in
    /// OnAfterPaint.
    /// </summary>
    public override void OnBeforePaint(IPaintEventArgs element)
    {
        ElementNode6 node = new ElementNode6(new Node5[0]);
        bool flag = false;
        if (element != null)
        {
            BlendMode2 graphicsMark = this.GraphicsState().BlendMode();
            if (this.GraphicsState().FillAlpha() != 1f)
            {
                node.SetOpacity(new float?(this.GraphicsState().FillAlpha()));
                flag = true;
            }
            if (graphicsMark != BlendMode2.Normal)
            {
                node.GetResources().SetValue(StringDecoder2.GetString(1581165139), graphicsMark.ToString());
                node.SetFill((LayerCompositor.BlendMode2)graphicsMark);
                flag = true;
            }
            if (element.IsStrict())
            {
                node.GetResources().SetValue(StringDecoder2.GetString(1581165182), StringDecoder2.GetString(1581115801));
            }
            // These flags are also set when no group is needed, but the node is then dropped in
            // favour of the plain container.
            node.SetIsVisible(element.IsStrict());
            node.SetIsEnabled(element.IsCompact());
        }
        if (flag)
        {
            node.SetSpacing(new NodeKind?(NodeKind.Group));
            this.nodeStack.Push(node);
        }
        else
        {
            this.nodeStack.Push(new StyledElement3());
        }
        // A fresh, empty clip scope makes clips from inside this paint close with it instead of
        // leaking into the outer scope.
        this.PushClipScope();
    }

    public override void OnAfterPaint(IPaintEventArgs element)
    {
        // The outer clip stack is restored first, so the CurrentContainer call below resolves to
        // the scope that was current before OnBeforePaint.
        this.PopClipScope();
        CompositeNode4 mcr = this.nodeStack.Pop();
        this.CurrentContainer().AddChild(mcr);
    }

    public override void OnPaintStyled(IPaintEventArgs a, IByteCursor color)
    {
        // In emit mode an artifact node styled from the arguments is opened; otherwise a plain
        // container plus a new clip scope are pushed, and the non-emit branch of OnPaint undoes
        // both.
        if (this.IsEmitTextSegments())
        {
            ElementNode6 node = new ElementNode6(new Node5[0]);
            node.GetResources().SetValue(StringDecoder2.GetString(1580725613), StringDecoder2.GetString(1580669385));
            node.SetSpacing(new NodeKind?(NodeKind.Artifact));
            this.ApplyElementStyle(node, a, color);
            StyledElement3 wrapper = new StyledElement3();
            wrapper.AddChild(node);
            // Inside a clip, the wrapper is attached and only the artifact node is pushed, which
            // gives one entry for the pop in OnPaint.
            if (this.clipStack.Count > 0)
            {
                CompositeNode4 parent = this.clipStack.Peek();
                if (parent != null)
                {
                    parent.AddChild(wrapper);
                }
                this.clipStack.Push(node);
                return;
            }
            // Outside a clip the artifact node is attached directly and the unattached wrapper
            // becomes the container for the drawing that follows.
            CompositeNode4 parent2 = this.nodeStack.Peek();
            if (parent2 != null)
            {
                parent2.AddChild(node);
            }
            this.nodeStack.Push(wrapper);
            return;
        }
        else
        {
            this.nodeStack.Push(new StyledElement3());
            this.PushClipScope();
        }
    }

    /// <summary>
    /// Copies visibility and enabled flags and fill options from the paint arguments. A null
    /// element leaves the node untouched, and the colour is set only when it is a ColorValue5.
    /// </summary>
    private void ApplyElementStyle(ElementNode6 node, IPaintEventArgs element, IByteCursor color)
    {
        if (element == null)
        {
            return;
        }
        node.SetIsVisible(element.IsStrict());
        node.SetIsEnabled(element.IsCompact());
        node.SetClip(this.ReadFillOptions(element.Parent()));
        ColorValue5 colorValue = color as ColorValue5;
        if (colorValue != null)
        {
            node.GetClip().SetColor(colorValue.Produce());
        }
    }

    /// <summary>
    /// Closes the scope opened by OnPaintStyled. In emit mode the element must be a
    /// ConfiguredOptions or the cast throws; the popped node is kept as pendingNode rather than
    /// attached again.
    /// </summary>
    public override void OnPaint(IPaintEventArgs element)
    {
        if (this.IsEmitTextSegments())
        {
            ConfiguredOptions options = (ConfiguredOptions)element;
            CompositeNode4 mcr;
            // Popping clipStack first mirrors OnPaintStyled, which pushed onto clipStack whenever
            // a clip was open.
            if (this.clipStack.Count > 0)
            {
                mcr = this.clipStack.Pop();
            }
            else
            {
                mcr = this.nodeStack.Pop();
            }
            if (this.IsEmitClipPaths() && mcr != null)
            {
                // Any exception from the grayscale pass is swallowed, so the node is still
                // recorded with whatever colours were already converted.
                try
                {
                    PdfGraphicsRenderer.GrayscaleConverter placeholderNodeSetter = new PdfGraphicsRenderer.GrayscaleConverter(options.Parent());
                    mcr.Accept(placeholderNodeSetter);
                }
                catch (Exception ex)
                {
                    CommonHelpers.IgnoreException(ex);
                }
            }
            if (mcr != null)
            {
                this.pendingNode = mcr;
                return;
            }
        }
        else
        {
            // Reverses the non-emit branch of OnPaintStyled: its container, then its clip scope.
            this.nodeStack.Pop();
            this.GraphicsState().ApplyPaint(element);
            this.PopClipScope();
        }
    }

    /// <summary>
    /// Parks the pending node for the length of the group, so a node closed inside the group does
    /// not count as pending outside it.
    /// </summary>
    public override void BeginGroup(int attrs)
    {
        base.BeginGroup(attrs);
        this.savedNodes.Push(this.pendingNode);
        this.pendingNode = null;
    }

    /// <summary>
    /// Restores the node parked by BeginGroup; calling it without a matching BeginGroup makes the
    /// Pop throw InvalidOperationException.
    /// </summary>
    public override void EndGroup()
    {
        this.pendingNode = this.savedNodes.Pop();
    }

    public override void OnEnd()
    {
        this.DrawEvaluationMark();
    }

    /// <summary>
    /// Multiplies the current transform by the given six values using a GDI+ Matrix and writes the
    /// product back into the existing transform object. Matrix.Multiply prepends by default, so the
    /// given matrix is applied before the current transform. The using blocks release both native
    /// matrices.
    /// </summary>
    public override void AppendCurve(float a, float b, float c, float d, float e, float f)
    {
        IMatrix current = this.GraphicsState().CurrentTransform();
        using (Matrix matrix = new Matrix(current.GetM11(), current.GetM12(), current.GetM21(), current.GetM22(), current.GetOffsetX(), current.GetOffsetY()))
        using (Matrix other = new Matrix(a, b, c, d, e, f))
        {
            matrix.Multiply(other);
            float[] elements = matrix.Elements;
            this.GraphicsState().CurrentTransform().SetElements(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
        }
    }

    /// <summary>
    /// Draws a text mark at the top left of the page unless the flag below becomes true. Without a
    /// DocumentProvider attribute the mark is drawn. A provider with no document suppresses it.
    /// With a document, the boolean from the ResourceLoader7 call decides.
    /// </summary>
    private void DrawEvaluationMark()
    {
        bool flag = false;
        DraneZo.Document document = null;
        if (this.canvas.HasAttribute(OptionKey.DocumentProvider))
        {
            document = ((PdfDocumentProvider)this.canvas.GetAttribute(OptionKey.DocumentProvider)).GetDocument();
            if (document != null)
            {
                object[] args = new object[1];
                args[0] = document;
                flag = (bool)ResourceLoader7.GetInstance().Invoke(ResourceLoader7.GetHandle(), "?>+(hCi+''", args);
            }
            else
            {
                flag = true;
            }
        }
        if (flag)
        {
            return;
        }
        // A second catalog name is tried if the first font is missing; if neither is found the
        // whole render ends with an exception.
        FontFile2 fontFile = FontCatalog.Instance().Find(StringDecoder2.GetString(1580727311));
        if (fontFile == null)
        {
            fontFile = FontCatalog.Instance().Find(StringDecoder2.GetString(1581168584));
            if (fontFile == null)
            {
                throw new Exception(StringDecoder2.GetString(1581168598));
            }
        }
        IDocumentNode3 font = PdfObjectFactory.LoadFontFromCache(fontFile);
        // With a width of 800, scale is 2 and the font size is 16. At a width of 4000 or more the
        // multiplier drops from 8 to 2, so 4000 gives scale 10 and size 20.
        double scale = this.Width() / 400;
        double fontSize = scale * (this.Width() >= 4000 ? 2 : 8);
        // Runs between CloneMatrix/SaveState and RefreshMatrix/RestoreState, so the colour, font
        // and identity transform set here do not outlast the mark.
        this.CloneMatrix();
        this.SaveState();
        this.CurrentMatrix().SetFont(font);
        this.CurrentMatrix().SetFontSize(fontSize);
        this.GraphicsState().SetFillColor(new ColorValue5(byte.MaxValue, 0, 100));
        this.GraphicsState().SetStrokeColor(new ColorValue5(byte.MaxValue, 0, 100));
        this.GraphicsState().CurrentTransform().Assign(ObjectFactory6.CreateStyleFromBounds(1f, 0f, 0f, 1f, 0f, 0f, RenderFlags2.Pdf));
        // The text origin is 20 units from the left and 15 scaled units below the page height; for
        // a height of 1000 and scale 2 that is y 970.
        this.CurrentMatrix().StartStyle().Assign(ObjectFactory6.CreateStyleFromBounds(1f, 0f, 0f, 1f, 20f, (float)this.Height() - (float)(15.0 * scale), RenderFlags2.Pdf));
        IFontMetrics3 notice = ObjectFactory6.CreateTextDocument(this, CommonHelpers.GetDocumentLabel(document), font, fontSize);
        this.DrawText(notice, null);
        this.RefreshMatrix();
        this.RestoreState();
    }

    /// <summary>
    /// Traces every glyph of the run into a path added to the current container. In the clip
    /// rendering modes it also collects untransformed-by-CTM copies of the outlines into geometry;
    /// otherwise geometry stays null. A run with no format throws ArgumentException.
    /// </summary>
    public void RenderTextRun(IFontMetrics3 textRun, out IPathBuilder7 geometry)
    {
        GraphicsPath2 clipPath = null;
        geometry = null;
        if (textRun.Format() == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581115822));
        }
        IDocumentNode3 font = null;
        double x = 0.0;
        double y = 0.0;
        // For ValueNode2 formats a substitute font is loaded, and glyphs are then looked up from
        // the run's characters instead of the stored glyph data.
        if (textRun.Format() is ValueNode2)
        {
            font = PdfObjectFactory.LoadFontFromCache(FontResolver8.GetFontSubstitution(textRun.Format().Author(), false).GetFontFile());
        }
        ScaledSource fillPaint = (ObjectFactory6.CreateGradientWithStops(this.GraphicsState().FillColor(), (double)this.GraphicsState().FillAlpha(), this.Resources(), this) as ImagePaint).Produce();
        StrokeStyle5 strokePaint = (ObjectFactory6.CreateTransform(this.GraphicsState().StrokeColor(), this.GraphicsState().StrokeAlpha(), this.Resources(), this) as ScaledGlyphRun).Produce();
        // This comparison relies on every clip mode having a value no lower than
        // FillTextAndAddPathToClipping.
        if (this.CurrentMatrix().RenderingMode() >= TextRenderingMode.FillTextAndAddPathToClipping)
        {
            clipPath = new GraphicsPath2();
        }
        foreach (IColorSpace glyph in textRun.Layout().Glyphs())
        {
            IPathBuilder7 segment = ObjectFactory6.CreateBorder(this.Resources());
            GlyphInfo glyphInfo = glyph.GetGlyph();
            // The offset is taken before the advance below, so each glyph sits at the sum of
            // earlier advances minus its own offset. For example, with advances of 10 and zero
            // scale, the second glyph starts at x 10 minus its OffsetX.
            IScalePair offset = ObjectFactory6.CreatePadding(this.Resources(), (float)(x - (double)glyph.Fill().OffsetX), (float)(y - (double)glyph.Fill().OffsetY));
            // Shaped runs advance along x by AdvanceX plus the glyph's scale term; unshaped runs
            // advance along y only.
            if (textRun.ApplyShaping())
            {
                x += (double)(glyph.Fill().AdvanceX + glyph.GetScale());
            }
            else
            {
                y += glyph.Fill().AdvanceY;
            }
            // The horizontal size is Ascent times HorizontalScaling over 100 and the vertical size
            // is Ascent, so an Ascent of 12 at 50 percent gives 6 by 12.
            AffineMatrix6 glyphMatrix = new AffineMatrix6((double)this.CurrentMatrix().Ascent() * (double)this.CurrentMatrix().HorizontalScaling() / 100.0, 0.0, 0.0, (double)this.CurrentMatrix().Ascent(), (double)offset.GetScaleX(), (double)offset.GetScaleY());
            IDrawingOperator op = new EffectApplier(new RenderAdapter(segment));
            if (font == null)
            {
                op.Apply(textRun.Format(), glyphInfo, glyphMatrix);
            }
            else
            {
                glyphInfo = font.Encoding().Lookup(textRun.Text()[glyph.LineIndex()]);
                op.Apply(font, glyphInfo, glyphMatrix);
            }
            segment.Transform(this.CurrentMatrix().StartStyle());
            // The copy is taken after only the text matrix is applied; DeepCopy keeps it from
            // being changed when the same segment is then transformed by the graphics state.
            GraphicsPath2 path = ((PathShape2)segment).Produce().DeepCopy();
            if (clipPath != null)
            {
                for (int i = 0; i < path.GetChildCount(); i++)
                {
                    clipPath.AddChild((ClosedPath)path[i]);
                }
                // A glyph with no outline still adds an empty rectangle, so every glyph is
                // represented in the clip path.
                if (path.GetChildCount() == 0 && this.CurrentMatrix().RenderingMode() >= TextRenderingMode.FillTextAndAddPathToClipping)
                {
                    clipPath.AddChild(ClosedPath.FromRectangle(RectangleF.Empty));
                }
            }
            segment.Transform(this.GraphicsState().CurrentTransform());
            path = ((PathShape2)segment).Produce();
            // Invisible and AddPathToClipping paths are still added to the container, just without
            // any paint.
            switch (this.CurrentMatrix().RenderingMode())
            {
                case TextRenderingMode.FillText:
                case TextRenderingMode.FillTextAndAddPathToClipping:
                    path.SetStrokePaint(fillPaint);
                    break;
                case TextRenderingMode.StrokeText:
                case TextRenderingMode.StrokeTextAndAddPathToClipping:
                    path.SetFillPaint(strokePaint);
                    break;
                case TextRenderingMode.FillThenStrokeText:
                case TextRenderingMode.FillThenStrokeTextAndAddPathToClipping:
                    path.SetStrokePaint(fillPaint);
                    path.SetFillPaint(strokePaint);
                    break;
                case TextRenderingMode.Invisible:
                case TextRenderingMode.AddPathToClipping:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            this.CurrentContainer().AddChild(path);
        }
        if (clipPath != null)
        {
            geometry = ObjectFactory6.CreateBorder(RenderFlags2.Pdf);
            ((PathShape2)geometry).SetSegments(clipPath);
        }
    }

    /// <summary>
    /// Applies a stroke. While isRendering and a fill has just been recorded by RenderScope, the
    /// stroke pen goes onto that filled path and no new path is made; the link is cleared so it is
    /// used only once.
    /// </summary>
    protected override void EmitOperation(IFloatSetting tic, IPathBuilder7 geometry)
    {
        if (this.isRendering && this.lastFilledPath != null)
        {
            this.lastFilledPath.SetFillPaint(((ScaledGlyphRun)tic).Produce());
            if (this.lastFilledPath.GetFillPaint() != null)
            {
                this.lastFilledPath.GetFillPaint().Width((float)this.MeasureLength(this.GraphicsState().LineWidth()));
            }
            this.lastFilledPath = null;
            return;
        }
        tic.Width((float)this.MeasureLength(this.GraphicsState().LineWidth()));
        // A zero line width is raised to 1 so hairline strokes still show and the dash division
        // below never divides by zero.
        if (tic.Width() == 0f)
        {
            tic.Width(1f);
        }
        StrokeStyle5 pen = ((ScaledGlyphRun)tic).Produce();
        PathEvaluator pattern = tic.Source() as PathEvaluator;
        if (pattern != null)
        {
            PatternRenderer patternRenderer = pattern.Evaluate(this, this.GraphicsState().StrokeAlpha(), true, new RenderFlags2?(RenderFlags2.None)) as PatternRenderer;
            PathRecorder3 recorder = new PathRecorder3();
            ((PathShape2)geometry).Produce().Accept(recorder);
            RectangleF bounds = recorder.GetPath().GetBounds();
            // The pattern image covers the path bounds plus 5 units on each side.
            bounds.Inflate(5f, 5f);
            pen.Brush(patternRenderer.CreateImage(bounds, (float)this.MeasureLength(this.GraphicsState().LineWidth())));
        }
        LineCap lineCap = GraphicsRenderer2.ToLineCap(this.GraphicsState().LineCapStyle());
        if (this.GraphicsState().DashArray() != null)
        {
            int num = this.GraphicsState().DashArray().Length;
            // Dashes are used only with two or more entries and a second entry above 0.01. The
            // last entry is treated as the phase and the rest as lengths, all divided by the pen
            // width because the pen measures dashes in widths.
            if (num > 1 && Math.Abs(this.GraphicsState().DashArray()[1]) > 0.01f)
            {
                pen.DashOffset((float)this.MeasureLength(this.GraphicsState().DashArray()[num - 1]) / tic.Width());
                float[] array = new float[num - 1];
                Array.Copy(this.GraphicsState().DashArray(), 0, array, 0, num - 1);
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = (float)this.MeasureLength(array[i]) / tic.Width();
                }
                // With non-flat caps the first dash grows by one width and the first gap shrinks
                // by one. For example, lengths 6 and 3 at width 2 give 3 and 1.5, then 4 and 0.5,
                // and the floor below lifts 0.5 to 1.
                if (lineCap != LineCap.Flat && array.Length > 1)
                {
                    array[0] += 1f;
                    array[1] -= 1f;
                }
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i] < 1f)
                    {
                        array[i] = 1f;
                    }
                }
                pen.DashPattern(array);
                pen.DashCap(GraphicsRenderer2.ToDashCap(this.GraphicsState().LineCapStyle()));
            }
        }
        pen.EndCap(lineCap);
        pen.LineJoin(GraphicsRenderer2.ToLineJoin(this.GraphicsState().LineJoinStyle()));
        pen.MiterLimit(this.GraphicsState().MiterLimit());
        pen.StartCap(lineCap);
        GraphicsPath2 path = ((PathShape2)geometry).Produce();
        path.SetFillPaint(((ScaledGlyphRun)tic).Produce());
        float alpha = this.GraphicsState().StrokeAlpha();
        // For solid brushes stroke alpha becomes the colour's alpha byte, so 0.5 gives 127 after
        // truncation; image brushes take it as a scale.
        if (alpha != 1f)
        {
            ImageFill2 imageFill = path.GetFillPaint().Brush() as ImageFill2;
            if (imageFill != null)
            {
                imageFill.SetScale(alpha);
            }
            else
            {
                SolidFillBrush solid = path.GetFillPaint().Brush() as SolidFillBrush;
                if (solid != null && alpha != 1f)
                {
                    ColorValue9 color = solid.GetSource3();
                    solid.SetSource(ColorValue9.FromArgb((int)(alpha * 255f), color.GetRed(), color.GetGreen(), color.GetBlue()));
                }
            }
        }
        this.AppendPath(path);
    }

    /// <summary>
    /// Saves the current clip stack in the history and continues with a copy. ToArray lists top
    /// first, so pushing from the last index back rebuilds the same order: [c, b, a] pushes a, b,
    /// then c, leaving c on top. Clips opened after the save then stay out of the saved stack.
    /// </summary>
    public override void SaveState()
    {
        base.SaveState();
        this.clipStackHistory.Push(this.clipStack);
        CompositeNode4[] array = this.clipStack.ToArray();
        int num = this.clipStack.Count;
        this.clipStack = new Stack<CompositeNode4>();
        while (num > 0)
        {
            this.clipStack.Push(array[--num]);
        }
    }

    /// <summary>
    /// Clears the pending node at the start of each rendering pass.
    /// </summary>
    public override void OnBegin()
    {
        this.pendingNode = null;
    }

    /// <summary>
    /// CurrentContainer falls back to the top of nodeStack until a clip is opened in the new scope.
    /// </summary>
    private void PushClipScope()
    {
        this.clipStackHistory.Push(this.clipStack);
        this.clipStack = new Stack<CompositeNode4>();
    }

    private void PopClipScope()
    {
        // With an empty history the current clip stack is kept as it is.
        if (this.clipStackHistory.Count > 0)
        {
            this.clipStack = this.clipStackHistory.Pop();
        }
    }

    public override void RestoreState()
    {
        base.RestoreState();
        // Pairs with the history push in SaveState; with no graphics state left the clip stack is
        // not restored.
        if (this.GraphicsState() != null)
        {
            this.PopClipScope();
        }
    }

    /// <summary>
    /// Fills geometry with the scope's paint, applying fill alpha as an image scale or as the alpha
    /// byte of a solid colour. The resulting path is remembered while isRendering so the next
    /// stroke is merged into it.
    /// </summary>
    protected override void RenderScope(IOperationScope scope, IPathBuilder7 geometry)
    {
        float alpha = this.GraphicsState().FillAlpha();
        GraphicsPath2 path = ((PathShape2)geometry).Produce();
        path.SetStrokePaint(((ImagePaint)scope).Produce());
        ImageFill2 imageFill = path.GetStrokePaint() as ImageFill2;
        if (imageFill != null)
        {
            imageFill.SetScale(alpha);
            ImageResource image = scope.Source() as ImageResource;
            if (image != null)
            {
                TransformMatrix4 transform = imageFill.GetTransform();
                IMatrix matrix = PathEvaluator.BuildPathValue(this, new TransformMatrix5(transform.GetM11(), transform.GetM12(), transform.GetM21(), transform.GetM22(), transform.GetOffsetX(), transform.GetOffsetY()), true);
                // The image transform is combined with a vertical mirror across the image height,
                // so image rows are placed in the page's y direction.
                matrix.Multiply(new TransformMatrix5(1f, 0f, 0f, -1f, 0f, (float)((Image)image.Produce()).Height));
                imageFill.SetTransform(new TransformMatrix4(matrix.GetM11(), matrix.GetM12(), matrix.GetM21(), matrix.GetM22(), matrix.GetOffsetX(), matrix.GetOffsetY()));
            }
        }
        else if (this.GraphicsState().FillColor() is PathEvaluator && this.useNativeImages)
        {
            ShapeGroup3 group = ((ImagePaint)scope).GetEffect() as ShapeGroup3;
            group.Configure(this.CurrentContainer(), path);
            group.Commit();
        }
        else
        {
            SolidFillBrush solid = path.GetStrokePaint() as SolidFillBrush;
            if (solid != null && alpha != 1f)
            {
                ColorValue9 color = solid.GetSource3();
                solid.SetSource(ColorValue9.FromArgb((int)(alpha * 255f), color.GetRed(), color.GetGreen(), color.GetBlue()));
            }
        }
        if (this.isRendering)
        {
            this.lastFilledPath = path;
        }
        this.AppendPath(path);
    }

    /// <summary>
    /// Adds a painted path to the current container. A non-Normal blend mode gets its own group
    /// node that carries the mode, with the path inside a wrapper; for Normal a resource entry is
    /// set on the container.
    /// </summary>
    private void AppendPath(GraphicsPath2 path)
    {
        if (this.GraphicsState().BlendMode() == BlendMode2.Normal)
        {
            this.CurrentContainer().AddChild(path);
            this.CurrentContainer().GetResources().SetValue(StringDecoder2.GetString(1580669378), StringDecoder2.GetString(1580455488));
            return;
        }
        ElementNode6 node = new ElementNode6(new Node5[0]);
        node.SetSpacing(new NodeKind?(NodeKind.Group));
        node.SetFill((LayerCompositor.BlendMode2)this.GraphicsState().BlendMode());
        StyledElement3 wrapper = new StyledElement3();
        wrapper.AddChild(path);
        node.AddChild(wrapper);
        this.CurrentContainer().AddChild(node);
    }

    /// <summary>
    /// Returns clip geometry only for runs drawn as paths in a clip mode. Text kept as a block, an
    /// empty block, and invisible text that is not forced to render all return null.
    /// </summary>
    protected override IPathBuilder7 BuildSegment(IFontMetrics3 textRun, SelectionBatch batch)
    {
        TextBlock2 block = ((FontCacheCleaner)textRun).Produce();
        if (block == null)
        {
            return null;
        }
        if (this.CurrentMatrix().RenderingMode() == TextRenderingMode.Invisible && !this.renderInvisibleText)
        {
            return null;
        }
        // Paths are used for clip modes, when forced, or when conversion is off and the block's
        // transform is not axis-aligned.
        if (this.CurrentMatrix().RenderingMode() >= TextRenderingMode.FillTextAndAddPathToClipping || this.forceTextPaths || (!this.IsConvertTextToPaths() && block.GetTree() != null && !QuaternionExtensions.IsAxisAligned(block.GetTree())))
        {
            IPathBuilder7 result;
            this.RenderTextRun(textRun, out result);
            return result;
        }
        this.AppendTextBlock(textRun);
        return null;
    }

    public override void MoveTo(float x, float y)
    {
    }

    public override void DrawImageStyled(IImageSource2 image, IByteCursor colorSpace)
    {
        this.DrawImage2(image);
    }

    /// <summary>
    /// Commits the transaction's shape group into the current container with the fill alpha, but
    /// only when skipImages is set.
    /// </summary>
    public override void FillPath2(ITransaction transaction)
    {
        if (this.skipImages)
        {
            ShapeGroup3 group = transaction as ShapeGroup3;
            group.Configure(this.CurrentContainer(), this.GraphicsState().FillAlpha());
            group.Commit();
            this.CurrentContainer().GetResources().SetValue(StringDecoder2.GetString(1580669378), StringDecoder2.GetString(1581115461));
        }
    }

    /// <summary>
    /// Opens a clip. The geometry is moved by the graphics transform and then mirrored so y becomes
    /// Height minus y; at a height of 800, y 100 lands at 700. A clip with no segments is not
    /// pushed and does not change CurrentContainer. A null geometry does nothing.
    /// </summary>
    protected override void PaintSegmentCore(IPathBuilder7 geometry, FillRule5 fillType)
    {
        if (geometry != null)
        {
            StyledElement3 element = new StyledElement3();
            geometry.Transform(this.GraphicsState().CurrentTransform());
            geometry.Transform(ObjectFactory6.CreateStyleFromBounds(1f, 0f, 0f, -1f, 0f, (float)this.Height(), this.Resources()));
            GraphicsPath2 path = ((PathShape2)geometry).Produce();
            element.SetNode(path.DeepCopy());
            if (element.GetNode().GetChildCount() > 0)
            {
                this.CurrentContainer().AddChild(element);
                this.clipStack.Push(element);
            }
            // The fill rule is set even on an element that was not pushed; an unknown rule throws
            // after any push has already happened.
            switch (fillType)
            {
                case FillRule5.EvenOdd:
                    element.GetNode().SetFillRule(FillMode.Alternate);
                    return;
                case FillRule5.NonZero:
                    element.GetNode().SetFillRule(FillMode.Winding);
                    return;
                default:
                    throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580704460));
            }
        }
    }

    /// <summary>
    /// Appends the run as a text block. Runs without a block or with a zero font size are dropped.
    /// </summary>
    private void AppendTextBlock(IFontMetrics3 currentShowTextElement)
    {
        TextBlock2 block = ((FontCacheCleaner)currentShowTextElement).Produce();
        if (block == null || block.GetFont().GetSize().Equals(0f))
        {
            return;
        }
        if (this.emitTextBounds)
        {
            ChannelData.ChannelBuilder builder = new ChannelData.ChannelBuilder();
            foreach (IColorSpace glyph in currentShowTextElement.Layout().Glyphs())
            {
                // Each glyph records its absolute advance, its x offset and its negated y offset,
                // matching the y flip used for the page.
                builder.Add(null, (float)Math.Abs(glyph.Fill().AdvanceX + glyph.GetScale()), (float)glyph.Fill().OffsetX, -(float)glyph.Fill().OffsetY);
            }
            block.SetResource(builder.Build());
        }
        this.CurrentContainer().AddChild(block);
    }

    public override void Dispose()
    {
    }

    public override IAttributeStore Device()
    {
        return this.canvas;
    }

    public override bool IsClipped()
    {
        return true;
    }

    /// <summary>
    /// Clip elements take priority, so drawing inside an open clip nests under that clip.
    /// </summary>
    public CompositeNode4 CurrentContainer()
    {
        if (this.clipStack.Count > 0)
        {
            return this.clipStack.Peek();
        }
        return this.nodeStack.Peek();
    }

    private EntryCollection10 canvas;

    /// <summary>
    /// Bottom entry is the root container from the constructor; OnMessage, OnBeforePaint and
    /// OnPaintStyled push above it.
    /// </summary>
    private Stack<CompositeNode4> nodeStack = new Stack<CompositeNode4>();

    private Stack<CompositeNode4> clipStack = new Stack<CompositeNode4>();

    /// <summary>
    /// Each entry is a whole clip stack parked by PushClipScope or SaveState and brought back by
    /// PopClipScope.
    /// </summary>
    private Stack<Stack<CompositeNode4>> clipStackHistory = new Stack<Stack<CompositeNode4>>();

    /// <summary>
    /// The last node closed by OnPaint in emit mode, or null after OnBegin and within a group.
    /// </summary>
    private CompositeNode4 pendingNode;

    private Stack<CompositeNode4> savedNodes = new Stack<CompositeNode4>();

    private bool suppressOutput;

    private bool emitTextSegments = true;

    private bool inTextObject;

    private bool emitClipPaths;

    internal bool renderInvisibleText;

    private bool emitTextBounds;

    private bool skipImages;

    private bool forceTextPaths;

    private bool useNativeImages = true;

    private string currentFontName;

    private bool convertTextToPaths;

    internal readonly IMatrix flipMatrix = ObjectFactory6.CreateStyleFromBounds(1f, 0f, 0f, -1f, 0f, 0f, RenderFlags2.Pdf);

    /// <summary>
    /// Set by RenderScope during rendering and used up by the next EmitOperation.
    /// </summary>
    private GraphicsPath2 lastFilledPath;

    private Stack<string> tagStack = new Stack<string>();

    /// <summary>
    /// Visits paths and replaces their stroke paint colours with gray values. Solid brushes and the
    /// stops of linear and path gradients are changed; other brush kinds are left as they are. Each
    /// gray value becomes the first argument of FromArgb with the colour channels set to 0.
    /// </summary>
    internal sealed class GrayscaleConverter : NodeVisitor8
    {
        internal GrayscaleConverter(INamedValueMap options)
        {
            this.options = options;
        }

        public override void Visit(GraphicsPath2 current)
        {
            if (current.GetStrokePaint() == null)
            {
                return;
            }
            BrushKind kind = current.GetStrokePaint().GetSource();
            if (kind != BrushKind.Solid)
            {
                switch (kind)
                {
                    case BrushKind.LinearGradient:
                        foreach (LineStyle3 stop in ((LinearGradientSource)current.GetStrokePaint()).GetStops())
                        {
                            stop.SetLineCap(ColorValue9.FromArgb((int)this.ToGray(stop.GetLineCap()), 0, 0, 0));
                        }
                        return;
                    case BrushKind.PathGradient:
                        foreach (LineStyle3 stop in ((PathGradientSource)current.GetStrokePaint()).GetStops())
                        {
                            stop.SetLineCap(ColorValue9.FromArgb((int)this.ToGray(stop.GetLineCap()), 0, 0, 0));
                        }
                        return;
                }
                return;
            }
            SolidFillBrush solid = (SolidFillBrush)current.GetStrokePaint();
            solid.SetSource(ColorValue9.FromArgb((int)this.ToGray(solid.GetSource3()), 0, 0, 0));
        }

        /// <summary>
        /// Returns 255 unless the options hold the expected entry. Otherwise it weights red, green
        /// and blue by 0.3, 0.59 and 0.11: (200, 100, 50) gives 124.5, stored as 124.
        /// </summary>
        private byte ToGray(ColorValue9 color)
        {
            if (!this.options.ContainsKey(StringDecoder2.GetString(1580566002)) || this.options[StringDecoder2.GetString(1580566002)].GetYuv().ToString() != StringDecoder2.GetString(1581165207))
            {
                return byte.MaxValue;
            }
            double d = 0.3 * (double)color.GetRed() + 0.59 * (double)color.GetGreen() + 0.11 * (double)color.GetBlue();
            // A transfer entry is either used as is when it carries the matching name, or turned
            // into a function that is evaluated on the gray scaled to 0 to 1 and scaled back by
            // 255. An empty function result falls back to the plain gray.
            if (this.options.ContainsKey(StringDecoder2.GetString(1580449318)))
            {
                IStreamObject transfer = this.options[StringDecoder2.GetString(1580449318)];
                if (transfer.HasYuv() && transfer.GetYuv().GetName() == StringDecoder2.GetString(1580293211))
                {
                    return (byte)d;
                }
                IDoubleSeries function = transfer.HasOsu() ? PdfObjectFactory.CreateFunctionFromType(transfer.GetValueMap()) : PdfObjectFactory.CreateFunctionFromType(transfer.GetWav());
                double[] array = function.Evaluate(new double[]
                {
                    d / 255.0
                });
                if (array.Length != 0)
                {
                    return (byte)(array[0] * 255.0);
                }
            }
            return (byte)d;
        }

        private INamedValueMap options;
    }
}
