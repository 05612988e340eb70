/*
 * Computes geometry for drawing shapes, with three separate jobs. It looks up arrow-cap sizes in
 * fixed tables by kind, length, height class and the band that settings.berj() falls in. It reads
 * sizes back from existing cap objects. It builds the six GraphicsPath pieces of a curved ribbon.
 * The ribbon builder lays one symmetric cubic curve across the shape's rectangle, moves copies of
 * it up or down to form the other edges, and cuts pieces out with SplitBezier and CubicValue,
 * which rest on LerpValue and QuadraticValue. TryIntersectLines and GetCombinationCode are
 * standalone helpers; every member is static and no state is shared.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;

internal partial struct ShapeGeometry
{
    /// <summary>
    /// Returns a cap width and height from hand-set tables. The outer branch picks a band by
    /// settings.berj(): at most 0.5, at most 1, below 2, or 2 and above. Inside it, length picks
    /// the width and heightKind picks the height, each switched on kind. A length or heightKind not
    /// named in a test falls to the last branch. In the lower three bands the values are fixed; in
    /// the top band they grow with the rounded berj() value and are then divided by it.
    /// </summary>
    internal static SizeF GetArrowCapSize(ArrowKind kind, ArrowLengthSize length, ArrowHeightKind heightKind, LineEndSettings settings)
    {
        // Both stay 0 unless a case assigns them, so a kind that no case names yields 0 for that
        // value in the lower three bands.
        float width = 0f;
        float height = 0f;
        // The bands are tested in order with berj() called again at each test, so exactly 0.5
        // lands in this band and exactly 1 in the next.
        if (settings.berj() <= 0.5)
        {
            if (length == ArrowLengthSize.Normal)
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        width = 2.5f;
                        break;
                    case ArrowKind.Large:
                        width = 4f;
                        break;
                    case ArrowKind.Maximum:
                        width = 24f;
                        break;
                    case ArrowKind.Medium:
                        width = 4f;
                        break;
                    case ArrowKind.Small:
                        width = 4f;
                        break;
                }
            }
            else if (length == ArrowLengthSize.Short)
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        width = 4f;
                        break;
                    case ArrowKind.Large:
                        width = 4f;
                        break;
                    case ArrowKind.Maximum:
                        width = 24f;
                        break;
                    case ArrowKind.Medium:
                        width = 4f;
                        break;
                    case ArrowKind.Small:
                        width = 4f;
                        break;
                }
            }
            else
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        width = 4f;
                        break;
                    case ArrowKind.Large:
                        width = 4f;
                        break;
                    case ArrowKind.Maximum:
                        width = 24f;
                        break;
                    case ArrowKind.Medium:
                        width = 4f;
                        break;
                    case ArrowKind.Small:
                        width = 4f;
                        break;
                }
            }
            // In this band heights are 4 for most kinds on Narrow and Tall and 6 on the third
            // class; Minimum is 3 on Narrow, and Maximum is far larger at 24 or 30.
            if (heightKind == ArrowHeightKind.Narrow)
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        height = 3f;
                        break;
                    case ArrowKind.Large:
                        height = 4f;
                        break;
                    case ArrowKind.Maximum:
                        height = 24f;
                        break;
                    case ArrowKind.Medium:
                        height = 4f;
                        break;
                    case ArrowKind.Small:
                        height = 4f;
                        break;
                }
            }
            else if (heightKind == ArrowHeightKind.Tall)
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        height = 4f;
                        break;
                    case ArrowKind.Large:
                        height = 4f;
                        break;
                    case ArrowKind.Maximum:
                        height = 30f;
                        break;
                    case ArrowKind.Medium:
                        height = 4f;
                        break;
                    case ArrowKind.Small:
                        height = 4f;
                        break;
                }
            }
            else
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        height = 6f;
                        break;
                    case ArrowKind.Large:
                        height = 6f;
                        break;
                    case ArrowKind.Maximum:
                        height = 30f;
                        break;
                    case ArrowKind.Medium:
                        height = 6f;
                        break;
                    case ArrowKind.Small:
                        height = 6f;
                        break;
                }
            }
        }
        else if (settings.berj() <= 1f)
        {
            // Unlike the lowest band, Maximum's width grows with length here (6, 8, 12), and the
            // third length also raises Large and Medium to 10.
            if (length == ArrowLengthSize.Normal)
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        width = 2.5f;
                        break;
                    case ArrowKind.Large:
                        width = 4f;
                        break;
                    case ArrowKind.Maximum:
                        width = 6f;
                        break;
                    case ArrowKind.Medium:
                        width = 4f;
                        break;
                    case ArrowKind.Small:
                        width = 4f;
                        break;
                }
            }
            else if (length == ArrowLengthSize.Short)
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        width = 4f;
                        break;
                    case ArrowKind.Large:
                        width = 4f;
                        break;
                    case ArrowKind.Maximum:
                        width = 8f;
                        break;
                    case ArrowKind.Medium:
                        width = 4f;
                        break;
                    case ArrowKind.Small:
                        width = 4f;
                        break;
                }
            }
            else
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        width = 4f;
                        break;
                    case ArrowKind.Large:
                        width = 10f;
                        break;
                    case ArrowKind.Maximum:
                        width = 12f;
                        break;
                    case ArrowKind.Medium:
                        width = 10f;
                        break;
                    case ArrowKind.Small:
                        width = 4f;
                        break;
                }
            }
            // On the third height class Large, Medium and Maximum equal their widths for the third
            // length (10, 10, 12), while Minimum and Small get 6.
            if (heightKind == ArrowHeightKind.Narrow)
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        height = 3f;
                        break;
                    case ArrowKind.Large:
                        height = 4f;
                        break;
                    case ArrowKind.Maximum:
                        height = 6f;
                        break;
                    case ArrowKind.Medium:
                        height = 4f;
                        break;
                    case ArrowKind.Small:
                        height = 4f;
                        break;
                }
            }
            else if (heightKind == ArrowHeightKind.Tall)
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        height = 4f;
                        break;
                    case ArrowKind.Large:
                        height = 4f;
                        break;
                    case ArrowKind.Maximum:
                        height = 10f;
                        break;
                    case ArrowKind.Medium:
                        height = 4f;
                        break;
                    case ArrowKind.Small:
                        height = 4f;
                        break;
                }
            }
            else
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        height = 6f;
                        break;
                    case ArrowKind.Large:
                        height = 10f;
                        break;
                    case ArrowKind.Maximum:
                        height = 12f;
                        break;
                    case ArrowKind.Medium:
                        height = 10f;
                        break;
                    case ArrowKind.Small:
                        height = 6f;
                        break;
                }
            }
        }
        else if (settings.berj() < 2f)
        {
            // Widths here barely depend on length: only Minimum changes, from 2.5 on Normal to 4
            // otherwise, and Maximum stays at 6 throughout.
            if (length == ArrowLengthSize.Normal)
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        width = 2.5f;
                        break;
                    case ArrowKind.Large:
                        width = 4f;
                        break;
                    case ArrowKind.Maximum:
                        width = 6f;
                        break;
                    case ArrowKind.Medium:
                        width = 4f;
                        break;
                    case ArrowKind.Small:
                        width = 4f;
                        break;
                }
            }
            else if (length == ArrowLengthSize.Short)
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        width = 4f;
                        break;
                    case ArrowKind.Large:
                        width = 4f;
                        break;
                    case ArrowKind.Maximum:
                        width = 6f;
                        break;
                    case ArrowKind.Medium:
                        width = 4f;
                        break;
                    case ArrowKind.Small:
                        width = 4f;
                        break;
                }
            }
            else
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        width = 4f;
                        break;
                    case ArrowKind.Large:
                        width = 4f;
                        break;
                    case ArrowKind.Maximum:
                        width = 6f;
                        break;
                    case ArrowKind.Medium:
                        width = 4f;
                        break;
                    case ArrowKind.Small:
                        width = 4f;
                        break;
                }
            }
            // Maximum is 8 on every height class in this band, and Tall also raises Large to 8.
            if (heightKind == ArrowHeightKind.Narrow)
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        height = 3f;
                        break;
                    case ArrowKind.Large:
                        height = 4f;
                        break;
                    case ArrowKind.Maximum:
                        height = 8f;
                        break;
                    case ArrowKind.Medium:
                        height = 4f;
                        break;
                    case ArrowKind.Small:
                        height = 4f;
                        break;
                }
            }
            else if (heightKind == ArrowHeightKind.Tall)
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        height = 4f;
                        break;
                    case ArrowKind.Large:
                        height = 8f;
                        break;
                    case ArrowKind.Maximum:
                        height = 8f;
                        break;
                    case ArrowKind.Medium:
                        height = 4f;
                        break;
                    case ArrowKind.Small:
                        height = 4f;
                        break;
                }
            }
            else
            {
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        height = 6f;
                        break;
                    case ArrowKind.Large:
                        height = 6f;
                        break;
                    case ArrowKind.Maximum:
                        height = 8f;
                        break;
                    case ArrowKind.Medium:
                        height = 6f;
                        break;
                    case ArrowKind.Small:
                        height = 6f;
                        break;
                }
            }
        }
        else
        {
            // Adding 0.5 before the int cast rounds to the nearest whole number with halves going
            // up, so 3.4 gives 3 and 3.5 gives 4. This branch is reached only when berj() is 2 or
            // more, so the result starts at 2 and roundedWidth - 2 starts at index 0.
            int roundedWidth = (int)(settings.berj() + 0.5f);
            // Set only by kind-specific cases. Once any width or height case sets it, both width
            // and height are divided by roundedWidth at the end, including a default value that no
            // case changed.
            bool scaled = false;
            if (length == ArrowLengthSize.Normal)
            {
                // Default for kinds with no case here (Large, Medium, Small). It stays 3 unless a
                // height case sets scaled, in which case it is divided as well.
                width = 3f;
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        scaled = true;
                        // The first test is implied by the second, so this only checks that the
                        // index falls inside the 15-entry table. Example: roundedWidth 3 gives
                        // index 1 and width 7, later divided by 3.
                        if (roundedWidth - 2 < 32 && 15 > roundedWidth - 2)
                        {
                            int[] minimumWidths = new int[15]
                            {
                                6,
                                7,
                                8,
                                11,
                                12,
                                15,
                                16,
                                17,
                                20,
                                21,
                                24,
                                27,
                                28,
                                30,
                                32
                            };
                            width = minimumWidths[roundedWidth - 2];
                        }
                        else
                        {
                            // Past the table the width grows by 2 per step, continuing from the
                            // last entry, 32 at index 14. Example: roundedWidth 20 gives 32 + 2 *
                            // 4 = 40, which scaling turns into 2.
                            width = 32 + 2 * (roundedWidth - 2 - 14);
                        }
                        break;
                    case ArrowKind.Maximum:
                        scaled = true;
                        if (roundedWidth - 2 < 56 && 15 > roundedWidth - 2)
                        {
                            int[] maximumWidths = new int[15]
                            {
                                9,
                                11,
                                14,
                                18,
                                22,
                                24,
                                28,
                                32,
                                35,
                                39,
                                42,
                                45,
                                48,
                                53,
                                56
                            };
                            width = maximumWidths[roundedWidth - 2];
                        }
                        else
                        {
                            // Same continuation as for Minimum but at 4 per step from the last
                            // entry, 56: roundedWidth 18 gives 56 + 4 * 2 = 64.
                            width = 56 + 4 * (roundedWidth - 2 - 14);
                        }
                        break;
                }
            }
            else if (length == ArrowLengthSize.Short)
            {
                width = 3f;
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        scaled = true;
                        // Value 2 is a fixed special case. Above it, odd and even values use
                        // separate linear rules that climb 6 per two steps, so 3 gives 10, 4 gives
                        // 12 and 5 gives 16.
                        switch (roundedWidth)
                        {
                            case 2:
                                width = 9f;
                                break;
                            default:
                                switch (roundedWidth % 2)
                                {
                                    case 1:
                                        // For odd roundedWidth, 6 * (roundedWidth - 3) is even, so
                                        // the integer division loses nothing: 7 gives 10 + 12 =
                                        // 22.
                                        width = 10 + 6 * (roundedWidth - 3) / 2;
                                        break;
                                    default:
                                        // Even values: 6 gives 12 + 6 = 18.
                                        width = 12 + 6 * (roundedWidth - 4) / 2;
                                        break;
                                }
                                break;
                        }
                        break;
                    case ArrowKind.Large:
                        scaled = true;
                        // Only 2 can be below 3 here. From 3 the width is 9 and each step adds 3,
                        // so 5 gives 15; Medium below uses the same rule.
                        if (roundedWidth < 3)
                        {
                            width = 8f;
                        }
                        else
                        {
                            width = 9 + 3 * (roundedWidth - 3);
                        }
                        break;
                    case ArrowKind.Maximum:
                        scaled = true;
                        // roundedWidth 2 gives 12; from 3 up it is 14 plus 4 per step, so 4 gives
                        // 18.
                        if (2 == roundedWidth)
                        {
                            width = 12f;
                        }
                        else
                        {
                            width = 14 + 4 * (roundedWidth - 3);
                        }
                        break;
                    case ArrowKind.Medium:
                        scaled = true;
                        if (roundedWidth < 3)
                        {
                            width = 8f;
                        }
                        else
                        {
                            width = 9 + 3 * (roundedWidth - 3);
                        }
                        break;
                }
            }
            else
            {
                // Larger default than for the other lengths; as above, it stays 5 unless some case
                // sets scaled.
                width = 5f;
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        scaled = true;
                        // The break inside the if leaves the switch at once, so the rule below
                        // applies only from 3 up.
                        if (2 == roundedWidth)
                        {
                            width = 14f;
                            break;
                        }
                        // After the final division this is a constant 5 for every value above 2,
                        // while 2 gives 14 / 2 = 7.
                        width = 5 * roundedWidth;
                        break;
                    case ArrowKind.Maximum:
                        scaled = true;
                        if (2 == roundedWidth)
                        {
                            width = 16f;
                            break;
                        }
                        // Likewise a constant 6 after scaling, against 16 / 2 = 8 for roundedWidth
                        // 2.
                        width = 6 * roundedWidth;
                        break;
                }
            }
            if (heightKind == ArrowHeightKind.Narrow)
            {
                height = 2f;
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        scaled = true;
                        // Grows by 2 per step from 6 at roundedWidth 2, so 4 gives 10, which
                        // scaling turns into 2.5.
                        height = 6 + 2 * (roundedWidth - 2);
                        break;
                    case ArrowKind.Maximum:
                        scaled = true;
                        int heightIndex = roundedWidth - 2;
                        int[] maximumHeights = new int[17]
                        {
                            8,
                            10,
                            12,
                            16,
                            18,
                            22,
                            26,
                            28,
                            32,
                            34,
                            38,
                            40,
                            42,
                            46,
                            50,
                            52,
                            56
                        };
                        // Indexes within the 17 entries read the table. Beyond it the height adds
                        // 4 per step from the last entry, 56 at index 16, so index 18 gives 64.
                        if (maximumHeights.Length > heightIndex)
                        {
                            height = maximumHeights[heightIndex];
                        }
                        else
                        {
                            height = maximumHeights[maximumHeights.Length - 1] + 4 * (heightIndex - 16);
                        }
                        break;
                }
            }
            else if (heightKind == ArrowHeightKind.Tall)
            {
                height = 3f;
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        scaled = true;
                        switch (roundedWidth)
                        {
                            case 2:
                                height = 8f;
                                break;
                            default:
                                switch (roundedWidth % 2)
                                {
                                    case 1:
                                        height = 8;
                                        // This odd case is worked in float, unlike the integer
                                        // rules beside it. The value matches an integer rule
                                        // because 6 * (roundedWidth - 3) is even for odd values.
                                        // Example: 5 gives 8 + 6 = 14.
                                        height = height + 6f * (roundedWidth - 3) / 2f;
                                        break;
                                    default:
                                        height = 12 + 6 * (roundedWidth - 4) / 2;
                                        break;
                                }
                                break;
                        }
                        break;
                    case ArrowKind.Large:
                        scaled = true;
                        if (roundedWidth < 3)
                        {
                            height = 8f;
                        }
                        else
                        {
                            height = 9 + 3 * (roundedWidth - 3);
                        }
                        break;
                    case ArrowKind.Maximum:
                        scaled = true;
                        // Starts at 10 for roundedWidth 2 and adds 4 per step, so 4 gives 18.
                        height = 10 + 4 * (roundedWidth - 2);
                        break;
                    case ArrowKind.Medium:
                        scaled = true;
                        if (roundedWidth < 3)
                        {
                            height = 8f;
                        }
                        else
                        {
                            height = 9 + 3 * (roundedWidth - 3);
                        }
                        break;
                }
            }
            else
            {
                height = 5f;
                switch (kind)
                {
                    case ArrowKind.Minimum:
                        scaled = true;
                        if (2 == roundedWidth)
                        {
                            // 13 at roundedWidth 2, else 5 per unit, which becomes a constant 5
                            // once scaled.
                            height = 13f;
                            break;
                        }
                        height = 5 * roundedWidth;
                        break;
                    case ArrowKind.Maximum:
                        scaled = true;
                        if (2 == roundedWidth)
                        {
                            height = 15f;
                            break;
                        }
                        height = 6 * roundedWidth;
                        break;
                }
            }
            // Divides both values by the rounded number. Example: Minimum with Normal length and
            // Narrow height at roundedWidth 3 gives width 7 and height 6 + 2 = 8, returned as
            // about 2.33 by 2.67.
            if (scaled)
            {
                width /= roundedWidth;
                height /= roundedWidth;
            }
        }
        return new SizeF(width, height);
    }

    /// <summary>
    /// Reads a size from a cap. An AdjustableArrowCap gives its own Width and Height, and an
    /// ArrowCap gives the bounds of what bjub() returns. AdjustableArrowCap is tested first. Any
    /// other cap, or null, passes both as-casts as null and returns an empty size.
    /// </summary>
    internal static SizeF GetCapSize(CustomLineCap cap)
    {
        SizeF result = default(SizeF);
        AdjustableArrowCap adjustableArrowCap = cap as AdjustableArrowCap;
        ArrowCap arrowCap = cap as ArrowCap;
        if (adjustableArrowCap != null)
        {
            result.Width = adjustableArrowCap.Width;
            result.Height = adjustableArrowCap.Height;
        }
        else if (arrowCap != null)
        {
            // bjub() is called once per dimension, and each read takes the bounds of the value it
            // returns.
            result.Width = arrowCap.bjub().GetBounds().Width;
            result.Height = arrowCap.bjub().GetBounds().Height;
        }
        return result;
    }

    /// <summary>
    /// When cejk() is Normal, ceio(true) is returned as is and vertical is ignored. Otherwise the
    /// result is the difference of two ceis() members picked by vertical, less 1 when above 1. So
    /// 1.75 becomes 0.75 and 0.4 stays, while 2.5 becomes only 1.5 because the 1 is taken off once.
    /// </summary>
    internal static double GetShapeAdjustment(Aspose.Cells.Drawing.Shape shape, bool vertical)
    {
        if (shape.cejk() == TextRotationType.Normal)
        {
            return shape.ceio(true);
        }
        double span = 0.0;
        span = ((!vertical) ? (shape.ceis().bcus() - shape.ceis().bcum()) : (shape.ceis().bcuv() - shape.ceis().bcup()));
        if (span > 1.0)
        {
            span -= 1.0;
        }
        return span;
    }

    /// <summary>
    /// Builds a curved ribbon as six new GraphicsPath objects, in the fixed order cap, band, right
    /// ear, left ear, right fold, left fold. Any caller that reads the array by index depends on
    /// this order, and the caller owns the IDisposable paths. Every edge comes from one symmetric
    /// cubic across the shape's rectangle, moved by offsets taken from three adjust values. With
    /// closeFigures false, the ears lack their closing edge and the folds their curved side.
    /// </summary>
    internal static GraphicsPath[] BuildRibbonPaths(ShapeObject shape, bool closeFigures)
    {
        // Adjust values are in 1/100000 of the shape size, so 25000 means a quarter of the height.
        // The three defaults give a thickness of 0.25 h, a centre width of 0.5 w and a curve depth
        // of 0.125 h.
        float scale = 100000f;
        float left = shape.GetRectangle().X;
        float top = shape.GetRectangle().Y;
        float width = shape.GetRectangle().Width;
        float height = shape.GetRectangle().Height;
        long thicknessAdjust = 25000L;
        long centerAdjust = 50000L;
        long curveAdjust = 12500L;
        // Reads indexes 0..2 once the list holds at least three values; shorter lists keep the
        // defaults.
        if (shape.GetFrame() != null && shape.GetFrame().buyr.Count > 2)
        {
            thicknessAdjust = Convert.ToInt64(shape.GetFrame().buyr[0]);
            centerAdjust = Convert.ToInt64(shape.GetFrame().buyr[1]);
            curveAdjust = Convert.ToInt64(shape.GetFrame().buyr[2]);
            // Only this value is capped, at 75000, which is three quarters of the width; the other
            // two are used as read.
            if (centerAdjust > 75000L)
            {
                centerAdjust = 75000L;
            }
        }
        float thickness = thicknessAdjust / scale * height;
        float centerWidth = centerAdjust / scale * width;
        float curveDepth = curveAdjust / scale * height;
        // Ear placement uses a fixed quarter of the width, independent of the adjust values. gap
        // is the height left after the thickness, 0.75 h by default.
        float earWidth = width * 0.25f;
        float gap = height - thickness;
        // Any shape type other than CurvedUpRibbon is built downward.
        bool isDown = shape.GetAutoShapeType() != AutoShapeType.CurvedUpRibbon;

        // For the up ribbon the curve's ends sit curveDepth below the top and its middle touches
        // the top. For the down ribbon the ends sit curveDepth above the bottom and the middle
        // touches the bottom.
        float baseOffset = curveDepth;
        float midOffset = 0f;
        if (isDown)
        {
            baseOffset = height - curveDepth;
            midOffset = height;
        }
        PointF curveStart = new PointF(left, top + baseOffset);
        PointF curveEnd = new PointF(left + width, top + baseOffset);
        PointF curveMid = new PointF(left + width / 2f, top + midOffset);
        // Both controls share this Y so the curve passes through curveMid at t = 0.5. There a
        // cubic equals (p0 + 3 p1 + 3 p2 + p3) / 8, and with p1 = p2 = c, solving gives c = (8 mid
        // - p0 - p3) / 6. Example: ends at 12.5 and middle at 0 give c = -25 / 6, about -4.17.
        float controlY = (8f * curveMid.Y - curveStart.Y - curveEnd.Y) / 6f;
        // Controls sit at 0.35 and 0.65 of the width. This keeps the curve symmetric about the
        // centre line, which lets right-hand points below copy Y values from left-hand ones.
        float controlSpan = width * 0.3f;
        PointF control1 = new PointF(left + width / 2f - controlSpan / 2f, controlY);
        PointF control2 = new PointF(left + width / 2f + controlSpan / 2f, controlY);

        PointF centerLeft = new PointF(left + width / 2f - centerWidth / 2f, 0f);
        // The horizontal fraction across the rectangle is used directly as the Bézier parameter t,
        // here and for the other cut points below.
        float startT = (centerLeft.X - left) / width;
        centerLeft.Y = (float)CubicValue(curveStart.Y, control1.Y, control2.Y, curveEnd.Y, startT);
        // Keeps the controls of the piece from startT to the end, so the next split works on a
        // curve that starts at centerLeft.
        PointF[] split = SplitBezier(curveStart, control1, control2, curveEnd, startT, false);
        PointF centerRight = new PointF(centerLeft.X + centerWidth, centerLeft.Y);
        // The fraction of that remaining piece covered by the centre width. Example: width 200 and
        // centerWidth 100 put centerLeft 50 in and leave 150, so centerT is 100 / 150, about 0.67.
        // The first part of that split gives the band's top-edge controls.
        float centerT = centerWidth / (width - (width - centerWidth) / 2f);
        PointF[] centerControls = SplitBezier(centerLeft, split[0], split[1], curveEnd, centerT, true);

        // The band's lower edge is its top edge moved by gap: downward for the up ribbon, upward
        // for the down ribbon.
        float shift = gap;
        if (isDown)
        {
            shift = -gap;
        }
        PointF centerBottomLeft = new PointF(centerLeft.X, centerLeft.Y + shift);
        PointF centerControl1 = new PointF(centerControls[0].X, centerControls[0].Y + shift);
        PointF centerControl2 = new PointF(centerControls[1].X, centerControls[1].Y + shift);
        PointF centerBottomRight = new PointF(centerRight.X, centerRight.Y + shift);

        // Equals thickness minus curveDepth. The outer ear edge is the main curve moved by this
        // amount, negated for the down ribbon.
        float outerShift = height - curveDepth - gap;
        if (isDown)
        {
            outerShift = -outerShift;
        }
        PointF outerStart = new PointF(curveStart.X, curveStart.Y + outerShift);
        PointF outerControl1 = new PointF(control1.X, control1.Y + outerShift);
        PointF outerControl2 = new PointF(control2.X, control2.Y + outerShift);
        PointF outerEnd = new PointF(curveEnd.X, curveEnd.Y + outerShift);
        // The outer left point and the controls of the piece from 0 to startT. leftEarPath draws
        // that piece backwards from outerLeft to outerStart, so its controls are added in reverse
        // order.
        PointF outerLeft = new PointF(centerLeft.X, (float)CubicValue(outerStart.Y, outerControl1.Y, outerControl2.Y, outerEnd.Y, startT));
        split = SplitBezier(outerStart, outerControl1, outerControl2, outerEnd, startT, true);
        PointF outerLeftControl1 = split[0];
        PointF outerLeftControl2 = split[1];
        // The mirror piece, from 1 - startT to 1, is drawn forward from outerRight to outerEnd in
        // rightEarPath.
        PointF outerRight = new PointF(centerRight.X, (float)CubicValue(outerStart.Y, outerControl1.Y, outerControl2.Y, outerEnd.Y, 1f - startT));
        split = SplitBezier(outerStart, outerControl1, outerControl2, outerEnd, 1f - startT, false);
        PointF outerRightControl1 = split[0];
        PointF outerRightControl2 = split[1];

        // The inner ear edge is the main curve moved by the height less curveDepth. Its ends
        // therefore reach the opposite side of the rectangle: the bottom for the up ribbon and the
        // top for the down ribbon.
        float innerShift = height - curveDepth;
        if (isDown)
        {
            innerShift = -innerShift;
        }
        PointF innerStart = new PointF(curveStart.X, curveStart.Y + innerShift);
        PointF innerControl1 = new PointF(control1.X, control1.Y + innerShift);
        PointF innerControl2 = new PointF(control2.X, control2.Y + innerShift);
        PointF innerEnd = new PointF(curveEnd.X, curveEnd.Y + innerShift);
        // Inner ear points lie half an ear width inside the band's sides, which is 0.125 w in from
        // each side with default values.
        PointF innerLeft = new PointF(left + width / 2f - centerWidth / 2f + earWidth / 2f, 0f);
        float earT = (innerLeft.X - left) / width;
        innerLeft.Y = (float)CubicValue(innerStart.Y, innerControl1.Y, innerControl2.Y, innerEnd.Y, earT);
        split = SplitBezier(innerStart, innerControl1, innerControl2, innerEnd, earT, true);
        PointF innerLeftControl1 = split[0];
        PointF innerLeftControl2 = split[1];
        PointF innerRight = new PointF(left + width / 2f + centerWidth / 2f - earWidth / 2f, 0f);
        innerRight.Y = (float)CubicValue(innerStart.Y, innerControl1.Y, innerControl2.Y, innerEnd.Y, 1f - earT);
        split = SplitBezier(innerStart, innerControl1, innerControl2, innerEnd, 1f - earT, false);
        PointF innerRightControl1 = split[0];
        PointF innerRightControl2 = split[1];

        PointF foldLeft = new PointF(innerLeft.X, 0f);
        // foldT is measured along the band's lower edge, not the full width; with defaults it is
        // (0.125 w) / (0.5 w) = 0.25. foldRight reuses foldLeft's Y because that edge is
        // symmetric.
        float foldT = (foldLeft.X - centerBottomLeft.X) / centerWidth;
        foldLeft.Y = (float)CubicValue(centerBottomLeft.Y, centerControl1.Y, centerControl2.Y, centerBottomRight.Y, foldT);
        split = SplitBezier(centerBottomLeft, centerControl1, centerControl2, centerBottomRight, foldT, true);
        PointF foldLeftControl1 = split[0];
        PointF foldLeftControl2 = split[1];
        PointF foldRight = new PointF(innerRight.X, foldLeft.Y);
        split = SplitBezier(centerBottomLeft, centerControl1, centerControl2, centerBottomRight, 1f - foldT, false);
        PointF foldRightControl1 = split[0];
        PointF foldRightControl2 = split[1];

        // Notches sit midway between the outer and inner ear edges, since the inner shift is the
        // outer shift plus gap. They are placed at 1/8 and 7/8 of the width, and the right notch
        // reuses the left Y by symmetry.
        float notchShift = outerShift + gap / 2f;
        if (isDown)
        {
            notchShift = outerShift - gap / 2f;
        }
        PointF notchLeft = new PointF(left + 0.125f * width, 0f);
        float notchT = (notchLeft.X - left) / width;
        notchLeft.Y = (float)CubicValue(curveStart.Y + notchShift, control1.Y + notchShift, control2.Y + notchShift, curveEnd.Y + notchShift, notchT);
        PointF notchRight = new PointF(left + 0.875f * width, notchLeft.Y);

        // A straight-sided figure from the band's top corners to the line at top + thickness. It
        // uses plain lines even though the band's top edge is curved.
        GraphicsPath capPath = new GraphicsPath();
        capPath.AddLine(centerLeft, centerRight);
        capPath.AddLine(centerRight, new PointF(centerRight.X, top + thickness));
        capPath.AddLine(new PointF(centerRight.X, top + thickness), new PointF(centerLeft.X, top + thickness));
        capPath.CloseFigure();

        GraphicsPath bandPath = new GraphicsPath();
        // The top edge runs forward, then the lower edge is added with its controls reversed, so
        // the outline goes once around before closing.
        bandPath.AddBezier(centerLeft, centerControls[0], centerControls[1], centerRight);
        bandPath.AddLine(centerRight, centerBottomRight);
        bandPath.AddBezier(centerBottomRight, centerControl2, centerControl1, centerBottomLeft);
        bandPath.CloseFigure();

        // Runs along the outer edge piece, in to the notch, on to the inner end, then back along
        // the inner piece toward the centre. Only with closeFigures is it joined to the band's
        // lower corner and closed.
        GraphicsPath rightEarPath = new GraphicsPath();
        rightEarPath.AddBezier(outerRight, outerRightControl1, outerRightControl2, outerEnd);
        rightEarPath.AddLine(outerEnd, notchRight);
        rightEarPath.AddLine(notchRight, innerEnd);
        rightEarPath.AddBezier(innerEnd, innerRightControl2, innerRightControl1, innerRight);
        if (closeFigures)
        {
            rightEarPath.AddLine(innerRight, centerBottomRight);
            rightEarPath.CloseFigure();
        }

        GraphicsPath leftEarPath = new GraphicsPath();
        leftEarPath.AddBezier(outerLeft, outerLeftControl2, outerLeftControl1, outerStart);
        leftEarPath.AddLine(outerStart, notchLeft);
        leftEarPath.AddLine(notchLeft, innerStart);
        leftEarPath.AddBezier(innerStart, innerLeftControl1, innerLeftControl2, innerLeft);
        if (closeFigures)
        {
            leftEarPath.AddLine(innerLeft, centerBottomLeft);
            leftEarPath.CloseFigure();
        }

        // Two straight sides only. With closeFigures, the cut piece of the band's lower edge is
        // added back to foldRight as a third side, with no CloseFigure call after it.
        GraphicsPath rightFoldPath = new GraphicsPath();
        rightFoldPath.AddLine(foldRight, innerRight);
        rightFoldPath.AddLine(innerRight, centerBottomRight);
        if (closeFigures)
        {
            rightFoldPath.AddBezier(centerBottomRight, foldRightControl2, foldRightControl1, foldRight);
        }

        GraphicsPath leftFoldPath = new GraphicsPath();
        leftFoldPath.AddLine(foldLeft, innerLeft);
        leftFoldPath.AddLine(innerLeft, centerBottomLeft);
        if (closeFigures)
        {
            leftFoldPath.AddBezier(centerBottomLeft, foldLeftControl1, foldLeftControl2, foldLeft);
        }

        return new GraphicsPath[6] { capPath, bandPath, rightEarPath, leftEarPath, rightFoldPath, leftFoldPath };
    }

    /// <summary>
    /// Linear blend: t = 0 gives start, t = 1 gives end, and values outside 0..1 extrapolate.
    /// </summary>
    internal static double LerpValue(double start, double end, double t)
    {
        return (1.0 - t) * start + t * end;
    }

    /// <summary>
    /// Quadratic Bézier in Bernstein form for one coordinate; at t = 0.5 it is (p0 + 2 p1 + p2) /
    /// 4.
    /// </summary>
    internal static double QuadraticValue(double p0, double p1, double p2, double t)
    {
        return (1.0 - t) * (1.0 - t) * p0 + 2.0 * t * (1.0 - t) * p1 + t * t * p2;
    }

    /// <summary>
    /// Cubic Bézier in Bernstein form for one coordinate. Example: values 0, 0, 1, 1 at t = 0.5
    /// give 0.375 + 0.125 = 0.5.
    /// </summary>
    internal static double CubicValue(double p0, double p1, double p2, double p3, double t)
    {
        return (1.0 - t) * (1.0 - t) * (1.0 - t) * p0 + 3.0 * t * (1.0 - t) * (1.0 - t) * p1 + 3.0 * t * t * (1.0 - t) * p2 + t * t * t * p3;
    }

    /// <summary>
    /// Array form of SplitBezier. It reads only indexes 0 to 3, so the array needs at least four
    /// points.
    /// </summary>
    internal static PointF[] GetBezierPoints(PointF[] points, float t, bool firstPart)
    {
        return SplitBezier(points[0], points[1], points[2], points[3], t, firstPart);
    }

    /// <summary>
    /// Returns only the two inner control points of one piece of a cubic split at t, by de
    /// Casteljau's construction. With firstPart true the pair belongs to the piece from 0 to t,
    /// otherwise to the piece from t to 1. The caller supplies the end points: p0 and the point at
    /// t, or the point at t and p3.
    /// </summary>
    internal static PointF[] SplitBezier(PointF p0, PointF p1, PointF p2, PointF p3, float t, bool firstPart)
    {
        PointF[] array = new PointF[2];
        array[0] = default(PointF);
        array[1] = default(PointF);
        if (firstPart)
        {
            array[0].X = (float)LerpValue(p0.X, p1.X, t);
            array[0].Y = (float)LerpValue(p0.Y, p1.Y, t);
            array[1].X = (float)QuadraticValue(p0.X, p1.X, p2.X, t);
            array[1].Y = (float)QuadraticValue(p0.Y, p1.Y, p2.Y, t);
        }
        else
        {
            array[0].X = (float)QuadraticValue(p1.X, p2.X, p3.X, t);
            array[0].Y = (float)QuadraticValue(p1.Y, p2.Y, p3.Y, t);
            array[1].X = (float)LerpValue(p2.X, p3.X, t);
            array[1].Y = (float)LerpValue(p2.Y, p3.Y, t);
        }
        return array;
    }

    /// <summary>
    /// Intersects the infinite lines through first[0], first[1] and second[0], second[1] using
    /// slope and offset forms; no other points are read. Returns false for two vertical lines, even
    /// coincident ones, and for slopes that compare exactly equal. Example: (0,0)-(2,2) and
    /// (0,2)-(2,0) have slopes 1 and -1 and offsets 0 and 2, so X = 2 / 2 = 1 and Y = 1.
    /// </summary>
    internal static bool TryIntersectLines(PointF[] first, PointF[] second, out PointF intersection)
    {
        intersection = default(PointF);
        float firstDx = first[0].X - first[1].X;
        float secondDx = second[0].X - second[1].X;
        // Two vertical lines are rejected before slopes are worked out. This avoids dividing by
        // zero.
        if (0f == firstDx && 0f == secondDx)
        {
            return false;
        }
        // With one line vertical, its X fixes the answer and Y comes from the other line's
        // equation.
        if (0f == firstDx)
        {
            float slope = (second[0].Y - second[1].Y) / secondDx;
            float offset = second[0].Y - slope * second[0].X;
            intersection.X = first[0].X;
            intersection.Y = slope * first[0].X + offset;
        }
        else if (0f == secondDx)
        {
            float slope = (first[0].Y - first[1].Y) / firstDx;
            float offset = first[0].Y - slope * first[0].X;
            intersection.X = second[0].X;
            intersection.Y = slope * second[0].X + offset;
        }
        else
        {
            float firstSlope = (first[0].Y - first[1].Y) / firstDx;
            float firstOffset = first[0].Y - firstSlope * first[0].X;
            float secondSlope = (second[0].Y - second[1].Y) / secondDx;
            float secondOffset = second[0].Y - secondSlope * second[0].X;
            if (firstSlope == secondSlope)
            {
                return false;
            }
            intersection.X = (0f - (firstOffset - secondOffset)) / (firstSlope - secondSlope);
            intersection.Y = firstSlope * intersection.X + firstOffset;
        }
        return true;
    }

    /// <summary>
    /// Maps the two flags to a code: both false gives 1, only second gives 2, both true gives 3,
    /// and only first gives 4.
    /// </summary>
    internal static int GetCombinationCode(bool first, bool second)
    {
        int result = 1;
        result = ((!second && !first) ? 1 : ((second && first) ? 3 : ((!second || first) ? 4 : 2)));
        return result;
    }
}
