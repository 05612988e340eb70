/// <summary>
/// Object-keyed value store with a settable ValueFormat.
/// </summary>
internal interface IValueStore
{
    object GetValue(object key);
    void SetValue(object key, object value);
    ValueFormat GetFormat();
    void SetFormat(ValueFormat format);
}
