/// <summary>
/// Wraps an object value and declares its own Equals(object) member.
/// </summary>
internal interface IValueBox
{
    object GetValue();
    bool Equals(object other);
}
