/// <summary>
/// Supplies a key value, typed only as object.
/// </summary>
internal interface IKeyHolder
{
    object GetKey();
}
