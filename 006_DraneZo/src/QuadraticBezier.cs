/*
 * Immutable quadratic Bézier curve with point evaluation and two length measures: a closed-form
 * integral and a fine polyline sum. It also provides a hash code and a culture-aware string form.
 * Both length methods handle coinciding points the same way.
 */
using System;

internal struct QuadraticBezier
{
    public readonly Vector2 Start;

    public readonly Vector2 Control;

    public readonly Vector2 End;

    public QuadraticBezier(Vector2 start, Vector2 control, Vector2 end)
    {
        Start = start;
        Control = control;
        End = end;
    }

    /// <summary>
    /// Bernstein form: t = 0 gives Start, t = 1 gives End, and t = 0.5 gives 0.25·Start +
    /// 0.5·Control + 0.25·End. The value of t is not clamped.
    /// </summary>
    public Vector2 Evaluate(float t)
    {
        return (1f - t) * (1f - t) * Start + 2f * t * (1f - t) * Control + t * t * End;
    }

    internal double ComputeArcLength()
    {
        // When Start equals End, the curve runs out to the midpoint of Start and Control and back,
        // covering |Start − Control| in total.
        if (Start == End)
        {
            if (Start == Control)
            {
                return 0.0;
            }

            return (Start - Control).Length();
        }

        if (Control == Start || Control == End)
        {
            return (Start - End).Length();
        }

        // With B′(t) = 2(delta + t·curvature), the squared speed is coefA·t² + coefB·t + coefC,
        // and its square root is integrated over [0, 1]. For Start (0,0), Control (1,1), End
        // (2,0): coefA 16, coefB −16, coefC 8, discriminant 256, baseTerm ≈ 1.414, logTerm ≈
        // 0.881, length ≈ 2.296.
        var delta = Control - Start;
        var curvature = Start - 2f * Control + End;
        if (!curvature.IsNearZero())
        {
            var coefA = 4f * Vector2.Dot(curvature, curvature);
            var coefB = 8f * Vector2.Dot(delta, curvature);
            var coefC = 4f * Vector2.Dot(delta, delta);
            var discriminant = 4f * coefC * coefA - coefB * coefB;
            var twoAPlusB = 2f * coefA + coefB;
            var sum = coefA + coefB + coefC;
            var baseTerm = (float)(0.25f / coefA * (twoAPlusB * Math.Sqrt(sum) - coefB * Math.Sqrt(coefC)));
            // A zero discriminant makes the squared speed a perfect square, so the log term drops
            // out.
            if (discriminant == 0f)
            {
                return baseTerm;
            }

            var logTerm = (float)(discriminant / (8.0 * Math.Pow(coefA, 1.5)) * (Math.Log(2.0 * Math.Sqrt(coefA * sum) + twoAPlusB) - Math.Log(2.0 * Math.Sqrt(coefA * coefC) + coefB)));
            return baseTerm + logTerm;
        }

        // Near-zero curvature puts Control at the chord's midpoint. The speed is then the constant
        // 2|delta|, which is also the length.
        return 2f * delta.Length();
    }

    internal double ApproximateLength()
    {
        if (Start == End)
        {
            if (Start == Control)
            {
                return 0.0;
            }

            var vector = Start - Control;
            return vector.Length();
        }

        if (Control == Start || Control == End)
        {
            var vector2 = Start - End;
            return vector2.Length();
        }

        // The t step is sized so the segment count is about chord length / 0.001. A chord of 2
        // gives step 0.0005 and about 2000 segments, so cost grows with the chord.
        var chord = End - Start;
        var step = 0.001f / chord.Length();
        var length = 0f;
        var t = step;
        // The loop stops once t reaches 1, and the last partial step before End is added after
        // it.
        while (t < 1.0)
        {
            var segment = Evaluate(t - step) - Evaluate(t);
            length += segment.Length();
            t += step;
        }

        length += (Evaluate(t - step) - End).Length();
        return length;
    }

    public override int GetHashCode()
    {
        return ((Start.GetHashCode() * 397) ^ Control.GetHashCode()) * 397 ^ End.GetHashCode();
    }

    public override string ToString()
    {
        return ToString(System.Globalization.CultureInfo.CurrentCulture);
    }

    private string ToString(IFormatProvider culture)
    {
        var stringBuilder = StringBuilderPool.Rent();
        var numberGroupSeparator = System.Globalization.NumberFormatInfo.GetInstance(culture).NumberGroupSeparator;
        stringBuilder.Append('<');
        stringBuilder.Append(Start.Format(culture));
        stringBuilder.Append(numberGroupSeparator);
        stringBuilder.Append(' ');
        stringBuilder.Append(Control.Format(culture));
        stringBuilder.Append(numberGroupSeparator);
        stringBuilder.Append(' ');
        var point = End;
        stringBuilder.Append(point.Format(culture));
        stringBuilder.Append('>');
        var result = stringBuilder.ToString();
        StringBuilderPool.Return(stringBuilder);
        return result;
    }
}
