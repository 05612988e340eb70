/// <summary>
/// Computes a result rectangle from input edges, a mode, flags and a counted value array, as floats
/// or as integers, and reports a version.
/// </summary>
internal interface IRectCalculator
{
    int GetVersion();
    void ComputeFloat(int left, int top, int right, int bottom, int mode, int flags, int count, int[] values, out float resultLeft, out float resultTop, out float resultRight, out float resultBottom);
    void ComputeInt(int left, int top, int right, int bottom, int mode, int flags, int count, int[] values, out int resultLeft, out int resultTop, out int resultRight, out int resultBottom);
}
