/// <summary>
/// Adjusts a gradient angle, and sometimes its color blend, for the three flipping tile wrap modes.
/// A skew angle in [0, 90] is taken from the brush's four corner points. The angle, reduced into
/// [0, 180), is then mapped piecewise: fixed results at 0, 45, 90 and 135 degrees, and linear
/// formulas scaled by 90 minus the skew in between. FlipY and FlipXY also rewrite the blend at some
/// angles, and the caller sees this through the ref parameter. Any other wrap mode leaves both
/// unchanged.
/// </summary>
internal sealed class GradientAngleCalculator
{
    internal static float ResolveGradientAngle(System.Drawing.PointF[] points, float angle, BrushWrapMode wrapMode, ref System.Drawing.Drawing2D.ColorBlend blend)
    {
        // The skew is computed for every wrap mode but is used only by the flip cases.
        float skew = GradientAngleCalculator.ComputeSkewAngle(points, angle);
        float result = angle;
        switch (wrapMode)
        {
        case BrushWrapMode.TileFlipX:
            result = GradientAngleCalculator.AdjustForFlipX(angle, skew, ref blend);
            break;
        case BrushWrapMode.TileFlipY:
            result = GradientAngleCalculator.AdjustForFlipY(angle, skew, ref blend);
            break;
        case BrushWrapMode.TileFlipXY:
            result = GradientAngleCalculator.AdjustForFlipXY(angle, skew, ref blend);
            break;
        }
        return result;
    }

    private static float ComputeSkewAngle(System.Drawing.PointF[] points, float defaultAngle)
    {
        // Without exactly four points, the gradient angle itself becomes the skew.
        if (points == null || points.Length != 4)
        {
            return defaultAngle;
        }
        System.Drawing.PointF second = points[1];
        System.Drawing.PointF fourth = points[3];
        float dx = second.X - fourth.X;
        float dy = second.Y - fourth.Y;
        if (System.Math.Abs(dx) < 1E-06f)
        {
            return 90f;
        }
        // The direction from points[3] to points[1] is folded into [0, 90]. With points[3] at
        // (0,0), points[1] at (10,10) gives 45, and (-10,10) gives 135, which folds to 45.
        double degrees = System.Math.Abs(System.Math.Atan2((double)dy, (double)dx) * 180.0 / 3.1415926535897931);
        if (degrees > 90.0)
        {
            degrees = 180.0 - degrees;
        }
        return (float)degrees;
    }

    private static float AdjustForFlipX(float angle, float skew, ref System.Drawing.Drawing2D.ColorBlend blend)
    {
        // C# % keeps the sign of the dividend, so -30 gives -30 and then 150, while 450 gives 90.
        float normalized = angle % 180f;
        if (normalized < 0f)
        {
            normalized += 180f;
        }
        // These are exact float comparisons, so only angles that reduce exactly to 0, 45, 90 or
        // 135 take the fixed results.
        if (normalized == 0f)
        {
            return 0f;
        }
        if (normalized == 90f)
        {
            return 90f;
        }
        if (normalized == 45f)
        {
            return 90f - skew;
        }
        // Example with skew 30, so span 60: 20 maps to 60 - 20/45*60 = 33.3, and 60 maps to 60 +
        // 15/45*120 = 100. Likewise 120 maps to 120 - 30/45*120 = 40, and 150 maps to 120 +
        // 30/45*60 = 160.
        float span = 90f - skew;
        if (normalized < 45f)
        {
            normalized = 90f - skew - normalized / 45f * span;
            return normalized;
        }
        if (normalized > 45f && normalized < 90f)
        {
            normalized = 90f - skew + (normalized - 45f) / 45f * span * 2f;
            return normalized;
        }
        if (normalized > 90f && normalized < 135f)
        {
            normalized = 90f + skew - (normalized - 90f) / 45f * span * 2f;
            return normalized;
        }
        if (normalized == 135f)
        {
            return 90f + skew;
        }
        if (normalized > 135f)
        {
            normalized = 90f + skew + (180f - normalized) / 45f * span;
            return normalized;
        }
        // Every finite angle returns above, so only a NaN or infinite input, whose remainder is
        // NaN, reaches this line.
        return angle;
    }

