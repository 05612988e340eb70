/// <summary>
/// Maps one float to a scaled float.
/// </summary>
internal interface IScaler2
{
    float Scale(float p0);
}
