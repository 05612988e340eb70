/// <summary>
/// Declares a release call on a handle whose type parameter must be a reference type.
/// </summary>
internal interface IClassHandle<T> where T : class {
    void Release();
}
