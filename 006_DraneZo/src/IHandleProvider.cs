/// <summary>
/// Returns a table serializer as its handle.
/// </summary>
internal interface IHandleProvider
{
    ITableSerializer GetHandle();
}
