/// <summary>
/// Accepts a single 16-bit short value through one setter.
/// </summary>
internal interface IShortSetter
{
    void SetValue(short value);
}
