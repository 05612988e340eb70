/// <summary>
/// Overrides tdz: GetKey returns a fixed string-table key, Release passes this object to cppz, and
/// SetOwner stores the owner in cppv.
/// </summary>
internal sealed class SessionHandler : tdz {
    public override string GetKey() {
        return global::StringTable.alfo(-1309911060);
    }

    public override void Release() {
        cppz(this);
    }

    public override void SetOwner(global::ymf owner) {
        cppv = owner;
    }
}
