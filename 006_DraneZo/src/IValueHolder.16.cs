/// <summary>
/// Wraps a single object value and redeclares Equals for comparing holders.
/// </summary>
internal interface IValueHolder
{
    object GetValue();
    bool Equals(object obj);
}
