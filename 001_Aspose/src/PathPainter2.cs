/*
 * Draws a custom shape by building a formula-driven geometry from five adjustment values, then
 * filling and stroking the paths it yields on buce. The constructor first multiplies a mirroring
 * matrix onto buce, chosen by buci.xau. Render later takes the five values from buci's frame list
 * or from built-in defaults and hands them to ShapeGeometry3 with a fixed table of named entries.
 * It then asks the geometry for GraphicsPath objects laid over an area whose size comes from
 * buci's rectangle. Render saves buce's state before changing smoothing and transforms, and passes
 * that state back to RestoreState on both of its exits.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Works through members inherited from ShapeBase. buci supplies bounds, rectangle, frame and the
/// two handles used for fill and pen. buce receives the transform, smoothing and drawing calls.
/// bucl and bucm are read as the left and top of the drawing area.
/// </summary>
sealed class PathPainter2 : ShapeBase
{
    /// <summary>
    /// The base constructor has already run when this body starts, so buci and buce can be used
    /// here.
    /// </summary>
    internal PathPainter2(RenderContext context, float left, float top, ShapeOptions2 options) : base(context, left, top, options)
    {
        RectangleF bounds;
        Matrix matrix;
        Matrix matrix2;
        // Only the values 4, 2 and 3 change anything. Any other value of buci.xau leaves buce as
        // the base constructor left it.
        switch (this.buci.xau)
        {
            case 4:
            {
                // Each case calls Restore immediately before MultiplyTransform. Keep that order,
                // because the flip is multiplied onto whatever transform buce holds at that
                // moment.
                this.buce.Restore();
                // Matrix(-1, 0, 0, 1, w, 0) maps x to w - x and keeps y, a left-right flip within
                // the bounds width. With width 100, a point at x = 30 lands at x = 70, and the
                // edges 0 and 100 swap.
                this.buce.MultiplyTransform(new Matrix(-1f, 0f, 0f, 1f, this.buci.GetBounds().Width, 0f));
                break;
            }
            case 2:
            {
                bounds = this.buci.GetBounds();
                // Matrix(1, 0, 0, -1, 0, h) keeps x and maps y to h - y, a top-bottom flip within
                // the bounds height. With height 40, y = 10 becomes 30.
                matrix = new Matrix(1f, 0f, 0f, -1f, 0f, bounds.Height);
                this.buce.Restore();
                this.buce.MultiplyTransform(matrix);
                break;
            }
            case 3:
            {
                bounds = this.buci.GetBounds();
                // The width comes from this first GetBounds result kept in rectangleF, and the
                // height comes from the second call on the next line.
                RectangleF rectangleF = bounds;
                bounds = this.buci.GetBounds();
                // Matrix(-1, 0, 0, -1, w, h) maps (x, y) to (w - x, h - y), flipping both axes,
                // which equals a half turn about the centre of the bounds. With bounds 100 by 40,
                // the point (30, 10) goes to (70, 30).
                matrix2 = new Matrix(-1f, 0f, 0f, -1f, rectangleF.Width, bounds.Height);
                this.buce.Restore();
                this.buce.MultiplyTransform(matrix2);
                break;
            }
        }
    }

    #region Methods (1) 

    /// <summary>
    /// Works in four stages: pick the five adjustment values, build the geometry from them and the
    /// fixed tables, turn it into paths for the drawing area, then fill and stroke each path under
    /// a temporary transform. When the geometry yields no paths, nothing is drawn and DrawOutline
    /// is not called.
    /// </summary>
    internal override void Render()
    {
        // Every branch below overwrites all five together, so these zero starting values never
        // reach the geometry.
        long adj1 = 0L, adj2 = 0L, adj3 = 0L, adj4 = 0L, adj5 = 0L;
        // A missing frame and a short list take identical defaults in two separate branches, so a
        // changed default has to be changed in both places.
        if (this.buci.GetFrame() == null)
        {
            // adj3 and adj4 are reversed against 21600000 further down, so the defaults 20457681
            // and 10800000 reach the geometry as 1142319 and 10800000.
            adj1 = 12500L;
            adj2 = 1142319L;
            adj3 = 20457681L;
            adj4 = 10800000L;
            adj5 = 12500L;
        }
        else
        {
            // The list is read at indexes 0 to 4 only when it holds at least five entries. A
            // shorter list falls back to the defaults, just as a missing frame does.
            if (this.buci.GetFrame().buyr.Count > 4)
            {
                // Convert.ToInt64 accepts any IConvertible entry, so integers, doubles and numeric
                // strings all work. A double is rounded to a whole number, a null entry gives 0,
                // and an entry that cannot be converted throws, which ends Render before anything
                // is drawn or any state is saved. GetFrame() is called anew for each of the five
                // reads.
                adj1 = (long)Convert.ToInt64(this.buci.GetFrame().buyr[0]);
                adj2 = (long)Convert.ToInt64(this.buci.GetFrame().buyr[1]);
                adj3 = (long)Convert.ToInt64(this.buci.GetFrame().buyr[2]);
                adj4 = (long)Convert.ToInt64(this.buci.GetFrame().buyr[3]);
                // Only indexes 0 to 4 are read. Any further entries in buyr are ignored here.
                adj5 = (long)Convert.ToInt64(this.buci.GetFrame().buyr[4]);
            }
            else
            {
                // A list of four or fewer entries discards even the values it does hold, instead
                // of mixing supplied and default values.
                adj1 = 12500L;
                adj2 = 1142319L;
                adj3 = 20457681L;
                adj4 = 10800000L;
                adj5 = 12500L;
            }
        }

        // adj3 and adj4 are passed on as their distance below 21600000, while adj1, adj2 and adj5
        // pass through unchanged. No clamping happens here, so an input of 22000000 becomes
        // -400000 and an input of 0 becomes 21600000.
        adj3 = 21600000L - adj3;
        adj4 = 21600000L - adj4;
        // The geometry receives, in order, five named Dimension values, a long ColorStop table,
        // four ShapePath3 entries, four GradientPoint entries, one PathDefinition and two
        // BoundPair values. Each ColorStop entry holds a name, a BorderStyle value such as
        // Multiply or Sin, three operands and a flag. Only the Dimension values come from input;
        // everything else is fixed and is rebuilt on every call to Render. The PathDefinition
        // lists a move, an arc, four lines, a second arc and a close, with eighteen operand
        // values. Only the last four ColorStop entries pass true as the flag.
        ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[] {new Dimension(StringTable.xjd(-301429113), adj1), new Dimension(StringTable.xjd(-301429015), adj2), 
        new Dimension(StringTable.xjd(-301176721), adj3), new Dimension(StringTable.xjd(-301176732), adj4), new Dimension(StringTable.xjd(-301176751), adj5)}, new ColorStop[] {
            new ColorStop(StringTable.xjd(-300963311), BorderStyle.Pin, 0L, 27273042316905L, 25000L, false),
            new ColorStop(StringTable.xjd(-300963320), BorderStyle.Multiply, -27273042329612L, 2L, 1L, false),
            new ColorStop(StringTable.xjd(-300963206), BorderStyle.Pin, 0L, 27273042316901L, -27273042329613L, false),
            new ColorStop(StringTable.xjd(-300963215), BorderStyle.Pin, 1L, 27273042316903L, 21599999L, false),
            new ColorStop(StringTable.xjd(-301106273), BorderStyle.Pin, 0L, 27273042316904L, 21599999L, false),
            new ColorStop(StringTable.xjd(-301423263), BorderStyle.Multiply, -27273042329604L, -27273042329614L, 100000L, false),
            new ColorStop(StringTable.xjd(-300963219), BorderStyle.Multiply, -27273042329604L, -27273042329612L, 100000L, false),
            new ColorStop(StringTable.xjd(-300963237), BorderStyle.Multiply, -27273042329617L, 1L, 2L, false),
            new ColorStop(StringTable.xjd(-300963247), BorderStyle.AddSubtract, -27273042329804L, -27273042329619L, -27273042329618L, false),
            new ColorStop(StringTable.xjd(-300963249), BorderStyle.AddSubtract, -27273042329805L, -27273042329619L, -27273042329618L, false),
            new ColorStop(StringTable.xjd(-300963259), BorderStyle.AddSubtract, -27273042329620L, 0L, -27273042329617L, false),
            new ColorStop(StringTable.xjd(-300962893), BorderStyle.AddSubtract, -27273042329621L, 0L, -27273042329617L, false),
            new ColorStop(StringTable.xjd(-300962903), BorderStyle.AddSubtract, -27273042329622L, -27273042329619L, 0L, false),
            new ColorStop(StringTable.xjd(-300962905), BorderStyle.AddSubtract, -27273042329623L, -27273042329619L, 0L, false),
            new ColorStop(StringTable.xjd(-300962915), BorderStyle.Sin, -27273042329624L, -27273042329615L, 0L, false),
            new ColorStop(StringTable.xjd(-300962933), BorderStyle.Cos, -27273042329625L, -27273042329615L, 0L, false),
            new ColorStop(StringTable.xjd(-300962943), BorderStyle.CosArcTan, -27273042329624L, -27273042329627L, -27273042329626L, false),
            new ColorStop(StringTable.xjd(-300962817), BorderStyle.SinArcTan, -27273042329625L, -27273042329627L, -27273042329626L, false),
            new ColorStop(StringTable.xjd(-300962827), BorderStyle.AddSubtract, -27273042329606L, -27273042329628L, 0L, false),
            new ColorStop(StringTable.xjd(-300962836), BorderStyle.AddSubtract, -27273042329607L, -27273042329629L, 0L, false),
            new ColorStop(StringTable.xjd(-300962853), BorderStyle.Min, -27273042329622L, -27273042329623L, 0L, false),
            new ColorStop(StringTable.xjd(-300962862), BorderStyle.Multiply, -27273042329628L, -27273042329628L, 1L, false),
            new ColorStop(StringTable.xjd(-300962871), BorderStyle.Multiply, -27273042329629L, -27273042329629L, 1L, false),
            new ColorStop(StringTable.xjd(-300962880), BorderStyle.Multiply, -27273042329632L, -27273042329632L, 1L, false),
            new ColorStop(StringTable.xjd(-300963009), BorderStyle.AddSubtract, -27273042329633L, 0L, -27273042329635L, false),
            new ColorStop(StringTable.xjd(-300963018), BorderStyle.AddSubtract, -27273042329634L, 0L, -27273042329635L, false),
            new ColorStop(StringTable.xjd(-300963027), BorderStyle.Multiply, -27273042329636L, -27273042329637L, -27273042329633L, false),
            new ColorStop(StringTable.xjd(-300963036), BorderStyle.Multiply, -27273042329638L, 1L, -27273042329634L, false),
            new ColorStop(StringTable.xjd(-300963053), BorderStyle.AddSubtract, 1L, 0L, -27273042329639L, false),
            new ColorStop(StringTable.xjd(-300963062), BorderStyle.Sqrt, -27273042329640L, 0L, 0L, false),
            new ColorStop(StringTable.xjd(-300963071), BorderStyle.Multiply, -27273042329636L, 1L, -27273042329628L, false),
            new ColorStop(StringTable.xjd(-300962945), BorderStyle.Multiply, -27273042329642L, 1L, -27273042329629L, false),
            new ColorStop(StringTable.xjd(-300962955), BorderStyle.AddDivide, 1L, -27273042329641L, -27273042329643L, false),
            new ColorStop(StringTable.xjd(-300962973), BorderStyle.ArcTan, 1L, -27273042329644L, 0L, false),
            new ColorStop(StringTable.xjd(-300962983), BorderStyle.AddSubtract, -27273042329645L, 21600000L, 0L, false),
            new ColorStop(StringTable.xjd(-300962985), BorderStyle.IfElse, -27273042329645L, -27273042329645L, -27273042329646L, false),
            new ColorStop(StringTable.xjd(-300962995), BorderStyle.AddSubtract, -27273042329647L, 0L, -27273042329615L, false),
            new ColorStop(StringTable.xjd(-300963653), BorderStyle.AddSubtract, -27273042329648L, 21600000L, 0L, false),
            new ColorStop(StringTable.xjd(-300963663), BorderStyle.IfElse, -27273042329648L, -27273042329648L, -27273042329649L, false),
            new ColorStop(StringTable.xjd(-300963665), BorderStyle.AddSubtract, -27273042329650L, 0L, -27273042329806L, false),
            new ColorStop(StringTable.xjd(-300963675), BorderStyle.AddSubtract, -27273042329650L, 0L, 21600000L, false),
            new ColorStop(StringTable.xjd(-300963693), BorderStyle.IfElse, -27273042329651L, -27273042329652L, -27273042329650L, false),
            new ColorStop(StringTable.xjd(-300963703), BorderStyle.Abs, -27273042329653L, 0L, 0L, false),
            new ColorStop(StringTable.xjd(-300963708), BorderStyle.Pin, 0L, 27273042316902L, -27273042329654L, false),
            new ColorStop(StringTable.xjd(-300963599), BorderStyle.AddSubtract, -27273042329615L, -27273042329655L, 0L, false),
            new ColorStop(StringTable.xjd(-300963603), BorderStyle.Sin, -27273042329624L, -27273042329656L, 0L, false),
            new ColorStop(StringTable.xjd(-300963621), BorderStyle.Cos, -27273042329625L, -27273042329656L, 0L, false),
            new ColorStop(StringTable.xjd(-300963631), BorderStyle.CosArcTan, -27273042329624L, -27273042329658L, -27273042329657L, false),
            new ColorStop(StringTable.xjd(-300963633), BorderStyle.SinArcTan, -27273042329625L, -27273042329658L, -27273042329657L, false),
            new ColorStop(StringTable.xjd(-300963643), BorderStyle.AddSubtract, -27273042329606L, -27273042329659L, 0L, false),
            new ColorStop(StringTable.xjd(-300963780), BorderStyle.AddSubtract, -27273042329607L, -27273042329660L, 0L, false),
            new ColorStop(StringTable.xjd(-300963797), BorderStyle.Sin, -27273042329620L, -27273042329616L, 0L, false),
            new ColorStop(StringTable.xjd(-300963807), BorderStyle.Cos, -27273042329621L, -27273042329616L, 0L, false),
            new ColorStop(StringTable.xjd(-300963809), BorderStyle.CosArcTan, -27273042329620L, -27273042329664L, -27273042329663L, false),
            new ColorStop(StringTable.xjd(-300963819), BorderStyle.SinArcTan, -27273042329621L, -27273042329664L, -27273042329663L, false),
            new ColorStop(StringTable.xjd(-300963837), BorderStyle.AddSubtract, -27273042329606L, -27273042329665L, 0L, false),
            new ColorStop(StringTable.xjd(-300963718), BorderStyle.AddSubtract, -27273042329607L, -27273042329666L, 0L, false),
            new ColorStop(StringTable.xjd(-300963727), BorderStyle.Cos, -27273042329618L, -27273042329656L, 0L, false),
            new ColorStop(StringTable.xjd(-300963729), BorderStyle.Sin, -27273042329618L, -27273042329656L, 0L, false),
            new ColorStop(StringTable.xjd(-300963739), BorderStyle.AddSubtract, -27273042329630L, -27273042329669L, 0L, false),
            new ColorStop(StringTable.xjd(-300963748), BorderStyle.AddSubtract, -27273042329631L, -27273042329670L, 0L, false),
            new ColorStop(StringTable.xjd(-300963765), BorderStyle.Cos, -27273042329618L, -27273042329656L, 0L, false),
            new ColorStop(StringTable.xjd(-300963775), BorderStyle.Sin, -27273042329618L, -27273042329656L, 0L, false),
            new ColorStop(StringTable.xjd(-300963393), BorderStyle.AddSubtract, -27273042329630L, 0L, -27273042329673L, false),
            new ColorStop(StringTable.xjd(-300963402), BorderStyle.AddSubtract, -27273042329631L, 0L, -27273042329674L, false),
            new ColorStop(StringTable.xjd(-300963411), BorderStyle.AddSubtract, -27273042329675L, 0L, -27273042329606L, false),
            new ColorStop(StringTable.xjd(-300963429), BorderStyle.AddSubtract, -27273042329676L, 0L, -27273042329607L, false),
            new ColorStop(StringTable.xjd(-300963439), BorderStyle.AddSubtract, -27273042329671L, 0L, -27273042329606L, false),
            new ColorStop(StringTable.xjd(-300963441), BorderStyle.AddSubtract, -27273042329672L, 0L, -27273042329607L, false),
            new ColorStop(StringTable.xjd(-300963451), BorderStyle.Min, -27273042329620L, -27273042329621L, 0L, false),
            new ColorStop(StringTable.xjd(-300963332), BorderStyle.Multiply, -27273042329677L, -27273042329681L, -27273042329620L, false),
            new ColorStop(StringTable.xjd(-300963350), BorderStyle.Multiply, -27273042329678L, -27273042329681L, -27273042329621L, false),
            new ColorStop(StringTable.xjd(-300963360), BorderStyle.Multiply, -27273042329679L, -27273042329681L, -27273042329620L, false),
            new ColorStop(StringTable.xjd(-300963362), BorderStyle.Multiply, -27273042329680L, -27273042329681L, -27273042329621L, false),
            new ColorStop(StringTable.xjd(-300963372), BorderStyle.AddSubtract, -27273042329684L, 0L, -27273042329682L, false),
            new ColorStop(StringTable.xjd(-300963390), BorderStyle.AddSubtract, -27273042329685L, 0L, -27273042329683L, false),
            new ColorStop(StringTable.xjd(-300963528), BorderStyle.Modulus, -27273042329686L, -27273042329687L, 0L, false),
            new ColorStop(StringTable.xjd(-300963529), BorderStyle.Multiply, -27273042329682L, -27273042329685L, 1L, false),
            new ColorStop(StringTable.xjd(-300963538), BorderStyle.Multiply, -27273042329684L, -27273042329683L, 1L, false),
            new ColorStop(StringTable.xjd(-301454084), BorderStyle.AddSubtract, -27273042329689L, 0L, -27273042329690L, false),
            new ColorStop(StringTable.xjd(-300963547), BorderStyle.Multiply, -27273042329681L, -27273042329681L, 1L, false),
            new ColorStop(StringTable.xjd(-300963556), BorderStyle.Multiply, -27273042329688L, -27273042329688L, 1L, false),
            new ColorStop(StringTable.xjd(-300963573), BorderStyle.Multiply, -27273042329692L, -27273042329693L, 1L, false),
            new ColorStop(StringTable.xjd(-300963582), BorderStyle.Multiply, -27273042329691L, -27273042329691L, 1L, false),
            new ColorStop(StringTable.xjd(-300963463), BorderStyle.AddSubtract, -27273042329694L, 0L, -27273042329695L, false),
            new ColorStop(StringTable.xjd(-300963472), BorderStyle.Max, -27273042329696L, 0L, 0L, false),
            new ColorStop(StringTable.xjd(-300963473), BorderStyle.Sqrt, -27273042329697L, 0L, 0L, false),
            new ColorStop(StringTable.xjd(-300963493), BorderStyle.Multiply, -27273042329687L, -1L, 1L, false),
            new ColorStop(StringTable.xjd(-300963504), BorderStyle.IfElse, -27273042329699L, -1L, 1L, false),
            new ColorStop(StringTable.xjd(-300963507), BorderStyle.Multiply, -27273042329700L, -27273042329686L, 1L, false),
            new ColorStop(StringTable.xjd(-300963516), BorderStyle.Multiply, -27273042329701L, -27273042329698L, 1L, false),
            new ColorStop(StringTable.xjd(-300962126), BorderStyle.Multiply, -27273042329691L, -27273042329687L, 1L, false),
            new ColorStop(StringTable.xjd(-300962136), BorderStyle.AddDivide, -27273042329703L, -27273042329702L, -27273042329693L, false),
            new ColorStop(StringTable.xjd(-300962139), BorderStyle.AddSubtract, -27273042329703L, 0L, -27273042329702L, false),
            new ColorStop(StringTable.xjd(-300962157), BorderStyle.Multiply, -27273042329705L, 1L, -27273042329693L, false),
            new ColorStop(StringTable.xjd(-300962168), BorderStyle.Abs, -27273042329687L, 0L, 0L, false),
            new ColorStop(StringTable.xjd(-300962171), BorderStyle.Multiply, -27273042329707L, -27273042329698L, 1L, false),
            new ColorStop(StringTable.xjd(-300962061), BorderStyle.Multiply, -27273042329691L, -27273042329686L, -1L, false),
            new ColorStop(StringTable.xjd(-300962071), BorderStyle.AddDivide, -27273042329709L, -27273042329708L, -27273042329693L, false),
            new ColorStop(StringTable.xjd(-300962074), BorderStyle.AddSubtract, -27273042329709L, 0L, -27273042329708L, false),
            new ColorStop(StringTable.xjd(-300962084), BorderStyle.Multiply, -27273042329711L, 1L, -27273042329693L, false),
            new ColorStop(StringTable.xjd(-300962103), BorderStyle.AddSubtract, -27273042329684L, 0L, -27273042329704L, false),
            new ColorStop(StringTable.xjd(-300962105), BorderStyle.AddSubtract, -27273042329684L, 0L, -27273042329706L, false),
            new ColorStop(StringTable.xjd(-300962243), BorderStyle.AddSubtract, -27273042329685L, 0L, -27273042329710L, false),
            new ColorStop(StringTable.xjd(-300962261), BorderStyle.AddSubtract, -27273042329685L, 0L, -27273042329712L, false),
            new ColorStop(StringTable.xjd(-300962271), BorderStyle.Modulus, -27273042329713L, -27273042329715L, 0L, false),
            new ColorStop(StringTable.xjd(-300962273), BorderStyle.Modulus, -27273042329714L, -27273042329716L, 0L, false),
            new ColorStop(StringTable.xjd(-300962283), BorderStyle.AddSubtract, -27273042329718L, 0L, -27273042329717L, false),
            new ColorStop(StringTable.xjd(-300962301), BorderStyle.IfElse, -27273042329719L, -27273042329704L, -27273042329706L, false),
            new ColorStop(StringTable.xjd(-300962183), BorderStyle.IfElse, -27273042329719L, -27273042329710L, -27273042329712L, false),
            new ColorStop(StringTable.xjd(-300962185), BorderStyle.Multiply, -27273042329720L, -27273042329620L, -27273042329681L, false),
            new ColorStop(StringTable.xjd(-300962196), BorderStyle.Multiply, -27273042329721L, -27273042329621L, -27273042329681L, false),
            new ColorStop(StringTable.xjd(-300962215), BorderStyle.AddSubtract, -27273042329606L, -27273042329722L, 0L, false),
            new ColorStop(StringTable.xjd(-300962224), BorderStyle.AddSubtract, -27273042329607L, -27273042329723L, 0L, false),
            new ColorStop(StringTable.xjd(-300962225), BorderStyle.Multiply, -27273042329677L, -27273042329632L, -27273042329622L, false),
            new ColorStop(StringTable.xjd(-300962235), BorderStyle.Multiply, -27273042329678L, -27273042329632L, -27273042329623L, false),
            new ColorStop(StringTable.xjd(-300961869), BorderStyle.Multiply, -27273042329679L, -27273042329632L, -27273042329622L, false),
            new ColorStop(StringTable.xjd(-300961879), BorderStyle.Multiply, -27273042329680L, -27273042329632L, -27273042329623L, false),
            new ColorStop(StringTable.xjd(-300961881), BorderStyle.AddSubtract, -27273042329728L, 0L, -27273042329726L, false),
            new ColorStop(StringTable.xjd(-300961891), BorderStyle.AddSubtract, -27273042329729L, 0L, -27273042329727L, false),
            new ColorStop(StringTable.xjd(-300961909), BorderStyle.Modulus, -27273042329730L, -27273042329731L, 0L, false),
            new ColorStop(StringTable.xjd(-300961918), BorderStyle.Multiply, -27273042329726L, -27273042329729L, 1L, false),
            new ColorStop(StringTable.xjd(-300961799), BorderStyle.Multiply, -27273042329728L, -27273042329727L, 1L, false),
            new ColorStop(StringTable.xjd(-300961808), BorderStyle.AddSubtract, -27273042329733L, 0L, -27273042329734L, false),
            new ColorStop(StringTable.xjd(-300961809), BorderStyle.Multiply, -27273042329632L, -27273042329632L, 1L, false),
            new ColorStop(StringTable.xjd(-300961818), BorderStyle.Multiply, -27273042329732L, -27273042329732L, 1L, false),
            new ColorStop(StringTable.xjd(-300961827), BorderStyle.Multiply, -27273042329736L, -27273042329737L, 1L, false),
            new ColorStop(StringTable.xjd(-300961836), BorderStyle.Multiply, -27273042329735L, -27273042329735L, 1L, false),
            new ColorStop(StringTable.xjd(-300961853), BorderStyle.AddSubtract, -27273042329738L, 0L, -27273042329739L, false),
            new ColorStop(StringTable.xjd(-300961990), BorderStyle.Max, -27273042329740L, 0L, 0L, false),
            new ColorStop(StringTable.xjd(-300961999), BorderStyle.Sqrt, -27273042329741L, 0L, 0L, false),
            new ColorStop(StringTable.xjd(-300962003), BorderStyle.Multiply, -27273042329700L, -27273042329730L, 1L, false),
            new ColorStop(StringTable.xjd(-300962012), BorderStyle.Multiply, -27273042329743L, -27273042329742L, 1L, false),
            new ColorStop(StringTable.xjd(-300962030), BorderStyle.Multiply, -27273042329735L, -27273042329731L, 1L, false),
            new ColorStop(StringTable.xjd(-300962040), BorderStyle.AddDivide, -27273042329745L, -27273042329744L, -27273042329737L, false),
            new ColorStop(StringTable.xjd(-300962043), BorderStyle.AddSubtract, -27273042329745L, 0L, -27273042329744L, false),
            new ColorStop(StringTable.xjd(-300961933), BorderStyle.Multiply, -27273042329747L, 1L, -27273042329737L, false),
            new ColorStop(StringTable.xjd(-300961944), BorderStyle.Abs, -27273042329731L, 0L, 0L, false),
            new ColorStop(StringTable.xjd(-300961947), BorderStyle.Multiply, -27273042329749L, -27273042329742L, 1L, false),
            new ColorStop(StringTable.xjd(-300961965), BorderStyle.Multiply, -27273042329735L, -27273042329730L, -1L, false),
            new ColorStop(StringTable.xjd(-300961975), BorderStyle.AddDivide, -27273042329751L, -27273042329750L, -27273042329737L, false),
            new ColorStop(StringTable.xjd(-300961978), BorderStyle.AddSubtract, -27273042329751L, 0L, -27273042329750L, false),
            new ColorStop(StringTable.xjd(-300962628), BorderStyle.Multiply, -27273042329753L, 1L, -27273042329737L, false),
            new ColorStop(StringTable.xjd(-300962647), BorderStyle.AddSubtract, -27273042329726L, 0L, -27273042329746L, false),
            new ColorStop(StringTable.xjd(-300962649), BorderStyle.AddSubtract, -27273042329726L, 0L, -27273042329748L, false),
            new ColorStop(StringTable.xjd(-300962659), BorderStyle.AddSubtract, -27273042329727L, 0L, -27273042329752L, false),
            new ColorStop(StringTable.xjd(-300962677), BorderStyle.AddSubtract, -27273042329727L, 0L, -27273042329754L, false),
            new ColorStop(StringTable.xjd(-300962687), BorderStyle.Modulus, -27273042329755L, -27273042329757L, 0L, false),
            new ColorStop(StringTable.xjd(-300962561), BorderStyle.Modulus, -27273042329756L, -27273042329758L, 0L, false),
            new ColorStop(StringTable.xjd(-300962571), BorderStyle.AddSubtract, -27273042329760L, 0L, -27273042329759L, false),
            new ColorStop(StringTable.xjd(-300962589), BorderStyle.IfElse, -27273042329761L, -27273042329746L, -27273042329748L, false),
            new ColorStop(StringTable.xjd(-300962599), BorderStyle.IfElse, -27273042329761L, -27273042329752L, -27273042329754L, false),
            new ColorStop(StringTable.xjd(-300962601), BorderStyle.Multiply, -27273042329762L, -27273042329622L, -27273042329632L, false),
            new ColorStop(StringTable.xjd(-300962612), BorderStyle.Multiply, -27273042329763L, -27273042329623L, -27273042329632L, false),
            new ColorStop(StringTable.xjd(-300962759), BorderStyle.AddSubtract, -27273042329606L, -27273042329764L, 0L, false),
            new ColorStop(StringTable.xjd(-300962768), BorderStyle.AddSubtract, -27273042329607L, -27273042329765L, 0L, false),
            new ColorStop(StringTable.xjd(-300962769), BorderStyle.ArcTan, -27273042329764L, -27273042329765L, 0L, false),
            new ColorStop(StringTable.xjd(-300962780), BorderStyle.AddSubtract, -27273042329768L, 21600000L, 0L, false),
            new ColorStop(StringTable.xjd(-300962799), BorderStyle.IfElse, -27273042329768L, -27273042329768L, -27273042329769L, false),
            new ColorStop(StringTable.xjd(-300962804), BorderStyle.AddSubtract, -27273042329616L, 0L, -27273042329770L, false),
            new ColorStop(StringTable.xjd(-300962695), BorderStyle.AddSubtract, -27273042329771L, 0L, 21600000L, false),
            new ColorStop(StringTable.xjd(-300962698), BorderStyle.IfElse, -27273042329771L, -27273042329772L, -27273042329771L, false),
            new ColorStop(StringTable.xjd(-300962719), BorderStyle.AddSubtract, -27273042329724L, 0L, -27273042329766L, false),
            new ColorStop(StringTable.xjd(-300962728), BorderStyle.AddSubtract, -27273042329725L, 0L, -27273042329767L, false),
            new ColorStop(StringTable.xjd(-300962729), BorderStyle.Modulus, -27273042329774L, -27273042329775L, 0L, false),
            new ColorStop(StringTable.xjd(-300962738), BorderStyle.Multiply, -27273042329776L, 1L, 2L, false),
            new ColorStop(StringTable.xjd(-300962747), BorderStyle.AddSubtract, -27273042329777L, 0L, -27273042329618L, false),
            new ColorStop(StringTable.xjd(-300962372), BorderStyle.IfElse, -27273042329778L, -27273042329724L, -27273042329671L, false),
            new ColorStop(StringTable.xjd(-300962390), BorderStyle.IfElse, -27273042329778L, -27273042329725L, -27273042329672L, false),
            new ColorStop(StringTable.xjd(-300962400), BorderStyle.IfElse, -27273042329778L, -27273042329766L, -27273042329675L, false),
            new ColorStop(StringTable.xjd(-300962402), BorderStyle.IfElse, -27273042329778L, -27273042329767L, -27273042329676L, false),
            new ColorStop(StringTable.xjd(-300962412), BorderStyle.ArcTan, -27273042329722L, -27273042329723L, 0L, false),
            new ColorStop(StringTable.xjd(-300962430), BorderStyle.AddSubtract, -27273042329783L, 21600000L, 0L, false),
            new ColorStop(StringTable.xjd(-300962312), BorderStyle.IfElse, -27273042329783L, -27273042329783L, -27273042329784L, false),
            new ColorStop(StringTable.xjd(-300962314), BorderStyle.AddSubtract, -27273042329785L, 0L, -27273042329616L, false),
            new ColorStop(StringTable.xjd(-300962324), BorderStyle.AddSubtract, -27273042329786L, 21600000L, 0L, false),
            new ColorStop(StringTable.xjd(-301106293), BorderStyle.IfElse, -27273042329786L, -27273042329786L, -27273042329787L, false),
            new ColorStop(StringTable.xjd(-300962342), BorderStyle.Sin, -27273042329624L, -27273042329616L, 0L, false),
            new ColorStop(StringTable.xjd(-300962352), BorderStyle.Cos, -27273042329625L, -27273042329616L, 0L, false),
            new ColorStop(StringTable.xjd(-300962354), BorderStyle.CosArcTan, -27273042329624L, -27273042329790L, -27273042329789L, false),
            new ColorStop(StringTable.xjd(-300962503), BorderStyle.SinArcTan, -27273042329625L, -27273042329790L, -27273042329789L, false),
            new ColorStop(StringTable.xjd(-300962508), BorderStyle.AddSubtract, -27273042329606L, -27273042329730L, 0L, false),
            new ColorStop(StringTable.xjd(-300962525), BorderStyle.AddSubtract, -27273042329607L, -27273042329731L, 0L, false),
            new ColorStop(StringTable.xjd(-300962534), BorderStyle.AddSubtract, -27273042329616L, 0L, -27273042329807L, false),
            new ColorStop(StringTable.xjd(-300962543), BorderStyle.AddSubtract, -27273042329656L, -27273042329807L, 0L, false),
            new ColorStop(StringTable.xjd(-300962552), BorderStyle.AddSubtract, -27273042329656L, -27273042329806L, 0L, false),
            new ColorStop(StringTable.xjd(-301083618), BorderStyle.Cos, -27273042329620L, 2700000L, 0L, false),
            new ColorStop(StringTable.xjd(-300962553), BorderStyle.Sin, -27273042329621L, 2700000L, 0L, false),
            new ColorStop(StringTable.xjd(-300962435), BorderStyle.AddSubtract, -27273042329606L, 0L, -27273042329798L, false),
            new ColorStop(StringTable.xjd(-300962444), BorderStyle.AddSubtract, -27273042329606L, -27273042329798L, 0L, false),
            new ColorStop(StringTable.xjd(-301411484), BorderStyle.AddSubtract, -27273042329607L, 0L, -27273042329799L, false),
            new ColorStop(StringTable.xjd(-300962461), BorderStyle.AddSubtract, -27273042329607L, -27273042329799L, 0L, false),
            new ColorStop(StringTable.xjd(-300962470), BorderStyle.Multiply, -27273042329602L, 1L, 2L, true),
            new ColorStop(StringTable.xjd(-300962480), BorderStyle.Multiply, -27273042329603L, 1L, 2L, true),
            new ColorStop(StringTable.xjd(-300962482), BorderStyle.Multiply, -27273042329601L, 1L, 2L, true),
            new ColorStop(StringTable.xjd(-300962492), BorderStyle.Multiply, -27273042329601L, 1L, 4L, true)
        }, new ShapePath3[] {new ShapePath3(-27273042329793L, -27273042329794L, -27273042329795L), new ShapePath3(-27273042329779L, -27273042329780L, -27273042329656L), 
        new ShapePath3(-27273042329661L, -27273042329662L, -27273042329796L), new ShapePath3(-27273042329781L, -27273042329782L, -27273042329797L)}, new GradientPoint[] {
            new GradientPoint(true, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316902L, 0L, -27273042329654L, -27273042329661L, -27273042329662L),
            new GradientPoint(true, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316904L, 0L, 21599999L, -27273042329667L, -27273042329668L),
            new GradientPoint(true, 27273042316901L, 0L, -27273042329613L, 27273042316903L, 0L, 21599999L, -27273042329724L, -27273042329725L),
            new GradientPoint(true, 27273042316905L, 0L, 25000L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329675L, -27273042329676L)
        }, new PathDefinition[] {new PathDefinition(new FormulaOperator[] {FormulaOperator.MoveTo, FormulaOperator.ArcTo, FormulaOperator.LineTo, FormulaOperator.LineTo, 
        FormulaOperator.LineTo, FormulaOperator.LineTo, FormulaOperator.ArcTo, FormulaOperator.Close}, new long[] {-27273042329667L, -27273042329668L, -27273042329620L, 
        -27273042329621L, -27273042329616L, -27273042329788L, -27273042329779L, -27273042329780L, -27273042329661L, -27273042329662L, -27273042329781L, -27273042329782L, 
        -27273042329766L, -27273042329767L, -27273042329622L, -27273042329623L, -27273042329770L, -27273042329773L}, 0L, 0L, ArcDirection.Clockwise, true, true)}, 
        new BoundPair(-27273042329800L, -27273042329802L), new BoundPair(-27273042329801L, -27273042329803L));
        // The kind is set after construction and before GetPaths below, which is the only later
        // use of the geometry in this method.
        geometry.SetKind(CustomKind.Custom);
        // The area's origin comes from bucl and bucm, but its size comes from buci.GetRectangle(),
        // which is read once for the width and again for the height. The rectangle's own X and Y
        // are not used.
        float left = this.bucl;
        float top = this.bucm;
        RectangleF rectangle = this.buci.GetRectangle();
        float width = rectangle.Width;
        rectangle = this.buci.GetRectangle();
        float height = rectangle.Height;
        RectangleF area = new RectangleF(left, top, width, height);
        // The state is captured before smoothing and the transform are changed, and both the early
        // return and the normal end pass it back to RestoreState.
        GraphicsState state = this.buce.Save();
        this.buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
        // One pen, made from the right handle, is created before the loop and shared by every
        // path. Fill brushes are made per path instead, because CreateFillBrush takes the path as
        // an argument.
        LinePen pen = ShapeGeometry.CreatePen(this.buci.GetRightHandle());
        // The area's X, Y, width and height go to GetPaths, which returns an array of paths; an
        // empty array is handled next.
        GraphicsPath[] paths = geometry.GetPaths(area.X, area.Y, area.Width, 
        area.Height);
        int count = paths.Length;
        // With no paths there is nothing to draw, so the saved state is restored and the method
        // returns before the transform below and before DrawOutline.
        if (count == 0)
        {
            this.buce.RestoreState(state);
            return;
        }

        // Matrix(-1, 0, 0, 1, 0, 2Y + H) maps (x, y) to (-x, y + 2Y + H). With area Y = 10 and
        // height 50 the vertical offset is 70. This matrix and the half-turn rotation on the next
        // line stay in effect while the paths are filled and stroked and while base.DrawOutline
        // runs. Keep the two calls in this order, because transforms applied in a different order
        // give a different result.
        this.buce.MultiplyTransform(new Matrix(-1f, 0f, 0f, 1f, 0f, 2f * area.Y + area.Height));
        this.buce.RotateTransform(180f);
        // Paths are handled in array order, and each is filled before it is stroked. A later
        // path's fill is therefore painted over the strokes of earlier paths wherever they
        // overlap.
        for (int index = 0; index < count; index++)
        {
            // The fill is skipped whenever GetLeftHandle().aqmb() returns true, and the handle is
            // fetched again for each path.
            if (!this.buci.GetLeftHandle().aqmb())
            {
                // A new brush is made for each filled path. With three paths, three brushes are
                // created, each used once and then disposed.
                Brush brush = ShapeGeometry.CreateFillBrush(this.buci.GetLeftHandle(), paths[index]);
                this.buce.FillPath(brush, paths[index]);
                brush.Dispose();
            }

            // Stroking does not depend on filling: bera() on the right handle decides it
            // separately. When both checks are true, a path draws nothing, though DrawOutline
            // below still runs.
            if (!this.buci.GetRightHandle().bera())
            {
                this.buce.DrawPath(pen, paths[index]);
            }
        }

        // Runs once after every path has been handled, still under the flipped and rotated
        // transform, and only when GetPaths returned at least one path.
        base.DrawOutline();
        // Hands back the state captured before smoothing and the transform were changed.
        this.buce.RestoreState(state);
    }

    #endregion Methods 
}
