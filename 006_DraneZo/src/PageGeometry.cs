/*
 * Converts lengths between units and scales them by fixed ratios. It then uses those helpers to
 * place, size and step items whose layout depends on an orientation of 0, 90, 180 or 270 read from
 * IShape.GetZOrder. Two derived steps recur: LineSpacingFactor (1.5 times a height) spaces rows,
 * and TextHeightFactor (0.6 times a width) spaces columns, so most positions are a base coordinate
 * plus a count times one of them. The cursor-moving methods pass the old GetSize point to
 * SetCenter before writing the new point with SetSize. The rest is trigonometry in degrees, edge
 * hit tests built from thin rectangles, and array scaling, all static and without stored state.
 */
using System;
using System.Drawing;

/// <summary>
/// Declares no fields and only static members, so the class works purely as a container for these
/// helpers.
/// </summary>
internal sealed class PageGeometry
{
    /// <summary>
    /// Returns 4/3 as a float constant.
    /// </summary>
    public static float PixelScaleFactor()
    {
        return 1.3333334f;
    }

    /// <summary>
    /// Uses 72 points per inch, so 1.5 inches gives 108 points.
    /// </summary>
    public static float InchesToPoints(float inches)
    {
        return inches * 72f;
    }

    /// <summary>
    /// 28.346457 is 72 divided by 2.54, the points in one centimetre, so 2 cm gives about 56.69
    /// points.
    /// </summary>
    public static float CentimetersToPoints(float centimeters)
    {
        return centimeters * 28.346457f;
    }

    /// <summary>
    /// Uses the centimetre factor divided by ten, so 25.4 mm gives 72 points.
    /// </summary>
    public static float MillimetersToPoints(float millimeters)
    {
        return millimeters * 28.346457f / 10f;
    }

    /// <summary>
    /// Divides the centimetre factor by 100, reading the input as hundredths of a centimetre: 254
    /// gives 72 points.
    /// </summary>
    public static float MilliCentimetersToPoints(float value)
    {
        return value * 28.346457f / 100f;
    }

    /// <summary>
    /// Inverse of MillimetersToPoints at 2.8346457 points per millimetre, so 72 points gives about
    /// 25.4.
    /// </summary>
    public static float PointsToMillimeters(float points)
    {
        return points / 2.8346457f;
    }

    /// <summary>
    /// Only Millimeters and HundredthsOfCentimeter are converted; every other FillStyle value is
    /// returned unchanged, as if already in points.
    /// </summary>
    public static float ConvertByUnitKind(float value, FillStyle unit)
    {
        switch (unit)
        {
            case FillStyle.Millimeters:
                // Writes a line to the console as a side effect; the returned value does not
                // depend on it.
                Console.Out.WriteLine(StringDecoder2.DecodeString(1581192596));
                return MillimetersToPoints(value);
            case FillStyle.HundredthsOfCentimeter:
                Console.Out.WriteLine(StringDecoder2.DecodeString(1581192632));
                return MilliCentimetersToPoints(value);
            default:
                return value;
        }
    }

    /// <summary>
    /// A zero input gives positive infinity, because float division does not throw.
    /// </summary>
    public static float InverseScaleFromPoints(float value)
    {
        return 72f / value;
    }

    public static float ScaleByPointTwentyFour(float value)
    {
        return value * 0.24f;
    }

    /// <summary>
    /// Divides before multiplying: value 36 with count 4 gives 72 * 9 = 648. The int count is
    /// promoted to float, so a count of zero yields infinity or NaN rather than an exception.
    /// </summary>
    public static float ScaleDividedByCount(float value, int count)
    {
        return 72f * (value / count);
    }

    /// <summary>
    /// Acts as the column step throughout the file: layer, depth and count values are multiplied by
    /// 0.6 of a width, so width 10 gives a step of 6.
    /// </summary>
    public static float TextHeightFactor(float fontSize)
    {
        return fontSize * 0.6f;
    }

    /// <summary>
    /// 1.6666666 is 5/3, so 30 becomes 50.
    /// </summary>
    public static float ScaleByFiveThirds(float value)
    {
        return value * 1.6666666f;
    }

    /// <summary>
    /// Value 36 with divisor 1 gives 120 * 36 / 72 = 60.
    /// </summary>
    public static float ScaleRatioOf120Over72(float value, float divisor)
    {
        return 120f * value / (72f * divisor);
    }

    /// <summary>
    /// Acts as the row step for every vertical placement here: a height of 12 gives 18.
    /// </summary>
    public static float LineSpacingFactor(float height)
    {
        return height * 1.5f;
    }

    /// <summary>
    /// Undoes LineSpacingFactor: 18 gives back 12.
    /// </summary>
    internal static float DivideByOneAndHalf(float value)
    {
        return value / 1.5f;
    }

    /// <summary>
    /// Value 3 with height 12 gives 3 * 18 = 54.
    /// </summary>
    public static float MultiplyByLineSpacing(float value, float height)
    {
        return value * LineSpacingFactor(height);
    }

    /// <summary>
    /// Value 3 with width 10 gives 3 * 6 = 18.
    /// </summary>
    public static float MultiplyByTextHeight(float value, float fontSize)
    {
        return value * TextHeightFactor(fontSize);
    }

    /// <summary>
    /// Value 72 with divisor 12 gives 48 * 72 / 864 = 4. ComputeRoundedExtent uses this to turn a
    /// length into a row count.
    /// </summary>
    public static float ScaleRatioOf48Over72(float value, float divisor)
    {
        return 48f * value / (72f * divisor);
    }

    public static float PointsPerCount48(int count)
    {
        return 48f / count;
    }

