/// <summary>
/// Maps one float to another through a scaling rule.
/// </summary>
internal interface IScaler
{
    float Scale(float x);
}
