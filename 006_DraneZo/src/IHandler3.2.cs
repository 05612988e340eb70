/// <summary>
/// Handles items typed as T, or as plain objects through HandleObject.
/// </summary>
internal interface IHandler3<T> {
    void Handle(T item);
    void HandleObject(object item);
}