    public static float DivideByTen(float value)
    {
        return value / 10f;
    }

    /// <summary>
    /// 0.070866145 and the 14.111111 factor below are reciprocals, so applying one after the other
    /// returns the input up to float rounding.
    /// </summary>
    public static float ScaleByInverseFourteen(float value)
    {
        return value * 0.070866145f;
    }

    public static float ScaleByFourteenPointOne(float value)
    {
        return value * 14.111111f;
    }

    public static float TenOverValue(float value)
    {
        return 10f / value;
    }

    public static float SeventyTwoOverValue(float value)
    {
        return 72f / value;
    }

    public static float SeventyTwoOverCount(int count)
    {
        return 72f / count;
    }

    /// <summary>
    /// Only the second argument affects the result: 1024 gives 0.5.
    /// </summary>
    public static float DivideByTwoThousandFortyEight(int unused, float value)
    {
        return value / 2048f;
    }

    public static float OneTwentyOverValue(float value)
    {
        return 120f / value;
    }

    /// <summary>
    /// An input of 6 gives 50.
    /// </summary>
    public static float HundredTimesOverTwelve(float value)
    {
        return 100f * value / 12f;
    }

    /// <summary>
    /// Rounds to the nearest multiple of 120/divisions; a value exactly halfway rounds down.
    /// </summary>
    public static float SnapToGrid(float value, int divisions)
    {
        float step = 120f / divisions;
        // With 4 divisions the step is 30. Value 50 leaves remainder 20, which is above 15, so it
        // moves up to 60; value 40 leaves 10 and snaps down to 30. C# % keeps the dividend's sign,
        // so -40 gets remainder -10 and becomes -30.
        float remainder = value % step;
        if (remainder > step / 2f)
        {
            return value + (step - remainder);
        }
        return value - remainder;
    }

    /// <summary>
    /// Scales by 5/3 before snapping, so 30 becomes 50 and then, with 4 divisions, 60.
    /// </summary>
    public static float SnapToRoundedGrid(float value, int divisions)
    {
        return SnapToGrid(ScaleByFiveThirds(value), divisions);
    }

    public static float ScaleByFourHundred(float value)
    {
        return value * 400f;
    }

    public static float ScaleByForty(float value)
    {
        return value * 40f;
    }

    /// <summary>
    /// Changes only the origin's X and keeps its Y. Orientations above 90 add the depth count to
    /// the layer count before multiplying by the column step.
    /// </summary>
    public static void AlignItemHorizontal(IShape shape)
    {
        float x;
        if (shape.GetZOrder() > 90)
        {
            // With scale 10, layer 2, depth 3 and width 10, X = 10 + 5 * 6 = 40.
            x = shape.GetScale() + (shape.GetLayer() + shape.GetDepth()) * TextHeightFactor(shape.GetWidth());
        }
        else
        {
            x = shape.GetScale() + shape.GetLayer() * TextHeightFactor(shape.GetWidth());
        }
        PointF origin = shape.GetOrigin();
        shape.SetOrigin(new PointF(x, origin.Y));
    }

    /// <summary>
    /// Changes only the origin's Y. For 0 and 270 the rows are added to the rotation value; for
    /// other orientations they are subtracted from the path's top minus its inner top, so row 0
    /// sits on that edge.
    /// </summary>
    public static void AlignItemVertical(IShape shape)
    {
        float y;
        if (shape.GetZOrder() == 0 || shape.GetZOrder() == 270)
        {
            // With rotation 20, index 2 and height 12, Y = 20 + 2 * 18 = 56.
            y = shape.GetRotation() + shape.GetIndex() * LineSpacingFactor(shape.GetHeight());
        }
        else
        {
            y = shape.GetPath().get_Top() - shape.GetPath().get_InnerTop() - shape.GetIndex() * LineSpacingFactor(shape.GetHeight());
        }
        PointF origin = shape.GetOrigin();
        shape.SetOrigin(new PointF(origin.X, y));
    }

    /// <summary>
    /// Replaces the bounds with a rectangle at (0,0), keeping only the old height; the old location
    /// is discarded.
    /// </summary>
    public static void SetItemBoundsWidth(IShape shape)
    {
        float width;
        if (shape.GetZOrder() == 0 || shape.GetZOrder() == 180)
        {
            // Measures the column span from layer to depth: layer 2, depth 7 and width 10 give 5 *
            // 6 = 30.
            width = (shape.GetDepth() - shape.GetLayer()) * TextHeightFactor(shape.GetWidth());
        }
        else
        {
            width = shape.GetPath().get_Bottom() - shape.GetIndex() * LineSpacingFactor(shape.GetHeight()) - shape.GetRotation();
        }
        RectangleF bounds = shape.GetBounds();
        shape.SetBounds(new RectangleF(0f, 0f, width, bounds.Height));
    }

    /// <summary>
    /// Mirrors SetItemBoundsWidth with the two formulas swapped; it keeps the old width and resets
    /// X and Y to zero.
    /// </summary>
    public static void SetItemBoundsHeight(IShape shape)
    {
        float height;
        if (shape.GetZOrder() == 0 || shape.GetZOrder() == 180)
        {
            height = shape.GetPath().get_Bottom() - shape.GetIndex() * LineSpacingFactor(shape.GetHeight());
        }
        else
        {
            height = (shape.GetDepth() - shape.GetLayer()) * TextHeightFactor(shape.GetWidth());
        }
        RectangleF bounds = shape.GetBounds();
        shape.SetBounds(new RectangleF(0f, 0f, bounds.Width, height));
    }

