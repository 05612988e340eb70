/// <summary>
/// Holds a value and compares it for equality.
/// </summary>
internal interface IValueHolder5
{
    object GetValue();
    bool Equals(object other);
}
