/// <summary>
/// Transforms a source float array into a destination array and returns values.
/// </summary>
internal interface IVectorOps
{
    void Transform(float[] source, float[] destination);

    float[] GetValues();
}
