/// <summary>
/// Typed, disposable resource that returns its code as a string.
/// </summary>
internal interface ICodeSource : ITypedResource, System.IDisposable
{
    string GetCode();
}
