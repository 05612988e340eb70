/// <summary>
/// Returns a Store on request.
/// </summary>
internal interface IStoreProvider
{
    Store GetStore();
}
