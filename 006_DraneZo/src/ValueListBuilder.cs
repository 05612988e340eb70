/*
 * Collects numeric values in the order added; Build returns the builder's own list rather than a
 * copy.
 */
using System.Collections.Generic;

internal sealed partial class ValueListBuilder : BuilderBase<List<NumericValue>>
{
    public ValueListBuilder(BuilderContext context) : base(context)
    {
        this.values = new List<NumericValue>();
    }

    public void AddFloat(float value)
    {
        this.values.Add(new NumericValue(value));
    }

    public void ScaleLast(long exponent)
    {
        // An empty list makes this read throw ArgumentOutOfRangeException. The factor 10^exponent
        // is computed in double and cast to float; for example, exponent 3 gives 1000.
        NumericValue last = this.values[this.values.Count - 1];
        last.Value = last.Value * (float)global::System.Math.Pow(10d, exponent);
    }

    public override List<NumericValue> Build()
    {
        return this.values;
    }
}
