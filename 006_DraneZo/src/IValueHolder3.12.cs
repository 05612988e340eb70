/// <summary>
/// Returns a value typed as plain object.
/// </summary>
internal interface IValueHolder3
{
    object GetValue();
}
