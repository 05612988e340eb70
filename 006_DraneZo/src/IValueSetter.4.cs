/// <summary>
/// Sets a value on a target object from a string.
/// </summary>
internal interface IValueSetter
{
    void SetValue(object target, string value);
}