    /// <summary>
    /// Returns a row count for 0 and 180, or a column span expressed in rows for other
    /// orientations, rounded with Math.Round's default round-to-even rule.
    /// </summary>
    public static int ComputeRoundedExtent(IShape shape, IDrawingState2 state)
    {
        int extent;
        if (shape.GetZOrder() == 0 || shape.GetZOrder() == 180)
        {
            // With bottom 108 and height 12, 48 * 72 / (72 * 12) = 4 rows, and subtracting index 2
            // leaves 2. The state argument is read only in this branch.
            extent = (int)Math.Round((double)ScaleRatioOf48Over72(state.get_Bottom() - 36f, shape.GetHeight())) - shape.GetIndex();
        }
        else
        {
            // With layer 2, depth 8, width 10 and height 12, the span 36 divided by the 18-unit
            // row step gives 2.
            extent = (int)Math.Round((double)((shape.GetDepth() - shape.GetLayer()) * TextHeightFactor(shape.GetWidth()) / LineSpacingFactor(shape.GetHeight())));
        }
        return extent;
    }

    /// <summary>
    /// Writes the computed coordinate through SetOpacity; orientations other than the four listed
    /// leave it unchanged.
    /// </summary>
    public static void ShiftItemAlongRotation(IShape shape, IDrawingState2 state)
    {
        switch (shape.GetZOrder())
        {
            case 0:
                // Adds the priority count to the index, so the coordinate lands that many rows
                // past the current one.
                shape.SetOpacity(shape.GetRotation() + (shape.GetIndex() + shape.GetPriority()) * LineSpacingFactor(shape.GetHeight()));
                break;
            case 90:
                shape.SetOpacity(shape.GetScale() + shape.GetLayer() * TextHeightFactor(shape.GetWidth()) + shape.GetPriority() * LineSpacingFactor(shape.GetHeight()));
                break;
            case 180:
                shape.SetOpacity(shape.GetRotation() + shape.GetIndex() * LineSpacingFactor(shape.GetHeight()));
                break;
            case 270:
                shape.SetOpacity(shape.GetScale() + shape.GetLayer() * TextHeightFactor(shape.GetWidth()));
                break;
        }
    }

    /// <summary>
    /// Changes the location's X and keeps its Y. Orientations 90 and 270 shift by three quarters of
    /// a row step in opposite directions. Any unlisted orientation sets X to 0, because x starts at
    /// zero.
    /// </summary>
    public static void NudgeItemX(IShape shape)
    {
        float x = 0f;
        if (shape.GetZOrder() == 0 || shape.GetZOrder() == 180)
        {
            x = shape.GetOrigin().X;
        }
        else if (shape.GetZOrder() == 90)
        {
            // With height 12 the shift is 0.75 * 18 = 13.5.
            x = shape.GetOrigin().X + 0.75f * LineSpacingFactor(shape.GetHeight());
        }
        else if (shape.GetZOrder() == 270)
        {
            x = shape.GetOrigin().X - 0.75f * LineSpacingFactor(shape.GetHeight());
        }
        shape.SetLocation(new PointF(x, shape.GetLocation().Y));
    }

    /// <summary>
    /// Counterpart of NudgeItemX on Y: 0 adds and 180 subtracts three quarters of a row step, 90
    /// and 270 copy the origin, and any other orientation sets Y to 0.
    /// </summary>
    public static void NudgeItemY(IShape shape)
    {
        float y = 0f;
        if (shape.GetZOrder() == 0)
        {
            y = shape.GetOrigin().Y + 0.75f * LineSpacingFactor(shape.GetHeight());
        }
        else if (shape.GetZOrder() == 90 || shape.GetZOrder() == 270)
        {
            y = shape.GetOrigin().Y;
        }
        else if (shape.GetZOrder() == 180)
        {
            y = shape.GetOrigin().Y - 0.75f * LineSpacingFactor(shape.GetHeight());
        }
        shape.SetLocation(new PointF(shape.GetLocation().X, y));
    }

