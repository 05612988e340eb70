/// <summary>
/// Returns a held value as object.
/// </summary>
internal interface IValueHolder
{
    object GetValue();
}
