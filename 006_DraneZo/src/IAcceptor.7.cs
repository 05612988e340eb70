/// <summary>
/// Lets an object take an IDispatchVisitor through its single Accept method.
/// </summary>
internal interface IAcceptor
{
    void Accept(IDispatchVisitor visitor);
}
