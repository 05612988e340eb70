/*
 * Implements ISampleReader with fixed answers: the square root of the array's first element, a
 * test for 1, and a regex pattern.
 */
using System;

internal sealed class GeometryMath : ISampleReader
{
    #region Constructors and Destructor

    public GeometryMath()
    {
    }

    #endregion

    #region Public Methods

    public double ComputeWeightedSum(double[] bc, int idx)
    {
        return Math.Sqrt(bc[0]);
    }

    public bool HasSample(int test)
    {
        return test == 1;
    }

    public string Describe()
    {
        return "\\[\\d+:(.+)\\]";
    }

    #endregion
}
