/// <summary>
/// Declares a setter that takes an opacity as a float.
/// </summary>
internal interface IOpacitySetter
{
    void SetOpacity(float opacity);
}
