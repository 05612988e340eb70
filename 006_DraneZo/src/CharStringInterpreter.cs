/// <summary>
/// Interprets a stream of named operators that act on a numeric stack and turn the operands into
/// path segments on one ShapeContainer. Process is the single entry point: it matches each operator
/// name and calls one handler, which reads its operands from GetNode(), draws through ShapeBuilder2
/// on source, and records the result in pathBuilder. Drawing handlers usually clear the whole stack
/// when done, while arithmetic, logic and stack handlers leave their result on it for later
/// operators. InitializeState must run before any operator, because it creates the builder, the
/// scratch arrays and the operand gate. Subroutine operators push a slice of bytes on bufferChain
/// and feed it back through source, so a run can nest.
/// </summary>
internal sealed class CharStringInterpreter : ReaderBase
{
    /// <summary>
    /// Set by the first ApplyWidth call and never cleared, not even by InitializeState, so each
    /// instance applies at most one width.
    /// </summary>
    private bool widthApplied;

    /// <summary>
    /// Collects every segment, curve, marker and appended glyph geometry for glyph. InitializeState
    /// replaces it with a new one.
    /// </summary>
    private PathBuilder2 pathBuilder;

    private ScriptSession session;

    private ContextBase3 context;

    /// <summary>
    /// Stack of byte slices for nested subroutine runs. Each Push is matched by a Pop in a finally
    /// block, so the chain unwinds even when a nested run throws.
    /// </summary>
    private BufferChain bufferChain = new BufferChain();

    /// <summary>
    /// Scratch copy of the operand stack filled by DrainArguments, with the bottom value at index
    /// 0. It starts at 48 slots and only grows.
    /// </summary>
    private double[] arguments;

    /// <summary>
    /// Storage slots for StoreRegister and LoadRegister. Indexes outside 0..31 are ignored on store
    /// and read as 0 on load.
    /// </summary>
    private double[] registers;

    /// <summary>
    /// Created on the first PushRandom call and then kept for the life of the instance.
    /// </summary>
    private System.Random random;

    /// <summary>
    /// Counts operand pairs consumed by the counting operators. EndPathStroke and EndPathFill turn
    /// it into a group count.
    /// </summary>
    private int hintCount;

    /// <summary>
    /// Guards operators that need a minimum number of operands on GetNode(). When the check fails,
    /// most handlers report an error instead of popping.
    /// </summary>
    private ItemCountGate argumentGate;

    /// <summary>
    /// Shared by all instances and filled once in the static constructor. DrawSegment uses it to
    /// turn a numeric code, cast to ushort, into a glyph label.
    /// </summary>
    private static OctalKeyTable encodingTable;

    private ShapeContainer glyph;

    public CharStringInterpreter(IDocumentPartFactory factory, ScriptSession scriptSession, ContextBase3 contextBase, ShapeContainer shape)
    : base(factory)
    {
        session = scriptSession;
        context = contextBase;
        glyph = shape;
        InitializeState();
    }

    static CharStringInterpreter()
    {
        encodingTable = new OctalKeyTable();
        encodingTable.LoadDefaults();
    }

    public void InitializeState()
    {
        // Moves the current form of source back to the origin, so the first relative move starts
        // from (0, 0).
        source.GetForms().GetCurrent().SetPosition(new DoublePair2(0.0, 0.0));
        pathBuilder = new PathBuilder2(glyph);
        arguments = new double[48];
        registers = new double[32];
        hintCount = 0;
        // The gate is bound to the node that exists at this moment, so it has to be rebuilt
        // whenever the state is reset.
        argumentGate = new ItemCountGate(GetNode());
    }

    public ShapeContainer GetCanvas()
    {
        return glyph;
    }

