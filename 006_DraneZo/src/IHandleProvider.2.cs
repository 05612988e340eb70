/// <summary>
/// Returns an entry cursor that serves as this object's handle.
/// </summary>
internal interface IHandleProvider
{
    EntryCursor GetHandle();
}
