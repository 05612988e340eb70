/*
 * Base for function-like objects that map double inputs to outputs and clamp values using two
 * bound arrays, read lazily from the resolved owner dictionary. Each array holds flat pairs, min
 * then max for each dimension, so dimension d uses entries 2d and 2d+1. Subclasses supply the
 * descriptor and both Evaluate overloads, and use the clamp and Interpolate helpers.
 */
using System;
using System.Runtime.CompilerServices;

internal abstract class BoundedParameterBase : LazyPdfObject, IDoubleSeries, IChannelState, IStreamObject, DocumentContext
{
    private double[] lowerBounds;
    private double[] upperBounds;

    [SpecialName]
    public abstract FunctionSplitKind GetDescriptor();

    public abstract double[] Evaluate(double[] input);

    public abstract double Evaluate(double input);

    [SpecialName]
    public double[] LowerBounds()
    {
        // The array is cached only once it has been found. If the key is absent, every call
        // repeats the lookup and returns null, so DimensionCount requires the key to exist.
        if (lowerBounds == null && GetOwner().ContainsKey(StringDecoder2.DecodeString(1580231831)))
        {
            IMutableNodeList list = GetOwner().GetChild(StringDecoder2.DecodeString(1580231831)).GetSdl();
            lowerBounds = new double[list.GetCount()];
            int index = 0;
            foreach (IStreamObject item in list)
                lowerBounds[index++] = item.GetSm().DoubleValue();
        }
        return lowerBounds;
    }

    [SpecialName]
    public double[] UpperBounds()
    {
        if (upperBounds == null && GetOwner().ContainsKey(StringDecoder2.DecodeString(1580232522)))
        {
            IMutableNodeList list = GetOwner().GetChild(StringDecoder2.DecodeString(1580232522)).GetSdl();
            upperBounds = new double[list.GetCount()];
            int index = 0;
            foreach (IStreamObject item in list)
                upperBounds[index++] = item.GetSm().DoubleValue();
        }
        return upperBounds;
    }

    [SpecialName]
    public int DimensionCount()
    {
        // Example: bounds [0,1,-1,1] have length 4, giving 2 dimensions. With an odd length the
        // last value is dropped.
        return LowerBounds().Length / 2;
    }

    [SpecialName]
    public int UpperBoundCount()
    {
        // Returns -1 when there is no upper bounds array.
        if (UpperBounds() == null)
            return -1;
        return UpperBounds().Length / 2;
    }

    protected INamedValueMap GetOwner()
    {
        return Resolve() as INamedValueMap;
    }

    protected double ClampToLower(double value, int dimension)
    {
        // Example: with bounds starting [0,1], dimension 0 and value 1.5, the max with 0 gives 1.5
        // and the min with 1 gives 1.
        double min = LowerBounds()[2 * dimension];
        double max = LowerBounds()[2 * dimension + 1];
        return Math.Min(Math.Max(value, min), max);
    }

    protected double ClampToUpper(double value, int dimension)
    {
        if (UpperBounds() != null)
        {
            double min = UpperBounds()[2 * dimension];
            double max = UpperBounds()[2 * dimension + 1];
            return Math.Min(Math.Max(value, min), max);
        }
        return value;
    }

    /// <summary>
    /// Maps x linearly from [xMin,xMax] to [yMin,yMax]: x=5 over [0,10] to [0,100] gives 50. When
    /// the input range is within epsilon of zero, the division is skipped and the y range is used
    /// directly as the slope.
    /// </summary>
    protected static double Interpolate(double x, double xMin, double xMax, double yMin, double yMax)
    {
        if (!CommonHelpers.IsWithinEpsilon(xMax - xMin, 0.0))
            return yMin + (x - xMin) * ((yMax - yMin) / (xMax - xMin));
        return yMin + (x - xMin) * (yMax - yMin);
    }
}
