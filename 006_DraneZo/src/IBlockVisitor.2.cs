/// <summary>
/// Declares a single visit callback that receives an ISubscriber.
/// </summary>
internal interface IBlockVisitor
{
    void Visit(ISubscriber subscriber);
}
