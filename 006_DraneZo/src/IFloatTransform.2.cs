/// <summary>
/// Transform maps one float array into another; GetValues returns a float array.
/// </summary>
internal interface IFloatTransform
{
    void Transform(float[] p0, float[] p1);
    float[] GetValues();
}
