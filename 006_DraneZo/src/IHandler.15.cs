/// <summary>
/// Handles an element either as a typed T0 or as an untyped object.
/// </summary>
internal interface IHandler<T0>
{
    void Handle(T0 element);

    void HandleObject(object element);
}
