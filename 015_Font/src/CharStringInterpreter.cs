/// <summary>
/// Turns a stream of glyph-drawing tokens into the path of one glyph. HandleToken matches each
/// token against decoded string constants and calls one handler. Path handlers read operands
/// through Source() and hand the segments made by the static PathBuilder helpers to the per-glyph
/// GlyphPathBuilder. Stack and arithmetic handlers send their results back through mgu, and
/// subroutine calls pass a ByteSegment to owner.ipe. The handlers share several pieces of state:
/// widthParsed applies the width once, hintCount is raised by the hint handlers, transientArray
/// serves Put and Get, and argumentBuffer is filled by PopArguments. The constructor runs
/// Initialize before any handler is called.
/// </summary>
internal sealed class CharStringInterpreter : ArgumentReader
{
    /// <summary>
    /// Set by the first ApplyWidth call, so any later width value is ignored.
    /// </summary>
    private bool widthParsed;

    /// <summary>
    /// Receives every move, line, curve and close for the glyph.
    /// </summary>
    private GlyphPathBuilder pathBuilder;

    private Aspose.Font.Cff.CffFont font;

    private CffFont2 fontData;

    /// <summary>
    /// Filled by PopArguments with the value read first in the highest slot, so handlers walk it
    /// from index 0 upward. Its 48 slots cap how many operands one PopArguments call can store.
    /// </summary>
    private double[] argumentBuffer;

    /// <summary>
    /// Storage slots for Put and Get. Put ignores an index outside 0..31, and Get passes 0 for one.
    /// </summary>
    private double[] transientArray;

    /// <summary>
    /// Created on the first Random call and then reused.
    /// </summary>
    private System.Random random;

    /// <summary>
    /// One segment reused for every subroutine call. ltg points it at the subroutine bytes, and lth
    /// runs in a finally block after the call.
    /// </summary>
    private ByteSegment subrSegment = new ByteSegment();

    /// <summary>
    /// Counts the stem pairs read by HStemHm, VStemHm, HintMask and CounterMask. HStem and VStem do
    /// not add to it.
    /// </summary>
    private int hintCount = 0;

    /// <summary>
    /// Bound to Source() in Initialize. Handlers ask it for one, two or n operands before reading,
    /// and report through Target().fdt when too few are there.
    /// </summary>
    private CountGuard countGuard;

    /// <summary>
    /// Shared by all instances and loaded once by the static constructor. SeacChar looks component
    /// names up in it by code.
    /// </summary>
    private static StringLookup standardStrings;

    private Aspose.Font.Glyphs.Glyph glyph;

    /// <summary>
    /// The fields must be assigned before Initialize, because Initialize builds the
    /// GlyphPathBuilder from glyph.
    /// </summary>
    public CharStringInterpreter(CharStringContext context, Aspose.Font.Cff.CffFont font, CffFont2 fontData, Aspose.Font.Glyphs.Glyph glyph) : base(context)
    {
        this.font = font;
        this.fontData = fontData;
        this.glyph = glyph;
        Initialize();
    }

    static CharStringInterpreter()
    {
        standardStrings = new StringLookup();
        standardStrings.LoadEntries();
    }

    public void Initialize()
    {
        owner.ioy().ewe().duv(new Interval(0, 0));
        // A fresh builder replaces any earlier one, so the path collected by an earlier run is no
        // longer held here.
        pathBuilder = new GlyphPathBuilder(glyph);
        argumentBuffer = new double[48];
        transientArray = new double[32];
        hintCount = 0;
        // The guard is tied to the Source() current at this point.
        countGuard = new CountGuard(Source());
    }

    public Aspose.Font.Glyphs.Glyph GetGlyph()
    {
        return glyph;
    }

