/// <summary>
/// An IPdfObject that also carries an untyped object value with a getter and a setter.
/// </summary>
internal interface IPdfValueHolder : IPdfObject
{
    object GetValue();
    void SetValue(object value);
}
