/// <summary>
/// Pushes a clone of the current scope's message onto the execution context and always reports
/// success.
/// </summary>
[System.Serializable]
internal sealed class DupOp : OperatorSet {

    public override string GetKindName() => StringDecoder2.GetString(1580224026);

    public override bool Process(ExecutionContext a)
    {
        a.Push(a.GetCurrentScope().CloneMessage());
        return true;
    }
}
