/// <summary>
/// A disposable resource handle that yields a string value.
/// </summary>
internal interface IStringSource : IResourceHandle, System.IDisposable {
    string GetStringValue();
}
