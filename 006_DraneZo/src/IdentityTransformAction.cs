/// <summary>
/// Pushes a new six-element ArrayNode holding 1, 0, 0, 1, 0, 0, flagged with stack.IsBusy(), and
/// always reports success.
/// </summary>
[System.Serializable]
internal sealed class IdentityTransformAction : CommandBase4 {
    public override string ActionName() {
        return StringTable5.Lookup(-844939096);
    }

    public override bool Execute(EvalStack stack) {
        EvalStack target = stack;
        target.Push((DocumentItem)new ArrayNode(new double[] {
            1d, 0d, 0d, 1d, 0d, 0d
        }, stack.IsBusy()));
        return true;
    }
}
