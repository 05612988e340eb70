/// <summary>
/// Assigns an object value to the implementing target.
/// </summary>
internal interface IValueSetter {
    void SetValue(object value);
}
