/*
 * Draws a shape from a fixed custom geometry, and computes four anchor points on ellipses
 * inscribed in a rectangle. DrawShape takes five adjustment values from the frame of buci, or uses
 * fixed defaults. It passes them, with a constant table of entries, paths and bounds, to
 * ShapeGeometry3 and asks for GraphicsPath objects sized to the shape's rectangle. It then fills
 * and strokes each path on buce between a saved and a restored state. ComputeArcPoints is static
 * and needs none of that state: it reads up to five adjustments from a geometry argument and
 * places points relative to the container's centre.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Derives from ShapeBase and declares no fields of its own. buci, buce, bucl, bucm and lef() are
/// not declared here, and DrawShape depends on them. ComputeArcPoints uses only its arguments.
/// </summary>
sealed class ArcShapeRenderer : ShapeBase
{

    /// <summary>
    /// Passes context, position and options straight to ShapeBase. Nothing else is set up here, so
    /// DrawShape works only from inherited members.
    /// </summary>
    internal ArcShapeRenderer(RenderContext context, float x, float y, ShapeOptions2 options)
        : base(context, x, y, options)
    {
    }

    /// <summary>
    /// Overrides the base drawing step. The five adjustment values are the only input to the
    /// geometry that can differ between calls; every other argument to ShapeGeometry3 is the same
    /// on each call.
    /// </summary>
    internal override void DrawShape()
    {

        #region 根据给出的adj的数据进行相应的赋值
        // Defaults, used when there is no frame or its buyr list holds fewer than five entries.
        // They reach the Dimension entries below in the same order, adj1Val first.
        long adj1Val = 12500;
        long adj2Val = 1142319;
        long adj3Val = 20457681;
        long adj4Val = 10800000;
        long adj5Val = 12500;
        // Only a non-null frame with five or more buyr entries replaces the defaults, and entries
        // past index 4 are ignored. Both else branches assign the same values already set above,
        // so a null frame and a short list end the same way.
        if (buci.GetFrame() != null)
        {
            // The reads below use indices 0 to 4, so they run only when the list holds at least
            // five entries, and each entry must convert with Convert.ToInt64.
            if (buci.GetFrame().buyr.Count > 4)
            {
                // Each entry is converted on its own. If one can't be converted or is outside the
                // long range, Convert.ToInt64 throws, and DrawShape leaves before anything is
                // drawn or any graphics state is saved.
                adj1Val = Convert.ToInt64(buci.GetFrame().buyr[0]);
                adj2Val = Convert.ToInt64(buci.GetFrame().buyr[1]);
                adj3Val = Convert.ToInt64(buci.GetFrame().buyr[2]);
                adj4Val = Convert.ToInt64(buci.GetFrame().buyr[3]);
                adj5Val = Convert.ToInt64(buci.GetFrame().buyr[4]);
            }
            else
            {
                adj1Val = 12500;
                adj2Val = 1142319;
                adj3Val = 20457681;
                adj4Val = 10800000;
                adj5Val = 12500;
            }
        }
        else
        {
            adj1Val = 12500;
            adj2Val = 1142319;
            adj3Val = 20457681;
            adj4Val = 10800000;
            adj5Val = 12500;
        }
        #endregion

        // Builds the geometry from six arguments in this order. First come five Dimension entries
        // carrying adj1Val to adj5Val under keys from StringTable. Next is a long list of
        // ColorStop entries, each a key, a small integer cast to BorderStyle, three long operands
        // and a flag that is true only on the last four. Then come four ShapePath3 triples and
        // four GradientPoint entries, three of which fill one group of three with long.MaxValue.
        // Last are one PathDefinition, with eight FormulaOperator codes and eighteen long values,
        // and two BoundPair values.
        ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[] { new Dimension(StringTable.xjd(-301429113), adj1Val),
                                                                    new Dimension(StringTable.xjd(-301429015), adj2Val),
                                                                    new Dimension(StringTable.xjd(-301176721), adj3Val),
                                                                    new Dimension(StringTable.xjd(-301176732), adj4Val),
                                                                    new Dimension(StringTable.xjd(-301176751), adj5Val),
                            }, new ColorStop[]{new ColorStop(StringTable.xjd(-300963311), (BorderStyle)0xb, 0, 27273042316905, 25000, false),
                                                            new ColorStop(StringTable.xjd(-300963320), (BorderStyle)0, -27273042329612, 2, 1, false),
                                                            new ColorStop(StringTable.xjd(-300963206), (BorderStyle)0xb, 0, 27273042316901, -27273042329613, false),
                                                            new ColorStop(StringTable.xjd(-300963215), (BorderStyle)0xb, 1, 27273042316903, 21599999, false),
                                                            new ColorStop(StringTable.xjd(-301106273), (BorderStyle)0xb, 0, 27273042316904, 21599999, false),
                                                            new ColorStop(StringTable.xjd(-301423263), (BorderStyle)0, -27273042329604, -27273042329614, 100000, false),
                                                            new ColorStop(StringTable.xjd(-300963219), (BorderStyle)0, -27273042329604, -27273042329612, 100000, false),
                                                            new ColorStop(StringTable.xjd(-300963237), (BorderStyle)0, -27273042329617, 1, 2, false),
                                                            new ColorStop(StringTable.xjd(-300963247), (BorderStyle)1, -27273042329804, -27273042329619, -27273042329618, false),
                                                            new ColorStop(StringTable.xjd(-300963249), (BorderStyle)1, -27273042329805, -27273042329619, -27273042329618, false),
                                                            new ColorStop(StringTable.xjd(-300963259), (BorderStyle)1, -27273042329620, 0, -27273042329617, false),
                                                            new ColorStop(StringTable.xjd(-300962893), (BorderStyle)1, -27273042329621, 0, -27273042329617, false),
                                                            new ColorStop(StringTable.xjd(-300962903), (BorderStyle)1, -27273042329622, -27273042329619, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962905), (BorderStyle)1, -27273042329623, -27273042329619, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962915), (BorderStyle)0x0d, -27273042329624, -27273042329615, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962933), (BorderStyle)7, -27273042329625, -27273042329615, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962943), (BorderStyle)6, -27273042329624, -27273042329627, -27273042329626, false),
                                                            new ColorStop(StringTable.xjd(-300962817), (BorderStyle)0x0C, -27273042329625, -27273042329627, -27273042329626, false),
                                                            new ColorStop(StringTable.xjd(-300962827), (BorderStyle)1, -27273042329606, -27273042329628, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962836), (BorderStyle)1, -27273042329607, -27273042329629, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962853), (BorderStyle)9, -27273042329622, -27273042329623, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962862), (BorderStyle)0, -27273042329628, -27273042329628, 1, false),
                                                            new ColorStop(StringTable.xjd(-300962871), (BorderStyle)0, -27273042329629, -27273042329629, 1, false),
                                                            new ColorStop(StringTable.xjd(-300962880), (BorderStyle)0, -27273042329632, -27273042329632, 1, false),
                                                            new ColorStop(StringTable.xjd(-300963009), (BorderStyle)1, -27273042329633, 0, -27273042329635, false),
                                                            new ColorStop(StringTable.xjd(-300963018), (BorderStyle)1, -27273042329634, 0, -27273042329635, false),
                                                            new ColorStop(StringTable.xjd(-300963027), (BorderStyle)0, -27273042329636, -27273042329637, -27273042329633, false),
                                                            new ColorStop(StringTable.xjd(-300963036), (BorderStyle)0, -27273042329638, 1, -27273042329634, false),
                                                            new ColorStop(StringTable.xjd(-300963053), (BorderStyle)1, 1, 0, -27273042329639, false),
                                                            new ColorStop(StringTable.xjd(-300963062), (BorderStyle)0x0E, -27273042329640, 0, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963071), (BorderStyle)0, -27273042329636, 1, -27273042329628, false),
                                                            new ColorStop(StringTable.xjd(-300962945), (BorderStyle)0, -27273042329642, 1, -27273042329629, false),
                                                            new ColorStop(StringTable.xjd(-300962955), (BorderStyle)2, 1, -27273042329641, -27273042329643, false),
                                                            new ColorStop(StringTable.xjd(-300962973), (BorderStyle)5, 1, -27273042329644, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962983), (BorderStyle)1, -27273042329645, 21600000, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962985), (BorderStyle)3, -27273042329645, -27273042329645, -27273042329646, false),
                                                            new ColorStop(StringTable.xjd(-300962995), (BorderStyle)1, -27273042329647, 0, -27273042329615, false),
                                                            new ColorStop(StringTable.xjd(-300963653), (BorderStyle)1, -27273042329648, 21600000, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963663), (BorderStyle)3, -27273042329648, -27273042329648, -27273042329649, false),
                                                            new ColorStop(StringTable.xjd(-300963665), (BorderStyle)1, -27273042329650, 0, -27273042329806, false),
                                                            new ColorStop(StringTable.xjd(-300963675), (BorderStyle)1, -27273042329650, 0, 21600000, false),
                                                            new ColorStop(StringTable.xjd(-300963693), (BorderStyle)3, -27273042329651, -27273042329652, -27273042329650, false),
                                                            new ColorStop(StringTable.xjd(-300963703), (BorderStyle)4, -27273042329653, 0, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963708), (BorderStyle)0xb, 0, 27273042316902, -27273042329654, false),
                                                            new ColorStop(StringTable.xjd(-300963599), (BorderStyle)1, -27273042329615, -27273042329655, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963603), (BorderStyle)0x0d, -27273042329624, -27273042329656, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963621), (BorderStyle)7, -27273042329625, -27273042329656, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963631), (BorderStyle)6, -27273042329624, -27273042329658, -27273042329657, false),
                                                            new ColorStop(StringTable.xjd(-300963633), (BorderStyle)0x0C, -27273042329625, -27273042329658, -27273042329657, false),
                                                            new ColorStop(StringTable.xjd(-300963643), (BorderStyle)1, -27273042329606, -27273042329659, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963780), (BorderStyle)1, -27273042329607, -27273042329660, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963797), (BorderStyle)0x0d, -27273042329620, -27273042329616, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963807), (BorderStyle)7, -27273042329621, -27273042329616, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963809), (BorderStyle)6, -27273042329620, -27273042329664, -27273042329663, false),
                                                            new ColorStop(StringTable.xjd(-300963819), (BorderStyle)0x0C, -27273042329621, -27273042329664, -27273042329663, false) ,
                                                            new ColorStop(StringTable.xjd(-300963837), (BorderStyle)1, -27273042329606, -27273042329665, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963718), (BorderStyle)1, -27273042329607, -27273042329666, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963727), (BorderStyle)7, -27273042329618, -27273042329656, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963729), (BorderStyle)0x0d, -27273042329618, -27273042329656, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963739), (BorderStyle)1, -27273042329630, -27273042329669, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963748), (BorderStyle)1, -27273042329631, -27273042329670, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963765), (BorderStyle)7, -27273042329618, -27273042329656, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963775), (BorderStyle)0x0d, -27273042329618, -27273042329656, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963393), (BorderStyle)1, -27273042329630, 0, -27273042329673, false),
                                                            new ColorStop(StringTable.xjd(-300963402), (BorderStyle)1, -27273042329631, 0, -27273042329674, false),
                                                            new ColorStop(StringTable.xjd(-300963411), (BorderStyle)1, -27273042329675, 0, -27273042329606, false),
                                                            new ColorStop(StringTable.xjd(-300963429), (BorderStyle)1, -27273042329676, 0, -27273042329607, false),
                                                            new ColorStop(StringTable.xjd(-300963439), (BorderStyle)1, -27273042329671, 0, -27273042329606, false),
                                                            new ColorStop(StringTable.xjd(-300963441), (BorderStyle)1, -27273042329672, 0, -27273042329607, false),
                                                            new ColorStop(StringTable.xjd(-300963451), (BorderStyle)9, -27273042329620, -27273042329621, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963332), (BorderStyle)0, -27273042329677, -27273042329681, -27273042329620, false),
                                                            new ColorStop(StringTable.xjd(-300963350), (BorderStyle)0, -27273042329678, -27273042329681, -27273042329621, false),
                                                            new ColorStop(StringTable.xjd(-300963360), (BorderStyle)0, -27273042329679, -27273042329681, -27273042329620, false),
                                                            new ColorStop(StringTable.xjd(-300963362), (BorderStyle)0, -27273042329680, -27273042329681, -27273042329621, false),
                                                            new ColorStop(StringTable.xjd(-300963372), (BorderStyle)1, -27273042329684, 0, -27273042329682, false),
                                                            new ColorStop(StringTable.xjd(-300963390), (BorderStyle)1, -27273042329685, 0, -27273042329683, false),
                                                            new ColorStop(StringTable.xjd(-300963528), (BorderStyle)0xA, -27273042329686, -27273042329687, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963529), (BorderStyle)0x00, -27273042329682, -27273042329685, 1, false),
                                                            new ColorStop(StringTable.xjd(-300963538), (BorderStyle)0x00, -27273042329684, -27273042329683, 1, false),
                                                            new ColorStop(StringTable.xjd(-301454084), (BorderStyle)1, -27273042329689, 0, -27273042329690, false),
                                                            new ColorStop(StringTable.xjd(-300963547), (BorderStyle)0x00, -27273042329681, -27273042329681, 1, false),
                                                            new ColorStop(StringTable.xjd(-300963556), (BorderStyle)0, -27273042329688, -27273042329688, 1, false),
                                                            new ColorStop(StringTable.xjd(-300963573), (BorderStyle)0x00, -27273042329692, -27273042329693, 1, false),
                                                            new ColorStop(StringTable.xjd(-300963582), (BorderStyle)0x00, -27273042329691, -27273042329691, 1, false),
                                                            new ColorStop(StringTable.xjd(-300963463), (BorderStyle)1, -27273042329694, 0, -27273042329695, false),
                                                            new ColorStop(StringTable.xjd(-300963472), (BorderStyle)8, -27273042329696, 0, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963473), (BorderStyle)0xE, -27273042329697, 0, 0, false),
                                                            new ColorStop(StringTable.xjd(-300963493), (BorderStyle)0, -27273042329687, -1, 1, false),
                                                            new ColorStop(StringTable.xjd(-300963504), (BorderStyle)3, -27273042329699, -1, 1, false),
                                                            new ColorStop(StringTable.xjd(-300963507), (BorderStyle)0, -27273042329700, -27273042329686, 1, false),
                                                            new ColorStop(StringTable.xjd(-300963516), (BorderStyle)0, -27273042329701, -27273042329698, 1, false),
                                                            new ColorStop(StringTable.xjd(-300962126), (BorderStyle)0, -27273042329691, -27273042329687, 1, false),
                                                            new ColorStop(StringTable.xjd(-300962136), (BorderStyle)2, -27273042329703, -27273042329702, -27273042329693, false),
                                                            new ColorStop(StringTable.xjd(-300962139), (BorderStyle)1, -27273042329703, 0, -27273042329702, false),
                                                            new ColorStop(StringTable.xjd(-300962157), (BorderStyle)0, -27273042329705, 1, -27273042329693, false),
                                                            new ColorStop(StringTable.xjd(-300962168), (BorderStyle)4, -27273042329687, 0, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962171), (BorderStyle)0, -27273042329707, -27273042329698, 1, false),
                                                            new ColorStop(StringTable.xjd(-300962061), (BorderStyle)0, -27273042329691, -27273042329686, -1, false),
                                                            new ColorStop(StringTable.xjd(-300962071), (BorderStyle)2, -27273042329709, -27273042329708, -27273042329693, false),
                                                            new ColorStop(StringTable.xjd(-300962074), (BorderStyle)1, -27273042329709, 0, -27273042329708, false),
                                                            new ColorStop(StringTable.xjd(-300962084), (BorderStyle)0, -27273042329711, 1, -27273042329693, false),
                                                            new ColorStop(StringTable.xjd(-300962103), (BorderStyle)1, -27273042329684, 0, -27273042329704, false),
                                                            new ColorStop(StringTable.xjd(-300962105), (BorderStyle)1, -27273042329684, 0, -27273042329706, false),
                                                            new ColorStop(StringTable.xjd(-300962243), (BorderStyle)1, -27273042329685, 0, -27273042329710, false),
                                                            new ColorStop(StringTable.xjd(-300962261), (BorderStyle)1, -27273042329685, 0, -27273042329712, false),
                                                            new ColorStop(StringTable.xjd(-300962271), (BorderStyle)0x0A, -27273042329713, -27273042329715, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962273), (BorderStyle)0x0A, -27273042329714, -27273042329716, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962283), (BorderStyle)1, -27273042329718, 0, -27273042329717, false),
                                                            new ColorStop(StringTable.xjd(-300962301), (BorderStyle)3, -27273042329719, -27273042329704, -27273042329706, false),
                                                            new ColorStop(StringTable.xjd(-300962183), (BorderStyle)3, -27273042329719, -27273042329710, -27273042329712, false),
                                                            new ColorStop(StringTable.xjd(-300962185), (BorderStyle)0, -27273042329720, -27273042329620, -27273042329681, false),
                                                            new ColorStop(StringTable.xjd(-300962196), (BorderStyle)0, -27273042329721, -27273042329621, -27273042329681, false),
                                                            new ColorStop(StringTable.xjd(-300962215), (BorderStyle)1, -27273042329606, -27273042329722, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962224), (BorderStyle)1, -27273042329607, -27273042329723, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962225), (BorderStyle)0, -27273042329677, -27273042329632, -27273042329622, false),
                                                            new ColorStop(StringTable.xjd(-300962235), (BorderStyle)0, -27273042329678, -27273042329632, -27273042329623, false),
                                                            new ColorStop(StringTable.xjd(-300961869), (BorderStyle)0, -27273042329679, -27273042329632, -27273042329622, false),
                                                            new ColorStop(StringTable.xjd(-300961879), (BorderStyle)0, -27273042329680, -27273042329632, -27273042329623, false),
                                                            new ColorStop(StringTable.xjd(-300961881), (BorderStyle)1, -27273042329728, 0, -27273042329726, false),
                                                            new ColorStop(StringTable.xjd(-300961891), (BorderStyle)1, -27273042329729, 0, -27273042329727, false),
                                                            new ColorStop(StringTable.xjd(-300961909), (BorderStyle)0x0A, -27273042329730, -27273042329731, 0, false),
                                                            new ColorStop(StringTable.xjd(-300961918), (BorderStyle)0x00, -27273042329726, -27273042329729, 1, false) ,
                                                            new ColorStop(StringTable.xjd(-300961799), (BorderStyle)0x00, -27273042329728, -27273042329727, 1, false),
                                                            new ColorStop(StringTable.xjd(-300961808), (BorderStyle)1, -27273042329733, 0, -27273042329734, false),
                                                            new ColorStop(StringTable.xjd(-300961809), (BorderStyle)0x00, -27273042329632, -27273042329632, 1, false),
                                                            new ColorStop(StringTable.xjd(-300961818), (BorderStyle)0x00, -27273042329732, -27273042329732, 1, false),
                                                            new ColorStop(StringTable.xjd(-300961827), (BorderStyle)0x00, -27273042329736, -27273042329737, 1, false),
                                                            new ColorStop(StringTable.xjd(-300961836), (BorderStyle)0x00, -27273042329735, -27273042329735, 1, false),
                                                            new ColorStop(StringTable.xjd(-300961853), (BorderStyle)1, -27273042329738, 0, -27273042329739, false),
                                                            new ColorStop(StringTable.xjd(-300961990), (BorderStyle)8, -27273042329740, 0, 0, false),
                                                            new ColorStop(StringTable.xjd(-300961999), (BorderStyle)0xE, -27273042329741, 0, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962003), (BorderStyle)0x00, -27273042329700, -27273042329730, 1, false),
                                                            new ColorStop(StringTable.xjd(-300962012), (BorderStyle)0x00, -27273042329743, -27273042329742, 1, false),
                                                            new ColorStop(StringTable.xjd(-300962030), (BorderStyle)0x00, -27273042329735, -27273042329731, 1, false),
                                                            new ColorStop(StringTable.xjd(-300962040), (BorderStyle)2, -27273042329745, -27273042329744, -27273042329737, false),
                                                            new ColorStop(StringTable.xjd(-300962043), (BorderStyle)1, -27273042329745, 0, -27273042329744, false) ,
                                                            new ColorStop(StringTable.xjd(-300961933), (BorderStyle)0, -27273042329747, 1, -27273042329737, false),
                                                            new ColorStop(StringTable.xjd(-300961944), (BorderStyle)4, -27273042329731, 0, 0, false),
                                                            new ColorStop(StringTable.xjd(-300961947), (BorderStyle)0, -27273042329749, -27273042329742, 1, false),
                                                            new ColorStop(StringTable.xjd(-300961965), (BorderStyle)0, -27273042329735, -27273042329730, -1, false),
                                                            new ColorStop(StringTable.xjd(-300961975), (BorderStyle)2, -27273042329751, -27273042329750, -27273042329737, false),
                                                            new ColorStop(StringTable.xjd(-300961978), (BorderStyle)1, -27273042329751, 0, -27273042329750, false) ,
                                                            new ColorStop(StringTable.xjd(-300962628), (BorderStyle)0, -27273042329753, 1, -27273042329737, false),
                                                            new ColorStop(StringTable.xjd(-300962647), (BorderStyle)1, -27273042329726, 0, -27273042329746, false),
                                                            new ColorStop(StringTable.xjd(-300962649), (BorderStyle)1, -27273042329726, 0, -27273042329748, false),
                                                            new ColorStop(StringTable.xjd(-300962659), (BorderStyle)1, -27273042329727, 0, -27273042329752, false),
                                                            new ColorStop(StringTable.xjd(-300962677), (BorderStyle)1, -27273042329727, 0, -27273042329754, false),
                                                            new ColorStop(StringTable.xjd(-300962687), (BorderStyle)0x0A, -27273042329755, -27273042329757, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962561), (BorderStyle)0x0A, -27273042329756, -27273042329758, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962571), (BorderStyle)1, -27273042329760, 0, -27273042329759, false),
                                                            new ColorStop(StringTable.xjd(-300962589), (BorderStyle)3, -27273042329761, -27273042329746, -27273042329748, false),
                                                            new ColorStop(StringTable.xjd(-300962599), (BorderStyle)3, -27273042329761, -27273042329752, -27273042329754, false),
                                                            new ColorStop(StringTable.xjd(-300962601), (BorderStyle)0, -27273042329762, -27273042329622, -27273042329632, false) ,
                                                            new ColorStop(StringTable.xjd(-300962612), (BorderStyle)0, -27273042329763, -27273042329623, -27273042329632, false),
                                                            new ColorStop(StringTable.xjd(-300962759), (BorderStyle)1, -27273042329606, -27273042329764, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962768), (BorderStyle)1, -27273042329607, -27273042329765, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962769), (BorderStyle)5, -27273042329764, -27273042329765, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962780), (BorderStyle)1, -27273042329768, 21600000, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962799), (BorderStyle)3, -27273042329768, -27273042329768, -27273042329769, false),
                                                            new ColorStop(StringTable.xjd(-300962804), (BorderStyle)1, -27273042329616, 0, -27273042329770, false) ,
                                                            new ColorStop(StringTable.xjd(-300962695), (BorderStyle)1, -27273042329771, 0, 21600000, false),
                                                            new ColorStop(StringTable.xjd(-300962698), (BorderStyle)3, -27273042329771, -27273042329772, -27273042329771, false) ,
                                                            new ColorStop(StringTable.xjd(-300962719), (BorderStyle)1, -27273042329724, 0, -27273042329766, false),
                                                            new ColorStop(StringTable.xjd(-300962728), (BorderStyle)1, -27273042329725, 0, -27273042329767, false),
                                                            new ColorStop(StringTable.xjd(-300962729), (BorderStyle)0x0A, -27273042329774, -27273042329775, 0, false) ,
                                                            new ColorStop(StringTable.xjd(-300962738), (BorderStyle)0, -27273042329776, 1, 2, false),
                                                            new ColorStop(StringTable.xjd(-300962747), (BorderStyle)1, -27273042329777, 0, -27273042329618, false),
                                                            new ColorStop(StringTable.xjd(-300962372), (BorderStyle)3, -27273042329778, -27273042329724, -27273042329671, false),
                                                            new ColorStop(StringTable.xjd(-300962390), (BorderStyle)3, -27273042329778, -27273042329725, -27273042329672, false),
                                                            new ColorStop(StringTable.xjd(-300962400), (BorderStyle)3, -27273042329778, -27273042329766, -27273042329675, false),
                                                            new ColorStop(StringTable.xjd(-300962402), (BorderStyle)3, -27273042329778, -27273042329767, -27273042329676, false) ,
                                                            new ColorStop(StringTable.xjd(-300962412), (BorderStyle)5, -27273042329722, -27273042329723, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962430), (BorderStyle)1, -27273042329783, 21600000, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962312), (BorderStyle)3, -27273042329783, -27273042329783, -27273042329784, false),
                                                            new ColorStop(StringTable.xjd(-300962314), (BorderStyle)1, -27273042329785, 0, -27273042329616, false),
                                                            new ColorStop(StringTable.xjd(-300962324), (BorderStyle)1, -27273042329786, 21600000, 0, false),
                                                            new ColorStop(StringTable.xjd(-301106293), (BorderStyle)3, -27273042329786, -27273042329786, -27273042329787, false),
                                                            new ColorStop(StringTable.xjd(-300962342), (BorderStyle)0x0d, -27273042329624, -27273042329616, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962352), (BorderStyle)7, -27273042329625, -27273042329616, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962354), (BorderStyle)6, -27273042329624, -27273042329790, -27273042329789, false),
                                                            new ColorStop(StringTable.xjd(-300962503), (BorderStyle)0x0C, -27273042329625, -27273042329790, -27273042329789, false) ,
                                                            new ColorStop(StringTable.xjd(-300962508), (BorderStyle)1, -27273042329606, -27273042329730, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962525), (BorderStyle)1, -27273042329607, -27273042329731, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962534), (BorderStyle)1, -27273042329616, 0, -27273042329807, false),
                                                            new ColorStop(StringTable.xjd(-300962543), (BorderStyle)1, -27273042329656, -27273042329807, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962552), (BorderStyle)1, -27273042329656, -27273042329806, 0, false),
                                                            new ColorStop(StringTable.xjd(-301083618), (BorderStyle)7, -27273042329620, 2700000, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962553), (BorderStyle)0x0d, -27273042329621, 2700000, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962435), (BorderStyle)1, -27273042329606, 0, -27273042329798, false),
                                                            new ColorStop(StringTable.xjd(-300962444), (BorderStyle)1, -27273042329606, -27273042329798, 0, false),
                                                            new ColorStop(StringTable.xjd(-301411484), (BorderStyle)1, -27273042329607, 0, -27273042329799, false),
                                                            new ColorStop(StringTable.xjd(-300962461), (BorderStyle)1, -27273042329607, -27273042329799, 0, false),
                                                            new ColorStop(StringTable.xjd(-300962470), (BorderStyle)0, -27273042329602, 1, 2, true),
                                                            new ColorStop(StringTable.xjd(-300962480), (BorderStyle)0, -27273042329603, 1, 2, true),
                                                            new ColorStop(StringTable.xjd(-300962482), (BorderStyle)0, -27273042329601, 1, 2, true),
                                                            new ColorStop(StringTable.xjd(-300962492), (BorderStyle)0, -27273042329601, 1, 4, true)}, new ShapePath3[]{new ShapePath3(-27273042329793, -27273042329794, -27273042329795),
                            new ShapePath3(-27273042329779, -27273042329780, -27273042329656),
                            new ShapePath3(-27273042329661, -27273042329662, -27273042329796),
                            new ShapePath3(-27273042329781, -27273042329782, -27273042329797)

                            }, new GradientPoint[] { new GradientPoint(true, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316902, 0, -27273042329654, -27273042329661, -27273042329662),
                                                              new GradientPoint(true, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316904, 0, 21599999, -27273042329667, -27273042329668),
                                                            new GradientPoint(true, 27273042316901, 0, -27273042329613, 27273042316903, 0, 21599999, -27273042329724, -27273042329725),
                                                             new GradientPoint(true, 27273042316905, 0,25000, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329675, -27273042329676) }, new PathDefinition[]{   new PathDefinition(new FormulaOperator[]{   (FormulaOperator)1,
                                (FormulaOperator)3,
                                (FormulaOperator)2,
                                (FormulaOperator)2,
                                (FormulaOperator)2,
                                (FormulaOperator)2,
                                (FormulaOperator)3,
                                (FormulaOperator)0
                                }, new long[]{   -27273042329667,
                                -27273042329668,
                                -27273042329620,
                                -27273042329621,
                                -27273042329616,
                                -27273042329788,
                                -27273042329779,
                                -27273042329780,
                                -27273042329661,
                                -27273042329662,
                                -27273042329781,
                                -27273042329782,
                                -27273042329766,
                                -27273042329767,
                                -27273042329622,
                                -27273042329623,
                                -27273042329770,
                                -27273042329773} , 0, 0, (ArcDirection)1, true, true) }, new BoundPair(-27273042329800, -27273042329802), new BoundPair(-27273042329801, -27273042329803));
        // SetKind is called once, before any path is requested from the geometry.
        geometry.SetKind(CustomKind.Custom);
        // Only the width and height of buci's rectangle are used; its X and Y are replaced on the
        // next line.
        RectangleF rc1 = buci.GetRectangle();
        // The drawing rectangle takes its origin from bucl and bucm and its size from rc1. For
        // example, bucl 10, bucm 20 and a 200 by 100 rectangle give rc spanning x 10 to 210 and y
        // 20 to 120.
        RectangleF rc = new RectangleF(bucl, bucm, rc1.Width, rc1.Height);


        // The state is saved before smoothing is changed, so RestoreState at the end can return
        // buce to its settings on entry, smoothing mode included.
        System.Drawing.Drawing2D.GraphicsState gs = buce.Save();
        // Anti-aliasing covers every fill and stroke in the loop and also lef(), since all of them
        // run before the state is restored.
        buce.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);// 设置为反锯齿
        // One pen, built from buci's right handle, is shared by all paths. It is created even when
        // bera() later turns stroking off.
        LinePen aspen = ShapeGeometry.CreatePen(buci.GetRightHandle());
        // Paths are requested in the coordinates of rc, so they are placed at the bucl and bucm
        // origin with the rectangle's width and height.
        GraphicsPath[] paths = geometry.GetPaths(rc.X, rc.Y, rc.Width, rc.Height);
        int count = paths.Length ;
        // With no paths there is nothing to fill or stroke, and the method returns here.
        if (count == 0) return;
        // Each path is filled first and stroked second, so the outline is painted over the edge of
        // its own fill rather than under it.
        for (int i = 0; i < count; i++)
        {
            // aqmb() on the left handle decides whether filling is skipped. When it returns true,
            // no brush is made for any path.
            if (!buci.GetLeftHandle().aqmb())
            {
                // A new brush is built for each path, since CreateFillBrush takes the path itself
                // as an argument.
                var brush = ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), paths[i]);
                buce.FillPath(brush, paths[i]);
                // Disposing right after FillPath releases each brush before the next is created,
                // so only one exists at a time.
                brush.Dispose();
            }
            // bera() on the right handle turns stroking off the same way aqmb() turns filling off.
            // The two checks are independent, so a path can be filled only, stroked only, both or
            // neither.
            if (!buci.GetRightHandle().bera())
            {
                buce.DrawPath(aspen, paths[i]);
            }
        }

        // lef() runs after all paths are drawn and before the state is restored, so it still runs
        // under the anti-aliased settings made above.
        base.lef();
        // Returns buce to the state saved before smoothing was changed.
        buce.RestoreState(gs); //重置为原来的环境
    }

    /// <summary>
    /// Returns four points derived from the container and the adjustment values. Index 0 lies on an
    /// ellipse shrunk by AdjVal5, at the angle from AdjVal4. Index 1 lies on the ellipse that fills
    /// the container, at the angle from AdjVal3. Index 2 is offset from index 1 by amounts scaled
    /// by AdjVal1, and index 3 is measured in from the right and bottom edges. It keeps no state
    /// and reads no instance member.
    /// </summary>
    internal static System.Drawing.PointF[] ComputeArcPoints(RectangleF container, Aspose.Cells.Drawing.Geometry geometry)
    {

        // geoR and geoB are the right and bottom edges. For a container at (10, 20) sized 200 by
        // 100 they are 210 and 120.
        float geoX = container.X;
        float geoY = container.Y;
        float geoR = container.X + container.Width;
        float geoB = container.Y + container.Height;
        // 中心点的坐标
        float hc, vc, height, width,short_edge;
        // hc and vc are the centre, 110 and 70 for that container. Every ellipse point below is
        // placed relative to them.
        hc = geoX + container.Width / 2;
        vc = geoY + container.Height / 2;
        width = container.Width;
        height = container.Height;
        // short_edge scales the length adjustments, so a wide and a tall container with the same
        // short side get the same offsets. For 200 by 100 it is 100.
        short_edge = Math.Min(width, height);



        // Defaults, used when geometry is null or has fewer than five adjustments. AdjVal1 and
        // AdjVal5 are one eighth of the short edge, 12.5 for a short edge of 100. AdjVal2, AdjVal3
        // and AdjVal4 are fixed numbers used as they stand; AdjVal3 and AdjVal4 later feed both
        // the angle conversion and the 180 tests.
        float AdjVal1 = short_edge * 0.125f;
        float AdjVal2 = (float)11.42319;
        float AdjVal3 = (float)340.96133;
        float AdjVal4 = (float)180.00;
        float AdjVal5 = short_edge * 0.125f;
        // A null geometry keeps all five defaults and raises no exception.
        if (geometry != null)
        {
            #region
            //判断是否存在调整值
            if (geometry.ShapeAdjustValues.Count > 4)
            {
                // Value is taken as a fraction of the short edge. Indices 0 to 4 are read only
                // when all five exist.
                AdjVal1 = short_edge *  (float)geometry.ShapeAdjustValues[0].Value;
                // AdjVal2 is taken as the raw Value, with no short-edge scaling, unlike AdjVal1
                // and AdjVal5.
                AdjVal2 = (float)geometry.ShapeAdjustValues[1].Value;
                // celi() results are divided by 60000 to give the units compared against 180
                // below. A celi() of 10800000 gives 180, and 5400000 gives 90.
                AdjVal3 = (float)geometry.ShapeAdjustValues[2].celi() / 60000.0f;
                AdjVal4 = (float)geometry.ShapeAdjustValues[3].celi() / 60000.0f;
                // AdjVal5 is scaled like AdjVal1: a Value of 0.125 on a short edge of 100 gives
                // 12.5.
                AdjVal5 = short_edge * (float)geometry.ShapeAdjustValues[4].Value;
            }
            #endregion 
        }
        // avmr's results go to Math.Tan and Math.Cos, which take radians. AdjVal3 and AdjVal4 stay
        // in their own units for the 180 comparisons below.
        float pAngle = (float)AngleConverter2.avmr(AdjVal4);
        float pAngle2 = (float)AngleConverter2.avmr(AdjVal3);

        // halfA and halfB are the semi-axes of the inner ellipse, the container's half-size less
        // AdjVal5. For 200 by 100 with AdjVal5 at 12.5 they are 87.5 and 37.5, so A2 and B2 are
        // 7656.25 and 1406.25.
        float halfA = width / 2 - AdjVal5;
        float halfB = height / 2 - AdjVal5;
        float A2 = halfA * halfA;
        float B2 = halfB * halfB;
        // Eps2_1 and Eps2_2 are the squared semi-axes of the ellipse that touches all four
        // container sides: 10000 and 2500 for a 200 by 100 container.
        float Eps2_1 = width * width / 4;
        float Eps2_2 = height * height / 4;
        float a1; float intercept;

        // Will hold the absolute cosine of the second angle. It is set after pointf1 is placed and
        // is used only for pointf2's X offset.
        float compVal;

        // tan(x)
        float tangent = (float)(Math.Tan(pAngle));

        // This is the squared horizontal distance from the centre to where a ray at pAngle meets
        // the inner ellipse. Putting y = x·tan into x²/A2 + y²/B2 = 1 gives x² = A2·B2 / (B2 +
        // A2·tan²). With tan 0 it reduces to A2, halfA from the centre. With tan 1 it is
        // 7656.25·1406.25 / 9062.5 ≈ 1188.0, about 34.5 across.
        intercept = (float)((A2 * B2) / (B2 + A2 * tangent * tangent));
        PointF pointf0 = new PointF(0, 0);
        // The square root gives only a magnitude, so the sign of cos(pAngle) picks the side of hc.
        // A cosine of exactly 0 counts as negative.
        pointf0.X = (hc + ((Math.Cos(pAngle) > 0 ? (float)1.0 : (float)-1.0) * (float)(Math.Sqrt((double)intercept))));
        // Y is the horizontal distance times the absolute tangent. It is added to vc when AdjVal4
        // is below 180 and subtracted otherwise, so the sign of sin plays no part. In the tan 1
        // case, with vc 70 and AdjVal4 under 180, Y is about 104.5.
        pointf0.Y = (vc + ((AdjVal4 < 180 ? (float)1.0 : (float)-1.0) * ((float)(Math.Sqrt((double)intercept)) * Math.Abs(tangent))));


        // The same construction is repeated for the second angle, now on the ellipse that fills
        // the container.
        a1 = (float)(Math.Tan(pAngle2));
        // With a1 of 0 this reduces to Eps2_1, 10000 for the 200 by 100 case, so pointf1 sits 100
        // from hc, on the container's left or right side.
        intercept = (float)((Eps2_1 * Eps2_2) / (Eps2_2 + Eps2_1 * a1 * a1));
        PointF pointf1 = new PointF(0, 0);

        // Side and half-plane are chosen as for pointf0, here from cos(pAngle2) and whether
        // AdjVal3 is below 180.
        pointf1.X = (hc + ((Math.Cos(pAngle2) > 0 ? 1 : -1) * (float)(Math.Sqrt((double)intercept))));
        pointf1.Y = (vc + ((AdjVal3 < 180 ? 1 : -1) * ((float)(Math.Sqrt((double)intercept)) * Math.Abs(a1))));
        // 求位控制点2的坐标
        compVal = (float)Math.Abs(Math.Cos(pAngle2));

        PointF pointf2 = new PointF(0, 0);
        // pointf2 reuses pointf1's intercept and signs. X moves further from the centre by AdjVal1
        // times the absolute cosine; with a distance of 100, AdjVal1 at 12.5 and a cosine of ±1, X
        // sits 112.5 from hc.
        pointf2.X = (hc + ((Math.Cos(pAngle2) > 0 ? 1 : -1) * ((float)(Math.Sqrt((double)intercept)) + AdjVal1 * compVal)));
        // Y takes the horizontal distance less half of AdjVal1, then multiplies by the absolute
        // tangent. With a tangent of 0, pointf2 stays level with vc.
        pointf2.Y = (vc + ((AdjVal3 < 180 ? 1 : -1) * ((float)(Math.Sqrt((double)intercept)) - AdjVal1 / 2) * Math.Abs(a1)));



        PointF pointfFirst = new PointF(0, 0);
        // X sits AdjVal2 left of the right edge. With geoR at 210 and the default AdjVal2, it is
        // about 198.58.
        pointfFirst.X = geoR - AdjVal2;
        pointfFirst.Y = geoB - AdjVal3;

        // The four points carry no labels, so their position in the array is the only way to tell
        // them apart.
        PointF[] pointfs = {pointf0,
                             pointf1,
                             pointf2,
                             pointfFirst};
        return pointfs;

    }
}
