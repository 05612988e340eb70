/// <summary>
/// Stores a name and an action in inherited fields; CommitName copies the stored name into another
/// inherited field, and OnReplace ignores its argument.
/// </summary>
internal sealed class FactoryProduct128 : ResourceBase {
    public FactoryProduct128(string name, ActionBase3 action) {
        this.ancq = name;
        this.anco = action;
    }

    public override void CommitName() {
        this.ancr = this.ancq;
    }

    public override void OnReplace(ActionBase3 action) {
    }
}
