/*
 * Evaluates a stitching function that splits its two-value domain at interior knots into
 * subintervals. An input is mapped into the matching subinterval, rescaled by Interpolate with
 * that segment's pair of coefficients, and passed to the sub-function for that segment. Knots,
 * coefficients and sub-functions are read from the owner dictionary on first access and cached.
 * The constructor checks the domain size and, when there are several sub-functions, that the
 * domain start does not exceed the first knot.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class SplineFunction : BoundedParameterBase
{
    private double[] bounds;
    private double[] encode;
    private IDoubleSeries[] functions;

    public SplineFunction(IChannelState state) : base(state)
    {
        // The domain must hold exactly two values, a start and an end, or construction fails.
        if (LowerBounds().Length != 2)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581140135));
        }
        // x is the count of the same array GetSegments reads, and the knot check only applies when
        // it exceeds one.
        int x = state.GetDictionary().GetValue(StringDecoder2.GetString(1580234161)).GetSdl().GetCount();
        double d0 = this.LowerBounds()[0];

        if (x > 1)
        {
            double firstBound = this.GetInteriorKnots()[0];
            if (d0 > firstBound)
                throw new ArgumentException(StringDecoder2.GetString(1581140970));
        }
    }

    public IDoubleSeries[] GetSegments()
    {
        // Built once; each entry is created from the element's stream when GetWav returns one,
        // otherwise from its dictionary.
        if (functions == null)
        {
            IMutableNodeList root = GetOwner().GetValue(StringDecoder2.GetString(1580234161)).GetSdl();
            functions = new IDoubleSeries[root.GetCount()];
            for (int i = 0; i < root.GetCount(); i++)
            {
                IChannelState retVal = root[i].GetWav();
                functions[i] = retVal != null ? PdfObjectFactory.CreateFunctionFromType(retVal) : PdfObjectFactory.CreateFunctionFromType(root[i].GetDictionary());
            }
        }
        return functions;
    }

    public double[] GetInteriorKnots()
    {
        // Stays null when the owner has no entry under this key.
        if (bounds == null && GetOwner().ContainsKey(StringDecoder2.GetString(1580233793)))
        {
            IMutableNodeList boundsRoot = GetOwner().GetValue(StringDecoder2.GetString(1580233793)).GetSdl();
            bounds = new double[boundsRoot.GetCount()];
            int count = 0;
            foreach (IStreamObject number in boundsRoot)
            {
                bounds[count++] = number.GetSm().ToDouble();
            }
        }
        return bounds;
    }

    public double[] GetCoefficients()
    {
        // Holds two numbers per segment, read as the pair at 2i and 2i+1 for segment i; it stays
        // null when the key is absent.
        if (encode == null && GetOwner().ContainsKey(StringDecoder2.GetString(1580234146)))
        {
            IMutableNodeList encodeRoot = GetOwner().GetValue(StringDecoder2.GetString(1580234146)).GetSdl();
            encode = new double[encodeRoot.GetCount()];
            int count = 0;
            foreach (IStreamObject number in encodeRoot)
            {
                encode[count++] = number.GetSm().ToDouble();
            }
        }
        return this.encode;
    }

    /// <summary>
    /// Gets the type (always 3) of the function.
    /// </summary>
    public override FunctionSplitKind GetDescriptor()
    {
        return FunctionSplitKind.Stitching;
    }

    /// <summary>
    /// Performs operation specified for the function. 
    /// </summary>
    /// <param name="inputs">Input items.</param>
    /// <returns>Returns result of the function operation.</returns>
    public override double[] Evaluate(double[] inputs)
    {
        // Builds the edges as domain start, the knots, then domain end. For example, domain [0,1]
        // with knots [0.5] gives [0, 0.5, 1].
        int total = this.LowerBounds().Length + this.GetInteriorKnots().Length;
        double[] bounds = new double[total];
        bounds[0] = this.LowerBounds()[0];
        int i;
        for (i = 0; i < this.GetInteriorKnots().Length; i++)
        {
            bounds[i + 1] = this.GetInteriorKnots()[i];
        }
        bounds[total - 1] = this.LowerBounds()[1];

        List<double> result = new List<double>();

        foreach (var input in inputs)
        {
            var e = input;
            // Picks the first segment whose upper edge exceeds the input, capped at the last
            // segment. With edges [0, 0.5, 1] and two segments, 0.7 selects segment 1, and
            // anything below 0.5, even below 0, selects segment 0.
            for (i = 0; i < this.GetSegments().Length - 1; i++)
            {
                if (e < bounds[i + 1])
                    break;
            }
            var bounds1 = this.GetSegments()[i];
            // Rescales the input from [bounds[i], bounds[i+1]] using coefficients 2i and 2i+1; for
            // 0.7 that is Interpolate(0.7, 0.5, 1, c[2], c[3]).
            e = Interpolate(e, bounds[i], bounds[i + 1], this.GetCoefficients()[2 * i], this.GetCoefficients()[2 * i + 1]);
            // Every output of the sub-function for each input is appended, so the result length is
            // the total of the outputs over all inputs.
            result.AddRange(bounds1.Evaluate(new[] { e }));
        }
        return result.ToArray();
    }

    /// <summary>
    /// Performs operation specified for the function. 
    /// </summary>
    /// <param name="input">Input item.</param>
    /// <returns>Returns result of the function operation.</returns>
    public override double Evaluate(double input)
    {
        int total = this.LowerBounds().Length + this.GetInteriorKnots().Length;
        double[] bounds = new double[total];
        bounds[0] = this.LowerBounds()[0];
        int i;
        for (i = 0; i < this.GetInteriorKnots().Length; i++)
        {
            bounds[i + 1] = this.GetInteriorKnots()[i];
        }
        bounds[total - 1] = this.LowerBounds()[1];

        // Uses the same segment choice as the array overload, so inputs at or past the last knot
        // go to the last segment.
        for (i = 0; i < this.GetSegments().Length - 1; i++)
        {
            if (input < bounds[i + 1])
                break;
        }
        IDoubleSeries bounds1 = this.GetSegments()[i];
        var encoded = Interpolate(input, bounds[i], bounds[i + 1], this.GetCoefficients()[2 * i],
            this.GetCoefficients()[2 * i + 1]);
        return bounds1.Evaluate(encoded);
    }
}