    /// <summary>
    /// Tests the token against each decoded constant in turn and stops at the first match. A token
    /// that matches none falls off the end with no effect.
    /// </summary>
    public override void HandleToken(string token, IndexCursor cursor)
    {

        if ((StringDecoder.GetString(1905214502)).Equals(token))
        {
            HStem();
            return;
        }

        if ((StringDecoder.GetString(1905214514)).Equals(token))
        {
            HFlex();
            return;
        }

        if ((StringDecoder.GetString(1905214526)).Equals(token))
        {
            VStem();
            return;
        }

        if ((StringDecoder.GetString(1905214538)).Equals(token))
        {
            Index();
            return;
        }

        if ((StringDecoder.GetString(1905214550)).Equals(token))
        {
            Flex1();
            return;
        }

        if ((StringDecoder.GetString(1905214562)).Equals(token))
        {
            VLineTo();
            return;
        }

        if ((StringDecoder.GetString(1905214572)).Equals(token))
        {
            VHCurveTo();
            return;
        }

        if ((StringDecoder.GetString(1905214590)).Equals(token))
        {
            VStemHm();
            return;
        }

        if ((StringDecoder.GetString(1905214600)).Equals(token))
        {
            RLineToSeries();
            return;
        }

        if ((StringDecoder.GetString(1905214618)).Equals(token))
        {
            RLineTo();
            return;
        }

        if ((StringDecoder.GetString(1905214628)).Equals(token))
        {
            HVCurveTo();
            return;
        }

        if ((StringDecoder.GetString(1905214646)).Equals(token))
        {
            HStemHm();
            return;
        }

        if ((StringDecoder.GetString(1905214656)).Equals(token))
        {
            HLineTo();
            return;
        }

        if ((StringDecoder.GetString(1905214674)).Equals(token))
        {
            EndChar();
            return;
        }

        if ((StringDecoder.GetString(1905214684)).Equals(token))
        {
            RCurveToSeries();
            return;
        }

        if ((StringDecoder.GetString(1905214700)).Equals(token))
        {
            HhCurveTo();
            return;
        }

        if ((StringDecoder.GetString(1905214716)).Equals(token))
        {
            VhCurveTo();
            return;
        }

        if ((StringDecoder.GetString(1905214732)).Equals(token))
        {
            VvCurveTo();
            return;
        }

        if ((StringDecoder.GetString(1905214748)).Equals(token))
        {
            HvCurveTo();
            return;
        }

        if ((StringDecoder.GetString(1905214764)).Equals(token))
        {
            CallLocalSubr();
            return;
        }

        if ((StringDecoder.GetString(1905214780)).Equals(token))
        {
            CallGlobalSubr();
            return;
        }

        if ((StringDecoder.GetString(1905214799)).Equals(token))
        {
            HintMask();
            return;
        }

        if ((StringDecoder.GetString(1905214814)).Equals(token))
        {
            CounterMask();
            return;
        }

        if ((StringDecoder.GetString(1905214825)).Equals(token))
        {
            NoOp();
            return;
        }

        if ((StringDecoder.GetString(1905214842)).Equals(token))
        {
            IfElse();
            return;
        }

        if ((StringDecoder.GetString(1905214855)).Equals(token))
        {
            Random();
            return;
        }

        if ((StringDecoder.GetString(1905214864)).Equals(token))
        {
            HFlex1();
            return;
        }

        if ((StringDecoder.GetString(1905214877)).Equals(token))
        {
            CurveThenLineTo();
            return;
        }

        if ((StringDecoder.GetString(1905214898)).Equals(token))
        {
            LineThenCurveTo();
            return;
        }

        if ((StringDecoder.GetString(1905214915)).Equals(token))
        {
            And();
            return;
        }

        if ((StringDecoder.GetString(1905214921)).Equals(token))
        {
            Add3();
            return;
        }

        if ((StringDecoder.GetString(1905214935)).Equals(token))
        {
            Not();
            return;
        }

        if ((StringDecoder.GetString(1905214941)).Equals(token))
        {
            Put();
            return;
        }

        if ((StringDecoder.GetString(1905214955)).Equals(token))
        {
            Get();
            return;
        }

        if ((StringDecoder.GetString(1905214961)).Equals(token))
        {
            Sqrt();
            return;
        }

        if ((StringDecoder.GetString(1905214975)).Equals(token))
        {
            Sub();
            return;
        }

        if ((StringDecoder.GetString(1905214981)).Equals(token))
        {
            Div();
            return;
        }

        if ((StringDecoder.GetString(1905214995)).Equals(token))
        {
            Abs();
            return;
        }

        if ((StringDecoder.GetString(1905215001)).Equals(token))
        {
            Mod();
            return;
        }

        if ((StringDecoder.GetString(1905215015)).Equals(token))
        {
            Dup();
            return;
        }

        if ((StringDecoder.GetString(1905215021)).Equals(token))
        {
            Or();
            return;
        }

        if ((StringDecoder.GetString(1905215034)).Equals(token))
        {
            Eq();
            return;
        }

        if ((StringDecoder.GetString(1905215043)).Equals(token))
        {
            Drop();
            return;
        }

        if ((StringDecoder.GetString(1905215054)).Equals(token))
        {
            Neg();
            return;
        }

        if ((StringDecoder.GetString(1905215061)).Equals(token))
        {
            Exch();
            return;
        }

        if ((StringDecoder.GetString(1905215072)).Equals(token))
        {
            Roll();
            return;
        }

        if ((StringDecoder.GetString(1905215087)).Equals(token))
        {
            Flex();
            return;
        }

        if ((StringDecoder.GetString(1905215098)).Equals(token))
        {
            Return();
            return;
        }

    }

    /// <summary>
    /// Closes any open subpath first. With four or more values left, SeacChar takes four of them.
    /// If exactly one is then left it is the width: for example, five values leave one after
    /// SeacChar. The segment is finished last.
    /// </summary>
    public void EndChar()
    {
        PrepareCharString();
        if (Source().mgr() >= 4)
        {
            SeacChar();
        }
        if (Source().mgr() == 1)
        {
            ApplyWidth(Source().mgx());
        }
        pathBuilder.FinishSegment();
    }

