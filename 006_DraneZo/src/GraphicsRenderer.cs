using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal class GraphicsRenderer : InlineLayoutHandler
{
    /// <summary>
    /// Fixed-point values carry 16 fractional bits, so multiplying by this constant (1/65536) turns
    /// a raw value into units; 65536 becomes 1.0.
    /// </summary>
    internal static readonly double FixedPointScale = 1.52587890625e-05;
    /// <summary>
    /// Same 1/65536 fixed-point factor, further scaled by the given ratio so that layout units map
    /// to drawing points.
    /// </summary>
    internal static readonly double PointScale = 0.9962640099626402 * FixedPointScale;
    /// <summary>
    /// Layer indices run from 0; AddLayer refuses to add once the count would reach this limit.
    /// </summary>
    internal static readonly int MaxLayers = 32768;

    private static string backgroundCommand;
    private static List<int> backgroundTokens;
    private double unitScale;
    private double pointScale;
    private Matrix layerTransform = null;
    private readonly Stack<GraphicsElement2> savedStates = new Stack<GraphicsElement2>();
    private readonly Dictionary<int, RenderLayer> layers = new Dictionary<int, RenderLayer>();
    private List<string> imageNames = new List<string>();
    private int depth = 0;
    private Stack<SumElement> openElements = new Stack<SumElement>();
    private Dictionary<SumElement, List<Rectangle>> elementBoxes = new Dictionary<SumElement, List<Rectangle>>();
    private int blockDepth = -1;

    internal GraphicsRenderer()
    {
    }

    internal int LayerCount()
    {
        return layers.Count;
    }

    /// <summary>
    /// Builds a background layer from the color and stores it at index 0, so this must run before
    /// any AddLayer call or the key will already be taken.
    /// </summary>
    internal void ApplyColor(Color color)
    {
        // Color channels are written as fractions of 255, so a red of 255 becomes 1 and 0 stays 0.
        backgroundCommand = string.Format(StringDecoder2.GetString(1579586898), new object[] { string.Format(StringDecoder2.GetString(1580722333), color.R / 255f, color.G / 255f, color.B / 255f), 1, 10, 1 });
        backgroundTokens = Tokenize(backgroundCommand);
        RenderLayer layer = new RenderLayer(LayerKind.Positioned, true);
        layer.dplr(backgroundTokens);
        layers.Add(0, layer);
    }

    /// <summary>
    /// Each token packs its kind in the high byte and the character in the low bits, so a space of
    /// kind k becomes k*256+32.
    /// </summary>
    private List<int> Tokenize(string text)
    {
        List<int> tokens = new List<int>();
        foreach (char ch in text)
        {
            TokenKind3 kind = GetTokenKind(ch);
            tokens.Add((int)kind * 256 + ch);
        }
        return tokens;
    }

    private TokenKind3 GetTokenKind(char ch)
    {
        if (ch >= '0' && ch <= '9')
        {
            return TokenKind3.Digit;
        }
        if (ch == ' ')
        {
            return TokenKind3.Space;
        }
        return TokenKind3.Other;
    }

    internal void RenderCommand(TextSegment5 segment)
    {
        GetMetrics().cbbn();
        int code = segment.GetCode();
        // Codes above 256 are folded back by one step of 256, so 268 and 12 are treated the same.
        if (code > 256)
        {
            code -= 256;
        }

        if (code == 12)
        {
            SumExpressionNode node = (SumExpressionNode)segment;
            BaseNode container = (BaseNode)node.GetContainer();
            // Each image name is recorded once per layout so that OnLayoutEnd lists it only one
            // time.
            if (!imageNames.Contains(node.GetLabel()))
            {
                imageNames.Add(node.GetLabel());
            }
            // The image is placed at the cursor with its y taken at the line offset plus the
            // container length, all scaled to points.
            PointF location = new PointF((float)(GetCursor() * pointScale), (float)((GetLineOffset() + container.Length) * pointScale));
            SizeF size = new SizeF((float)(container.alka * pointScale), (float)((container.Start + container.Length) * pointScale));
            switch (node.GetDefinition().GetKind())
            {
                case ImageBase.ImageKind.Raster:
                    GetRoot().DrawImage(location, size, ((ImageSnapshot)node.GetDefinition()).GetBytes());
                    break;
                case ImageBase.ImageKind.Document:
                    DocumentParser2 document = (DocumentParser2)node.GetDefinition();
                    GetRoot().DrawCachedImage(location, size, document.GetName8(), document.GetPages(), node.GetIndex());
                    break;
            }
        }
        else if (code == 17)
        {
            IRectangleRegistry registry = GetRoot() as IRectangleRegistry;
            if (registry != null)
            {
                NameWriterNode destination = (NameWriterNode)segment.GetExtension();
                registry.DrawTextAt(destination.GetName(), new PointF((float)(GetCursor() * pointScale), (float)(GetLineOffset() * pointScale)));
                registry.__naf0beffbc8adfe66c98b5c68(GetPassCount() + 1, new RectangleF(0f, 0f, 10f, 10f));
            }
        }
    }

    internal void DrawBatch(IntegerListRecord record)
    {
        RunLayer(record.GetIntValues(), (LayerKind)record.GetKind2());
    }

    private void RunLayer(List<int> tokens, LayerKind kind)
    {
        GetMetrics().cbbn();
        // A kind outside the enum range is reported, but the tokens are still run after the
        // report.
        if ((int)kind < 0 || kind > LayerKind.Positioned)
        {
            GetOutput().__n7df6965558a1041128dc517c(StringDecoder2.GetString(1579586861));
        }
        if (kind == LayerKind.Positioned)
        {
            PushLayerTransform();
        }
        // The transform pushed for positioned layers is undone only when the host reports success
        // for the operands.
        if (((ContentProcessor3)GetHost()).ProcessOperands(tokens))
        {
            PopLayerTransform();
        }
    }

    internal void PushClip(SumElement element)
    {
        GetMetrics().cbbn();
        // The element remembers the depth it was opened at; boxes are begun and ended only at that
        // same depth.
        openElements.Push(element);
        element.SetSpacing(depth);
        BeginBox(element, GetContainer());
    }

    internal void PopClip()
    {
        // An empty stack is reported first; Peek below will still throw if the report returns.
        if (openElements.Count == 0)
        {
            GetOutput().fqlt(StringDecoder2.GetString(1579586850), StringDecoder2.GetString(1579586871), true);
        }
        GetMetrics().cbbn();
        SumElement element = openElements.Peek();
        EndBox(element, GetContainer());
        if (depth != element.GetSpacing())
        {
            GetOutput().fqlu(null, StringDecoder2.GetString(1579587063), true, true);
        }
        openElements.Pop();
    }

    internal int AddLayer(List<int> tokens, LayerKind kind, bool persistent)
    {
        // Compares count+1 with the limit, so at most MaxLayers-1 layers are ever stored.
        if (layers.Count + 1 == MaxLayers)
        {
            return -1;
        }
        RenderLayer layer = new RenderLayer(kind, persistent);
        layer.dplr(tokens);
        // Keys are the running count, so indices stay dense only while nothing else adds keys out
        // of order.
        layers.Add(layers.Count, layer);
        return layers.Count - 1;
    }

    internal void ApplyLayerCommand(ArrayOperand operand)
    {
        Kind6 kind = operand.GetKind4();
        int index = operand.GetLength();
        // An index past the last layer is reported and ignored.
        if (index >= LayerCount())
        {
            GetOutput().fqdc().cgwb(string.Empty).cgvz(StringDecoder2.GetString(1579586638)).cgwf(index).cgvz(StringDecoder2.GetString(1579586651)).cgwb(string.Empty);
            return;
        }

        RenderLayer layer = layers[index];
        switch (kind)
        {
            case Kind6.Replace:
            case Kind6.Append:
                if (kind == Kind6.Replace)
                {
                    layer.dplq(operand.GetItems());
                }
                else
                {
                    layer.dplr(operand.GetItems());
                }
                // An empty token list is stored but not run.
                if (operand.GetItems().Count > 0)
                {
                    RunLayer(operand.GetItems(), layer.dplo());
                }
                break;
            case Kind6.PlayCurrent:
            case Kind6.PlayInitial:
                List<int> tokens;
                if (kind == Kind6.PlayInitial)
                {
                    tokens = layer.dplt();
                }
                else
                {
                    tokens = layer.dpls();
                    // A layer with no current tokens falls back to its initial tokens after a
                    // warning.
                    if (tokens == null)
                    {
                        GetOutput().fqlu(StringDecoder2.GetString(1579582985), string.Format(StringDecoder2.GetString(1579586676), index), true, true);
                        tokens = layer.dplt();
                    }
                }
                if (tokens.Count > 0)
                {
                    RunLayer(tokens, layer.dplo());
                }
                break;
        }
    }

    private void BeginBox(SumElement element, BaseNode container)
    {
        if (element.GetSpacing() != depth)
        {
            return;
        }
        List<Rectangle> boxes;
        if (!elementBoxes.TryGetValue(element, out boxes))
        {
            boxes = new List<Rectangle>();
            elementBoxes.Add(element, boxes);
        }
        // A box starts with zero size at the cursor, raised by the element's own start height, or
        // by the container's when the style holds the marker.
        boxes.Add(new Rectangle(GetCursor(), GetLineOffset() - (element.GetStyle().Start == BaseNode.Marker ? container.Start : element.GetStyle().Start), 0, 0));
    }

    private void EndBox(SumElement element, BaseNode container)
    {
        if (element.GetSpacing() != depth)
        {
            return;
        }
        List<Rectangle> boxes;
        if (!elementBoxes.TryGetValue(element, out boxes))
        {
            return;
        }
        // The padding grows the box on every side, so width and height gain twice the padding.
        int padding = GetOutput().ddhy(ProfileRegistry.ckfy);
        Rectangle box = boxes[boxes.Count - 1];
        boxes[boxes.Count - 1] = new Rectangle(
            box.X - padding,
            box.Y - padding,
            (element.GetStyle().alka == BaseNode.Marker ? GetCursor() - box.X : element.GetStyle().alka) + 2 * padding,
            (element.GetStyle().Start == BaseNode.Marker ? container.Start : element.GetStyle().Start) + (element.GetStyle().Length == BaseNode.Marker ? container.Length : element.GetStyle().Length) + 2 * padding);
    }

    private void PushLayerTransform()
    {
        layerTransform = new Matrix(1f, 0f, 0f, 1f, (float)(GetCursor() * pointScale), (float)(GetLineOffset() * pointScale));
        GetRoot().ApplyTransform(layerTransform);
    }

    private void PopLayerTransform()
    {
        if (layerTransform == null)
        {
            return;
        }
        // Undoes only the translation part by applying its negation, which relies on the pushed
        // matrix being a pure translation.
        GetRoot().ApplyTransform(new Matrix(1f, 0f, 0f, 1f, -layerTransform.Elements[4], -layerTransform.Elements[5]));
        layerTransform = null;
    }

    protected override void OnBegin(BaseNode node)
    {
        SetOffsetX(GetOutput().ddhy(ProfileRegistry.ckfu) + GetOutput().fqie());
        SetOffsetY(GetOutput().ddhy(ProfileRegistry.ItemIndentRule) + GetOutput().fqif());
        SetMaxWidth(GetOutput().ddhy(ProfileRegistry.ItemBulletRule));
        // A zero configured size falls back to the node extent plus the offsets on both sides.
        if (GetMaxWidth() == 0)
        {
            SetMaxWidth(node.alka + 2 * GetOffsetX());
        }
        SetMaxHeight(GetOutput().ddhy(ProfileRegistry.ItemNumberRule));
        if (GetMaxHeight() == 0)
        {
            SetMaxHeight(node.Start + node.Length + 2 * GetOffsetY());
        }
    }

    protected override void __n7ee9afd06b9abdafacea64fa(BaseNode node)
    {
        SetCursor(GetOffsetX());
        SetLineOffset(node.Start + GetOffsetY());
    }

    protected override void OnBeforeLayout()
    {
        ContentProcessor3 processor = (ContentProcessor3)GetHost();
        processor.CheckStoredValue();
        // A positive cached value swaps in a drawing target that discards output.
        if (processor.GetCachedValue() > 0)
        {
            SetRoot(new NullGraphics());
        }
        base.OnBeforeLayout();
    }

    protected override void OnPageStart()
    {
        // Both scales depend on the page factor, so they are recomputed at every page start before
        // any drawing.
        unitScale = FixedPointScale * GetOutput().fqfi() / 1000d;
        pointScale = PointScale * GetOutput().fqfi() / 1000d;
    }

    protected override void OnLayoutStart()
    {
        base.OnLayoutStart();
        savedStates.Clear();
        // Layers run in index order, so the background at index 0 is applied before the others.
        ReplayInitialLayers();
        imageNames.Clear();
    }

    private void ReplayInitialLayers()
    {
        int count = LayerCount();
        for (int i = 0; i < count; i++)
        {
            RenderLayer layer = layers[i];
            // Only layers whose flag is unset are replayed at each layout start.
            if (!layer.dplp())
            {
                List<int> tokens = layers[i].dplt();
                if (tokens.Count > 0)
                {
                    RunLayer(tokens, layers[i].dplo());
                }
            }
        }
    }

    protected override void OnLayoutEnd()
    {
        base.OnLayoutEnd();
        DrawBoxes();
        foreach (string name in imageNames)
        {
            GetOutput().fqdc().cgvy(' ').cgvy('<').cgvz(name).cgvy('>');
        }
    }

    protected override void OnPassEnd()
    {
        base.OnPassEnd();
        elementBoxes.Clear();
    }

    protected override void OnChildBegin()
    {
        depth++;
        List<SumElement> elements = new List<SumElement>(openElements);
        // The stack enumerates newest first; reversing opens the outermost element's box first.
        elements.Reverse();
        foreach (SumElement element in elements)
        {
            BeginBox(element, (BaseNode)GetCurrent());
        }
        if (depth == blockDepth)
        {
            IBlockScope scope = GetRoot() as IBlockScope;
            if (scope != null)
            {
                EnterBlock(scope);
            }
        }
    }

    protected override void OnChildEnd()
    {
        List<SumElement> elements = new List<SumElement>(openElements);
        elements.Reverse();
        foreach (SumElement element in elements)
        {
            EndBox(element, (BaseNode)GetCurrent());
        }
        depth--;
        // Leaving the child below the recorded block depth closes the block scope.
        if (depth < blockDepth)
        {
            IBlockScope scope = GetRoot() as IBlockScope;
            if (scope != null)
            {
                ExitBlock(scope);
            }
        }
    }

    private void DrawBoxes()
    {
        foreach (KeyValuePair<SumElement, List<Rectangle>> entry in elementBoxes)
        {
            SumElement element = entry.Key;
            foreach (Rectangle box in entry.Value)
            {
                // Boxes left with zero or negative size are skipped instead of drawn.
                if (box.Width <= 0 || box.Height <= 0)
                {
                    continue;
                }
                GetRoot().DrawTextBox(
                    new RectangleF((float)(box.Left * pointScale), (float)(box.Top * pointScale), (float)(box.Width * pointScale), (float)(box.Height * pointScale)),
                    new Pen(element.GetColor().ditb(), (float)(element.GetThickness().frcd() * unitScale)),
                    element.GetFormat().__n7d623204143ffd989ff0ce0a());
            }
        }
        elementBoxes.Clear();
    }

    protected override void OnNodeVisited(ColumnSpec spec)
    {
        IBlockScope scope = null;
        if (GetRoot().GetContainer().cqmg())
        {
            scope = GetRoot() as IBlockScope;
        }
        if (scope == null)
        {
            return;
        }

        // Only the first begin opens a block, and only an end at the same depth closes it; nested
        // pairs are ignored.
        if (spec == ColumnSpec.Begin && blockDepth < 0)
        {
            blockDepth = depth;
            EnterBlock(scope);
        }
        else if (spec == ColumnSpec.End && blockDepth == depth)
        {
            ExitBlock(scope);
            blockDepth = -1;
        }
    }

    private void EnterBlock(IBlockScope scope)
    {
        GetMetrics().cbbn();
        scope.Enter();
    }

    private void ExitBlock(IBlockScope scope)
    {
        GetMetrics().cbbn();
        scope.__nadf6e9d49965546363e91cb0();
    }

    internal void Sync()
    {
        if (GetMetrics() != null)
        {
            GetMetrics().cbbn();
        }
    }

    internal void SetCurrentState(GraphicsElement2 state)
    {
        SetRoot(state);
    }

    internal void SaveState()
    {
        if (GetMetrics() != null)
        {
            GetMetrics().cbbn();
        }
        // The current state is kept and a copy becomes current, so later changes affect only the
        // copy until RestoreState.
        savedStates.Push(GetRoot());
        SetRoot(GetRoot().CreateCopy());
    }

    internal bool RestoreState()
    {
        // Returns false with no change when there is nothing left to restore.
        if (savedStates.Count == 0)
        {
            return false;
        }
        if (GetMetrics() != null)
        {
            GetMetrics().cbbn();
        }
        GetRoot().OnAttached();
        SetRoot(savedStates.Pop());
        return true;
    }

    internal void ApplyMatrix(int[] values)
    {
        // The linear terms are 16.16 fixed point (65536 gives 1.0), and the offsets use the unit
        // scale.
        GetRoot().ApplyTransform(new Matrix(
            values[0] / 65536f,
            values[1] / 65536f,
            values[2] / 65536f,
            values[3] / 65536f,
            (float)(values[4] * unitScale),
            (float)(values[5] * unitScale)));
    }

    internal void SetPaintColor(ColorSpace5 space, float[] components, bool fill)
    {
        Color color = ToColor(space, components);
        if (fill)
        {
            GetRoot().__n275dac99eb97a1536bf3ccac(new SolidBrush(color));
        }
        else if (GetRoot().GetPen() == null)
        {
            GetRoot().SetPen(new Pen(new SolidBrush(color)));
        }
        else
        {
            GetRoot().GetPen().Color = color;
        }
    }

    private Color ToColor(ColorSpace5 space, float[] components)
    {
        switch (space)
        {
            case ColorSpace5.Gray:
                return Color.FromArgb((int)(components[0] * 255f), (int)(components[0] * 255f), (int)(components[0] * 255f));
            case ColorSpace5.Cmyk:
                return Color.FromArgb(
                    (int)(255f * (1f - components[0]) * (1f - components[3])),
                    (int)(255f * (1f - components[1]) * (1f - components[3])),
                    (int)(255f * (1f - components[2]) * (1f - components[3])));
            case ColorSpace5.Rgb255:
                // These components are already on the 0-255 scale and are only truncated.
                return Color.FromArgb((int)components[0], (int)components[1], (int)components[2]);
            default:
                return Color.FromArgb((int)(components[0] * 255f), (int)(components[1] * 255f), (int)(components[2] * 255f));
        }
    }

    internal void SetLineWidth(int width)
    {
        EnsurePen();
        GetRoot().GetPen().Width = (float)(width * unitScale);
    }

    internal void SetLineJoin(int join)
    {
        EnsurePen();
        GetRoot().GetPen().LineJoin = LineJoinMap.ToLineJoin(join);
    }

    internal void SetMiterLimit(int limit)
    {
        EnsurePen();
        GetRoot().GetPen().MiterLimit = (float)(limit * unitScale);
    }

    internal void SetStartCap(int cap)
    {
        EnsurePen();
        GetRoot().GetPen().StartCap = LineCapLookup.GetLineCap(cap);
    }

    internal void SetEndCap(int cap)
    {
        EnsurePen();
        GetRoot().GetPen().EndCap = LineCapLookup.GetLineCap(cap);
    }

    internal void SetDashCap(int cap)
    {
        EnsurePen();
        // Code 1 selects round dash caps; every other value gives flat caps.
        GetRoot().GetPen().DashCap = cap == 1 ? DashCap.Round : DashCap.Flat;
    }

    internal void SetDash(int[] pattern, int offset)
    {
        EnsurePen();
        // An empty pattern switches back to solid lines and leaves the old offset in place.
        if (pattern.Length == 0)
        {
            GetRoot().GetPen().DashStyle = DashStyle.Solid;
        }
        else
        {
            GetRoot().GetPen().DashPattern = ScaleDash(pattern);
            GetRoot().GetPen().DashOffset = (float)(offset * unitScale);
            GetRoot().GetPen().DashStyle = DashStyle.Custom;
        }
    }

    private float[] ScaleDash(int[] pattern)
    {
        float[] scaled = new float[pattern.Length];
        for (int i = 0; i < scaled.Length; i++)
        {
            scaled[i] = (float)(pattern[i] * unitScale);
        }
        return scaled;
    }

    private void EnsurePen()
    {
        if (GetRoot().GetPen() == null)
        {
            // A pen with an empty color is created so that width or style can be set before any
            // color is.
            GetRoot().SetPen(new Pen(Color.Empty));
        }
    }

    internal void SetOpacity(float value, bool fill)
    {
        if (fill)
        {
            GetRoot().SetScaleY(value);
        }
        else
        {
            GetRoot().SetScaleX(value);
        }
    }

    private GraphicsPath ScalePath(SvgPathBuilder builder)
    {
        PathData data = builder.GetPath().PathData;
        // An empty path keeps its fill mode but has no points to scale.
        if (data.Points.Length == 0)
        {
            return new GraphicsPath(builder.GetPath().FillMode);
        }

        PointF[] points = new PointF[data.Points.Length];
        byte[] types = new byte[data.Types.Length];
        for (int i = 0; i < data.Points.Length; i++)
        {
            points[i] = new PointF((float)(data.Points[i].X * unitScale), (float)(data.Points[i].Y * unitScale));
            types[i] = data.Types[i];
        }
        GraphicsPath path = new GraphicsPath(points, types);
        path.FillMode = builder.GetPath().FillMode;
        return path;
    }

    internal void ClipPath(SvgPathBuilder builder)
    {
        GetRoot().FillPath(ScalePath(builder));
    }

    internal void DrawPath(SvgPathBuilder builder)
    {
        GraphicsPath path = ScalePath(builder);
        // Fill is checked by equality, so a mode that combines fill with clip or stroke is not
        // filled here.
        if (builder.GetMode() == PaintMode.Fill)
        {
            GetRoot().FillPath(path);
        }
        if ((builder.GetMode() & PaintMode.Clip) == PaintMode.Clip)
        {
            GetRoot().ClipToPath(path);
        }
        if ((builder.GetMode() & PaintMode.Stroke) == PaintMode.Stroke)
        {
            GetRoot().DrawPath(path);
        }
    }
}
