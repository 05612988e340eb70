/// <summary>
/// Exposes one method that returns an abfm handle.
/// </summary>
internal interface IHandleSource
{
    abfm GetHandle();
}
