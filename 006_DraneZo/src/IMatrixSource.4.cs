/// <summary>
/// Transforms a source float array into a destination array and exposes its own float values.
/// </summary>
internal interface IMatrixSource
{
    void Transform(float[] source, float[] destination);

    float[] GetValues();
}
