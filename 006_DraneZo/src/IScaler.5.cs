/// <summary>
/// Maps one float value to a scaled float.
/// </summary>
internal interface IScaler
{
    float Scale(float value);
}
