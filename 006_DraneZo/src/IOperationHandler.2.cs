/// <summary>
/// Single-method handler that processes one Item per call.
/// </summary>
internal interface IOperationHandler
{
    void Handle(Item item);
}
