/// <summary>
/// Maps one float value to another.
/// </summary>
internal interface IScaler
{
    float Scale(float value);
}
