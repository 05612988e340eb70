/// <summary>
/// Returns a single value typed as object.
/// </summary>
internal interface IValueHolder3
{
    object GetValue();
}
