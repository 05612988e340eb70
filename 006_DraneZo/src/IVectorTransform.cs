/// <summary>
/// Applies a transform from an input float array into an output array, and exposes a vector.
/// </summary>
internal interface IVectorTransform
{
    void Apply(float[] input, float[] output);
    float[] GetVector();
}
