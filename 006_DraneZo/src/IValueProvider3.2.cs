/// <summary>
/// Returns a single value as an untyped object.
/// </summary>
internal interface IValueProvider3
{
    object GetValue();
}
