/// <summary>
/// Writes a transformed source float array into a destination array; GetMatrix returns the matrix
/// as floats.
/// </summary>
internal interface IMatrixTransform
{
    void Apply(float[] source, float[] destination);

    float[] GetMatrix();
}
