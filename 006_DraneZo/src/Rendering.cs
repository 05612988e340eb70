/*
 * Two classes and a pair of enum mappings. TextWarpRun is first run with no text: it takes a
 * string and a float array from the top of the context's value stack and builds a text matrix from
 * the current point and the text style. It then replaces the stack with a new run holding that
 * text and pushes a scope. Later calls step one character at a time, shifting the scope by a
 * per-character delta, and at the end draw the collected segments or move the line matrix.
 * EditCommandHandler maps command names to methods that pop numbers from an operand stack and feed
 * a path writer, a curve builder and a sample buffer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

/// <summary>
/// Text run that lays characters out with per-character horizontal deltas. Process returns false
/// while characters remain and true once the run ends or an error has been sent.
/// </summary>
[Serializable]
internal sealed class TextWarpRun : TextRun5, ISerializable
{
    /// <summary>
    /// Per-character offsets, read at index charIndex / spacingMode after each character is
    /// handled.
    /// </summary>
    private float[] deltas;

    /// <summary>
    /// Code of the character handled last; it is written after each ProcessOpcode call.
    /// </summary>
    private int lastCode;

    /// <summary>
    /// Divisor that maps a character index to a delta index. A value of 1 shifts after every
    /// character, values above 1 shift only when the current item's space count is nonzero, and 0
    /// never shifts.
    /// </summary>
    private int spacingMode;

    public TextWarpRun(string text, float[] deltaXList, float x, float y, int wsc_mode, int mode, TextRunBuilder2 builder)
        : base(text, x, y, mode, builder)
    {
        deltas = deltaXList;
        // Starts at -1 so that the first increment in Process lands on character 0 and no delta is
        // applied before the first character.
        charIndex = -1;
        spacingMode = wsc_mode;
    }

    /// <summary>
    /// Restores only the text, the character index and the deltas, under the same keys that
    /// GetObjectData writes; the other fields keep their defaults.
    /// </summary>
    public TextWarpRun(SerializationInfo info, StreamingContext ctx)
    {
        this.text = (string)info.GetValue(StringDecoder2.GetString(1580669769), typeof(string));
        charIndex = (int)info.GetValue(StringDecoder2.GetString(1580710985), typeof(int));
        deltas = (float[])info.GetValue(StringDecoder2.GetString(1580448165), typeof(float[]));
    }

    /// <summary>
    /// The keys here must match the ones read by the deserializing constructor, or the values
    /// cannot be found on reload.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext ctx)
    {
        info.AddValue(StringDecoder2.GetString(1580669769), text, typeof(string));
        info.AddValue(StringDecoder2.GetString(1580710985), charIndex, typeof(int));
        info.AddValue(StringDecoder2.GetString(1580448165), deltas, typeof(float[]));
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581232194);
    }

    public override bool Process(ExecutionContext context)
    {
        DrawingState scope = context.GetCurrentScope();
        // A null text marks the set-up call, made before any character has been handled.
        if (text == null)
        {
            // Set-up needs the two top stack items to have these types; the peeks below read the
            // array and the text from them.
            if (context.MatchesTopTypes(typeof(TextSegment2), typeof(ArrayNode)))
            {
                PointF? currentPoint = scope.GetCurrentPoint();
                // Without a current point there is nothing to place the text at, so an error is
                // sent and the run ends.
                if (!currentPoint.HasValue)
                {
                    ProtocolMessage.SendError(context, new BlankStringRule());
                    return true;
                }

                float x = currentPoint.Value.X;
                float y = currentPoint.Value.Y;
                float[] array = context.PeekAnb().ToFloatArray();
                string runText = context.PeekAbei().ToText();
                int revision = scope.GetTextStyle().GetRevision();
                // Characters per delta. For example, 6 characters and 3 deltas give 2, so
                // characters 0 and 1 share deltas[0].
                int step = runText.Length / array.Length;
                // More deltas than characters gives 0, which is raised to 1 so that the division
                // in the spacing step has a nonzero divisor.
                if (step == 0 && runText.Length < array.Length)
                {
                    step = 1;
                }

                // Spreads the deltas when the text is longer and either the style revision is
                // nonzero or the length is not a multiple. For example, 7 characters and 3 deltas
                // at revision 0 are spread, while 6 and 3 keep step 2.
                if (runText.Length > array.Length && (revision != 0 || (revision == 0 && runText.Length % array.Length != 0)))
                {
                    object[] spread = SpreadDeltas(runText, array);
                    if ((bool)spread[0])
                    {
                        array = (float[])spread[1];
                    }
                    else
                    {
                        ProtocolMessage.SendError(context, new LabelProvider12());
                        return true;
                    }
                }

                // At revision 42 with the style state set, the font is loaded again and the state
                // is cleared; the name read before the load is written back afterwards.
                if (revision == 42 && scope.GetTextStyle().GetState())
                {
                    string name = scope.GetTextStyle().GetValue(StringDecoder2.GetString(1580571882));
                    FontSubsetter4.LoadFont((FontDictionary)(object)scope.GetTextStyle(), context);
                    scope.GetTextStyle().SetState(false);
                    scope.GetTextStyle().SetName(name);
                }

                // The first four style values form the linear part of the matrix, and the current
                // point becomes its translation.
                float[] elements = scope.GetTextStyle().GetNode(StringDecoder2.GetString(1580572494)).ToFloatArray();
                Matrix matrix = new Matrix(elements[0], elements[1], elements[2], elements[3], x, y);
                // The matrix's diagonal scale entries are passed to the new run as its x and y.
                float scaleX = matrix.Elements[0];
                float scaleY = matrix.Elements[3];
                TextRunBuilder2 builder = null;
                // A segment builder is created only at revision 0; with any other revision the end
                // of the run takes the line-matrix branch instead.
                if (revision == 0)
                {
                    builder = new TextRunBuilder2(x, y, matrix, array);
                }

                // Clearing removes the peeked operands, so the new run is left as the only item on
                // the value stack.
                context.GetValueStackView().Clear();

                ((ObjectArrayList)context.GetValueStackView()).Append(new TextWarpRun(runText, array, scaleX, scaleY, step, revision, builder));

                // The matrix is set on the scope captured at entry, after the new scope has been
                // pushed.
                context.PushScope();
                scope.SetTextMatrix(matrix);
                return false;
            }

            // Two text segments on top get one error and any other layout gets a second; both end
            // the run.
            if (context.MatchesTopTypes(typeof(TextSegment2), typeof(TextSegment2)))
            {
                ProtocolMessage.SendError(context, new SerializableFault());
            }
            else
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
            }

            return true;
        }

        // Skipped on the first character pass, where charIndex is still -1.
        if (charIndex >= 0)
        {
            if (spacingMode == 1 || (spacingMode > 1 && currentItem.GetSpaceCount() != 0))
            {
                // Only items that advance, have a baseline or are symbols are shifted.
                if (currentItem != null && (currentItem.Advance > 0f || currentItem.Baseline > 0f || currentItem is SymbolItem))
                {
                    // The delta is divided by offsetX so it is applied in unscaled units, except
                    // for symbols, which use it as is. For example, with offsetX 2 a delta of 10
                    // translates by 5.
                    float factor = (float)(1.0 / offsetX);
                    if (currentItem is SymbolItem)
                    {
                        factor = 1f;
                    }

                    // This shift comes after the character at charIndex and before the next one,
                    // and it moves the current scope horizontally only.
                    context.GetCurrentScope().Translate(deltas[charIndex / spacingMode] * factor, 0.0);
                }
            }
        }

        charIndex++;
        // Past the last character, the run is finished.
        if (charIndex >= text.Length)
        {
            // Pending segments are closed first, so the count check below also sees the last run.
            if (mode == 0 && runBuilder.GetRuns() != null)
            {
                runBuilder.FinishRun();
            }
            if (mode == 0 && runBuilder.GetRuns() != null && runBuilder.GetRuns().Count > 0)
            {
                DrawSegments(context, mode);
                runBuilder = null;
            }
            else
            {
                // With no collected segments, the run scope is popped and the line matrix is moved
                // by the end point minus the start point scaled by offsetX and offsetY.
                PointF start = scope.GetCurrentPoint().Value;
                context.PopTimestamp();
                PointF end = context.GetCurrentScope().GetCurrentPoint().Value;
                context.GetCurrentScope().GetLineMatrix().MoveBy((float)(end.X - start.X * offsetX), (float)(end.Y - start.Y * offsetY));
            }

            return true;
        }

        // The character code is handed to ProcessOpcode, and this call returns false so the run
        // continues with the next character.
        int code = text[charIndex];
        ProcessOpcode(context, code);
        lastCode = code;
        return false;
    }

    /// <summary>
    /// Line feed (10) or carriage return (13).
    /// </summary>
    private bool IsLineBreak(int c)
    {
        return c == 10 || c == 13;
    }

    /// <summary>
    /// Builds one delta per character, with 0 at line breaks and the given deltas used in order for
    /// all other characters. The flag is false if there are more non-break characters than deltas,
    /// and true only when every delta is used exactly once. For example, "ab\ncd" with 4 deltas
    /// gives [d0,d1,0,d2,d3] and true, while with 3 deltas the loop fails at index 4.
    /// </summary>
    private object[] SpreadDeltas(string s, float[] deltas)
    {
        float[] array = new float[s.Length];
        int num = s.Length - deltas.Length;
        int num2 = 0;
        for (int i = 0; i < s.Length; i++)
        {
            if (IsLineBreak(s[i]))
            {
                array[i] = 0f;
                num2++;
            }
            else if (i - num2 >= deltas.Length)
            {
                return new object[2] { false, array };
            }
            else
            {
                array[i] = deltas[i - num2];
            }
        }

        return new object[2] { num == num2, array };
    }
}

/// <summary>
/// Maps between the two warp-mode enums: zero becomes perspective and any nonzero value, defined or
/// not, becomes bilinear, in both directions.
/// </summary>
internal static class WarpModeExtensions
{
    internal static WarpMode ToWarpMode(this WarpModeType this_)
    {
        if (this_ != 0)
        {
            return WarpMode.Bilinear;
        }

        return WarpMode.Perspective;
    }

    internal static WarpModeType ToOpcMode(this WarpMode this_)
    {
        if (this_ != 0)
        {
            return WarpModeType.bilinear;
        }

        return WarpModeType.perspective;
    }
}

/// <summary>
/// Runs named drawing commands against the operand stack from GetNode(). Most commands check the
/// operand count first and report an error when too few values are present.
/// </summary>
internal sealed class EditCommandHandler : ReaderBase
{
    /// <summary>
    /// Recreated by ResetWriters, so any partial path is dropped whenever a command resets.
    /// </summary>
    private CanvasPathWriter pathWriter;

    /// <summary>
    /// While it is building, relative points go into this builder instead of the path writer.
    /// </summary>
    private CurveBuilder curveBuilder;

    private SampleBuffer sampleBuffer;

    /// <summary>
    /// Holds the byte buffers of global subroutines that are running; one is pushed per nested call
    /// and popped when it returns.
    /// </summary>
    private BufferChain bufferChain;

    private MetadataProvider3 metadata;

    /// <summary>
    /// Checks how many operands are available on the same stack the commands pop from.
    /// </summary>
    private ItemCountGate countGate;

    /// <summary>
    /// Shared by all instances and loaded once in the static constructor; indexed by glyph code in
    /// CopyGlyphPair.
    /// </summary>
    private static OctalKeyTable keyTable;

    private ShapeContainer host;

    private const int MaxSubroutineDepth = 10;

    /// <summary>
    /// Current nesting of RenderFrame calls, kept below MaxSubroutineDepth.
    /// </summary>
    private int subroutineDepth;

    static EditCommandHandler()
    {
        keyTable = new OctalKeyTable();
        keyTable.LoadDefaults();
    }

    public EditCommandHandler(IDocumentPartFactory factory, MetadataProvider3 provider, ShapeContainer container)
        : base(factory)
    {
        bufferChain = new BufferChain();
        metadata = provider;
        host = container;
        countGate = new ItemCountGate(GetNode());
        ResetWriters();
    }

    /// <summary>
    /// Compares the name against each entry in turn and runs the first match. A null name or a name
    /// with no match has no effect.
    /// </summary>
    public override void Process(string name, SequenceCursor cursor)
    {
        if (name == null)
        {
            return;
        }

        if (name == StringDecoder2.GetString(1580569396))
        {
            SetPointPair();
        }
        else if (name == StringDecoder2.GetString(1580569564))
        {
            SetPointPairReversed();
        }
        else if (name == StringDecoder2.GetString(1580569572))
        {
            AddHorizontalCurve();
        }
        else if (name == StringDecoder2.GetString(1580569502))
        {
            AddEllipseArc();
        }
        else if (name == StringDecoder2.GetString(1580569506))
        {
            AddArc();
        }
        else if (name == StringDecoder2.GetString(1580569594))
        {
            AddHorizontalArc();
        }
        else if (name == StringDecoder2.GetString(1580569194))
        {
            AddBezierFromSix();
        }
        else if (name == StringDecoder2.GetString(1580665385))
        {
            AddSymbol();
        }
        else if (name == StringDecoder2.GetString(1580569290))
        {
            RenderFrame();
        }
        else if (name == StringDecoder2.GetString(1580569337))
        {
            NoOp();
        }
        else if (name == StringDecoder2.GetString(1580473731))
        {
            MoveCurrentPoint();
        }
        else if (name == StringDecoder2.GetString(1580569172))
        {
            ClearSelection();
        }
        else if (name == StringDecoder2.GetString(1580569516))
        {
            AddLinearArc();
        }
        else if (name == StringDecoder2.GetString(1580569158))
        {
            AddQuadraticCurve();
        }
        else if (name == StringDecoder2.GetString(1580569098))
        {
            AddBezierSkewed();
        }
        else if (name == StringDecoder2.GetString(1580569130))
        {
            AddBezierFromFour();
        }
        else if (name == StringDecoder2.GetString(1580473769))
        {
            NoOpSlot();
        }
        else if (name == StringDecoder2.GetString(1580473849))
        {
            SkipTwoSetsOfValues();
        }
        else if (name == StringDecoder2.GetString(1580473740))
        {
            SkipFiveValues();
        }
        else if (name == StringDecoder2.GetString(1580473748))
        {
            CopyGlyphPair();
        }
        else if (name == StringDecoder2.GetString(1580473784))
        {
            AddCubicCurve();
        }
        else if (name == StringDecoder2.GetString(1580719891))
        {
            AddAngleSegment();
        }
        else if (name == StringDecoder2.GetString(1580473412))
        {
            ApplyModeCommand();
        }
        else if (name == StringDecoder2.GetString(1580473778))
        {
            EchoValue();
        }
        else if (name == StringDecoder2.GetString(1580473424))
        {
            SkipSixValues();
        }
    }

    /// <summary>
    /// Starts a fresh writer, curve builder and sample buffer. The tolerance annotation is added
    /// only if the metadata does not already hold one, so repeated resets do not add duplicates.
    /// </summary>
    private void ResetWriters()
    {
        pathWriter = new CanvasPathWriter(host);
        curveBuilder = new CurveBuilder(source);
        sampleBuffer = new SampleBuffer();
        if (!metadata.GetChildren().GetAnnotations().ContainsType(typeof(ToleranceSegments)))
        {
            ToleranceSegments segments = new ToleranceSegments(metadata.GetContext().GetFontProgram().GetHeader(), metadata.GetContext().GetFontProgram().GetNames(), metadata.GetContext().GetFontProgram().GetTopDictionary(), metadata.GetContext().GetFontProgram().GetStrings());
            metadata.GetChildren().GetAnnotations().Add(segments);
        }
    }

    public ShapeContainer GetHost()
    {
        return host;
    }

    public void ClearSelection()
    {
        pathWriter.CommitPending();
    }

    /// <summary>
    /// Pops two values, top first. For example, a stack ending 5, 20 sets the origin to (5, 0) and
    /// then moves to (5, 0) and draws a line to (20, 0), after the writers have been reset.
    /// </summary>
    public void MoveCurrentPoint()
    {
        if (countGate.HasAtLeastTwo())
        {
            double num = GetNode().PopNumber();
            double num2 = GetNode().PopNumber();
            double width = num2;
            ResetWriters();
            source.GetForms().GetCurrent().SetOrigin(new DoublePair2(width, 0.0));
            pathWriter.MoveTo(num2, 0.0);
            pathWriter.LineTo(num, 0.0);
            return;
        }

        GetSession().ReportError(StringDecoder2.GetString(1580572154));
    }

    /// <summary>
    /// Pops five values without a count check: accent code, base code, accent y, accent x and side
    /// bearing. Both codes are recorded in the metadata samples while the glyphs are looked up, so
    /// a pair already being composed is skipped instead of being entered again. The finally block
    /// removes them even if a lookup throws.
    /// </summary>
    public void CopyGlyphPair()
    {
        double accentCode = GetNode().PopNumber();
        double baseCode = GetNode().PopNumber();
        double accentY = GetNode().PopNumber();
        double accentX = GetNode().PopNumber();
        double sideBearing = GetNode().PopNumber();
        if (metadata.GetSamples().Contains(accentCode) || metadata.GetSamples().Contains(baseCode))
        {
            return;
        }

        metadata.GetSamples().Add(accentCode);
        metadata.GetSamples().Add(baseCode);
        try
        {
            GlyphInfo accentKey = new LabelValue2(keyTable[(ushort)accentCode]);
            ShapeContainer accentGlyph = metadata.FindGlyph(accentKey);
            GlyphInfo baseKey = new LabelValue2(keyTable[(ushort)baseCode]);
            ShapeContainer baseGlyph = metadata.FindGlyph(baseKey);
            double xOffset = 0.0;
            double yOffset = 0.0;
            // The accent is shifted only when the base glyph exists. For example, host left 10,
            // accent x 50 and side bearing 5 give an x offset of 55.
            if (baseGlyph != null)
            {
                xOffset = GetHost().GetLeft() + accentX - sideBearing;
                yOffset = GetHost().GetTop() + accentY;
            }

            if (accentGlyph != null)
            {
                pathWriter.AddAllShapesOffset(accentGlyph.GetGeometry(), xOffset, yOffset);
            }

            if (baseGlyph != null)
            {
                pathWriter.AddAllShapes(baseGlyph.GetGeometry());
            }
        }
        finally
        {
            metadata.GetSamples().Remove(accentCode);
            metadata.GetSamples().Remove(baseCode);
        }
    }

    /// <summary>
    /// Same pattern as MoveCurrentPoint with four operands. The deepest two values set the origin
    /// and the start point, and the top two give the line end.
    /// </summary>
    public void AddCubicCurve()
    {
        if (countGate.HasAtLeast(4))
        {
            double num = GetNode().PopNumber();
            double num2 = GetNode().PopNumber();
            double num3 = GetNode().PopNumber();
            double num4 = GetNode().PopNumber();
            double x = num4;
            double y = num3;
            ResetWriters();
            source.GetForms().GetCurrent().SetOrigin(new DoublePair2(x, y));
            pathWriter.MoveTo(x, y);
            pathWriter.LineTo(num2, num);
            return;
        }

        GetSession().ReportError(StringDecoder2.GetString(1580572154));
    }

    /// <summary>
    /// The polyline is added only when a closing segment was produced.
    /// </summary>
    public void AddSymbol()
    {
        SizeValue size = ShapeBuilder2.AddClosingSegment(source);
        if (size != null)
        {
            pathWriter.AddPolyline(size);
        }
    }

    /// <summary>
    /// One operand, used as the x step with y fixed at 0.
    /// </summary>
    public void AddArc()
    {
        if (countGate.HasItems())
        {
            double num = GetNode().PopNumber();
            DoublePair pair = ShapeBuilder2.AddRelativeNode(source, num, 0.0);
            pathWriter.AddRasterImage(pair);
            return;
        }

        GetSession().ReportError(StringDecoder2.GetString(1580572154));
    }

    /// <summary>
    /// Inside a curve started by mode 1 of ApplyModeCommand, the point is collected for EndCurve;
    /// otherwise it goes straight to the writer.
    /// </summary>
    public void AddQuadraticCurve()
    {
        if (countGate.HasItems())
        {
            double num = GetNode().PopNumber();
            if (!curveBuilder.IsBuilding())
            {
                Extent2 extent = ShapeBuilder2.AddRelativePoint(source, num, 0.0);
                pathWriter.AddTextRun(extent);
                return;
            }

            curveBuilder.AddPoint(num, 0.0);
            return;
        }

        GetSession().ReportError(StringDecoder2.GetString(1580572154));
    }

    /// <summary>
    /// Four operands, deepest first, fill six curve coordinates with zeros in the first y and last
    /// x positions.
    /// </summary>
    public void AddBezierFromFour()
    {
        if (countGate.HasAtLeast(4))
        {
            double num = GetNode().PopNumber();
            double num2 = GetNode().PopNumber();
            double num3 = GetNode().PopNumber();
            double num4 = GetNode().PopNumber();
            BoundingBox3D box = ShapeBuilder2.AddCurve(source, num4, 0.0, num3, num2, 0.0, num);
            pathWriter.AddEllipse(box);
            return;
        }

        GetSession().ReportError(StringDecoder2.GetString(1580572154));
    }

    /// <summary>
    /// Two operands, with the deeper value as x and the top value as y.
    /// </summary>
    public void AddEllipseArc()
    {
        if (countGate.HasAtLeastTwo())
        {
            double num = GetNode().PopNumber();
            double num2 = GetNode().PopNumber();
            DoublePair pair = ShapeBuilder2.AddRelativeNode(source, num2, num);
            pathWriter.AddRasterImage(pair);
            return;
        }

        GetSession().ReportError(StringDecoder2.GetString(1580572154));
    }

    /// <summary>
    /// Same routing as AddQuadraticCurve, with two operands as x and y.
    /// </summary>
    public void AddLinearArc()
    {
        if (countGate.HasAtLeastTwo())
        {
            double num = GetNode().PopNumber();
            double num2 = GetNode().PopNumber();
            if (!curveBuilder.IsBuilding())
            {
                Extent2 extent = ShapeBuilder2.AddRelativePoint(source, num2, num);
                pathWriter.AddTextRun(extent);
                return;
            }

            curveBuilder.AddPoint(num2, num);
            return;
        }

        GetSession().ReportError(StringDecoder2.GetString(1580572154));
    }

    /// <summary>
    /// Six operands, passed deepest first as the curve's coordinates.
    /// </summary>
    public void AddBezierFromSix()
    {
        if (countGate.HasAtLeast(6))
        {
            double num = GetNode().PopNumber();
            double num2 = GetNode().PopNumber();
            double num3 = GetNode().PopNumber();
            double num4 = GetNode().PopNumber();
            double num5 = GetNode().PopNumber();
            double num6 = GetNode().PopNumber();
            BoundingBox3D box = ShapeBuilder2.AddCurve(source, num6, num5, num4, num3, num2, num);
            pathWriter.AddEllipse(box);
            return;
        }

        GetSession().ReportError(StringDecoder2.GetString(1580572154));
    }

    /// <summary>
    /// Four operands with zeros in the first x and last y positions, the mirror of
    /// AddBezierFromFour.
    /// </summary>
    public void AddBezierSkewed()
    {
        if (countGate.HasAtLeast(4))
        {
            double num = GetNode().PopNumber();
            double num2 = GetNode().PopNumber();
            double num3 = GetNode().PopNumber();
            double num4 = GetNode().PopNumber();
            BoundingBox3D box = ShapeBuilder2.AddCurve(source, 0.0, num4, num3, num2, num, 0.0);
            pathWriter.AddEllipse(box);
            return;
        }

        GetSession().ReportError(StringDecoder2.GetString(1580572154));
    }

    /// <summary>
    /// One operand, used as the y step with x fixed at 0.
    /// </summary>
    public void AddHorizontalArc()
    {
        if (countGate.HasItems())
        {
            double num = GetNode().PopNumber();
            DoublePair pair = ShapeBuilder2.AddRelativeNode(source, 0.0, num);
            pathWriter.AddRasterImage(pair);
            return;
        }

        GetSession().ReportError(StringDecoder2.GetString(1580572154));
    }

    public void AddHorizontalCurve()
    {
        if (countGate.HasItems())
        {
            double num = GetNode().PopNumber();
            Extent2 extent = ShapeBuilder2.AddRelativePoint(source, 0.0, num);
            pathWriter.AddTextRun(extent);
            return;
        }

        GetSession().ReportError(StringDecoder2.GetString(1580572154));
    }

    /// <summary>
    /// Accepts its command name and does nothing.
    /// </summary>
    public void NoOpSlot()
    {
    }

    /// <summary>
    /// Deeper operand as x, top operand as y.
    /// </summary>
    public void SetPointPair()
    {
        if (countGate.HasAtLeastTwo())
        {
            double num = GetNode().PopNumber();
            double num2 = GetNode().PopNumber();
            pathWriter.AddPointSegment(num2, num);
            return;
        }

        GetSession().ReportError(StringDecoder2.GetString(1580572154));
    }

    /// <summary>
    /// Pops six values and discards them, without a count check.
    /// </summary>
    public void SkipFiveValues()
    {
        GetNode().PopNumber();
        GetNode().PopNumber();
        GetNode().PopNumber();
        GetNode().PopNumber();
        GetNode().PopNumber();
        GetNode().PopNumber();
    }

    /// <summary>
    /// Same operand order as SetPointPair, but added as an arc segment.
    /// </summary>
    public void SetPointPairReversed()
    {
        if (countGate.HasAtLeastTwo())
        {
            double num = GetNode().PopNumber();
            double num2 = GetNode().PopNumber();
            pathWriter.AddArcSegment(num2, num);
            return;
        }

        GetSession().ReportError(StringDecoder2.GetString(1580572154));
    }

    /// <summary>
    /// Pops six values and discards them, without a count check.
    /// </summary>
    public void SkipTwoSetsOfValues()
    {
        GetNode().PopNumber();
        GetNode().PopNumber();
        GetNode().PopNumber();
        GetNode().PopNumber();
        GetNode().PopNumber();
        GetNode().PopNumber();
    }

    /// <summary>
    /// Divides the deeper operand by the top one and pushes the quotient. For example, 10 and 4
    /// give 2.5.
    /// </summary>
    public void AddAngleSegment()
    {
        if (countGate.HasAtLeastTwo())
        {
            double num = GetNode().PopNumber();
            double num2 = GetNode().PopNumber();
            double quotient = DoubleMath.Divide(num2, num);
            GetNode().PushNumber(quotient);
            return;
        }

        GetSession().ReportError(StringDecoder2.GetString(1580572154));
    }

    /// <summary>
    /// The top operand selects the mode and the next is a count. Modes 3, 1 and 0 start a path,
    /// begin a curve and end a curve, and 0 also flushes the collected curves to the writer. Modes
    /// 12 and 13 pop count further values into the sample buffer, and 13 then adds a patch from
    /// them. Mode 2 and unknown modes only consume the two operands, and with fewer than two
    /// operands nothing happens and no error is reported.
    /// </summary>
    public void ApplyModeCommand()
    {
        if (countGate.HasAtLeastTwo())
        {
            int num = (int)GetNode().PopNumber();
            double count = GetNode().PopNumber();
            if (num == 3)
            {
                pathWriter.StartNewPath();
                return;
            }

            if (num == 1)
            {
                curveBuilder.BeginCurve();
                return;
            }

            if (num != 2)
            {
                if (num == 0)
                {
                    curveBuilder.EndCurve();
                    foreach (BoundingBox3D item in curveBuilder.GetCurves())
                    {
                        pathWriter.AddEllipse(item);
                    }

                    return;
                }

                if (num == 12 || num == 13)
                {
                    // The count is truncated, so a negative value pops nothing. For example, a
                    // stack ending a, b, 2, 12 stores b and then a.
                    int num2 = (int)count;
                    for (int i = 0; i < num2; i++)
                    {
                        sampleBuffer.AddValue(GetNode().PopNumber());
                    }

                    if (num == 13)
                    {
                        sampleBuffer.Reopen();
                        pathWriter.AddPatch(sampleBuffer.GetRowsA(), sampleBuffer.GetRowsB());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pops an index, truncates it and runs that global subroutine's bytes through
    /// source.ProcessPath. An index out of range, or a call that would reach ten nested levels, is
    /// silently ignored after the index is consumed.
    /// </summary>
    public void RenderFrame()
    {
        double index = GetNode().PopNumber();
        int num = (int)index;
        if (num >= 0 && num < metadata.GetContext().GetFontProgram().GetGlobalSubroutines().Items.Length && subroutineDepth < MaxSubroutineDepth)
        {
            subroutineDepth++;
            try
            {
                bufferChain.Push(metadata.GetContext().GetFontProgram().GetGlobalSubroutines().Items[num].GetBytes());
                source.ProcessPath(bufferChain);
            }
            finally
            {
                bufferChain.Pop();
                subroutineDepth--;
            }
        }
    }

    /// <summary>
    /// Pops a value and pushes it back, so the stack ends as it started.
    /// </summary>
    public void EchoValue()
    {
        double num = GetNode().PopNumber();
        GetNode().PushNumber(num);
    }

    public void NoOp()
    {
    }

    /// <summary>
    /// Pops two values and discards them, without a count check.
    /// </summary>
    public void SkipSixValues()
    {
        GetNode().PopNumber();
        GetNode().PopNumber();
    }
}
