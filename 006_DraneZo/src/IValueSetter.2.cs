/// <summary>
/// Assigns a string value onto a target object.
/// </summary>
internal interface IValueSetter
{
    void SetValue(object target, string value);
}
