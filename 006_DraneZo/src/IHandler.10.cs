/// <summary>
/// Handles items either as typed T or as untyped objects.
/// </summary>
internal interface IHandler<T>
{
    void Handle(T item);
    void Handle(object item);
}
