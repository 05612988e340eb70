/// <summary>
/// Interaction state that counts its operations and can execute and complete them.
/// </summary>
internal interface IOperationSet : IInteractionState
{
    int GetOperationCount();

    void Execute();

    void Complete();
}
