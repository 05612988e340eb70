/// <summary>
/// Returns a held value as an object.
/// </summary>
internal interface IObjectHolder
{
    object GetValue();
}
