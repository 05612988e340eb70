/// <summary>
/// Generic handler with a typed Handle and an untyped Dispatch that takes an object.
/// </summary>
internal interface IHandler<T>
{
    void Handle(T p0);
    void Dispatch(object p0);
}