    /// <summary>
    /// Matches on name length first, then on one character position where the candidates differ,
    /// and only then compares the full decoded string. Null names and names that match nothing are
    /// ignored, and the stack is left as it was.
    /// </summary>
    public override void Process(string name, SequenceCursor cursor)
    {
        if (name == null)
        {
            return;
        }
        switch (name.Length)
        {
            case 5:
                switch (name[0])
                {
                    case 'f':
                        if (name == StringDecoder2.GetString(1580569552))
                        {
                            DrawCubicBalanced();
                        }
                        break;
                    case 'h':
                        if (name == StringDecoder2.GetString(1580569396))
                        {
                            StartPath();
                        }
                        else if (name == StringDecoder2.GetString(1580569544))
                        {
                            DrawQuadPairs();
                        }
                        break;
                    case 'i':
                        if (name == StringDecoder2.GetString(1580710985))
                        {
                            CopyStackItem();
                        }
                        break;
                    case 'v':
                        if (name == StringDecoder2.GetString(1580569564))
                        {
                            StartPathClosed();
                        }
                        break;
                }
                break;
            case 7:
                switch (name[0])
                {
                    case 'e':
                        if (name == StringDecoder2.GetString(1580569172))
                        {
                            ExecuteStartPath();
                        }
                        break;
                    case 'h':
                        if (name == StringDecoder2.GetString(1580569506))
                        {
                            DrawLines();
                        }
                        else if (name == StringDecoder2.GetString(1580569520))
                        {
                            CountPathSteps();
                        }
                        else if (name == StringDecoder2.GetString(1580569158))
                        {
                            DrawHorizontal();
                        }
                        break;
                    case 'r':
                        if (name == StringDecoder2.GetString(1580569502))
                        {
                            DrawPolyline();
                        }
                        else if (name == StringDecoder2.GetString(1580569516))
                        {
                            DrawArc();
                        }
                        break;
                    case 'v':
                        if (name == StringDecoder2.GetString(1580569572))
                        {
                            DrawVertical();
                        }
                        else if (name == StringDecoder2.GetString(1580569594))
                        {
                            DrawLinesReversed();
                        }
                        else if (name == StringDecoder2.GetString(1580569480))
                        {
                            CountPathStepsClosed();
                        }
                        break;
                }
                break;
            case 9:
                switch (name[0])
                {
                    case 'c':
                        if (name == StringDecoder2.GetString(1580569146))
                        {
                            ApplyIndexedColor();
                        }
                        break;
                    case 'h':
                        if (name == StringDecoder2.GetString(1580569114))
                        {
                            DrawBeziers();
                        }
                        else if (name == StringDecoder2.GetString(1580569130))
                        {
                            DrawSmoothCurves();
                        }
                        break;
                    case 'r':
                        if (name == StringDecoder2.GetString(1580569194))
                        {
                            DrawCurves();
                        }
                        break;
                    case 'v':
                        if (name == StringDecoder2.GetString(1580569210))
                        {
                            DrawBeziersReversed();
                        }
                        else if (name == StringDecoder2.GetString(1580569098))
                        {
                            DrawSmoothCurvesAlternate();
                        }
                        break;
                }
                break;
            case 8:
                // For 8-letter names the second character tells the candidates apart. The 6-, 10-
                // and 3-letter groups below switch on the second or third character for the same
                // reason.
                switch (name[1])
                {
                    case 'a':
                        if (name == StringDecoder2.GetString(1580569290))
                        {
                            ApplyPaletteColor();
                        }
                        break;
                    case 'i':
                        if (name == StringDecoder2.GetString(1580569307))
                        {
                            EndPathStroke();
                        }
                        break;
                    case 'n':
                        if (name == StringDecoder2.GetString(1580569320))
                        {
                            EndPathFill();
                        }
                        break;
                }
                break;
            case 6:
                switch (name[2])
                {
                    case 'e':
                        if (name == StringDecoder2.GetString(1580569228))
                        {
                            ApplyConditional();
                        }
                        break;
                    case 'l':
                        if (name == StringDecoder2.GetString(1580569238))
                        {
                            DrawCubicPairsNine();
                        }
                        break;
                    case 'n':
                        if (name == StringDecoder2.GetString(1580569219))
                        {
                            PushRandom();
                        }
                        break;
                    case 't':
                        if (name == StringDecoder2.GetString(1580569337))
                        {
                            NoOperation();
                        }
                        break;
                }
                break;
            case 10:
                switch (name[1])
                {
                    case 'c':
                        if (name == StringDecoder2.GetString(1580569253))
                        {
                            DrawCurvesThenPolyline();
                        }
                        break;
                    case 'l':
                        if (name == StringDecoder2.GetString(1580569268))
                        {
                            DrawPolylineThenCurves();
                        }
                        break;
                }
                break;
            case 3:
                switch (name[2])
                {
                    case 'b':
                        if (name == StringDecoder2.GetString(1580666349))
                        {
                            ApplyBinaryFunctionTwo();
                        }
                        break;
                    case 'd':
                        if (name == StringDecoder2.GetString(1580571975))
                        {
                            ApplyAndOperator();
                        }
                        else if (name == StringDecoder2.GetString(1580571993))
                        {
                            ApplyBinaryFunctionOne();
                        }
                        break;
                    case 'g':
                        if (name == StringDecoder2.GetString(1580571915))
                        {
                            ApplyUnaryFunctionTwo();
                        }
                        break;
                    case 'l':
                        if (name == StringDecoder2.GetString(1580662557))
                        {
                            ApplyBinaryFunctionFour();
                        }
                        break;
                    case 'p':
                        if (name == StringDecoder2.GetString(1580571933))
                        {
                            DuplicateTop();
                        }
                        break;
                    case 's':
                        if (name == StringDecoder2.GetString(1580572017))
                        {
                            ApplyUnaryFunctionOne();
                        }
                        break;
                    case 't':
                        if (name == StringDecoder2.GetString(1580571987))
                        {
                            ApplyNotOperator();
                        }
                        else if (name == StringDecoder2.GetString(1580572005))
                        {
                            StoreRegister();
                        }
                        else if (name == StringDecoder2.GetString(1580572031))
                        {
                            LoadRegister();
                        }
                        break;
                    case 'v':
                        if (name == StringDecoder2.GetString(1580719891))
                        {
                            ApplyBinaryFunctionThree();
                        }
                        break;
                }
                break;
            case 2:
                switch (name[0])
                {
                    case 'e':
                        if (name == StringDecoder2.GetString(1580571927))
                        {
                            ApplyEqualsOperator();
                        }
                        break;
                    case 'o':
                        if (name == StringDecoder2.GetString(1580631674))
                        {
                            ApplyOrOperator();
                        }
                        break;
                }
                break;
            case 4:
                switch (name[0])
                {
                    case 'd':
                        if (name == StringDecoder2.GetString(1580571950))
                        {
                            DropTop();
                        }
                        break;
                    case 'e':
                        if (name == StringDecoder2.GetString(1580571956))
                        {
                            SwapTop();
                        }
                        break;
                    case 'f':
                        if (name == StringDecoder2.GetString(1580572098))
                        {
                            DrawCubicPairs();
                        }
                        break;
                    case 'r':
                        if (name == StringDecoder2.GetString(1580572105))
                        {
                            RotateStack();
                        }
                        break;
                    case 's':
                        if (name == StringDecoder2.GetString(1580571939))
                        {
                            ApplyUnaryFunctionThree();
                        }
                        break;
                }
                break;
            // The only 22-character operator name. It clears the operand stack.
            case 22:
                if (name == StringDecoder2.GetString(1580572119))
                {
                    ResetStack();
                }
                break;
        }
    }

