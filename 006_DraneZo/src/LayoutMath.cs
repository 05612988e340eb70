/*
 * Geometric and font helpers for comparing laid-out elements. They compute overlap ratios, edge
 * gaps and scale averages over RectangleF bounds, and the PathNode2 wrappers read GetBounds2 and
 * use GetRotation as each element's scale. The predicates (same line, aligned, separated, related)
 * are threshold tests on the two overlap ratios. Those ratios are measured against the first
 * rectangle's extent, so argument order matters. Font metrics are computed once per font and
 * stored in the current context's measure cache; HasSpaceGlyph reads the same cache, so its answer
 * for a font can change once GetFontMetrics has stored it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class LayoutMath
{
    /// <summary>
    /// True when the two values differ by at most 0.025; the overlap ratios use it to treat two
    /// edges as coinciding.
    /// </summary>
    internal static bool NearlyEqual(float first, float second)
    {
        return WithinTolerance(first, second, 0.025f);
    }

    internal static bool WithinTolerance(double first, double second, double tolerance)
    {
        return Math.Abs(first - second) <= tolerance;
    }

    internal static double Distance(PointF first, PointF second)
    {
        return Math.Sqrt(Math.Pow(first.X - second.X, 2.0) + Math.Pow(first.Y - second.Y, 2.0));
    }

    internal static double Angle(PointF first, PointF second)
    {
        double num = second.X - first.X;
        return Math.Atan2(second.Y - first.Y, num);
    }

    internal static float Area(RectangleF rect)
    {
        return rect.Width * rect.Height;
    }

    internal static bool OverlapsVertically(RectangleF first, RectangleF second, float height)
    {
        // Intersect yields an empty rectangle of height 0 when the two do not meet, so disjoint
        // rectangles give false for any non-negative height; an intersection 8 high against height
        // 10 gives 8 > 7.5, true.
        return RectangleF.Intersect(first, second).Height > height * 0.75f;
    }

    internal static double HorizontalGapRatio(RectangleF first, RectangleF second, double scale)
    {
        // Takes the smallest of the four left/right edge distances, not the empty space between
        // the boxes, so overlapping boxes with close edges also score low; first 0..10 and second
        // 14..30 give 14, 30, 4 and 20, so 4, and scale 2 makes it 2.
        return (double)Math.Min(Math.Min(Math.Min(Math.Abs(first.Left - second.Left), Math.Abs(first.Left - second.Right)), Math.Abs(first.Right - second.Left)), Math.Abs(first.Right - second.Right)) / scale;
    }

    internal static double HorizontalGapBetween(PathNode2 first, PathNode2 second)
    {
        bool flag = first == null || second == null;
        double result;
        if (flag)
        {
            result = 0.0;
        }
        else
        {
            // The null case returns 0 before AverageScaleOfElements runs; otherwise the divisor is
            // the average of both GetRotation values.
            result = HorizontalGapRatio(first.GetBounds2(), second.GetBounds2(), AverageScaleOfElements(first, second));
        }
        return result;
    }

    internal static double VerticalGapRatio(RectangleF first, RectangleF second, double scale)
    {
        // Starts from the smaller of the top-to-top and top-to-bottom distances, then folds in
        // bottom-to-top.
        double num = (double)Math.Min(Math.Abs(first.Top - second.Top), Math.Abs(first.Top - second.Bottom));
        num = Math.Min(num, (double)Math.Abs(first.Bottom - second.Top));
        // Settings come from the current context, so the same two rectangles can yield different
        // gaps under different settings.
        TextLayoutSettings layoutSettings = TextMeasureContext.GetCurrent().GetLayoutEngine();

        // The bottom-to-bottom distance is left out only when alignment is DisplayMode4.Rotated
        // and the mode has its default value; then the gap comes from three edge pairs.
        bool isRotated = layoutSettings.GetAlignment() == DisplayMode4.Rotated && layoutSettings.GetMode() == default;
        if (!isRotated)
        {
            num = Math.Min(num, (double)Math.Abs(first.Bottom - second.Bottom));
        }
        return num / scale;
    }

    internal static double VerticalGapBetween(PathNode2 first, PathNode2 second)
    {
        bool flag = first == null || second == null;
        double result;
        if (flag)
        {
            result = 0.0;
        }
        else
        {
            result = VerticalGapRatio(first.GetBounds2(), second.GetBounds2(), AverageScaleOfElements(first, second));
        }
        return result;
    }

    internal static double VerticalGapToRect(PathNode2 element, RectangleF rect, float scale)
    {
        // Returns 0 for a null element, an empty rect or a zero scale; otherwise the scale is
        // averaged with the element's GetRotation, where a zero on either side counts as 1.
        bool flag = element == null || rect.IsEmpty || scale == 0f;
        double result;
        if (flag)
        {
            result = 0.0;
        }
        else
        {
            result = VerticalGapRatio(element.GetBounds2(), rect, AverageScale(element.GetRotation(), scale));
        }
        return result;
    }

    internal static bool IsFullyOverlappingHorizontally(PathNode2 first, PathNode2 second)
    {
        // Exact float comparison: true only when the ratio comes out as exactly 1, such as equal
        // left edges with the first no wider than the second.
        return HorizontalOverlapOfElements(first, second) == 1f;
    }

    internal static float VerticalOverlapOfElements(PathNode2 first, PathNode2 second)
    {
        bool flag = first == null || second == null;
        float result;
        if (flag)
        {
            result = 0f;
        }
        else
        {
            result = VerticalOverlapRatio(first.GetBounds2(), second.GetBounds2());
        }
        return result;
    }

    internal static float VerticalOverlapOfBounds(PathNode2 first, PathNode2 second)
    {
        bool flag = first == null || second == null;
        float result;
        if (flag)
        {
            result = 0f;
        }
        else
        {
            RectangleF rectangleF = first.GetBounds2();
            // A ShapeElement3 contributes GetAdjustedBounds instead of GetBounds2, decided for
            // each side separately.
            if (first is ShapeElement3)
            {
                rectangleF = ((ShapeElement3)first).GetAdjustedBounds();
            }

            RectangleF r = second.GetBounds2();
            if (second is ShapeElement3)
            {
                r = ((ShapeElement3)second).GetAdjustedBounds();
            }

            result = VerticalOverlapRatio(rectangleF, r);
        }
        return result;
    }

    /// <summary>
    /// Returns the share of the first rectangle's height covered by the second, or 0 when either is
    /// empty or they do not meet.
    /// </summary>
    internal static float VerticalOverlapRatio(RectangleF first, RectangleF second)
    {
        float num = 0f;
        bool isEmpty = first.IsEmpty;
        float result;
        if (isEmpty)
        {
            result = num;
        }
        else
        {
            bool isEmpty2 = second.IsEmpty;
            if (isEmpty2)
            {
                result = num;
            }
            else
            {
                bool flag = NearlyEqual(first.Y, second.Y);
                if (flag)
                {
                    // Tops within 0.025 count as equal: the ratio is 1 when first is no taller
                    // than second, else second.Height / first.Height, so heights 20 and 10 give
                    // 0.5.
                    num = ((first.Height <= second.Height) ? 1f : (second.Height / first.Height));
                }
                else
                {
                    bool flag2 = first.Y < second.Y;
                    RectangleF rectangleF = flag2 ? first : second;
                    RectangleF rectangleF2 = flag2 ? second : first;
                    // The two are ordered by top edge; this is how far the upper one's bottom
                    // reaches past the lower one's top, and 0 or less means no overlap.
                    float num2 = rectangleF.Bottom - rectangleF2.Top;
                    bool flag3 = num2 > 0f;
                    if (flag3)
                    {
                        // Overlap larger than the lower box's height means the lower box lies
                        // within the upper's span: first as upper gives second.Height /
                        // first.Height, first as lower gives 1; first Y 0 H 20 with second Y 5 H
                        // 10 gives 15 > 10, so 0.5.
                        bool flag4 = num2 > rectangleF2.Height;
                        if (flag4)
                        {
                            num = (flag2 ? (second.Height / first.Height) : 1f);
                        }
                        else
                        {
                            // Partial overlap is always divided by first's height, whichever box
                            // is upper; first Y 0 H 10 with second Y 5 H 10 gives 5 / 10 = 0.5.
                            num = num2 / first.Height;
                        }
                    }
                }
                result = num;
            }
        }
        return result;
    }

    internal static float HorizontalOverlapOfElements(PathNode2 first, PathNode2 second)
    {
        bool flag = first == null || second == null;
        float result;
        if (flag)
        {
            result = 0f;
        }
        else
        {
            result = HorizontalOverlapRatio(first.GetBounds2(), second.GetBounds2());
        }
        return result;
    }

    /// <summary>
    /// Same scheme as VerticalOverlapRatio applied to X, Right and Width, giving the share of the
    /// first rectangle's width covered by the second.
    /// </summary>
    internal static float HorizontalOverlapRatio(RectangleF first, RectangleF second)
    {
        float num = 0f;
        bool isEmpty = first.IsEmpty;
        float result;
        if (isEmpty)
        {
            result = num;
        }
        else
        {
            bool isEmpty2 = second.IsEmpty;
            if (isEmpty2)
            {
                result = num;
            }
            else
            {
                bool flag = NearlyEqual(first.X, second.X);
                if (flag)
                {
                    num = ((first.Width <= second.Width) ? 1f : (second.Width / first.Width));
                }
                else
                {
                    bool flag2 = first.X < second.X;
                    RectangleF rectangleF = flag2 ? first : second;
                    RectangleF rectangleF2 = flag2 ? second : first;
                    float num2 = rectangleF.Right - rectangleF2.Left;
                    bool flag3 = num2 > 0f;
                    if (flag3)
                    {
                        bool flag4 = num2 > rectangleF2.Width;
                        if (flag4)
                        {
                            num = (flag2 ? (second.Width / first.Width) : 1f);
                        }
                        else
                        {
                            num = num2 / first.Width;
                        }
                    }
                }
                result = num;
            }
        }
        return result;
    }

    internal static bool IsSameLine(PathNode2 first, PathNode2 second)
    {
        bool flag = first == null || second == null;
        // The product of both ratios must reach 0.05: 0.5 horizontal times 0.2 vertical is 0.1 and
        // passes, while 0.2 times 0.2 is 0.04 and fails.
        return !flag && HorizontalOverlapOfElements(first, second) * VerticalOverlapOfElements(first, second) >= 0.05f;
    }

    internal static bool IsSameLineRect(RectangleF first, RectangleF second)
    {
        return HorizontalOverlapRatio(first, second) * VerticalOverlapRatio(first, second) >= 0.05f;
    }

    internal static bool IsHorizontallyAligned(PathNode2 first, PathNode2 second)
    {
        // Arguments are passed swapped, so the ratio is measured against the second element's
        // width.
        return HorizontalOverlapOfElements(second, first) > 0.95f;
    }

    internal static bool IsHorizontallyAlignedRect(RectangleF first, RectangleF second)
    {
        return HorizontalOverlapRatio(second, first) > 0.95f;
    }

    internal static bool IsMostlyHorizontallyOverlapping(PathNode2 first, PathNode2 second)
    {
        return HorizontalOverlapOfElements(second, first) > 0.75f;
    }

    internal static bool IsMostlyHorizontallyOverlappingRect(RectangleF first, RectangleF second)
    {
        return HorizontalOverlapRatio(second, first) > 0.75f;
    }

    internal static bool IsMostlyVerticallyOverlapping(PathNode2 first, PathNode2 second)
    {
        return VerticalOverlapOfElements(second, first) > 0.75f;
    }

    internal static bool IsMostlyVerticallyOverlappingRect(RectangleF first, RectangleF second)
    {
        return VerticalOverlapRatio(second, first) > 0.75f;
    }

    internal static bool IsHorizontallySeparated(PathNode2 first, PathNode2 second)
    {
        return HorizontalOverlapOfElements(first, second) < 0.05f;
    }

    internal static bool IsHorizontallySeparatedRect(RectangleF first, RectangleF second)
    {
        return HorizontalOverlapRatio(first, second) < 0.05f;
    }

    internal static bool IsVerticallySeparated(PathNode2 first, PathNode2 second)
    {
        return VerticalOverlapOfElements(first, second) < 0.05f;
    }

    internal static bool IsVerticallySeparatedRect(RectangleF first, RectangleF second)
    {
        return VerticalOverlapRatio(first, second) < 0.05f;
    }

    internal static bool AreVerticallyRelated(PathNode2 first, PathNode2 second)
    {
        // Requires the vertical ratio above 0.75 in both directions, so each element's height must
        // be mostly covered by the other.
        return IsMostlyVerticallyOverlapping(first, second) && IsMostlyVerticallyOverlapping(second, first);
    }

    internal static bool AreHorizontallyRelated(PathNode2 first, PathNode2 second)
    {
        // Both directions must exceed 0.95, so the widths must nearly coincide.
        return IsHorizontallyAligned(first, second) && IsHorizontallyAligned(second, first);
    }

    internal static bool IsTall(PathNode2 element)
    {
        bool flag = element == null;
        // Height is compared with twice the GetRotation value; a null element gives false.
        return !flag && element.GetBounds2().Height > 2f * element.GetRotation();
    }

    internal static bool IsWide(PathNode2 element)
    {
        bool flag = element == null;
        // True when height exceeds width by more than 5 percent; a zero width returns false before
        // the division.
        return !flag && element.GetBounds2().Width > 0f && element.GetBounds2().Height / element.GetBounds2().Width > 1.05f;
    }

    internal static float AspectRatio(PathNode2 element)
    {
        bool flag = element == null;
        float result;
        if (flag)
        {
            result = 0f;
        }
        else
        {
            // A zero GetRotation returns 0 instead of dividing by it.
            bool flag2 = element.GetRotation().Equals(0f);
            if (flag2)
            {
                result = 0f;
            }
            else
            {
                result = element.GetBounds2().Height / element.GetRotation();
            }
        }
        return result;
    }

    internal static bool IsNearby(PathNode2 first, PathNode2 second)
    {
        // A null argument yields a gap of 0 and so counts as nearby; 0.3 here is the float 0.3
        // widened to double.
        return VerticalGapBetween(first, second) <= 0.30000001192092896 || HasVerticalOverlap(first, second);
    }

    internal static bool HasHorizontalOverlap(PathNode2 first, PathNode2 second)
    {
        return HorizontalOverlapOfElements(first, second) > 0f;
    }

    internal static bool HasVerticalOverlap(PathNode2 first, PathNode2 second)
    {
        return VerticalOverlapOfElements(first, second) > 0f;
    }

    internal static bool ApproximatelyEqual(float first, float second)
    {
        // Strictly under one unit apart: 2 and 2.9 match, 2 and 3 do not.
        return Math.Abs(first - second) < 1f;
    }

    internal static bool HasSameScale(PathNode2 first, PathNode2 second)
    {
        bool flag = first == null || second == null;
        bool result;
        if (flag)
        {
            result = false;
        }
        else
        {
            result = ApproximatelyEqual(first.GetRotation(), second.GetRotation());
        }
        return result;
    }

    internal static bool IsRelatedColumn(PathNode2 first, PathNode2 second)
    {
        return OverlapsHorizontallyStrongly(first, second) && OverlapsVerticallyStrongly(first, second);
    }

    internal static bool OverlapsHorizontallyStrongly(PathNode2 first, PathNode2 second)
    {
        return HorizontalOverlapOfElements(first, second) > 0.75f;
    }

    internal static bool OverlapsVerticallyStrongly(PathNode2 first, PathNode2 second)
    {
        return VerticalOverlapOfElements(first, second) > 0.75f;
    }

    internal static bool IsWideRegion(PathNode2 element)
    {
        bool flag = element == null;
        // Float division does not throw: zero height with positive width gives infinity and
        // passes, and zero by zero gives NaN and fails.
        return !flag && element.GetBounds2().Width / element.GetBounds2().Height > 2f;
    }

    internal static bool HasSpaceGlyph(TextFont font)
    {
        // For a font already in the measure cache, the answer is whether its stored resolved font
        // equals the font itself, that is, whether resolution kept it.
        if (TextMeasureContext.GetCurrent().GetMeasureCache().ContainsKey(font))
        {
            KeyValuePair<TextFont, float> keyValuePair = TextMeasureContext.GetCurrent().GetMeasureCache()[font];
            return keyValuePair.Key.Equals(font);
        }
        bool result;
        try
        {
            // Otherwise true only if the glyph map holds the space character and its glyph index
            // is 0; any exception while reading the map gives false.
            bool flag2 = !font.GetFont().GetGlyphMap().GetEntries().ContainsKey(' ');

            result = !flag2 && font.GetFont().GetGlyphMap()[' '].GetGlyphIndex() == 0;
        }
        catch (Exception)
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Keeps the font when HasSpaceGlyph holds; otherwise builds a regular-style replacement at the
    /// same size from a fixed decoded name.
    /// </summary>
    internal static TextFont ResolveFont(TextFont font)
    {
        bool flag = HasSpaceGlyph(font);
        TextFont result;
        if (flag)
        {
            result = font;
        }
        else
        {
            result = FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580727311), font.GetSize(), FontStyle.Regular);
        }
        return result;
    }

    internal static KeyValuePair<TextFont, float> GetFontMetrics(TextFont font)
    {
        bool flag = font == null;
        KeyValuePair<TextFont, float> result;
        if (flag)
        {
            result = new KeyValuePair<TextFont, float>(null, 0f);
        }
        else
        {
            KeyValuePair<TextFont, float> result2;
            try
            {
                // The cache is keyed by the caller's font, not the resolved one, so later calls
                // with the same font skip resolving and measuring.
                bool flag2 = TextMeasureContext.GetCurrent().GetMeasureCache().ContainsKey(font);
                if (flag2)
                {
                    result2 = TextMeasureContext.GetCurrent().GetMeasureCache()[font];
                }
                else
                {
                    TextFont resolvedFont = ResolveFont(font);
                    SizeF sizeF = measurer.MeasureString(StringDecoder2.GetString(1580706615), resolvedFont);
                    // The stored value is 35 percent of the measured width of a fixed decoded
                    // string; a width of 20 gives 7.
                    float value = sizeF.Width * 0.35f;
                    TextMeasureContext.GetCurrent().GetMeasureCache()[font] = new KeyValuePair<TextFont, float>(resolvedFont, value);
                    result2 = TextMeasureContext.GetCurrent().GetMeasureCache()[font];
                }
            }
            catch (Exception)
            {
                // On any failure the font is rebuilt in regular style from its name and size,
                // resolved, measured and cached under the original key.
                TextFont fallbackFont = FontConfiguration.GetInstance().CreateFormat(font.GetFontName(), font.GetSize(), FontStyle.Regular);
                fallbackFont = ResolveFont(fallbackFont);
                bool flag3 = fallbackFont == null;
                if (flag3)
                {
                    result2 = new KeyValuePair<TextFont, float>(null, 0f);
                }
                else
                {
                    SizeF sizeF = measurer.MeasureString(StringDecoder2.GetString(1580706615), fallbackFont);
                    float value2 = sizeF.Width * 0.35f;
                    TextMeasureContext.GetCurrent().GetMeasureCache()[font] = new KeyValuePair<TextFont, float>(fallbackFont, value2);
                    result2 = TextMeasureContext.GetCurrent().GetMeasureCache()[font];
                }
            }
            result = result2;
        }
        return result;
    }

    internal static TextFont GetBaseFont(TextFont font)
    {
        // The key is the font that was actually measured, which may differ from the argument.
        return GetFontMetrics(font).Key;
    }

    internal static float GetSpaceWidth(TextFont font)
    {
        return GetFontMetrics(font).Value;
    }

    internal static double AverageScale(float first, float second)
    {
        // A zero scale is replaced by 1 before averaging, so (0, 3) gives (1 + 3) / 2 = 2.
        double num = first.Equals(0f) ? 1.0 : ((double)first);
        double num2 = second.Equals(0f) ? 1.0 : ((double)second);
        double num3 = num + num2;
        double result;
        // The sum is zero only when the values cancel, such as 1 and -1, and then 1 is returned
        // instead of 0.
        if (num3.Equals(0.0))
        {
            result = 1.0;
        }
        else
        {
            result = (num + num2) / 2.0;
        }
        return result;
    }

    internal static double AverageScaleOfElements(PathNode2 first, PathNode2 second)
    {
        // Returns 0 for null input; the gap methods check for null themselves before dividing by
        // this.
        bool flag = first == null || second == null;
        double result;
        if (flag)
        {
            result = 0.0;
        }
        else
        {
            result = AverageScale(first.GetRotation(), second.GetRotation());
        }
        return result;
    }

    /// <summary>
    /// One measurer shared by every call, used by both measuring paths in GetFontMetrics.
    /// </summary>
    private static readonly TextMeasurer2 measurer = new TextMeasurer2();
}
