/*
 * Evaluates a six-argument expression function. It reads six numbers, throws an
 * EvaluationException when any falls outside its range, joins them into one string built from
 * string-table pieces, and passes that string with the current scope colour to ThemeColor.Create.
 * The descriptor it returns reports zero width, zero measure and a ratio of 1.
 */
using System.Linq;

internal sealed class ColorFunction : ExpressionBase
{
    public override int GetArgumentCount()
    {
        return 6;
    }

    public override IMeasurable CreateDescriptor()
    {
        return new ColorFunction.ColorFunctionInfo();
    }

    public override IBlendResult Evaluate(IBlendResult[] args, RenderContext5 context)
    {
        float red = (float)args[0].GetNumber();
        float green = (float)args[1].GetNumber();
        float blue = (float)args[2].GetNumber();
        // All three of the first values are checked before the other three are read. For example,
        // -1 or 255.5 in any of them throws before args[3] is touched.
        if (red < 0f || red > 255f || green < 0f || green > 255f || blue < 0f || blue > 255f)
        {
            throw new EvaluationException(StringTable5.Lookup(-843839030));
        }
        float lightness = (float)args[3].GetNumber();
        float greenRed = (float)args[4].GetNumber();
        float blueYellow = (float)args[5].GetNumber();
        if (lightness < 0f || lightness > 100f)
        {
            throw new EvaluationException(StringTable5.Lookup(-843839064));
        }
        if (greenRed < -127f || greenRed > 127f || blueYellow < -127f || blueYellow > 127f)
        {
            throw new EvaluationException(StringTable5.Lookup(-843838875));
        }
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        // string.Concat calls each float's ToString, so the numbers appear in current-culture
        // formatting between the lookup pieces.
        stringBuilder.Append(string.Concat(new object[]
        {
            StringTable5.Lookup(-843838938),
            red,
            StringTable5.Lookup(-844753871),
            green,
            StringTable5.Lookup(-844753871),
            blue,
            StringTable5.Lookup(-844753871),
            lightness,
            StringTable5.Lookup(-844753871),
            greenRed,
            StringTable5.Lookup(-844753871),
            blueYellow,
            StringTable5.Lookup(-844758521)
        }));
        // A null context or a null scope leaves the colour null rather than throwing, and
        // ThemeColor.Create receives it either way.
        ColorValue4 color = (context == null) ? null : ((context.GetScope() == null) ? null : context.GetScope().GetCurrentColor());
        return ThemeColor.Create(color, stringBuilder.ToString());
    }

    private sealed class ColorFunctionInfo : IMeasurable
    {
        public int Width()
        {
            return 0;
        }

        public double Ratio()
        {
            return 1.0;
        }

        public int Measure(LengthValue2 length)
        {
            return 0;
        }
    }
}
