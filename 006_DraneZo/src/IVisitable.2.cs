/// <summary>
/// Accepts an IBindingInfo in visitor style.
/// </summary>
internal interface IVisitable
{
    void Accept(IBindingInfo info);
}
