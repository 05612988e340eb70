/*
 * Interprets a glyph's charstring tokens. Each decoded token name is dispatched to a handler that
 * pops operands from the operand stack and feeds lines, curves, moves and points into a
 * GlyphPathBuilder2 for the glyph. A CountGuard gates most handlers; with too few operands they
 * call fdt on Target with a message instead of popping. Handlers that pop side-bearing and width
 * values first reset the path builders. Subroutine calls run nested data through the owner, with a
 * set that stops re-entry, and accented characters merge two other glyphs' paths.
 */
using System.Collections.Generic;
using Aspose.Font.Glyphs;
using Aspose.Font.Type1;

internal sealed class Type1CharStringInterpreter : ArgumentReader
{
    private GlyphPathBuilder2 pathBuilder;
    private CurveBuilder curveBuilder;
    private PointRecorder pointRecorder;
    /// <summary>
    /// One segment is reused by every subroutine call: ltg loads the bytes before the owner runs
    /// them, and lth is called afterwards in finally.
    /// </summary>
    private ByteSegment subrSegment;
    private Type1Font font;
    private CountGuard guard;
    /// <summary>
    /// Shared by every instance and loaded once by the static constructor; AccentedCharacter
    /// indexes it by a popped code.
    /// </summary>
    private static StringLookup standardNames;
    private Glyph glyph;
    /// <summary>
    /// Numbers of the subroutines now running. CallSubroutine skips a number already here, so a
    /// subroutine reached again through its own calls is not re-entered.
    /// </summary>
    private readonly HashSet<int> activeSubroutines = new HashSet<int>();

    public Type1CharStringInterpreter(CharStringContext context, Type1Font font, Glyph glyph)
        : base(context)
    {
        this.subrSegment = new ByteSegment();
        this.font = font;
        this.glyph = glyph;
        // The guard wraps the stack that Source() returns at construction; the handlers pop from
        // Source() as well.
        this.guard = new CountGuard(this.Source());
        this.InitializePath();
    }

    static Type1CharStringInterpreter()
    {
        standardNames = new StringLookup();
        standardNames.LoadEntries();
    }

    /// <summary>
    /// Compares the token with decoded operator names in order and calls the first handler that
    /// matches. An unmatched token does nothing and leaves the stack alone.
    /// </summary>
    public override void HandleToken(string token, IndexCursor cursor)
    {
        if (token == StringDecoder.GetString(1905214502))
        {
            this.StemLineTo();
        }
        else if (token == StringDecoder.GetString(1905214526))
        {
            this.HintLine();
        }
        else if (token == StringDecoder.GetString(1905214562))
        {
            this.VerticalLineTo();
        }
        else if (token == StringDecoder.GetString(1905214572))
        {
            this.VerticalMoveTo();
        }
        else if (token == StringDecoder.GetString(1905214600))
        {
            this.RelativeMoveTo();
        }
        else if (token == StringDecoder.GetString(1905214618))
        {
            this.RelativeLineTo();
        }
        else if (token == StringDecoder.GetString(1905214628))
        {
            this.HorizontalMoveTo();
        }
        else if (token == StringDecoder.GetString(1905214656))
        {
            this.HorizontalLineTo();
        }
        else if (token == StringDecoder.GetString(1905214674))
        {
            this.ClosePath();
        }
        else if (token == StringDecoder.GetString(1905214684))
        {
            this.RelativeCurveTo();
        }
        else if (token == StringDecoder.GetString(1905183367))
        {
            this.AppendSubrCall();
        }
        else if (token == StringDecoder.GetString(1905214716))
        {
            this.ShortCurveTo();
        }
        else if (token == StringDecoder.GetString(1905214748))
        {
            this.CurveTo();
        }
        else if (token == StringDecoder.GetString(1905214825))
        {
            this.NoOperation();
        }
        else if (token == StringDecoder.GetString(1905183383))
        {
            this.DiscardArguments();
        }
        else if (token == StringDecoder.GetString(1905183392))
        {
            this.SkipArguments();
        }
        else if (token == StringDecoder.GetString(1905183405))
        {
            this.HorizontalStem();
        }
        else if (token == StringDecoder.GetString(1905183416))
        {
            this.AccentedCharacter();
        }
        else if (token == StringDecoder.GetString(1905183444))
        {
            this.VerticalCurveTo();
        }
        else if (token == StringDecoder.GetString(1905214981))
        {
            this.DivideAndPush();
        }
        else if (token == StringDecoder.GetString(1905183458))
        {
            this.DuplicateOperand();
        }
        else if (token == StringDecoder.GetString(1905214780))
        {
            this.CallSubroutine();
        }
        else if (token == StringDecoder.GetString(1905183431))
        {
            this.EndCharacter();
        }
        else if (token == StringDecoder.GetString(1905183464))
        {
            this.ExecuteHintOperator();
        }
        else if (token == StringDecoder.GetString(1905183484))
        {
            this.SetCharacterWidth();
        }
    }

