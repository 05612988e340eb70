/// <summary>
/// Returns a single value typed only as object.
/// </summary>
internal interface IValueProvider3
{
    object GetValue();
}
