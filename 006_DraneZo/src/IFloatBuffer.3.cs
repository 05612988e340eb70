/// <summary>
/// Float buffer that transforms a source array into a destination array and exposes its values.
/// </summary>
internal interface IFloatBuffer
{
    void Transform(float[] source, float[] destination);
    float[] GetValues();
}