    /// <summary>
    /// Closes any open subpath, then handles an optional trailing group and commits the path. With
    /// 5 operands, DrawSegment takes the top four and the single value left over is used as the
    /// width. With exactly 1 operand, that value is the width.
    /// </summary>
    public void ExecuteStartPath()
    {
        FlushRenderer();
        if (GetNode().GetCount() >= 4)
        {
            DrawSegment();
        }
        if (GetNode().GetCount() == 1)
        {
            ApplyWidth(GetNode().Pop());
        }
        pathBuilder.CommitPath();
    }

    /// <summary>
    /// Pops four values from the top down: the accent code, the base code, then the Y and X
    /// offsets. It then composes two looked-up glyphs into this path.
    /// </summary>
    public void DrawSegment()
    {
        int accentCode = (int)GetNode().Pop();
        int baseCode = (int)GetNode().Pop();
        double offsetY = GetNode().Pop();
        double offsetX = GetNode().Pop();
        // session.GetIndices() holds the codes whose composition is in progress. If either code is
        // already there, the call returns at once, which stops a glyph from composing itself
        // through a chain of lookups.
        if (session.GetIndices().Contains(accentCode) || session.GetIndices().Contains(baseCode))
        {
            return;
        }
        session.GetIndices().Add(accentCode);
        session.GetIndices().Add(baseCode);
        try
        {
            GlyphInfo accentInfo = new LabelValue2(encodingTable[(ushort)accentCode]);
            ShapeContainer accentShape = session.FindGlyph(accentInfo);
            GlyphInfo baseInfo = new LabelValue2(encodingTable[(ushort)baseCode]);
            ShapeContainer baseShape = session.FindGlyph(baseInfo);
            double shiftX = 0.0;
            double shiftY = 0.0;
            // The shift is taken from the canvas left and top plus the popped offsets only when
            // the base glyph exists. Otherwise the accent is appended at a shift of (0, 0).
            if (baseShape != null)
            {
                shiftX = GetCanvas().GetLeft() + offsetX;
                shiftY = GetCanvas().GetTop() + offsetY;
            }
            if (accentShape != null)
            {
                pathBuilder.AppendShifted(accentShape.GetGeometry(), shiftX, shiftY);
            }
            if (baseShape != null)
            {
                pathBuilder.AppendLast(baseShape.GetGeometry());
            }
        }
        finally
        {
            // Removing the codes in finally frees them for later compositions even if a lookup or
            // an append throws.
            session.GetIndices().Remove(accentCode);
            session.GetIndices().Remove(baseCode);
        }
    }

