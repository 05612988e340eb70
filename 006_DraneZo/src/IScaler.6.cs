/// <summary>
/// Maps one float value to a scaled float value.
/// </summary>
internal interface IScaler
{
    float Scale(float value);
}
