/// <summary>
/// Handles items typed as T, with an object overload for untyped callers.
/// </summary>
internal interface IHandler<T>
{
    void Handle(T item);
    void Handle(object item);
}
