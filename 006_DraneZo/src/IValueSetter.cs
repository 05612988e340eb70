/// <summary>
/// Sets a SettableValue either by integer index or by name.
/// </summary>
internal interface IValueSetter
{
    void SetValue(int index, SettableValue value);
    void SetValue(string name, SettableValue value);
}