    /// <summary>
    /// Replaces the path, curve and point builders with new ones, dropping anything built so far.
    /// It adds a ZoneSet made from four font values to mky().lqg() when iqv reports none for that
    /// type.
    /// </summary>
    private void InitializePath()
    {
        this.pathBuilder = new GlyphPathBuilder2(this.glyph);
        this.curveBuilder = new CurveBuilder(this.owner);
        this.pointRecorder = new PointRecorder();

        if (!this.font.mky().lqg().iqv(typeof(ZoneSet)))
        {
            ZoneSet zones = new ZoneSet(
                this.font.nnp().gsf().lww(),
                this.font.nnp().gsf().lwy(),
                this.font.nnp().gsf().lxe(),
                this.font.nnp().gsf().lxg());

            this.font.mky().lqg().Add(zones);
        }
    }

    public Glyph GetGlyph()
    {
        return this.glyph;
    }

    public void ClosePath()
    {
        this.pathBuilder.FlushPendingSegments();
    }

    /// <summary>
    /// Pops the top value as width and the next as side bearing, so stack 50 500 gives side bearing
    /// 50 and width 500. Path state is reset before the side bearing goes to the owner's duv and to
    /// the path builder.
    /// </summary>
    public void HorizontalStem()
    {
        if (this.guard.HasAtLeastTwo())
        {
            double width = this.Source().PopNumber();
            double sideBearing = this.Source().PopNumber();

            this.InitializePath();

            this.owner.ioy().ewe().duv(new Interval(sideBearing, 0d));
            this.pathBuilder.ShiftPathPointX(sideBearing, 0d);
            this.pathBuilder.ScalePathPointY(width, 0d);
        }
        else
        {
            // With too few operands nothing is popped, and fdt on Target receives a message; the
            // other guarded handlers behave the same way.
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void AccentedCharacter()
    {
        // Five values are popped with no depth check: the top two are codes looked up in
        // standardNames, and the next three are offsets.
        double x = this.Source().PopNumber();
        double y = this.Source().PopNumber();

        double x2 = this.Source().PopNumber();
        double y2 = this.Source().PopNumber();
        double x1 = this.Source().PopNumber();

        // nnr holds the codes currently being expanded. If either code is present, the operator
        // returns after popping, so an accent already in progress is not expanded again. Both
        // codes are removed in finally even if a lookup throws.
        if (this.font.nnr().Contains(x) || this.font.nnr().Contains(y))
        {
            return;
        }

        this.font.nnr().Add(x);
        this.font.nnr().Add(y);

        try
        {
            var gid1 = new GlyphStringId(standardNames[(ushort)x]);
            var subr1 = this.font.GetGlyphById(gid1);

            var gid2 = new GlyphStringId(standardNames[(ushort)y]);
            var subr2 = this.font.GetGlyphById(gid2);

            double offsetX = 0;
            double offsetY = 0;

            // Offsets are set only when the second glyph exists: left side bearing X 10, y2 200
            // and x1 30 give offsetX 180. The first glyph's segments are copied with this shift,
            // and the second's are copied as they are.
            if (subr2 != null)
            {
                offsetX = GetGlyph().LeftSidebearingX + y2 - x1;
                offsetY = GetGlyph().LeftSidebearingY + x2;
            }

            if (subr1 != null)
            {
                this.pathBuilder.CopyShiftedSegments(subr1.Path, offsetX, offsetY);
            }

            if (subr2 != null)
            {
                this.pathBuilder.CopySegments(subr2.Path);
            }
        }
        finally
        {
            this.font.nnr().Remove(x);
            this.font.nnr().Remove(y);
        }
    }

    /// <summary>
    /// Pops wy, wx, sby and sbx from the top down and resets path state. It then passes both
    /// side-bearing coordinates to the owner and the path builder, and the width pair to
    /// ScalePathPointY.
    /// </summary>
    public void VerticalCurveTo()
    {
        if (this.guard.HasAtLeast(4))
        {
            double wy = this.Source().PopNumber();
            double wx = this.Source().PopNumber();
            double sby = this.Source().PopNumber();
            double sbx = this.Source().PopNumber();

            this.InitializePath();

            this.owner.ioy().ewe().duv(new Interval(sbx, sby));
            this.pathBuilder.ShiftPathPointX(sbx, sby);
            this.pathBuilder.ScalePathPointY(wx, wy);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void AppendSubrCall()
    {
        // A segment is added only when PathBuilder returns a non-null close path.
        var closePath = PathBuilder.AddClosePath(this.owner);

        if (closePath != null)
        {
            this.pathBuilder.AddClosePathSegment(closePath);
        }
    }

    public void HorizontalMoveTo()
    {
        if (this.guard.HasAny())
        {
            double dx = this.Source().PopNumber();

            // Adds a relative line of dx with no change in Y.
            LineSegment line = PathBuilder.AddRelativeLineTo(this.owner, dx, 0d);

            this.pathBuilder.AddLineSegment(line);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void HorizontalLineTo()
    {
        if (this.guard.HasAny())
        {
            double dx = this.Source().PopNumber();

            // Outside a curve block, which ExecuteHintOperator opens with command 1 and closes
            // with 0, the offset starts a move. Inside a block it becomes a curve builder point.
            if (!this.curveBuilder.IsBuilding())
            {
                Point2D point = PathBuilder.AddRelativeMoveTo(this.owner, dx, 0d);

                this.pathBuilder.AddMoveSegment(point);
            }
            else
            {
                this.curveBuilder.AddPoint(dx, 0d);
            }
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void CurveTo()
    {
        if (this.guard.HasAtLeast(4))
        {
            double dy3 = this.Source().PopNumber();
            double dx3 = this.Source().PopNumber();
            double dy2 = this.Source().PopNumber();
            double dx1 = this.Source().PopNumber();

            // Stack 10 20 30 40, with 40 on top, gives curve offsets (10, 0), (20, 30) and (0,
            // 40).
            AffineTransform curve = PathBuilder.AddCurveTo(this.owner, dx1, 0d, dy2, dx3, 0d, dy3);

            this.pathBuilder.AddCurveSegment(curve);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void RelativeMoveTo()
    {
        if (this.guard.HasAtLeastTwo())
        {
            double dy = this.Source().PopNumber();
            double dx = this.Source().PopNumber();

            // Adds a relative line by (dx, dy).
            LineSegment line = PathBuilder.AddRelativeLineTo(this.owner, dx, dy);

            this.pathBuilder.AddLineSegment(line);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void RelativeLineTo()
    {
        if (this.guard.HasAtLeastTwo())
        {
            double dy = this.Source().PopNumber();
            double dx = this.Source().PopNumber();

            if (!this.curveBuilder.IsBuilding())
            {
                Point2D point = PathBuilder.AddRelativeMoveTo(this.owner, dx, dy);

                this.pathBuilder.AddMoveSegment(point);
            }
            else
            {
                this.curveBuilder.AddPoint(dx, dy);
            }
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void RelativeCurveTo()
    {
        if (this.guard.HasAtLeast(6))
        {
            // The operands were pushed as dx1 dy1 dx2 dy2 dx3 dy3, so they pop in reverse.
            double dy3 = this.Source().PopNumber();
            double dx3 = this.Source().PopNumber();
            double dy2 = this.Source().PopNumber();
            double dx2 = this.Source().PopNumber();
            double dy1 = this.Source().PopNumber();
            double dx1 = this.Source().PopNumber();

            AffineTransform curve = PathBuilder.AddCurveTo(this.owner, dx1, dy1, dx2, dy2, dx3, dy3);

            this.pathBuilder.AddCurveSegment(curve);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void ShortCurveTo()
    {
        if (this.guard.HasAtLeast(4))
        {
            double dx3 = this.Source().PopNumber();
            double dy2 = this.Source().PopNumber();
            double dx2 = this.Source().PopNumber();
            double dy1 = this.Source().PopNumber();

            // Stack 10 20 30 40, with 40 on top, gives offsets (0, 10), (20, 30) and (40, 0).
            AffineTransform curve = PathBuilder.AddCurveTo(this.owner, 0d, dy1, dx2, dy2, dx3, 0d);

            this.pathBuilder.AddCurveSegment(curve);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void VerticalMoveTo()
    {
        if (this.guard.HasAny())
        {
            double dy = this.Source().PopNumber();

            LineSegment line = PathBuilder.AddRelativeLineTo(this.owner, 0d, dy);

            this.pathBuilder.AddLineSegment(line);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void VerticalLineTo()
    {
        if (this.guard.HasAny())
        {
            double dy = this.Source().PopNumber();

            // There is no curve-block check here, so this starts a move even inside a block.
            Point2D point = PathBuilder.AddRelativeMoveTo(this.owner, 0d, dy);

            this.pathBuilder.AddMoveSegment(point);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void EndCharacter()
    {
    }

    public void StemLineTo()
    {
        if (this.guard.HasAtLeastTwo())
        {
            double dy = this.Source().PopNumber();
            double y = this.Source().PopNumber();

            // The second-popped value goes first: stack 100 20 calls AddPointWithYOffset(100, 20).
            this.pathBuilder.AddPointWithYOffset(y, dy);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void SkipArguments()
    {
        // Pops six values with no depth check and uses none of them; DiscardArguments does the
        // same.
        for (int i = 0; i < 6; i++)
        {
            double poped = this.Source().PopNumber();
        }
    }

    public void HintLine()
    {
        if (this.guard.HasAtLeastTwo())
        {
            double dx = this.Source().PopNumber();
            double x = this.Source().PopNumber();

            // Same operand order as StemLineTo, with X in place of Y.
            this.pathBuilder.AddPointWithXOffset(x, dx);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void DiscardArguments()
    {
        for (int i = 0; i < 6; i++)
        {
            double poped = this.Source().PopNumber();
        }
    }

    public void DivideAndPush()
    {
        if (this.guard.HasAtLeastTwo())
        {
            // The divisor is the top value, so stack 10 4 pushes MathOps.Divide(10, 4), and the
            // depth drops by one.
            double divisor = this.Source().PopNumber();

            double quotient = MathOps.Divide(this.Source().PopNumber(), divisor);

            this.Source().Push(quotient);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void ExecuteHintOperator()
    {
        // Pops the command id from the top and then an argument count. With fewer than two
        // operands it does nothing and, unlike the other guarded handlers, reports nothing.
        if (this.guard.HasAtLeastTwo())
        {
            int commandId = (int)this.Source().PopNumber();
            double argumentCount = this.Source().PopNumber();

            switch (commandId)
            {
                case 3:
                    {
                        this.pathBuilder.StartNewContour();
                        break;
                    }

                case 1:
                    {
                        this.curveBuilder.Begin();
                        break;
                    }

                case 0:
                    {
                        // Finishes the curve block opened by command 1 and moves its segments into
                        // the path in order.
                        this.curveBuilder.Finish();

                        foreach (AffineTransform segment in this.curveBuilder.GetSegments())
                        {
                            this.pathBuilder.AddCurveSegment(segment);
                        }

                        break;
                    }

                case 12:
                case 13:
                    {
                        // The count is truncated to int, and zero or a negative count pops
                        // nothing; these pops are not depth-checked. Command 12 only records,
                        // while 13 also stops recording and applies the recorded forward and
                        // backward points as side bearings.
                        int n = (int)argumentCount;

                        for (int i = 0; i < n; i++)
                        {
                            this.pointRecorder.AddValue(this.Source().PopNumber());
                        }

                        if (commandId == 13)
                        {
                            this.pointRecorder.StopRecording();
                            this.pathBuilder.ApplySidebearings(this.pointRecorder.GetForwardPoints(), this.pointRecorder.GetBackwardPoints());
                        }

                        break;
                    }

                default:
                    {
                        // ignore other commands
                        break;
                    }
            }
        }
    }

    public void CallSubroutine()
    {
        // The subroutine number is popped without a depth check. The subroutine runs only when the
        // number indexes dth and is not already active; otherwise the call is dropped silently.
        int n = (int)this.Source().PopNumber();

        if (n >= 0 && n < this.font.nnp().gsf().lwk().dth.Length && this.activeSubroutines.Add(n))
        {
            try
            {
                this.subrSegment.ltg(this.font.nnp().gsf().lwk().dth[n].hgs());
                this.owner.ipe(this.subrSegment);
            }
            finally
            {
                // Runs even if the subroutine throws, so the number can be called again later by a
                // sibling call.
                this.subrSegment.lth();
                this.activeSubroutines.Remove(n);
            }
        }
    }

    public void DuplicateOperand()
    {
        // Pops one value and pushes it back, leaving the stack unchanged; no depth check is made.
        double value = this.Source().PopNumber();

        this.Source().Push(value);
    }

    public void NoOperation()
    {
    }

    public void SetCharacterWidth()
    {
        // Pops two values with no depth check and discards them.
        for (int i = 0; i < 2; i++)
        {
            double poped = this.Source().PopNumber();
        }
    }
}
