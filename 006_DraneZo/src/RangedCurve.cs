/*
 * Base for functions whose parameters live in a host dictionary, which is reached through GetNext.
 * Two number arrays, values and weights, are read from the host on first use and cached. Each
 * array holds min/max pairs per index. The clamp helpers restrict an input to the pair at its
 * index. Interpolate maps a number linearly from one interval onto another for subclasses' Scale
 * implementations.
 */
using System;

internal abstract partial class RangedCurve : IPropertyOwner, IVector, IFlowNode, PdfObject, INodeContainer
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract FunctionKind2 GetFunctionKind();
    public abstract double[] Scale(double[] input);
    public abstract double Scale(double input);
    private double[] values;

    [System.Runtime.CompilerServices.SpecialName]
    public double[] GetValues()
    {
        // The array is read once and then reused. If the key is missing, the method returns null
        // on every call, and GetDimension and ClampToRange would then throw.
        if (this.values == null && this.GetHost().Contains(StringTable5.Lookup(-845037540)))
        {
            IItemList3 iterator = this.GetHost().Get(StringTable5.Lookup(-845037540)).AsArray();
            this.values = new double[iterator.Count()];
            int j = 0;
            foreach (PdfObject arrayItem in iterator)
            {
                this.values[j++] = arrayItem.AsNumber().ToDouble();
            }
        }

        return this.values;
    }

    private double[] weights;

    [System.Runtime.CompilerServices.SpecialName]
    public double[] GetWeights()
    {
        if (this.weights == null && this.GetHost().Contains(StringTable5.Lookup(-845037361)))
        {
            IItemList3 iterator = this.GetHost().Get(StringTable5.Lookup(-845037361)).AsArray();
            this.weights = new double[iterator.Count()];
            int j = 0;
            foreach (PdfObject arrayItem in iterator)
            {
                this.weights[j++] = arrayItem.AsNumber().ToDouble();
            }
        }

        return this.weights;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetDimension()
    {
        // Each index has one min/max pair, so 4 values give a dimension of 2.
        return this.GetValues().Length / 2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetCount()
    {
        // Returns -1 when the host has no weights array.
        return this.GetWeights() != null ? this.GetWeights().Length / 2 : -1;
    }

    protected INamedNodeCollection GetHost()
    {
        // Returns null if the next object is not an INamedNodeCollection, and the lazy getters
        // then throw.
        return this.GetNext() as INamedNodeCollection;
    }

    protected double ClampToRange(double value, int index)
    {
        // The pair for index i sits at 2i and 2i+1. With values [0,1,0,10], index 1 clamps 12 to
        // 10 and -3 to 0.
        double num = this.GetValues()[2 * index];
        double num2 = this.GetValues()[2 * index + 1];
        return Math.Min(Math.Max(value, num), num2);
    }

    protected double ClampToOverride(double value, int index)
    {
        // Without weights the value passes through unchanged.
        if (this.GetWeights() != null)
        {
            double num = this.GetWeights()[2 * index];
            double num2 = this.GetWeights()[2 * index + 1];
            return Math.Min(Math.Max(value, num), num2);
        }

        return value;
    }

    protected static double Interpolate(double x, double xMin, double xMax, double yMin, double yMax)
    {
        double n = xMax;
        double n2 = xMin;
        // When xMax equals xMin, the slope becomes yMax - yMin and nothing is divided by zero.
        // Example: x = 0.5 over [0,1] onto [10,20] gives 10 + 0.5 × 10 = 15.
        return PdfUtilities.AreDoublesEqual(n - n2, 0d) ? yMin + (x - xMin) * (yMax - yMin) : yMin + (x - xMin) * ((yMax - yMin) / (xMax - xMin));
    }

    protected RangedCurve()
    {
    }
}
