/// <summary>
/// Returns scale information for a float input.
/// </summary>
internal interface IScaleProvider
{
    ScaleInfo GetScale(float p0);
}
