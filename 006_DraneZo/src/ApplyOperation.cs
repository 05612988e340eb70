/// <summary>
/// Calls PopTimestamp on the execution context, then reports success by returning true.
/// </summary>
[System.Serializable]
internal sealed class ApplyOperation : OperatorSet {
    public override string GetKindName() {
        return "RedMask";
    }

    public override bool Process(ExecutionContext context) {
        context.PopTimestamp();
        return true;
    }
}
