/// <summary>
/// Exposes a single value as an untyped object.
/// </summary>
internal interface IObjectHolder
{
    object GetValue();
}
