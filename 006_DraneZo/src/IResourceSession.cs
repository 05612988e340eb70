/// <summary>
/// Disposable IEntryOpener that also opens an EntryStream by string name.
/// </summary>
internal interface IResourceSession : IEntryOpener, System.IDisposable
{
    EntryStream OpenResource(string p0);
}
