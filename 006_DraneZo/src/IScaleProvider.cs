/// <summary>
/// Reports a single float scale.
/// </summary>
internal interface IScaleProvider
{
    float GetScale();
}