    /// <summary>
    /// Reads accentCode, baseCode, adY and adX, in that order. Both codes sit in font.mjl() while
    /// the component glyphs are looked up. A call that finds either code already there returns at
    /// once, so a lookup that leads back to the same codes does not repeat.
    /// </summary>
    public void SeacChar()
    {
        int accentCode = (int)Source().mgx();
        int baseCode = (int)Source().mgx();
        double adY = Source().mgx();
        double adX = Source().mgx();
        if (font.mjl().Contains(accentCode) || font.mjl().Contains(baseCode))
        {
            return;
        }

        font.mjl().Add(accentCode);
        font.mjl().Add(baseCode);
        try
        {
            // The int codes are cast to ushort before indexing, and in unchecked arithmetic a
            // negative code wraps, so -1 becomes 65535.
            Aspose.Font.Glyphs.GlyphId accentId = new Aspose.Font.Glyphs.GlyphStringId(standardStrings[(ushort)accentCode]);
            Aspose.Font.Glyphs.Glyph accentGlyph = font.GetGlyphById(accentId);
            Aspose.Font.Glyphs.GlyphId baseId = new Aspose.Font.Glyphs.GlyphStringId(standardStrings[(ushort)baseCode]);
            Aspose.Font.Glyphs.Glyph baseGlyph = font.GetGlyphById(baseId);
            double offsetX = 0;
            double offsetY = 0;
            // The offset is only set when the base glyph exists. Without it the accent is added at
            // 0,0. For example, LeftSidebearingX 50 and adX 120 give offsetX 170.
            if (baseGlyph != null)
            {
                offsetX = GetGlyph().LeftSidebearingX + adX;
                offsetY = GetGlyph().LeftSidebearingY + adY;
            }

            if (accentGlyph != null)
            {
                // The accent goes in first and is shifted by the offset. The base path is added
                // after it with no offset.
                pathBuilder.lme(accentGlyph.Path, offsetX, offsetY);
            }


            if (baseGlyph != null)
            {
                pathBuilder.lme(baseGlyph.Path);
            }

        }
        finally
        {
            // Runs even when a lookup throws, so the codes never stay blocked for later calls.
            font.mjl().Remove(accentCode);
            font.mjl().Remove(baseCode);
        }
    }

    /// <summary>
    /// Needs two operands. The first read becomes dy and the second dx. One value left after them
    /// is the width. The new point comes from AddRelativeMoveTo and goes to the builder through
    /// AddMove.
    /// </summary>
    public void RLineTo()
    {
        PrepareCharString();
        if (countGuard.HasAtLeastTwo())
        {
            double dy = Source().mgx();
            double dx = Source().mgx();
            if (Source().mgr() == 1)
            {
                ApplyWidth(Source().mgx());
            }

            Point2D point = PathBuilder.AddRelativeMoveTo(owner, dx, dy);
            pathBuilder.AddMove(point);
        }
        else
        {
            // Too few operands: nothing is drawn, and the decoded message goes to Target().fdt.
            Target().fdt(StringDecoder.GetString(1905215127));
        }

        // Runs whether or not the move was made.
        Source().mgt();
    }

