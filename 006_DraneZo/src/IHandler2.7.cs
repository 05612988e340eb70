/*
 * Handler for items of type T, with an object-typed entry point for callers that don't know T.
 */
#pragma warning disable 1591

internal interface IHandler2<T>
{
    void Handle(T item);

    void HandleObject(object item);
}