    /// <summary>
    /// Compares the cursor from GetSize with GetOpacity. For 0 and 90 the test fails when the
    /// cursor is beyond that value; for 180 and 270 it fails when the cursor is short of it.
    /// Unlisted orientations always return true.
    /// </summary>
    public static bool IsWithinTopBound(IShape shape)
    {
        switch (shape.GetZOrder())
        {
            case 0:
                if (shape.GetSize().Y > shape.GetOpacity())
                {
                    return false;
                }
                break;
            case 90:
                if (shape.GetSize().X > shape.GetOpacity())
                {
                    return false;
                }
                break;
            case 180:
                if (shape.GetSize().Y < shape.GetOpacity())
                {
                    return false;
                }
                break;
            case 270:
                if (shape.GetSize().X < shape.GetOpacity())
                {
                    return false;
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, the first branch runs for anchor rotation 0
    /// regardless of the lock, and for rotation 3 only when the path is unlocked. All other cases
    /// measure with the anchor height instead of its width.
    /// </summary>
    public static bool CanFitWithinAnchor(IStreamState anchor, IShape shape)
    {
        if (anchor.GetRotation() == 0 || anchor.GetRotation() == 3 && !shape.GetPath().get_IsLocked())
        {
            if (shape.GetZOrder() == 0 || shape.GetZOrder() == 180)
            {
                // Allows the sum to exceed the top minus inner top by up to 0.01 before failing;
                // the horizontal test below uses a tolerance of 1e-05.
                if (shape.GetSize().Y + anchor.GetWidth() * anchor.GetMiterLimit() - (shape.GetPath().get_Top() - shape.GetPath().get_InnerTop()) > 0.01f)
                {
                    return false;
                }
            }
            else if (shape.GetSize().X + anchor.GetWidth() * anchor.GetMiterLimit() - (shape.GetPath().get_Left() - shape.GetPath().get_InnerLeft()) > 1e-05f)
            {
                return false;
            }
        }
        else if (shape.GetZOrder() == 0 || shape.GetZOrder() == 180)
        {
            // Uses no tolerance: any amount above the limit fails.
            if (shape.GetSize().Y + anchor.GetHeight() * anchor.GetMiterLimit() > shape.GetPath().get_Top() - shape.GetPath().get_InnerTop())
            {
                return false;
            }
        }
        else if (shape.GetSize().X + anchor.GetHeight() * anchor.GetMiterLimit() > shape.GetPath().get_Left() - shape.GetPath().get_InnerLeft())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns true when neither sum exceeds the path's top minus inner top or left minus inner
    /// left. When either does, it returns true only if the angle alone exceeds Top or the X sum
    /// exceeds Left, and false otherwise.
    /// </summary>
    public static bool IsBoxInsidePage(IGraphicsState4 box, IShape shape)
    {
        if (box.GetPosition().Y + box.GetAngle() > shape.GetPath().get_Top() - shape.GetPath().get_InnerTop()
            || box.GetPosition().X + box.GetAlpha() > shape.GetPath().get_Left() - shape.GetPath().get_InnerLeft())
        {
            if (box.GetAngle() > shape.GetPath().get_Top() || box.GetPosition().X + box.GetAlpha() > shape.GetPath().get_Left())
            {
                return true;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Steps the cursor by distance along the orientation's main axis and resets the other axis to
    /// the origin. SetCenter runs first so it receives the point from before the move. An unlisted
    /// orientation sets the cursor to (0,0).
    /// </summary>
    public static void AdvanceItemPosition(IShape shape, float distance)
    {
        shape.SetCenter(new PointF(shape.GetSize().X, shape.GetSize().Y));
        float x = 0f;
        float y = 0f;
        switch (shape.GetZOrder())
        {
            case 0:
                // With cursor Y 40, distance 18 and origin X 5, the new cursor is (5, 58).
                y = shape.GetSize().Y + distance;
                x = shape.GetOrigin().X;
                break;
            case 90:
                x = shape.GetSize().X + distance;
                y = shape.GetOrigin().Y;
                break;
            case 180:
                y = shape.GetSize().Y - distance;
                x = shape.GetOrigin().X;
                break;
            case 270:
                x = shape.GetSize().X - distance;
                y = shape.GetOrigin().Y;
                break;
        }
        shape.SetSize(new PointF(x, y));
    }

    /// <summary>
    /// Checks whether space.Width still fits in the bounds width after the distance already covered
    /// from origin to cursor; no other part of space is read. Unlisted orientations return false.
    /// </summary>
    public static bool FitsWithinSpace(IShape shape, RectangleF space)
    {
        switch (shape.GetZOrder())
        {
            case 0:
                // With cursor X 70, origin X 10, space width 30 and bounds width 100, the test is
                // 60 + 30 = 90 <= 100, so it fits.
                return shape.GetSize().X - shape.GetOrigin().X + space.Width <= shape.GetBounds().Width;
            case 90:
                return shape.GetOrigin().Y - shape.GetSize().Y + space.Width <= shape.GetBounds().Width;
            case 180:
                return shape.GetOrigin().X - shape.GetSize().X + space.Width <= shape.GetBounds().Width;
            case 270:
                return shape.GetSize().Y - shape.GetOrigin().Y + space.Width <= shape.GetBounds().Width;
            default:
                return false;
        }
    }

    /// <summary>
    /// Moves along the same axes and signs as AdvanceItemPosition, but from the current coordinates
    /// and without resetting the other axis. Unlisted orientations keep the cursor where it is,
    /// though the center is still saved.
    /// </summary>
    public static void RetreatItemPosition(IShape shape, float distance)
    {
        shape.SetCenter(new PointF(shape.GetSize().X, shape.GetSize().Y));
        float dx = 0f;
        float dy = 0f;
        switch (shape.GetZOrder())
        {
            case 0:
                dy = distance;
                break;
            case 90:
                dx = distance;
                break;
            case 180:
                dy = -distance;
                break;
            case 270:
                dx = -distance;
                break;
        }
        shape.SetSize(new PointF(shape.GetSize().X + dx, shape.GetSize().Y + dy));
    }

    /// <summary>
    /// Resets only the cross axis to the origin, X for 0 and 180 and Y for 90 and 270, and keeps
    /// the other coordinate.
    /// </summary>
    public static void NormalizeItemPosition(IShape shape)
    {
        shape.SetCenter(new PointF(shape.GetSize().X, shape.GetSize().Y));
        float x = shape.GetSize().X;
        float y = shape.GetSize().Y;
        switch (shape.GetZOrder())
        {
            case 0:
            case 180:
                x = shape.GetOrigin().X;
                break;
            case 90:
            case 270:
                y = shape.GetOrigin().Y;
                break;
        }
        shape.SetSize(new PointF(x, y));
    }

    /// <summary>
    /// Moves by count columns for 0 and 180 or by count rows for 90 and 270; a negative count
    /// reverses the direction. For orientation 0, count 3 and width 10, X grows by 18.
    /// </summary>
    public static void OffsetItemByCount(IShape shape, int count)
    {
        shape.SetCenter(new PointF(shape.GetSize().X, shape.GetSize().Y));
        float dx = 0f;
        float dy = 0f;
        switch (shape.GetZOrder())
        {
            case 0:
                dx += count * TextHeightFactor(shape.GetWidth());
                break;
            case 90:
                dy -= count * LineSpacingFactor(shape.GetHeight());
                break;
            case 180:
                dx -= count * TextHeightFactor(shape.GetWidth());
                break;
            case 270:
                dy += count * LineSpacingFactor(shape.GetHeight());
                break;
        }
        shape.SetSize(new PointF(shape.GetSize().X + dx, shape.GetSize().Y + dy));
    }

    /// <summary>
    /// Steps back exactly one column or row, with each sign opposite to OffsetItemByCount, so it
    /// undoes OffsetItemByCount called with count 1.
    /// </summary>
    public static void ReverseOffsetItem(IShape shape)
    {
        shape.SetCenter(new PointF(shape.GetSize().X, shape.GetSize().Y));
        float dx = 0f;
        float dy = 0f;
        switch (shape.GetZOrder())
        {
            case 0:
                dx -= TextHeightFactor(shape.GetWidth());
                break;
            case 90:
                dy += LineSpacingFactor(shape.GetHeight());
                break;
            case 180:
                dx += TextHeightFactor(shape.GetWidth());
                break;
            case 270:
                dy -= LineSpacingFactor(shape.GetHeight());
                break;
        }
        shape.SetSize(new PointF(shape.GetSize().X + dx, shape.GetSize().Y + dy));
    }

    /// <summary>
    /// Follows the same directions as OffsetItemByCount, but moves by a raw amount instead of whole
    /// columns or rows.
    /// </summary>
    public static void ShiftItemByAmount(IShape shape, float amount)
    {
        shape.SetCenter(new PointF(shape.GetSize().X, shape.GetSize().Y));
        float dx = 0f;
        float dy = 0f;
        switch (shape.GetZOrder())
        {
            case 0:
                dx += amount;
                break;
            case 90:
                dy -= amount;
                break;
            case 180:
                dx -= amount;
                break;
            case 270:
                dy += amount;
                break;
        }
        shape.SetSize(new PointF(shape.GetSize().X + dx, shape.GetSize().Y + dy));
    }

    /// <summary>
    /// Sets one coordinate to a position measured from a path edge and keeps the other; for 270 the
    /// amount itself becomes Y.
    /// </summary>
    public static void ExtendItemEdge(IShape shape, float amount)
    {
        shape.SetCenter(new PointF(shape.GetSize().X, shape.GetSize().Y));
        float x = shape.GetSize().X;
        float y = shape.GetSize().Y;
        switch (shape.GetZOrder())
        {
            case 0:
                x = shape.GetPath().get_InnerLeft() + amount;
                break;
            case 90:
                y = shape.GetPath().get_Top() - shape.GetPath().get_InnerTop() - amount;
                break;
            case 180:
                x = shape.GetPath().get_Left() - shape.GetPath().get_InnerLeft() - amount;
                break;
            case 270:
                y = amount;
                break;
        }
        shape.SetSize(new PointF(x, y));
    }

    /// <summary>
    /// Uses the same axes and signs as RetreatItemPosition: 0 adds to Y and 90 to X, while 180 and
    /// 270 subtract.
    /// </summary>
    public static void ShiftItemByMargin(IShape shape, float margin)
    {
        shape.SetCenter(new PointF(shape.GetSize().X, shape.GetSize().Y));
        float dx = 0f;
        float dy = 0f;
        switch (shape.GetZOrder())
        {
            case 0:
                dy += margin;
                break;
            case 90:
                dx += margin;
                break;
            case 180:
                dy -= margin;
                break;
            case 270:
                dx -= margin;
                break;
        }
        shape.SetSize(new PointF(shape.GetSize().X + dx, shape.GetSize().Y + dy));
    }

    /// <summary>
    /// Places the cursor amount away from a path edge; 0 and 180 also count index rows from the
    /// inner top or the top.
    /// </summary>
    public static void ExtendItemFromBottom(IShape shape, float amount)
    {
        shape.SetCenter(new PointF(shape.GetSize().X, shape.GetSize().Y));
        float x = shape.GetSize().X;
        float y = shape.GetSize().Y;
        switch (shape.GetZOrder())
        {
            case 0:
                y = shape.GetPath().get_InnerTop() + shape.GetIndex() * LineSpacingFactor(shape.GetHeight()) + amount;
                break;
            case 90:
                x = shape.GetPath().get_InnerLeft() + amount;
                break;
            case 180:
                y = shape.GetPath().get_Top() - shape.GetIndex() * LineSpacingFactor(shape.GetHeight()) - amount;
                break;
            case 270:
                // This equals Left minus twice InnerLeft plus Scale minus amount: Left 200,
                // InnerLeft 20, Scale 5 and amount 10 give 200 - 35 - 10 = 155.
                x = shape.GetPath().get_Left() - (shape.GetPath().get_InnerLeft() + (shape.GetPath().get_InnerLeft() - shape.GetScale())) - amount;
                break;
        }
        shape.SetSize(new PointF(x, y));
    }

    /// <summary>
    /// Works like ExtendItemFromBottom, except that 90 also adds index rows and 180 counts index
    /// plus priority rows from the inner top before subtracting the amount.
    /// </summary>
    public static void ExtendItemFromTop(IShape shape, float amount)
    {
        shape.SetCenter(new PointF(shape.GetSize().X, shape.GetSize().Y));
        float x = shape.GetSize().X;
        float y = shape.GetSize().Y;
        switch (shape.GetZOrder())
        {
            case 0:
                y = shape.GetPath().get_InnerTop() + shape.GetIndex() * LineSpacingFactor(shape.GetHeight()) + amount;
                break;
            case 90:
                x = shape.GetPath().get_InnerLeft() + shape.GetIndex() * LineSpacingFactor(shape.GetHeight()) + amount;
                break;
            case 180:
                y = shape.GetPath().get_InnerTop() + (shape.GetIndex() + shape.GetPriority()) * LineSpacingFactor(shape.GetHeight()) - amount;
                break;
            case 270:
                x = shape.GetPath().get_Left() - (shape.GetPath().get_InnerLeft() + (shape.GetPath().get_InnerLeft() - shape.GetScale())) - amount;
                break;
        }
        shape.SetSize(new PointF(x, y));
    }

    /// <summary>
    /// Scales dx and dy per axis by the canvas value and the layout scales, rotates them by the
    /// layout angle and adds them to the canvas point. Passing angle + 90 lets GetCosineDegrees and
    /// GetSineDegrees return exact zeros at right angles.
    /// </summary>
    public static PointF ComputeRotatedPoint(Canvas4 canvas, IStyleSheet styleSheet, float dx, float dy)
    {
        PointF start = canvas.GetSize();
        float angle = styleSheet.GetLayout().GetAngle();
        float scaleX = canvas.GetOpacity2() * styleSheet.GetLayout().GetScaleX();
        float scaleY = canvas.GetOpacity2() * styleSheet.GetLayout().GetScaleY();
        // Expanded, y = start.Y - dx' sin(angle) + dy' cos(angle) and x = start.X + dx' cos(angle)
        // + dy' sin(angle), where dx' and dy' are the scaled offsets. At angle 0 the result is
        // (start.X + dx', start.Y + dy').
        float y = start.Y + ScaleByCosine(angle + 90f, dx * scaleX) + ScaleBySine(angle + 90f, dy * scaleY);
        float x = start.X + ScaleBySine(angle + 90f, dx * scaleX) - ScaleByCosine(angle + 90f, dy * scaleY);
        return new PointF(x, y);
    }

    /// <summary>
    /// Same as ComputeRotatedPoint with dy negated.
    /// </summary>
    public static PointF ComputeRotatedPointNegated(Canvas4 canvas, IStyleSheet styleSheet, float dx, float dy)
    {
        // At angle 0 the result is (start.X + dx', start.Y - dy'), so a positive dy decreases Y
        // instead of increasing it.
        PointF start = canvas.GetSize();
        float angle = styleSheet.GetLayout().GetAngle();
        float scaleX = canvas.GetOpacity2() * styleSheet.GetLayout().GetScaleX();
        float scaleY = canvas.GetOpacity2() * styleSheet.GetLayout().GetScaleY();
        float y = start.Y + ScaleByCosine(angle + 90f, dx * scaleX) + ScaleBySine(angle + 90f, -dy * scaleY);
        float x = start.X + ScaleBySine(angle + 90f, dx * scaleX) + ScaleByCosine(angle + 90f, dy * scaleY);
        return new PointF(x, y);
    }

    /// <summary>
    /// Builds a strip 2 * tolerance thick and length long across an edge, then tests whether the
    /// GetSize cursor lies inside it. RectangleF.Contains includes the left and top edges but not
    /// the right and bottom. An unlisted orientation tests against an unchanged copy of the area.
    /// </summary>
    public static bool IsPointInLeftEdge(IShape shape, RectangleF area, PointF point, float length, float unused)
    {
        RectangleF zone = new RectangleF(area.X, area.Y, area.Width, area.Height);
        // Width 10 gives TextHeightFactor 6 and a tolerance of 0.6, so the strip is 1.2 thick.
        float tolerance = 0.1f * TextHeightFactor(shape.GetWidth());
        // Adds half a unit of slack to the strip length; the right and bottom variants add a full
        // unit.
        length += 0.5f;
        switch (shape.GetZOrder())
        {
            case 0:
                zone.X = point.X + area.Width - tolerance;
                zone.Y = point.Y;
                zone.Width = 2f * tolerance;
                zone.Height = length;
                break;
            case 90:
                zone.X = point.X;
                zone.Y = point.Y - tolerance;
                zone.Width = length;
                zone.Height = 2f * tolerance;
                break;
            case 180:
                zone.X = point.X - tolerance;
                zone.Y = point.Y;
                zone.Width = 2f * tolerance;
                zone.Height = length;
                break;
            case 270:
                zone.X = point.X;
                zone.Y = point.Y + area.Size.Width - tolerance;
                zone.Width = length;
                zone.Height = 2f * tolerance;
                break;
        }
        return zone.Contains(shape.GetSize());
    }

    /// <summary>
    /// Builds the same zones as IsPointInLeftEdge, but takes the tolerance from fontSize (fontSize
    /// 12 gives 1.2) instead of the shape width.
    /// </summary>
    public static bool IsPointInEdgeZone(IShape shape, int unusedRotation, RectangleF area, PointF point, float length, float unused, float fontSize)
    {
        RectangleF zone = new RectangleF(area.X, area.Y, area.Width, area.Height);
        float tolerance = 0.1f * fontSize;
        length += 0.5f;
        switch (shape.GetZOrder())
        {
            case 0:
                zone.X = point.X + area.Width - tolerance;
                zone.Y = point.Y;
                zone.Width = 2f * tolerance;
                zone.Height = length;
                break;
            case 90:
                zone.X = point.X;
                zone.Y = point.Y - tolerance;
                zone.Width = length;
                zone.Height = 2f * tolerance;
                break;
            case 180:
                zone.X = point.X - tolerance;
                zone.Y = point.Y;
                zone.Width = 2f * tolerance;
                zone.Height = length;
                break;
            case 270:
                zone.X = point.X;
                zone.Y = point.Y + area.Size.Width - tolerance;
                zone.Width = length;
                zone.Height = 2f * tolerance;
                break;
        }
        return zone.Contains(shape.GetSize());
    }

    /// <summary>
    /// Differs from IsPointInLeftEdge for 90 and 180, where the strip is moved back by area.Width,
    /// and in adding a full unit to the length.
    /// </summary>
    public static bool IsPointInRightEdge(IShape shape, RectangleF area, PointF point, float length, float unused)
    {
        RectangleF zone = new RectangleF(area.X, area.Y, area.Width, area.Height);
        float tolerance = 0.1f * TextHeightFactor(shape.GetWidth());
        length += 1f;
        switch (shape.GetZOrder())
        {
            case 0:
                zone.X = point.X + area.Width - tolerance;
                zone.Y = point.Y;
                zone.Width = 2f * tolerance;
                zone.Height = length;
                break;
            case 90:
                zone.X = point.X;
                zone.Y = point.Y - area.Width - tolerance;
                zone.Width = length;
                zone.Height = 2f * tolerance;
                break;
            case 180:
                zone.X = point.X - area.Width - tolerance;
                zone.Y = point.Y;
                zone.Width = 2f * tolerance;
                zone.Height = length;
                break;
            case 270:
                zone.X = point.X;
                zone.Y = point.Y + area.Size.Width - tolerance;
                zone.Width = length;
                zone.Height = 2f * tolerance;
                break;
        }
        return zone.Contains(shape.GetSize());
    }

    /// <summary>
    /// Builds the same zones as IsPointInRightEdge, but picks the case from the rotation argument
    /// instead of the shape and takes the tolerance from fontSize.
    /// </summary>
    public static bool IsPointInBottomEdge(IShape shape, int rotation, RectangleF area, PointF point, float length, float unused, float fontSize)
    {
        RectangleF zone = new RectangleF(area.X, area.Y, area.Width, area.Height);
        float tolerance = 0.1f * fontSize;
        length += 1f;
        switch (rotation)
        {
            case 0:
                zone.X = point.X + area.Width - tolerance;
                zone.Y = point.Y;
                zone.Width = 2f * tolerance;
                zone.Height = length;
                break;
            case 90:
                zone.X = point.X;
                zone.Y = point.Y - area.Width - tolerance;
                zone.Width = length;
                zone.Height = 2f * tolerance;
                break;
            case 180:
                zone.X = point.X - area.Width - tolerance;
                zone.Y = point.Y;
                zone.Width = 2f * tolerance;
                zone.Height = length;
                break;
            case 270:
                zone.X = point.X;
                zone.Y = point.Y + area.Size.Width - tolerance;
                zone.Width = length;
                zone.Height = 2f * tolerance;
                break;
        }
        return zone.Contains(shape.GetSize());
    }

    /// <summary>
    /// Only orientation 90 lowers the point by first and second. The other listed orientations add
    /// just the offset to the cursor's Y, and unlisted ones return (0,0).
    /// </summary>
    public static PointF GetAnchorPointOnEdge(IShape shape, float offset, float first, float second)
    {
        switch (shape.GetZOrder())
        {
            case 0:
            case 180:
            case 270:
                return new PointF(shape.GetSize().X, shape.GetSize().Y + offset);
            case 90:
                return new PointF(shape.GetSize().X, shape.GetSize().Y + offset - first - second);
            default:
                return default(PointF);
        }
    }

    /// <summary>
    /// Returns the cursor for the four listed orientations and PointF.Empty otherwise; the three
    /// float arguments are not read.
    /// </summary>
    public static PointF GetAnchorPoint(IShape shape, float unusedOffset, float unusedFirst, float unusedSecond)
    {
        switch (shape.GetZOrder())
        {
            case 0:
            case 90:
            case 180:
            case 270:
                return new PointF(shape.GetSize().X, shape.GetSize().Y);
            default:
                return PointF.Empty;
        }
    }

    public static RectangleF MakeRectangle(float x, float y, float width, float height)
    {
        return new RectangleF(x, y, width, height);
    }

    /// <summary>
    /// Returns Right for 0 and 180 and Bottom otherwise. GetItemTopExtent makes the opposite
    /// choice, so the pair swaps axes for 90 and 270.
    /// </summary>
    public static float GetItemLeftExtent(IShape shape)
    {
        if (shape.GetZOrder() == 0 || shape.GetZOrder() == 180)
        {
            return shape.GetPath().get_Right();
        }
        return shape.GetPath().get_Bottom();
    }

    public static float GetItemTopExtent(IShape shape)
    {
        if (shape.GetZOrder() == 0 || shape.GetZOrder() == 180)
        {
            return shape.GetPath().get_Bottom();
        }
        return shape.GetPath().get_Right();
    }

    /// <summary>
    /// With stream rotation 0, the shape orientation picks the extent and the sign, so 180 and 270
    /// measure from the stream offset back toward the item. For any other stream rotation the
    /// orientation is ignored, and the path's lock state picks the axis.
    /// </summary>
    public static float ComputeHorizontalOffset(IShape shape, IStreamState stream)
    {
        if (stream.GetRotation() == 0)
        {
            switch (shape.GetZOrder())
            {
                case 90:
                    return GetItemTopExtent(shape) - stream.GetOffset().X;
                case 180:
                    return stream.GetOffset().X - GetItemLeftExtent(shape);
                case 270:
                    return stream.GetOffset().X - GetItemTopExtent(shape);
                default:
                    return GetItemLeftExtent(shape) - stream.GetOffset().X;
            }
        }
        if (shape.GetPath().get_IsLocked())
        {
            return GetItemTopExtent(shape) - stream.GetOffset().Y;
        }
        return GetItemLeftExtent(shape) - stream.GetOffset().X;
    }

    /// <summary>
    /// Mirrors ComputeHorizontalOffset with the extents and offset axes swapped.
    /// </summary>
    public static float ComputeVerticalOffset(IShape shape, IStreamState stream)
    {
        if (stream.GetRotation() == 0)
        {
            switch (shape.GetZOrder())
            {
                case 90:
                    return GetItemLeftExtent(shape) - stream.GetOffset().Y;
                case 180:
                    return stream.GetOffset().Y - GetItemTopExtent(shape);
                case 270:
                    return stream.GetOffset().Y - GetItemLeftExtent(shape);
                default:
                    return GetItemTopExtent(shape) - stream.GetOffset().Y;
            }
        }
        if (shape.GetPath().get_IsLocked())
        {
            return GetItemLeftExtent(shape) - stream.GetOffset().X;
        }
        return GetItemTopExtent(shape) - stream.GetOffset().Y;
    }

    /// <summary>
    /// Takes both X values first, then both Y values: (0, 3, 0, 4) gives 5.
    /// </summary>
    public static float ComputeDistanceAlongLine(float x1, float x2, float y1, float y2)
    {
        return ComputeHypotenuse(x2 - x1, y2 - y1);
    }

    /// <summary>
    /// Inputs 3 and 4 give 5; each square is narrowed to float before the sum.
    /// </summary>
    public static float ComputeHypotenuse(float a, float b)
    {
        return (float)Math.Sqrt((float)Math.Pow(a, 2d) + (float)Math.Pow(b, 2d));
    }

    /// <summary>
    /// Unlike ComputeDistanceAlongLine, takes the points in (x1, y1, x2, y2) order.
    /// </summary>
    public static float ComputeAngleOffset(float x1, float y1, float x2, float y2)
    {
        return ComputeAngleDegrees(x2 - x1, y2 - y1);
    }

    /// <summary>
    /// Rounds to whole degrees between -90 and 90, since Atan sees only the ratio. dx 1 with dy 1
    /// gives 45, and dx 0 with positive dy gives 90 through an infinite ratio.
    /// </summary>
    public static float ComputeAngleDegrees(float dx, float dy)
    {
        return (int)Math.Round((double)((float)Math.Atan(dy / dx) * 180f / (float)Math.PI));
    }

    public static float ScaleBySine(float angle, float value)
    {
        return value * (float)GetSineDegrees(angle);
    }

    /// <summary>
    /// Calls Math.Tan directly, without the exact-zero handling used for sine and cosine.
    /// </summary>
    public static float ScaleByTangent(float angle, float value)
    {
        return value * (float)Math.Tan(angle * (float)Math.PI / 180f);
    }

    public static float ScaleByCosine(float angle, float value)
    {
        return value * (float)GetCosineDegrees(angle);
    }

    public static float ScaleByCotangent(float angle, float value)
    {
        return value / (float)Math.Tan(angle * (float)Math.PI / 180f);
    }

    /// <summary>
    /// Converts size to points first: relative sizes become size percent of reference, and other
    /// sizes are read as millimetres. Each value is then taken as a percentage of that size and
    /// divided by divisor.
    /// </summary>
    public static float[] ScaleArrayByPercent(float[] values, float size, bool isRelative, float reference, float divisor)
    {
        float[] result = new float[values.Length];
        if (isRelative)
        {
            size = size * reference / 100f;
        }
        else
        {
            size = MillimetersToPoints(size);
        }
        for (int i = 0; i < values.Length; i++)
        {
            // A relative size of 50 with reference 20 gives 10; value 200 with divisor 2 then
            // gives 200 * 10 / 100 / 2 = 10.
            result[i] = values[i] * size / 100f / divisor;
        }
        return result;
    }

    /// <summary>
    /// Returns a new array and leaves the input unchanged; a null input returns null.
    /// </summary>
    public static float[] DivideArrayElements(float[] values, float divisor)
    {
        if (values != null)
        {
            float[] result = new float[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // Zero entries become 1 instead of 0 divided by divisor.
                if (values[i] == 0f)
                {
                    result[i] = 1f;
                }
                else
                {
                    result[i] = values[i] / divisor;
                }
            }
            return result;
        }
        return null;
    }

    /// <summary>
    /// Percent 25 of a segment of length 5 gives 1.25.
    /// </summary>
    public static float ComputePercentOfDistance(PointF start, PointF end, float percent)
    {
        return percent * ComputeDistance(start, end) / 100f;
    }

    public static float ComputeDistance(PointF start, PointF end)
    {
        return (float)Math.Sqrt(Math.Pow((double)(end.X - start.X), 2d) + Math.Pow((double)(end.Y - start.Y), 2d));
    }

    /// <summary>
    /// Returns exactly 0 for odd multiples of 90, such as 90, -90 and 270, where Math.Cos would
    /// give a tiny nonzero value. Other angles are converted to radians and passed to Math.Cos.
    /// </summary>
    public static double GetCosineDegrees(float angle)
    {
        if (angle != 0f && (angle + 90f) % 180f == 0f)
        {
            return 0d;
        }
        return Math.Cos(angle * Math.PI / 180d);
    }

    /// <summary>
    /// Returns exactly 0 for every multiple of 180, including 0 and -180. C# % keeps the dividend's
    /// sign, so -180 % 180 is -0, which compares equal to 0.
    /// </summary>
    public static double GetSineDegrees(float angle)
    {
        if (angle % 180f == 0f)
        {
            return 0d;
        }
        return Math.Sin(angle * Math.PI / 180d);
    }
}
