/*
 * Collects floats and pairs them into points in order: values 0 and 1 make the first point, 2 and
 * 3 the next, and an odd last value is dropped.
 */
using System;
using System.Collections.Generic;

internal sealed class NumericListBuilder : Builder<System.Collections.Generic.List<Point2>> {
    public NumericListBuilder(CreationContext a) : base(a) { }

    public void
        AddValue(float a) {
        values.Add(a);
    }

    public void ScaleLast(long a) {
        // Multiplies the last value by ten to the power a, so 1.5 with a=3 becomes 1500; with no
        // values this throws ArgumentOutOfRangeException.
        values[values.Count - 1] *= (float) System.Math.Pow(10, ((double) a));
    }

    public override System.Collections.Generic.List<Point2>
        ToPoints() {
        System.Collections.Generic.List<Point2> b =
            new System.Collections.Generic.List<Point2>();
        for (int c = 0; c < values.Count - 1; c += 2)
            b.Add(new Point2(values[c], values[c + 1]));
        return b;
    }

    private readonly System.Collections.Generic.List<float> values =
        new System.Collections.Generic.List<float>();
}
