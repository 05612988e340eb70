/// <summary>
/// Supplies one value, typed as object, on each GetValue call.
/// </summary>
internal interface IValueSource
{
    object GetValue();
}
