/// <summary>
/// Provides an object value and redeclares Equals(object).
/// </summary>
internal interface IValueProvider
{
    object GetValue();

    bool Equals(object obj);
}
