/// <summary>
/// Declares one setter that takes a float.
/// </summary>
internal interface IScalarSetter
{
    void SetValue(float value);
}
