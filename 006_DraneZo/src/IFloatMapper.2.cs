/// <summary>
/// Maps one float to a pzu result.
/// </summary>
internal interface IFloatMapper
{
    pzu MapFloat(float value);
}
