/// <summary>
/// Transform takes two float arrays, and GetValues returns a float array.
/// </summary>
internal interface IFloatBuffer
{
    void Transform(float[] p0, float[] p1);

    float[] GetValues();
}
