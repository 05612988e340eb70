/// <summary>
/// Handles a typed task, or an untyped state object, through two separate methods.
/// </summary>
internal interface IHandler<T0>
{
    void Handle(T0 task);
    void HandleObject(object state);
}