    /// <summary>
    /// Relative move by (dx, dy): dy is on top and dx below it. A single value left under them is
    /// taken as the width. The stack is cleared whether the move succeeded or the operand check
    /// failed.
    /// </summary>
    public void DrawArc()
    {
        FlushRenderer();
        if (argumentGate.HasAtLeastTwo())
        {
            double dy = GetNode().Pop();
            double dx = GetNode().Pop();
            if (GetNode().GetCount() == 1)
            {
                ApplyWidth(GetNode().Pop());
            }
            Extent2 extent = ShapeBuilder2.AddRelativePoint(source, dx, dy);
            pathBuilder.AddMarker(extent);
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
        GetNode().Clear();
    }

    /// <summary>
    /// Same as DrawArc, but with one operand that moves along X only.
    /// </summary>
    public void DrawHorizontal()
    {
        FlushRenderer();
        if (argumentGate.HasItems())
        {
            double dx = GetNode().Pop();
            if (GetNode().GetCount() == 1)
            {
                ApplyWidth(GetNode().Pop());
            }
            Extent2 extent = ShapeBuilder2.AddRelativePoint(source, dx, 0.0);
            pathBuilder.AddMarker(extent);
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
        GetNode().Clear();
    }

    /// <summary>
    /// Adds the given width to PdfUtils.GetSecondCount(context) and draws a line to (x, 0). Only
    /// the first call on an instance does this; later calls do nothing.
    /// </summary>
    private void ApplyWidth(double width)
    {
        if (!widthApplied)
        {
            double x = PdfUtils.GetSecondCount(context) + width;
            pathBuilder.LineTo(x, 0.0);
            widthApplied = true;
        }
    }

    /// <summary>
    /// Same as DrawHorizontal, but the single operand moves along Y.
    /// </summary>
    public void DrawVertical()
    {
        FlushRenderer();
        if (argumentGate.HasItems())
        {
            double dy = GetNode().Pop();
            if (GetNode().GetCount() == 1)
            {
                ApplyWidth(GetNode().Pop());
            }
            Extent2 extent = ShapeBuilder2.AddRelativePoint(source, 0.0, dy);
            pathBuilder.AddMarker(extent);
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
        GetNode().Clear();
    }

    public void DrawPolyline()
    {
        DrawPolyline(0);
        GetNode().Clear();
    }

    /// <summary>
    /// Draws one relative line for each (dx, dy) pair, starting from the bottom of the stack. The
    /// last keepCount values are held back and pushed back in their original order, so a second
    /// handler can use them.
    /// </summary>
    public void DrawPolyline(int keepCount)
    {
        int count = DrainArguments();
        int index = 0;
        while (index < count - keepCount)
        {
            double dx = arguments[index++];
            double dy = arguments[index++];
            DoublePair point = ShapeBuilder2.AddRelativeNode(source, dx, dy);
            pathBuilder.AddLine(point);
        }
        if (keepCount <= 0)
        {
            return;
        }
        // Counting down from keepCount pushes arguments[count - keepCount] first and
        // arguments[count - 1] last, which restores the original stack order.
        for (int remaining = keepCount; remaining > 0; remaining--)
        {
            if (count - remaining >= 0)
            {
                GetNode().Push(arguments[count - remaining]);
            }
        }
    }

    public void DrawLines()
    {
        DrawAlternatingLines(horizontalFirst: true);
        GetNode().Clear();
    }

    public void DrawLinesReversed()
    {
        DrawAlternatingLines(horizontalFirst: false);
        GetNode().Clear();
    }

    /// <summary>
    /// Each operand is one line, and the lines alternate between horizontal and vertical. For
    /// example, with horizontalFirst true, operands 10, 20, 30 give moves (10, 0), then (0, 20),
    /// then (30, 0).
    /// </summary>
    private void DrawAlternatingLines(bool horizontalFirst)
    {
        int count = DrainArguments();
        int index = 0;
        while (index < count)
        {
            double delta = arguments[index++];
            DoublePair point = ((!horizontalFirst) ? ShapeBuilder2.AddRelativeNode(source, 0.0, delta) : ShapeBuilder2.AddRelativeNode(source, delta, 0.0));
            pathBuilder.AddLine(point);
            horizontalFirst = !horizontalFirst;
        }
    }

    public void DrawCurves()
    {
        DrawCurves(0);
        GetNode().Clear();
    }

    /// <summary>
    /// Reads six operands per curve: the first control point offset, the second control point
    /// offset, and the end point offset, each relative to the previous point. Like DrawPolyline, it
    /// pushes the last keepCount values back for a following handler.
    /// </summary>
    public void DrawCurves(int keepCount)
    {
        int count = DrainArguments();
        int index = 0;
        while (index < count - keepCount)
        {
            double dxa = arguments[index++];
            double dya = arguments[index++];
            double dxb = arguments[index++];
            double dyb = arguments[index++];
            double dxc = arguments[index++];
            double dyc = arguments[index++];
            BoundingBox3D curve = ShapeBuilder2.AddCurve(source, dxa, dya, dxb, dyb, dxc, dyc);
            pathBuilder.AddCurve(curve);
        }
        if (keepCount <= 0)
        {
            return;
        }
        for (int remaining = keepCount; remaining > 0; remaining--)
        {
            if (count - remaining >= 0)
            {
                GetNode().Push(arguments[count - remaining]);
            }
        }
    }

    /// <summary>
    /// Four operands per curve: dxa, dxb, dyb and dxc, where the curve starts and ends
    /// horizontally. When the count is not a multiple of 4, the first operand is a dy for the first
    /// control point of the first curve only. For example, 9 operands give a leading dy, then
    /// curves from indexes 1 to 4 and 5 to 8.
    /// </summary>
    public void DrawBeziers()
    {
        int count = DrainArguments();
        int index = 0;
        while (index < count)
        {
            double startOffset = 0.0;
            double endOffset = 0.0;
            if (index == 0)
            {
                if (count % 4 > 0)
                {
                    startOffset = arguments[index++];
                }
            }
            double dxa = arguments[index++];
            double dxb = arguments[index++];
            double dyb = arguments[index++];
            double dxc = arguments[index++];
            BoundingBox3D curve = ShapeBuilder2.AddCurve(source, dxa, startOffset, dxb, dyb, dxc, endOffset);
            pathBuilder.AddCurve(curve);
        }
        GetNode().Clear();
    }

    public void DrawSmoothCurves()
    {
        DrawSmoothCurvesPaired(horizontalFirst: true);
        GetNode().Clear();
    }

    /// <summary>
    /// Draws curves whose tangents alternate between horizontal and vertical, four operands each.
    /// An extra final operand, when the count is not a multiple of 4, sets the other axis of the
    /// last end point.
    /// </summary>
    public void DrawSmoothCurvesPaired(bool horizontalFirst)
    {
        // With exactly 6 operands, the five top values are set aside, the bottom value is
        // discarded, and the five are pushed back in the same order. The run then has one
        // 4-operand curve plus its extra value.
        if (GetNode().GetCount() == 6)
        {
            double[] kept = new double[5];
            for (int i = 0; i < kept.Length; i++)
            {
                kept[i] = GetNode().Pop();
            }
            GetNode().Pop();
            for (int j = kept.Length - 1; j >= 0; j--)
            {
                GetNode().Push(kept[j]);
            }
        }
        int count = DrainArguments();
        int index = 0;
        while (index < count)
        {
            double dyc;
            double dxa;
            double dya;
            double dxb;
            double dyb;
            double dxc;
            // The index / 4 parity picks the orientation of each group. With horizontalFirst true,
            // groups at index 0, 8 and so on start horizontally, and groups at 4, 12 and so on
            // start vertically. False swaps the two.
            if ((!horizontalFirst) ? ((index / 4 & 1) == 0) : (index / 4 % 2 != 0))
            {
                dxa = 0.0;
                dyc = 0.0;
                dya = arguments[index++];
                dxb = arguments[index++];
                dyb = arguments[index++];
                dxc = arguments[index++];
                if (index == count - 1 && count % 4 > 0)
                {
                    dyc = arguments[index++];
                }
            }
            else
            {
                dya = 0.0;
                dxc = 0.0;
                dxa = arguments[index++];
                dxb = arguments[index++];
                dyb = arguments[index++];
                dyc = arguments[index++];
                if (index == count - 1 && count % 4 > 0)
                {
                    dxc = arguments[index++];
                }
            }
            BoundingBox3D curve = ShapeBuilder2.AddCurve(source, dxa, dya, dxb, dyb, dxc, dyc);
            pathBuilder.AddCurve(curve);
        }
    }

    /// <summary>
    /// Curves first, then one trailing line. For example, 8 operands give a curve from the first
    /// six and a line from the last two, because DrawCurves(2) pushes those two back for
    /// DrawPolyline.
    /// </summary>
    public void DrawCurvesThenPolyline()
    {
        DrawCurves(2);
        DrawPolyline(0);
        GetNode().Clear();
    }

    /// <summary>
    /// Lines first, then one trailing curve. DrawPolyline(6) holds back the final six values, and
    /// DrawCurves draws them as a single curve.
    /// </summary>
    public void DrawPolylineThenCurves()
    {
        DrawPolyline(6);
        DrawCurves(0);
        GetNode().Clear();
    }

    public void DrawSmoothCurvesAlternate()
    {
        DrawSmoothCurvesPaired(horizontalFirst: false);
        GetNode().Clear();
    }

    /// <summary>
    /// Mirror of DrawBeziers: the curves start and end vertically. When the count is not a multiple
    /// of 4, the optional leading operand is a dx for the first control point of the first curve.
    /// </summary>
    public void DrawBeziersReversed()
    {
        int count = DrainArguments();
        int index = 0;
        while (index < count)
        {
            double startOffset = 0.0;
            double endOffset = 0.0;
            if (index == 0)
            {
                if (count % 4 > 0)
                {
                    startOffset = arguments[index++];
                }
            }
            double dya = arguments[index++];
            double dxb = arguments[index++];
            double dyb = arguments[index++];
            double dyc = arguments[index++];
            BoundingBox3D curve = ShapeBuilder2.AddCurve(source, startOffset, dya, dxb, dyb, endOffset, dyc);
            pathBuilder.AddCurve(curve);
        }
        GetNode().Clear();
    }

    /// <summary>
    /// Needs 13 operands. The topmost one is popped and discarded, and the remaining twelve make
    /// two six-operand curves. v12 is the deepest value, so the first curve uses the values that
    /// were pushed first.
    /// </summary>
    public void DrawCubicPairs()
    {
        if (argumentGate.HasAtLeast(13))
        {
            GetNode().Pop();
            double v1 = GetNode().Pop();
            double v2 = GetNode().Pop();
            double v3 = GetNode().Pop();
            double v4 = GetNode().Pop();
            double v5 = GetNode().Pop();
            double v6 = GetNode().Pop();
            double v7 = GetNode().Pop();
            double v8 = GetNode().Pop();
            double v9 = GetNode().Pop();
            double v10 = GetNode().Pop();
            double v11 = GetNode().Pop();
            double v12 = GetNode().Pop();
            BoundingBox3D curve = ShapeBuilder2.AddCurve(source, v12, v11, v10, v9, v8, v7);
            pathBuilder.AddCurve(curve);
            curve = ShapeBuilder2.AddCurve(source, v6, v5, v4, v3, v2, v1);
            pathBuilder.AddCurve(curve);
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
        GetNode().Clear();
    }

    /// <summary>
    /// Takes seven operands and draws two curves whose start and end tangents are horizontal. The
    /// second curve's dyb is -v5, so the path returns to the height it started at. For example, if
    /// v5 = 20, the first curve rises 20 and the second falls 20.
    /// </summary>
    public void DrawQuadPairs()
    {
        if (argumentGate.HasAtLeast(7))
        {
            double v1 = GetNode().Pop();
            double v2 = GetNode().Pop();
            double v3 = GetNode().Pop();
            double v4 = GetNode().Pop();
            double v5 = GetNode().Pop();
            double v6 = GetNode().Pop();
            double v7 = GetNode().Pop();
            BoundingBox3D curve = ShapeBuilder2.AddCurve(source, v7, 0.0, v6, v5, v4, 0.0);
            pathBuilder.AddCurve(curve);
            curve = ShapeBuilder2.AddCurve(source, v3, 0.0, v2, -v5, v1, 0.0);
            pathBuilder.AddCurve(curve);
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
        GetNode().Clear();
    }

    /// <summary>
    /// Takes nine operands and draws two curves. The first curve's end dy is forced to 0, and the
    /// second curve has dya and dyc forced to 0, so both final segments end level.
    /// </summary>
    public void DrawCubicPairsNine()
    {
        if (argumentGate.HasAtLeast(9))
        {
            double v1 = GetNode().Pop();
            double v2 = GetNode().Pop();
            double v3 = GetNode().Pop();
            double v4 = GetNode().Pop();
            double v5 = GetNode().Pop();
            double v6 = GetNode().Pop();
            double v7 = GetNode().Pop();
            double v8 = GetNode().Pop();
            double v9 = GetNode().Pop();
            BoundingBox3D curve = ShapeBuilder2.AddCurve(source, v9, v8, v7, v6, v5, 0.0);
            pathBuilder.AddCurve(curve);
            curve = ShapeBuilder2.AddCurve(source, v4, 0.0, v3, v2, v1, 0.0);
            pathBuilder.AddCurve(curve);
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
        GetNode().Clear();
    }

    /// <summary>
    /// The top value is popped before the operand check, and the check then requires ten more
    /// values. That last value becomes the final end point offset along the axis where the ten
    /// deltas moved further. For example, X deltas summing to 50 and Y deltas to 10 make it an X
    /// offset with a Y offset of 0.
    /// </summary>
    public void DrawCubicBalanced()
    {
        double last = GetNode().Pop();
        if (argumentGate.HasAtLeast(10))
        {
            double lastY = 0.0;
            double lastX = 0.0;
            double v1 = GetNode().Pop();
            double v2 = GetNode().Pop();
            double v3 = GetNode().Pop();
            double v4 = GetNode().Pop();
            double v5 = GetNode().Pop();
            double v6 = GetNode().Pop();
            double v7 = GetNode().Pop();
            double v8 = GetNode().Pop();
            double v9 = GetNode().Pop();
            double v10 = GetNode().Pop();
            double sumX = v10 + v8 + v6 + v4 + v2;
            double sumY = v9 + v7 + v5 + v3 + v1;
            if (System.Math.Abs(sumX) > System.Math.Abs(sumY))
            {
                lastX = last;
            }
            else
            {
                lastY = last;
            }
            BoundingBox3D curve = ShapeBuilder2.AddCurve(source, v10, v9, v8, v7, v6, v5);
            pathBuilder.AddCurve(curve);
            curve = ShapeBuilder2.AddCurve(source, v4, v3, v2, v1, lastX, lastY);
            pathBuilder.AddCurve(curve);
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
        GetNode().Clear();
    }

    /// <summary>
    /// Drops (a, b) pairs and does not count them. An odd single value left at the bottom is used
    /// as the width. The stack ends empty.
    /// </summary>
    public void StartPath()
    {
        if (argumentGate.HasAtLeastTwo())
        {
            GetNode().Pop();
            GetNode().Pop();
            while (GetNode().GetCount() >= 2)
            {
                GetNode().Pop();
                GetNode().Pop();
            }
        }
        if (GetNode().GetCount() == 1)
        {
            ApplyWidth(GetNode().Pop());
        }
        GetNode().Clear();
    }

    /// <summary>
    /// Behaves the same as StartPath: it drops the pairs, uses a leftover single value as the
    /// width, and clears the stack.
    /// </summary>
    public void StartPathClosed()
    {
        if (argumentGate.HasAtLeastTwo())
        {
            GetNode().Pop();
            GetNode().Pop();
            while (GetNode().GetCount() >= 2)
            {
                GetNode().Pop();
                GetNode().Pop();
            }
        }
        if (GetNode().GetCount() == 1)
        {
            ApplyWidth(GetNode().Pop());
        }
        GetNode().Clear();
    }

    /// <summary>
    /// Like StartPath, but each dropped pair adds one to hintCount. For example, 7 operands add 3
    /// to hintCount and leave one value, which becomes the width.
    /// </summary>
    public void CountPathSteps()
    {
        if (argumentGate.HasAtLeastTwo())
        {
            GetNode().Pop();
            GetNode().Pop();
            hintCount++;
            while (GetNode().GetCount() >= 2)
            {
                GetNode().Pop();
                GetNode().Pop();
                hintCount++;
            }
        }
        if (GetNode().GetCount() == 1)
        {
            ApplyWidth(GetNode().Pop());
        }
        GetNode().Clear();
    }

    /// <summary>
    /// Same counting as CountPathSteps: each pair adds one to hintCount, and a leftover single
    /// value becomes the width.
    /// </summary>
    public void CountPathStepsClosed()
    {
        if (argumentGate.HasAtLeastTwo())
        {
            GetNode().Pop();
            GetNode().Pop();
            hintCount++;
            while (GetNode().GetCount() >= 2)
            {
                GetNode().Pop();
                GetNode().Pop();
                hintCount++;
            }
        }
        if (GetNode().GetCount() == 1)
        {
            ApplyWidth(GetNode().Pop());
        }
        GetNode().Clear();
    }

    /// <summary>
    /// Counts any remaining pairs and applies a leftover width. It then leaves one value on the
    /// stack: hintCount rounded up to whole groups of 8. For example, 9 gives (9 + 7) &gt;&gt; 3 =
    /// 2, and 8 gives 1.
    /// </summary>
    public void EndPathStroke()
    {
        while (GetNode().GetCount() > 1)
        {
            GetNode().Pop();
            GetNode().Pop();
            hintCount++;
        }
        if (GetNode().GetCount() == 1)
        {
            ApplyWidth(GetNode().Pop());
        }
        GetNode().Clear();
        GetNode().Push(hintCount + 7 >> 3);
    }

    /// <summary>
    /// Same as EndPathStroke. The only difference is the operator name that reaches it.
    /// </summary>
    public void EndPathFill()
    {
        while (GetNode().GetCount() > 1)
        {
            GetNode().Pop();
            GetNode().Pop();
            hintCount++;
        }
        if (GetNode().GetCount() == 1)
        {
            ApplyWidth(GetNode().Pop());
        }
        GetNode().Clear();
        GetNode().Push(hintCount + 7 >> 3);
    }

    public void ResetStack()
    {
        GetNode().Clear();
    }

    /// <summary>
    /// Replaces the top value with DoubleMath.Abs of it, or reports an error on an empty stack.
    /// </summary>
    public void ApplyUnaryFunctionOne()
    {
        if (argumentGate.HasItems())
        {
            double value = GetNode().Pop();
            GetNode().Push(DoubleMath.Abs(value));
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// The deeper value is the left operand and the top value the right. The sum replaces both.
    /// </summary>
    public void ApplyBinaryFunctionOne()
    {
        if (argumentGate.HasAtLeastTwo())
        {
            double right = GetNode().Pop();
            double left = GetNode().Pop();
            double result = DoubleMath.Add(left, right);
            GetNode().Push(result);
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// The order matters here: pushing 5 then 3 gives DoubleMath.Subtract(5, 3).
    /// </summary>
    public void ApplyBinaryFunctionTwo()
    {
        if (argumentGate.HasAtLeastTwo())
        {
            double right = GetNode().Pop();
            double left = GetNode().Pop();
            double result = DoubleMath.Subtract(left, right);
            GetNode().Push(result);
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// The deeper value is divided by the top value, using DoubleMath.Divide. For example, pushing
    /// 6 then 3 gives DoubleMath.Divide(6, 3).
    /// </summary>
    public void ApplyBinaryFunctionThree()
    {
        if (argumentGate.HasAtLeastTwo())
        {
            double right = GetNode().Pop();
            double left = GetNode().Pop();
            double result = DoubleMath.Divide(left, right);
            GetNode().Push(result);
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// Replaces the top value with DoubleMath.Negate of it, or reports an error on an empty stack.
    /// </summary>
    public void ApplyUnaryFunctionTwo()
    {
        if (argumentGate.HasItems())
        {
            double value = GetNode().Pop();
            double result = DoubleMath.Negate(value);
            GetNode().Push(result);
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// The loop redraws until the value is nonzero, so the pushed value always lies in the open
    /// range (0, 1).
    /// </summary>
    public void PushRandom()
    {
        if (random == null)
        {
            random = new System.Random();
        }
        double value = 0.0;
        while (value == 0.0)
        {
            value = random.NextDouble();
        }
        GetNode().Push(value);
    }

    /// <summary>
    /// The deeper value and the top value are passed as left and right to DoubleMath.Multiply, and
    /// the product replaces them.
    /// </summary>
    public void ApplyBinaryFunctionFour()
    {
        if (argumentGate.HasAtLeastTwo())
        {
            double right = GetNode().Pop();
            double left = GetNode().Pop();
            double result = DoubleMath.Multiply(left, right);
            GetNode().Push(result);
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// Replaces the top value with DoubleMath.Sqrt of it, or reports an error on an empty stack.
    /// </summary>
    public void ApplyUnaryFunctionThree()
    {
        if (argumentGate.HasItems())
        {
            double value = GetNode().Pop();
            double result = DoubleMath.Sqrt(value);
            GetNode().Push(result);
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    public void DropTop()
    {
        GetNode().Pop();
    }

    /// <summary>
    /// Exchanges the two top values. For example, [a, b] with b on top becomes [b, a] with a on
    /// top.
    /// </summary>
    public void SwapTop()
    {
        double first = GetNode().Pop();
        double second = GetNode().Pop();
        GetNode().Push(first);
        GetNode().Push(second);
    }

    /// <summary>
    /// Pops a position counted from the top and pushes a copy of that element. For example, on [a,
    /// b, c] with c on top, position 0 copies c and position 2 copies a. An out-of-range position
    /// pushes 0 instead.
    /// </summary>
    public void CopyStackItem()
    {
        long position = (long)GetNode().Pop();
        if (position >= 0 && position < GetNode().GetCount())
        {
            int count = DrainArguments();
            double copied = arguments[(int)(count - 1 - position)];
            for (int i = 0; i < count; i++)
            {
                GetNode().Push(arguments[i]);
            }
            GetNode().Push(copied);
        }
        else
        {
            GetNode().Push(0.0);
        }
    }

    /// <summary>
    /// Pops the shift, then the span, and rotates the top span values by the shift. Invalid values
    /// leave the stack without those two operands. For example, [a, b, c, d] with span 3 and shift
    /// 1 becomes [a, d, b, c]. With shift -1 it becomes [a, c, d, b].
    /// </summary>
    public void RotateStack()
    {
        long shift = (long)GetNode().Pop();
        long span = (long)GetNode().Pop();
        if (span <= 0 || span > GetNode().GetCount() || shift < -span || shift > span)
        {
            return;
        }
        int count = DrainArguments();
        // Indexes up to boundary lie below the rotated span and are pushed back unchanged.
        long boundary = count - 1 - span;
        for (long i = 0L; i <= boundary; i++)
        {
            GetNode().Push(arguments[(int)i]);
        }
        if (shift < 0)
        {
            for (long i = boundary + (int)System.Math.Abs(shift) + 1; i < count; i++)
            {
                GetNode().Push(arguments[(int)i]);
            }
            for (long i = boundary + 1; i < boundary + (int)System.Math.Abs(shift) + 1; i++)
            {
                GetNode().Push(arguments[(int)i]);
            }
            return;
        }
        for (long i = count - shift; i < count; i++)
        {
            GetNode().Push(arguments[(int)i]);
        }
        for (long i = boundary + 1; i < count - shift; i++)
        {
            GetNode().Push(arguments[(int)i]);
        }
    }

    public void DuplicateTop()
    {
        double value = GetNode().Pop();
        GetNode().Push(value);
        GetNode().Push(value);
    }

    /// <summary>
    /// Pops the register index first, then the value to store in it. An index outside the registers
    /// array discards the value.
    /// </summary>
    public void StoreRegister()
    {
        if (argumentGate.HasItems())
        {
            int index = (int)GetNode().Pop();
            double value = GetNode().Pop();
            if (index >= 0 && index < registers.Length)
            {
                registers[index] = value;
            }
        }
    }

    public void LoadRegister()
    {
        // Replaces the popped index with the register value, or with 0 for an index outside the
        // registers array.
        if (argumentGate.HasItems())
        {
            int index = (int)GetNode().Pop();
            GetNode().Push((index >= 0 && index < registers.Length) ? registers[index] : 0.0);
        }
    }

    /// <summary>
    /// Any nonzero value counts as true. The result is 1.0 only when both operands are nonzero,
    /// otherwise 0.0.
    /// </summary>
    public void ApplyAndOperator()
    {
        if (argumentGate.HasAtLeastTwo())
        {
            double right = GetNode().Pop();
            double left = GetNode().Pop();
            if (left != 0.0)
            {
                if (right != 0.0)
                {
                    GetNode().Push(1.0);
                    return;
                }
            }
            GetNode().Push(0.0);
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// Pushes 1.0 when either operand is nonzero, and 0.0 only when both are zero.
    /// </summary>
    public void ApplyOrOperator()
    {
        if (argumentGate.HasAtLeastTwo())
        {
            double right = GetNode().Pop();
            double left = GetNode().Pop();
            if (left != 0.0 || right != 0.0)
            {
                GetNode().Push(1.0);
            }
            else
            {
                GetNode().Push(0.0);
            }
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// Pushes 1.0 for a zero value and 0.0 for any nonzero value.
    /// </summary>
    public void ApplyNotOperator()
    {
        if (argumentGate.HasItems())
        {
            double value = GetNode().Pop();
            if (value != 0.0)
            {
                GetNode().Push(0.0);
            }
            else
            {
                GetNode().Push(1.0);
            }
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// Uses exact double equality and pushes 1.0 or 0.0.
    /// </summary>
    public void ApplyEqualsOperator()
    {
        if (argumentGate.HasAtLeastTwo())
        {
            double right = GetNode().Pop();
            double left = GetNode().Pop();
            if (left == right)
            {
                GetNode().Push(1.0);
            }
            else
            {
                GetNode().Push(0.0);
            }
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// The stack holds, from bottom to top: chosen, otherwise, value, limit. For example, [7, 9, 2,
    /// 5] pushes 7 because 2 &lt;= 5. With value 6 it would push 9.
    /// </summary>
    public void ApplyConditional()
    {
        if (argumentGate.HasAtLeast(4))
        {
            double limit = GetNode().Pop();
            double value = GetNode().Pop();
            double otherwise = GetNode().Pop();
            double chosen = GetNode().Pop();
            if (value <= limit)
            {
                GetNode().Push(chosen);
            }
            else
            {
                GetNode().Push(otherwise);
            }
        }
        else
        {
            GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    public void ApplyPaletteColor()
    {
        if (argumentGate.HasItems())
        {
            int index = (int)GetNode().Pop();
            // The popped index is shifted by the bias from the context cache before the bounds
            // check. For example, a bias of 107 turns -107 into 0.
            index += context.GetCache().GetBias();
            if (context.GetFormatter() != null && index >= 0 && index < context.GetFormatter().GetCount())
            {
                try
                {
                    context.GetFormatter().GetRange(index, out var offset, out var length);
                    bufferChain.Push(context.GetFormatter().GetData(), offset, length);
                    // Runs the selected slice through source while it sits on top of bufferChain.
                    // Operators inside it act on this same interpreter and operand stack.
                    source.ProcessPath(bufferChain);
                }
                finally
                {
                    bufferChain.Pop();
                }
            }
        }
    }

    public void ApplyIndexedColor()
    {
        if (argumentGate.HasItems())
        {
            int index = (int)GetNode().Pop();
            // Uses the engine's global bias and subroutine set instead of the context ones. Apart
            // from that, the lookup, bounds check and nested run match ApplyPaletteColor.
            index += session.GetEngineRef().GetGlobalInfo().GetBias();
            if (index >= 0 && index < session.GetEngineRef().GetGlobalSubroutines().GetCount())
            {
                try
                {
                    session.GetEngineRef().GetGlobalSubroutines().GetRange(index, out var offset, out var length);
                    bufferChain.Push(session.GetEngineRef().GetGlobalSubroutines().GetData(), offset, length);
                    source.ProcessPath(bufferChain);
                }
                finally
                {
                    bufferChain.Pop();
                }
            }
        }
    }

    public void NoOperation()
    {
    }

    /// <summary>
    /// Empties the operand stack into arguments, so the bottom value lands at index 0 and the top
    /// at count - 1. It returns how many values were copied. For example, stack [4, 5, 6] gives
    /// arguments[0] = 4 and arguments[2] = 6.
    /// </summary>
    private int DrainArguments()
    {
        int count = GetNode().GetCount();
        // The array grows so that at least six slots exist beyond the copied values.
        if (count + 6 > arguments.Length)
        {
            System.Array.Resize(ref arguments, count + 6);
        }
        while (GetNode().GetCount() > 0)
        {
            int current = GetNode().GetCount();
            arguments[current - 1] = GetNode().Pop();
        }
        return count;
    }

    /// <summary>
    /// Asks ShapeBuilder2 for a closing segment on source and records it only when one is returned.
    /// Move and end operators call this first, so the previous subpath is finished before a new
    /// point is set.
    /// </summary>
    public void FlushRenderer()
    {
        SizeValue point = ShapeBuilder2.AddClosingSegment(source);
        if (point != null)
        {
            pathBuilder.AddPoint(point);
        }
    }
}