    private static float AdjustForFlipY(float angle, float skew, ref System.Drawing.Drawing2D.ColorBlend blend)
    {
        float normalized = angle % 180f;
        if (normalized < 0f)
        {
            normalized += 180f;
        }
        if (normalized == 0f)
        {
            // All stops take the last color, so the gradient becomes a single color, and the
            // caller's Colors array is changed in place.
            if (blend.Colors.Length > 1 && blend.Positions.Length > 1)
            {
                System.Drawing.Color lastColor = blend.Colors[blend.Colors.Length - 1];
                for (int i = 0; i < blend.Colors.Length; i++)
                {
                    blend.Colors[i] = lastColor;
                }
            }
            return 0f;
        }
        if (normalized == 90f)
        {
            return 90f;
        }
        if (normalized == 45f)
        {
            // The blend is replaced by a new three-stop blend. It uses the colors indexed by the
            // last two Positions entries and holds the end color from 0.7 onward. The old blend's
            // arrays are left untouched.
            if (blend.Colors.Length > 1 && blend.Positions.Length > 1)
            {
                System.Drawing.Color startColor = blend.Colors[blend.Positions.Length - 2];
                System.Drawing.Color endColor = blend.Colors[blend.Positions.Length - 1];
                System.Drawing.Color[] colors = new System.Drawing.Color[]
                {
                    startColor,
                    endColor,
                    endColor
                };
                float[] positions = new float[]
                {
                    0f,
                    0.7f,
                    1f
                };
                blend = new System.Drawing.Drawing2D.ColorBlend();
                blend.Colors = colors;
                blend.Positions = positions;
            }
            return 45f;
        }
        float span = 90f - skew;
        // Below 45 degrees the angle is returned unmapped. The blend is rebuilt as in the 45 case,
        // but the end color starts at 0.3.
        if (normalized < 45f)
        {
            if (blend.Colors.Length > 1 && blend.Positions.Length > 1)
            {
                System.Drawing.Color startColor2 = blend.Colors[blend.Positions.Length - 2];
                System.Drawing.Color endColor2 = blend.Colors[blend.Positions.Length - 1];
                System.Drawing.Color[] colors2 = new System.Drawing.Color[]
                {
                    startColor2,
                    endColor2,
                    endColor2
                };
                float[] positions2 = new float[]
                {
                    0f,
                    0.3f,
                    1f
                };
                blend = new System.Drawing.Drawing2D.ColorBlend();
                blend.Colors = colors2;
                blend.Positions = positions2;
            }
            return normalized;
        }
        if (normalized > 45f && normalized < 90f)
        {
            // Above 45 degrees the same formulas as in AdjustForFlipX apply.
            normalized = 90f - skew + (normalized - 45f) / 45f * span * 2f;
            return normalized;
        }
        if (normalized > 90f && normalized < 135f)
        {
            normalized = 90f + skew - (normalized - 90f) / 45f * span * 2f;
            return normalized;
        }
        if (normalized == 135f)
        {
            return 90f + skew;
        }
        if (normalized > 135f)
        {
            normalized = 90f + skew + (180f - normalized) / 45f * span;
            return normalized;
        }
        return angle;
    }

    private static float AdjustForFlipXY(float angle, float skew, ref System.Drawing.Drawing2D.ColorBlend blend)
    {
        float normalized = angle % 180f;
        if (normalized < 0f)
        {
            normalized += 180f;
        }
        if (normalized == 0f)
        {
            return 0f;
        }
        if (normalized == 90f)
        {
            // At 90 degrees every stop takes the first color, and the result is 0, not 90.
            if (blend.Colors.Length > 1 && blend.Positions.Length > 1)
            {
                System.Drawing.Color firstColor = blend.Colors[0];
                for (int i = 0; i < blend.Colors.Length; i++)
                {
                    blend.Colors[i] = firstColor;
                }
            }
            return 0f;
        }
        if (normalized == 45f)
        {
            // The first two colors become stops at 0, 0.3 and 1, with the start color held until
            // 0.3.
            if (blend.Colors.Length > 1 && blend.Positions.Length > 1)
            {
                System.Drawing.Color startColor = blend.Colors[0];
                System.Drawing.Color endColor = blend.Colors[1];
                System.Drawing.Color[] colors = new System.Drawing.Color[]
                {
                    startColor,
                    startColor,
                    endColor
                };
                float[] positions = new float[]
                {
                    0f,
                    0.3f,
                    1f
                };
                blend = new System.Drawing.Drawing2D.ColorBlend();
                blend.Colors = colors;
                blend.Positions = positions;
            }
            return 45f;
        }
        // From here the mapping is the same as in AdjustForFlipX.
        float span = 90f - skew;
        if (normalized < 45f)
        {
            normalized = 90f - skew - normalized / 45f * span;
            return normalized;
        }
        if (normalized > 45f && normalized < 90f)
        {
            normalized = 90f - skew + (normalized - 45f) / 45f * span * 2f;
            return normalized;
        }
        if (normalized > 90f && normalized < 135f)
        {
            normalized = 90f + skew - (normalized - 90f) / 45f * span * 2f;
            return normalized;
        }
        if (normalized == 135f)
        {
            return 90f + skew;
        }
        if (normalized > 135f)
        {
            normalized = 90f + skew + (180f - normalized) / 45f * span;
            return normalized;
        }
        return angle;
    }
}
