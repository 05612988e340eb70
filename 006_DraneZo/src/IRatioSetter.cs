/// <summary>
/// Receives a float ratio through a single setter.
/// </summary>
internal interface IRatioSetter
{
    void SetRatio(float ratio);
}
