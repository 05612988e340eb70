/// <summary>
/// Exposes a held value and declares Equals against another object.
/// </summary>
internal interface IValueHolder5
{
    object GetValue();

    bool Equals(object other);
}
