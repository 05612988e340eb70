/*
 * Turns one input value into a color. A lazily built solver is tried first; if it gives no result,
 * the value is clamped to the input range, scaled by an optional modifier function, multiplied
 * into three coefficients, bounded per channel, passed through optional per-channel functions,
 * mixed by a nine-entry matrix and handed to the color transform. CreateInstance builds an
 * independent copy by cloning every list that is set.
 */
using System;

internal sealed partial class ColorTransformFunction : ShadingBase
{
    private ValueList3 input;
    private ValueList3 modifier;
    private ValueList3 coefficients;

    public ValueList3 GetInput()
    {
        return this.input;
    }

    public void SetInput(ValueList3 a)
    {
        this.input = a;
    }

    public ValueList3 GetModifier()
    {
        return this.modifier;
    }

    public void SetModifier(ValueList3 a)
    {
        this.modifier = a;
    }

    public ValueList3 GetCoefficients()
    {
        return this.coefficients;
    }

    public void SetCoefficients(ValueList3 a)
    {
        this.coefficients = a;
    }

    public override System.Drawing.Color Evaluate(double[] a, ColorTransform b, EvalStack c)
    {
        // Exactly one input component is accepted; null or any other length throws.
        if (a == null || a.Length != 1)
            throw new ArgumentException(StringTable5.Lookup(-845032437));
        // The solver is created on first use and reused by later calls on this instance.
        if (this.solver == null)
            this.solver = new BlockSolver(1, this.BitDepth);
        var numArray = new float[1] { (float)a[0] };
        var val = new float[3];
        // When TryEvaluate succeeds, val already holds the three channels and the whole fallback
        // path is skipped.
        if (!this.solver.TryEvaluate(numArray, val))
        {
            double t = Clamp(a[0], this.input.GetDouble(0), this.input.GetDouble(1));
            double scale = 1d;
            // Without exactly one modifier function the scale stays 1, so the coefficients pass
            // through unchanged.
            if (this.modifier != null && this.modifier.Length == 1)
                scale = ApplyFunctions(t, (ValueList3)this.modifier.GetItem(0), c);

            // Example: with scale 0.5 and coefficients [2, 4, 6] the three channels start as 1, 2
            // and 3.
            double first = scale * this.coefficients.GetDouble(0);
            double second = scale * this.coefficients.GetDouble(1);
            double third = scale * this.coefficients.GetDouble(2);
            // firstFunction is read as three low/high pairs, one per channel, at positions 0–1,
            // 2–3 and 4–5.
            first = Clamp(first, this.firstFunction.GetDouble(0), this.firstFunction.GetDouble(1));
            second = Clamp(second, this.firstFunction.GetDouble(2), this.firstFunction.GetDouble(3));
            third = Clamp(third, this.firstFunction.GetDouble(4), this.firstFunction.GetDouble(5));

            double mappedFirst = 1d;
            double mappedSecond = 1d;
            double mappedThird = 1d;
            // The per-channel functions run only when exactly three are present; otherwise each
            // mapped value is 1 whatever the clamped channels hold.
            if (this.secondFunction != null && this.secondFunction.Length == 3)
            {
                mappedFirst = ApplyFunctions(first, (ValueList3)this.secondFunction.GetItem(0), c);
                mappedSecond = ApplyFunctions(second, (ValueList3)this.secondFunction.GetItem(1), c);
                mappedThird = ApplyFunctions(third, (ValueList3)this.secondFunction.GetItem(2), c);
            }

            // thirdFunction holds nine entries: x takes 0, 3 and 6, y takes 1, 4 and 7, z takes 2,
            // 5 and 8. With entries 0, 4 and 8 set to 1 and the rest 0, x, y and z equal the
            // mapped values.
            double x = mappedFirst * this.thirdFunction.GetDouble(0) + mappedSecond * this.thirdFunction.GetDouble(3) + mappedThird * this.thirdFunction.GetDouble(6);
            double y = mappedFirst * this.thirdFunction.GetDouble(1) + mappedSecond * this.thirdFunction.GetDouble(4) + mappedThird * this.thirdFunction.GetDouble(7);
            double z = mappedFirst * this.thirdFunction.GetDouble(2) + mappedSecond * this.thirdFunction.GetDouble(5) + mappedThird * this.thirdFunction.GetDouble(8);
            // A fresh array receives the transform output, so nothing left by the failed
            // TryEvaluate remains.
            val = new float[3];
            b.Transform(new float[] { (float)x, (float)y, (float)z }, val);
        }
        return ColorConvert.FromRgbFloats(val[0], val[1], val[2]);
    }

    public override object CreateInstance()
    {
        // The copy gets the same color space and bit depth; baseValues is cloned with no null
        // check, so it must be set, while the other lists are cloned only when present.
        var copy = new ColorTransformFunction(this.ColorSpace, this.BitDepth);
        copy.baseValues = (ValueList3)this.baseValues.Clone();
        if (this.input != null)
            copy.input = (ValueList3)this.input.Clone();
        if (this.modifier != null)
            copy.modifier = (ValueList3)this.modifier.Clone();
        if (this.coefficients != null)
            copy.coefficients = (ValueList3)this.coefficients.Clone();
        if (this.firstFunction != null)
            copy.firstFunction = (ValueList3)this.firstFunction.Clone();
        if (this.secondFunction != null)
            copy.secondFunction = (ValueList3)this.secondFunction.Clone();
        if (this.thirdFunction != null)
            copy.thirdFunction = (ValueList3)this.thirdFunction.Clone();
        if (this.extraValues != null)
            copy.extraValues = (ValueList3)this.extraValues.Clone();
        return copy;
    }
}
