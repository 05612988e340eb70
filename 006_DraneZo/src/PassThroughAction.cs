/// <summary>
/// Action whose ThrowUnsupported returns true and does nothing with the stack.
/// </summary>
[System.Serializable]
internal sealed class PassThroughAction : ItemCollection6 {
    public override string ActionName() {
        return StringTable5.Lookup(-845025398);
    }

    public override bool ThrowUnsupported(EvalStack stack) {
        return true;
    }
}
