/// <summary>
/// Reports type code 83 and a looked-up type name; registering runs the base step, then passes this
/// node, cast to ovt, to cczw.
/// </summary>
internal sealed class RegisteredNode : pji {
    public override string GetTypeName() {
        return StringTable2.ezih(936877587);
    }

    internal override void OnRegister() {
        base.OnRegister();
        __nd708b1d5bb570f8b7dae8679().fzdn().cczw((ovt)this);
    }

    public override int GetTypeCode() {
        return 83;
    }
}