    /// <summary>
    /// Same steps as RLineTo but with one operand, used as dx with a zero dy.
    /// </summary>
    public void HLineTo()
    {
        PrepareCharString();
        if (countGuard.HasAny())
        {
            double dx = Source().mgx();
            if (Source().mgr() == 1)
            {
                ApplyWidth(Source().mgx());
            }

            Point2D point = PathBuilder.AddRelativeMoveTo(owner, dx, 0);
            pathBuilder.AddMove(point);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

        Source().mgt();
    }

    /// <summary>
    /// Adds widthDelta to the font's nominal width and applies the sum through SetOffset. For
    /// example, a nominal width of 500 and a delta of -20 give an offset of 480. Only the first
    /// call per interpreter has any effect.
    /// </summary>
    private void ApplyWidth(double widthDelta)
    {
        if (widthParsed)
        {
            return;
        }

        double width = CffFontUtil.GetNominalWidthX(fontData) + widthDelta;
        pathBuilder.SetOffset(width, 0);
        widthParsed = true;
    }

    /// <summary>
    /// Same steps as RLineTo but with one operand, used as dy with a zero dx.
    /// </summary>
    public void VLineTo()
    {
        PrepareCharString();
        if (countGuard.HasAny())
        {
            double dy = Source().mgx();
            if (Source().mgr() == 1)
            {
                ApplyWidth(Source().mgx());
            }

            Point2D point = PathBuilder.AddRelativeMoveTo(owner, 0, dy);
            pathBuilder.AddMove(point);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

        Source().mgt();
    }

    public void RLineToSeries()
    {
        RLineToSeries(0);
        Source().mgt();
    }

    /// <summary>
    /// Takes all operands and draws one relative line for each pair in the first count-keep values.
    /// It then passes the last keep values back through mgu, in buffer order, so the next handler
    /// can use them. With 10 values and keep 6, lines use indexes 0 to 3 and indexes 4 to 9 go
    /// back.
    /// </summary>
    public void RLineToSeries(int keep)
    {
        int index;
        int count = PopArguments();
        for (index = 0; index < count - keep; )
        {
            double dx = argumentBuffer[index++];
            double dy = argumentBuffer[index++];
            LineSegment line = PathBuilder.AddRelativeLineTo(owner, dx, dy);
            pathBuilder.AddLine(line);
        }

        if (keep > 0)
        {
            for (int rest = keep; rest > 0; rest--)
            {
                // Skips negative indexes when fewer than keep values were there. With count 4 and
                // keep 6, only buffer[0..3] go back.
                if (count - rest >= 0)
                {
                    Source().mgu(argumentBuffer[count - rest]);
                }

            }

        }

    }

    /// <summary>
    /// Every operand becomes one line, starting with a horizontal one.
    /// </summary>
    public void HVCurveTo()
    {
        AlternatingLineTo(true);
        Source().mgt();
    }

    public void VHCurveTo()
    {
        AlternatingLineTo(false);
        Source().mgt();
    }

    /// <summary>
    /// Lines alternate between horizontal and vertical. For example, 10, 20, 30 with
    /// horizontalFirst true give the offsets (10,0), (0,20) and (30,0).
    /// </summary>
    private void AlternatingLineTo(bool horizontalFirst)
    {
        bool horizontal = horizontalFirst;
        int count = PopArguments();
        for (int index = 0; index < count; index++)
        {
            double delta = argumentBuffer[index];
            LineSegment line;
            if (horizontal)
            {
                line = PathBuilder.AddRelativeLineTo(owner, delta, 0);
            }
            else
            {

                line = PathBuilder.AddRelativeLineTo(owner, 0, delta);
            }

            pathBuilder.AddLine(line);
            horizontal = !horizontal;
        }

    }

    public void RCurveToSeries()
    {
        RCurveToSeries(0);
        Source().mgt();
    }

    /// <summary>
    /// Same pattern as RLineToSeries(keep), but with groups of six values per curve. With 14 values
    /// and keep 2, two curves use indexes 0 to 11 and indexes 12 and 13 go back through mgu.
    /// </summary>
    public void RCurveToSeries(int keep)
    {
        int index;
        int count = PopArguments();
        for (index = 0; index < count - keep; )
        {
            double d1 = argumentBuffer[index++];
            double d2 = argumentBuffer[index++];
            double d3 = argumentBuffer[index++];
            double d4 = argumentBuffer[index++];
            double d5 = argumentBuffer[index++];
            double d6 = argumentBuffer[index++];
            AffineTransform curve = PathBuilder.AddCurveTo(owner, d1, d2, d3, d4, d5, d6);
            pathBuilder.AddCurve(curve);
        }

        if (keep > 0)
        {
            for (int rest = keep; rest > 0; rest--)
            {
                if (count - rest >= 0)
                {
                    Source().mgu(argumentBuffer[count - rest]);
                }

            }

        }

    }

    /// <summary>
    /// Curves take four values each. When count is not a multiple of 4, the first value is an extra
    /// that goes only into the second AddCurveTo parameter of the first curve. For example, 5
    /// values give extra=buf[0] and one curve from buf[1..4], while 8 values give two curves with
    /// no extra.
    /// </summary>
    public void VvCurveTo()
    {
        int index;
        int count = PopArguments();
        for (index = 0; index < count; )
        {
            double extra = 0;
            if (index == 0)
            {
                if (count % 4 > 0)
                {
                    extra = argumentBuffer[index];
                    index = index + 1;
                }

            }

            double first = argumentBuffer[index];
            index = index + 1;
            double second = argumentBuffer[index];
            index = index + 1;
            double third = argumentBuffer[index];
            index = index + 1;
            double fourth = argumentBuffer[index];
            index = index + 1;
            AffineTransform curve = PathBuilder.AddCurveTo(owner, first, extra, second, third, fourth, 0);
            pathBuilder.AddCurve(curve);
        }

        Source().mgt();
    }

    /// <summary>
    /// Curves start in the else branch of AlternatingCurveTo, so group 0 fills d1 and leaves d2 at
    /// zero.
    /// </summary>
    public void HvCurveTo()
    {
        AlternatingCurveTo(true);
        Source().mgt();
    }

    /// <summary>
    /// Operands are used in groups of four, and the parity of index/4 decides which parameters take
    /// them. With startHorizontal true, even groups fill d1, d3, d4, d6 and odd groups fill d2, d3,
    /// d4, d5. One value left at the end goes to d5 or d6.
    /// </summary>
    public void AlternatingCurveTo(bool startHorizontal)
    {
        int index;
        int count;
        // With exactly six values, five are read into saved and the sixth read is dropped. The
        // five then go back through mgu in the order they were read.
        if (Source().mgr() == 6)
        {
            double[] saved = new double[5];
            for (int i = 0; i < saved.Length; i++)
            {
                saved[i] = Source().mgx();
            }

            Source().mgx();
            for (int j = 0; j < saved.Length; j++)
            {
                Source().mgu(saved[j]);
            }
        }

        count = PopArguments();
        for (index = 0; index < count; )
        {
            double d1;
            double d2;
            double d3;
            double d4;
            double d5;
            double d6;
            if (startHorizontal ? (int)(index / (float)4) % 2 != 0 : ((int)(index / (float)4)) % 2 == 0)
            {
                d1 = 0;
                d6 = 0;
                d2 = argumentBuffer[index];
                index = index + 1;
                d3 = argumentBuffer[index];
                index = index + 1;
                d4 = argumentBuffer[index];
                index = index + 1;
                d5 = argumentBuffer[index];
                index = index + 1;
                // Takes the trailing odd value only when it is the last one. For example, 5 values
                // with startHorizontal true give d1=b0, d3=b1, d4=b2, d6=b3 and d5=b4.
                if (index == count - 1 && count % 4 > 0)
                {
                    d6 = argumentBuffer[index];
                    index = index + 1;
                }

            }
            else
            {
                d2 = 0;
                d5 = 0;
                d1 = argumentBuffer[index];
                index = index + 1;
                d3 = argumentBuffer[index];
                index = index + 1;
                d4 = argumentBuffer[index];
                index = index + 1;
                d6 = argumentBuffer[index];
                index = index + 1;
                if (index == count - 1 && count % 4 > 0)
                {
                    d5 = argumentBuffer[index];
                    index = index + 1;
                }

            }

            AffineTransform curve = PathBuilder.AddCurveTo(owner, d1, d2, d3, d4, d5, d6);
            pathBuilder.AddCurve(curve);
        }

    }

    /// <summary>
    /// Keeps the last two values back for the single trailing line.
    /// </summary>
    public void CurveThenLineTo()
    {
        RCurveToSeries(2);
        RLineToSeries(0);
        Source().mgt();
    }

    /// <summary>
    /// Keeps the last six values back for the single trailing curve.
    /// </summary>
    public void LineThenCurveTo()
    {
        RLineToSeries(6);
        RCurveToSeries(0);
        Source().mgt();
    }

    public void VhCurveTo()
    {
        AlternatingCurveTo(false);
        Source().mgt();
    }

    /// <summary>
    /// Curves take four values each, as in VvCurveTo. Here the leading extra goes into the first
    /// AddCurveTo parameter, and the fifth parameter is always zero.
    /// </summary>
    public void HhCurveTo()
    {
        int index;
        int count = PopArguments();
        for (index = 0; index < count; )
        {
            double extra = 0;
            if (index == 0)
            {
                if (count % 4 > 0)
                {
                    extra = argumentBuffer[index];
                    index = index + 1;
                }

            }

            double first = argumentBuffer[index];
            index = index + 1;
            double second = argumentBuffer[index];
            index = index + 1;
            double third = argumentBuffer[index];
            index = index + 1;
            double fourth = argumentBuffer[index];
            index = index + 1;
            AffineTransform curve = PathBuilder.AddCurveTo(owner, extra, first, second, third, 0, fourth);
            pathBuilder.AddCurve(curve);
        }

        Source().mgt();
    }

    /// <summary>
    /// Needs 13 values. The first value read is dropped. The next twelve fill d12 down to d1, and
    /// these become two curves, d1–d6 and d7–d12.
    /// </summary>
    public void Flex()
    {
        if (countGuard.HasAtLeast(13))
        {
            Source().mgx();
            double d1;
            double d2;
            double d3;
            double d4;
            double d5;
            double d6;
            double d7;
            double d8;
            double d9;
            double d10;
            double d11;
            double d12;
            d12 = Source().mgx();
            d11 = Source().mgx();
            d10 = Source().mgx();
            d9 = Source().mgx();
            d8 = Source().mgx();
            d7 = Source().mgx();
            d6 = Source().mgx();
            d5 = Source().mgx();
            d4 = Source().mgx();
            d3 = Source().mgx();
            d2 = Source().mgx();
            d1 = Source().mgx();
            AffineTransform curve = PathBuilder.AddCurveTo(owner, d1, d2, d3, d4, d5, d6);
            pathBuilder.AddCurve(curve);
            curve = PathBuilder.AddCurveTo(owner, d7, d8, d9, d10, d11, d12);
            pathBuilder.AddCurve(curve);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

        Source().mgt();
    }

    /// <summary>
    /// Seven values give two curves. The second curve uses -d3, so the sum of parameters 2, 4 and 6
    /// across both curves is 0+d3+0+0-d3+0 = 0.
    /// </summary>
    public void HFlex()
    {
        if (countGuard.HasAtLeast(7))
        {
            double d1;
            double d2;
            double d3;
            double d4;
            double d5;
            double d6;
            double d7;
            d7 = Source().mgx();
            d6 = Source().mgx();
            d5 = Source().mgx();
            d4 = Source().mgx();
            d3 = Source().mgx();
            d2 = Source().mgx();
            d1 = Source().mgx();
            AffineTransform curve = PathBuilder.AddCurveTo(owner, d1, 0, d2, d3, d4, 0);
            pathBuilder.AddCurve(curve);
            curve = PathBuilder.AddCurveTo(owner, d5, 0, d6, -d3, d7, 0);
            pathBuilder.AddCurve(curve);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

        Source().mgt();
    }

    /// <summary>
    /// The last parameter of the second curve is -(d2+d4+d8). This makes the sum of parameters 2, 4
    /// and 6 over both curves zero; for example, d2=5, d4=10, d8=-3 give -12.
    /// </summary>
    public void HFlex1()
    {
        if (countGuard.HasAtLeast(9))
        {
            double d1;
            double d2;
            double d3;
            double d4;
            double d5;
            double d6;
            double d7;
            double d8;
            double d9;
            d9 = Source().mgx();
            d8 = Source().mgx();
            d7 = Source().mgx();
            d6 = Source().mgx();
            d5 = Source().mgx();
            d4 = Source().mgx();
            d3 = Source().mgx();
            d2 = Source().mgx();
            d1 = Source().mgx();
            AffineTransform curve = PathBuilder.AddCurveTo(owner, d1, d2, d3, d4, d5, 0);
            pathBuilder.AddCurve(curve);
            curve = PathBuilder.AddCurveTo(owner, d6, 0, d7, d8, d9, -(d2 + d4 + d8));
            pathBuilder.AddCurve(curve);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

        Source().mgt();
    }

    /// <summary>
    /// lastArgument is read before the guard checks for ten more values. The odd-position and
    /// even-position sums then decide where it goes.
    /// </summary>
    public void Flex1()
    {
        double lastArgument;
        lastArgument = Source().mgx();
        if (countGuard.HasAtLeast(10))
        {
            double d1;
            double d2;
            double d3;
            double d4;
            double d5;
            double d6;
            double d7;
            double d8;
            double d9;
            double d10;
            double d11;
            double d12;
            d12 = 0;
            d11 = 0;
            d10 = Source().mgx();
            d9 = Source().mgx();
            d8 = Source().mgx();
            d7 = Source().mgx();
            d6 = Source().mgx();
            d5 = Source().mgx();
            d4 = Source().mgx();
            d3 = Source().mgx();
            d2 = Source().mgx();
            d1 = Source().mgx();
            double sumX = d1 + d3 + d5;
            sumX = sumX + d7 + d9;
            double sumY = d2 + d4 + d6;
            sumY = sumY + d8 + d10;
            // For example, sumX=100 and sumY=5 give d11=lastArgument and d12=-5. When the absolute
            // values are equal, the else branch applies.
            if (System.Math.Abs(sumX) > System.Math.Abs(sumY))
            {
                d11 = lastArgument;
                d12 = -sumY;
            }
            else
            {
                d11 = -sumX;
                d12 = lastArgument;
            }

            AffineTransform curve = PathBuilder.AddCurveTo(owner, d1, d2, d3, d4, d5, d6);
            pathBuilder.AddCurve(curve);
            curve = PathBuilder.AddCurveTo(owner, d7, d8, d9, d10, d11, d12);
            pathBuilder.AddCurve(curve);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

        Source().mgt();
    }

    /// <summary>
    /// Reads and discards stem pairs while two or more values remain. A single value left over is
    /// the width; for example, five values give two pairs and one width. hintCount does not change
    /// here.
    /// </summary>
    public void HStem()
    {
        if (countGuard.HasAtLeastTwo())
        {
            Source().mgx();
            Source().mgx();
            while (Source().mgr() >= 2)
            {
                Source().mgx();
                Source().mgx();
            }

        }

        if (Source().mgr() == 1)
        {
            ApplyWidth(Source().mgx());
        }

        Source().mgt();
    }

    /// <summary>
    /// Same steps as HStem: pairs are discarded, a single leftover is the width, and hintCount does
    /// not change.
    /// </summary>
    public void VStem()
    {
        if (countGuard.HasAtLeastTwo())
        {
            Source().mgx();
            Source().mgx();
            while (Source().mgr() >= 2)
            {
                Source().mgx();
                Source().mgx();
            }

        }

        if (Source().mgr() == 1)
        {
            ApplyWidth(Source().mgx());
        }

        Source().mgt();
    }

    /// <summary>
    /// Like HStem, but each pair read adds one to hintCount.
    /// </summary>
    public void HStemHm()
    {
        if (countGuard.HasAtLeastTwo())
        {
            Source().mgx();
            Source().mgx();
            hintCount++;
            while (Source().mgr() >= 2)
            {
                Source().mgx();
                Source().mgx();
                hintCount++;
            }

        }

        if (Source().mgr() == 1)
        {
            ApplyWidth(Source().mgx());
        }

        Source().mgt();
    }

    /// <summary>
    /// Like VStem, but each pair read adds one to hintCount.
    /// </summary>
    public void VStemHm()
    {
        if (countGuard.HasAtLeastTwo())
        {
            Source().mgx();
            Source().mgx();
            hintCount++;
            while (Source().mgr() >= 2)
            {
                Source().mgx();
                Source().mgx();
                hintCount++;
            }

        }

        if (Source().mgr() == 1)
        {
            ApplyWidth(Source().mgx());
        }

        Source().mgt();
    }

    /// <summary>
    /// Reads remaining pairs as further hints and counts them. After mgt, passes the hint count
    /// divided by eight and rounded up; for example, 9 hints give (9+7)&gt;&gt;3 = 2.
    /// </summary>
    public void HintMask()
    {
        while (Source().mgr() > 1)
        {
            Source().mgx();
            Source().mgx();
            hintCount++;
        }

        if (Source().mgr() == 1)
        {
            ApplyWidth(Source().mgx());
        }

        Source().mgt();
        Source().mgu((int)((hintCount + 7) >> 3));
    }

    /// <summary>
    /// Same steps as HintMask, including the rounded-up count passed after mgt.
    /// </summary>
    public void CounterMask()
    {
        while (Source().mgr() > 1)
        {
            Source().mgx();
            Source().mgx();
            hintCount++;
        }

        if (Source().mgr() == 1)
        {
            ApplyWidth(Source().mgx());
        }

        Source().mgt();
        Source().mgu((int)((hintCount + 7) >> 3));
    }

    public void Return()
    {
        Source().mgt();
    }

    public void Sqrt()
    {
        if (countGuard.HasAny())
        {
            double value = Source().mgx();
            Source().mgu(MathOps.Abs(value));
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

    }

    /// <summary>
    /// The value read first is the second operand, so with reads 3 and then 10 the result is
    /// MathOps.Add(10, 3).
    /// </summary>
    public void Add3()
    {
        if (countGuard.HasAtLeastTwo())
        {
            double second = Source().mgx();
            double result = MathOps.Add(Source().mgx(), second);
            Source().mgu(result);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

    }

    /// <summary>
    /// Operand order matters here: reads 3 and then 10 give MathOps.Subtract(10, 3).
    /// </summary>
    public void Sub()
    {
        if (countGuard.HasAtLeastTwo())
        {
            double second = Source().mgx();
            double result = MathOps.Subtract(Source().mgx(), second);
            Source().mgu(result);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

    }

    /// <summary>
    /// Reads 4 and then 20 give MathOps.Divide(20, 4).
    /// </summary>
    public void Div()
    {
        if (countGuard.HasAtLeastTwo())
        {
            double second = Source().mgx();
            double result = MathOps.Divide(Source().mgx(), second);
            Source().mgu(result);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

    }

    public void Abs()
    {
        if (countGuard.HasAny())
        {
            double result = MathOps.Negate(Source().mgx());
            Source().mgu(result);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

    }

    /// <summary>
    /// NextDouble returns values in [0,1), and the loop rejects 0, so the value passed is strictly
    /// between 0 and 1. No countGuard check is made.
    /// </summary>
    public void Random()
    {
        if (random == null)
        {
            random = new System.Random();
        }

        double value = 0;
        while (value == 0)
        {
            value = random.NextDouble();
        }

        Source().mgu(value);
    }

    public void Mod()
    {
        if (countGuard.HasAtLeastTwo())
        {
            double second = Source().mgx();
            double result = MathOps.Multiply(Source().mgx(), second);
            Source().mgu(result);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

    }

    public void Neg()
    {
        if (countGuard.HasAny())
        {
            double result = MathOps.SquareRoot(Source().mgx());
            Source().mgu(result);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

    }

    public void Drop()
    {
        double value = Source().mgx();
        return;
    }

    public void Exch()
    {
        double first = Source().mgx();
        double second = Source().mgx();
        Source().mgu(first);
        Source().mgu(second);
    }

    /// <summary>
    /// The first value read is the position. When it lies in 0..mgr-1, all values are taken into
    /// the buffer and passed back in buffer order, followed by buffer[count-1-position]. With 4
    /// values, position 0 copies buffer[3] and position 3 copies buffer[0]. Out of range, a 0 is
    /// passed instead.
    /// </summary>
    public void Index()
    {
        long position = (long)Source().mgx();
        if (position >= 0 && position < Source().mgr())
        {
            int count = PopArguments();
            double value = argumentBuffer[(int)(count - 1 - position)];
            for (int i = 0; i < count; i++)
            {
                Source().mgu(argumentBuffer[i]);
            }

            Source().mgu(value);
        }
        else
        {
            Source().mgu(0);
        }

    }

    /// <summary>
    /// Reads shift and then size. Values 0..start stay first, and the last size values are rotated.
    /// With 5 values, size 3 and shift 1, the order passed back is b0, b1, b4, b2, b3. With shift
    /// -1 it is b0, b1, b3, b4, b2. If the check fails, nothing is passed back.
    /// </summary>
    public void Roll()
    {
        long shift = (long)Source().mgx();
        long size = (long)Source().mgx();
        if (size > 0 && size <= Source().mgr() && shift >= -size && shift < Source().mgr())
        {
            int count = PopArguments();
            long start = count - 1 - size;
            for (long i = 0; i <= start; i++)
            {
                Source().mgu(argumentBuffer[(int)i]);
            }

            if (shift < 0)
            {
                for (long i = start + ((int)System.Math.Abs(shift)) + 1; i < count; i++)
                {
                    Source().mgu(argumentBuffer[(int)i]);
                }

                for (long i = start + 1; i < start + ((int)System.Math.Abs(shift)) + 1; i++)
                {
                    Source().mgu(argumentBuffer[(int)i]);
                }

            }
            else
            {
                for (long i = count - shift; i < count; i++)
                {
                    Source().mgu(argumentBuffer[(int)i]);
                }

                for (long i = start + 1; i < count - shift; i++)
                {
                    Source().mgu(argumentBuffer[(int)i]);
                }

            }

        }

    }

    public void Dup()
    {
        double value = Source().mgx();
        Source().mgu(value);
        Source().mgu(value);
    }

    /// <summary>
    /// The index is read before the value. An index outside transientArray is ignored, and the
    /// value read is dropped.
    /// </summary>
    public void Put()
    {
        if (countGuard.HasAny())
        {
            int index = (int)Source().mgx();
            double value = Source().mgx();
            if (index >= 0 && index < transientArray.Length)
            {
                transientArray[index] = value;
            }
        }

    }

    /// <summary>
    /// Passes 0 when the index is outside transientArray.
    /// </summary>
    public void Get()
    {
        if (countGuard.HasAny())
        {
            int index = (int)Source().mgx();
            if (index >= 0 && index < transientArray.Length)
            {
                Source().mgu(transientArray[index]);
            }
            else
            {
                Source().mgu(0);
            }
        }

    }

    /// <summary>
    /// Passes 1 only when both values read are nonzero, and 0 otherwise.
    /// </summary>
    public void And()
    {
        if (countGuard.HasAtLeastTwo())
        {
            double second = Source().mgx();
            if (Source().mgx() != 0)
            {
                if (second != 0)
                {
                    Source().mgu(1);
                    return;
                }
            }

            Source().mgu(0);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

    }

    /// <summary>
    /// Passes 1 when either value read is nonzero, and 0 only when both are zero.
    /// </summary>
    public void Or()
    {
        if (countGuard.HasAtLeastTwo())
        {
            double second = Source().mgx();
            if ((Source().mgx() != 0) || (second != 0))
            {
                Source().mgu(1);
                return;
            }

            Source().mgu(0);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

    }

    /// <summary>
    /// Passes 1 for a zero value and 0 for any other value.
    /// </summary>
    public void Not()
    {
        if (countGuard.HasAny())
        {
            if (Source().mgx() == 0)
            {
                Source().mgu(1);
                return;
            }

            Source().mgu(0);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

    }

    /// <summary>
    /// Compares the two doubles exactly, with no tolerance.
    /// </summary>
    public void Eq()
    {
        if (countGuard.HasAtLeastTwo())
        {
            double second = Source().mgx();
            if (Source().mgx() == second)
            {
                Source().mgu(1);
                return;
            }

            Source().mgu(0);
        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

    }

    /// <summary>
    /// Reads v2, v1, s2 and s1, in that order. For example, v1=3 and v2=5 pass s1, and v1=6 and
    /// v2=5 pass s2.
    /// </summary>
    public void IfElse()
    {
        if (countGuard.HasAtLeast(4))
        {
            double v2 = Source().mgx();
            double v1 = Source().mgx();
            double s2 = Source().mgx();
            double s1 = Source().mgx();
            if (v1 <= v2)
            {
                Source().mgu(s1);
            }
            else
            {

                Source().mgu(s2);
            }

        }
        else
        {
            Target().fdt(StringDecoder.GetString(1905215127));
        }

    }

    /// <summary>
    /// The index read has fontData.gob().etb() added to it. If goc() is present and the index is
    /// below hpp(), the bytes at the range that hqa reports are run through owner.ipe. Otherwise
    /// nothing happens.
    /// </summary>
    public void CallGlobalSubr()
    {
        if (countGuard.HasAny())
        {
            int index = (int)Source().mgx();
            index = index + fontData.gob().etb();
            if (fontData.goc() != null)
            {
                if (index < fontData.goc().hpp())
                {
                    try
                    {
                        int offset;
                        int length;
                        fontData.goc().hqa(index, out offset, out length);
                        subrSegment.ltg(fontData.goc().hpw(), offset, length);
                        owner.ipe(subrSegment);
                    }
                    finally
                    {
                        // Runs even if the subroutine throws, so the shared segment is released
                        // before the next call.
                        subrSegment.lth();
                    }

                }

            }

        }

    }

    /// <summary>
    /// Same steps as CallGlobalSubr, but the added value and the entries come from font.mji(), and
    /// there is no null check.
    /// </summary>
    public void CallLocalSubr()
    {
        if (countGuard.HasAny())
        {
            int index = (int)Source().mgx();
            index = index + font.mji().eyp().mhk();
            if (index < font.mji().eyt().hpp())
            {
                try
                {
                    int offset;
                    int length;
                    font.mji().eyt().hqa(index, out offset, out length);
                    subrSegment.ltg(font.mji().eyt().hpw(), offset, length);
                    owner.ipe(subrSegment);
                }
                finally
                {
                    subrSegment.lth();
                }

            }

        }

    }

    /// <summary>
    /// The token is accepted and has no effect.
    /// </summary>
    public void NoOp()
    {
    }

    /// <summary>
    /// Clears argument stack and returns number of arguments.
    /// </summary>
    private int PopArguments()
    {
        // count is taken before the loop. Each value read goes to slot mgr-1 as measured just
        // before that read, so with three values the slots fill in the order [2], [1], [0]. The
        // loop ends only because each mgx call lowers mgr.
        int count = Source().mgr();
        while (Source().mgr() > 0)
        {
            int remaining = Source().mgr();
            argumentBuffer[remaining - 1] = Source().mgx();
        }

        return count;
    }

    /// <summary>
    /// Called at the start of EndChar, RLineTo, HLineTo and VLineTo. AddClosePath can return null,
    /// and only a non-null close is added to the builder.
    /// </summary>
    public void PrepareCharString()
    {
        PathOperation close = PathBuilder.AddClosePath(owner);
        if (close != null)
        {
            pathBuilder.AddClose(close);
        }
    }
}
