/// <summary>
/// Reports a single float scale factor.
/// </summary>
internal interface IScalable
{
    float GetScale();
}
