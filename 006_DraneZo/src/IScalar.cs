/// <summary>
/// Takes a float and returns a scaled float.
/// </summary>
internal interface IScalar
{
    float Scale(float p0);
}
