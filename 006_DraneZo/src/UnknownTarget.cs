/// <summary>
/// Action with a fixed looked-up description that completes itself on Execute and ignores enter and
/// exit.
/// </summary>
internal sealed class UnknownTarget : ActionBase3 {
    public override string Description() {
        return StringTable5.Lookup(-844678633);
    }

    public override void Execute() {
        Complete(this);
    }

    public override void OnEnter(ChangeArgs args) {
    }

    public override void OnExit(ChangeArgs args) {
    }
}
