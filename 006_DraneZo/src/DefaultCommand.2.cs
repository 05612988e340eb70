/// <summary>
/// Command whose display name comes from the string table; Execute passes itself to akij, and
/// change and removal notices are ignored.
/// </summary>
internal sealed class DefaultCommand : ActionBase {
    public override string GetDisplayName() {
        return StringTable.bbaj(1815050324);
    }
    public override void Execute() {
        akij(this);
    }
    public override void OnChanged(ChangeArgs args) {
    }
    public override void OnRemoved(ChangeArgs args) {
    }
}
