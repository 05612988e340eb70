/// <summary>
/// Yields __nf7ba2e6bccfcfa63e301e839() on the first NextValue call and null afterwards, until
/// __neee8d0971a631aa0d7dc16f9 sets the state back to 0.
/// </summary>
sealed class ResultOnce : wjg {
    int state;
    public ResultOnce(DocumentInfo2 info, uxn owner, string name) : base(info, owner, name) {
        // Only when ffus holds this key is the string copied into fyta and the node registered
        // with info through kwz.
        if (ffus[StringTable.bcuv(516028862)] != null) { var value = ffus[StringTable.bcuv(516028862)] as string; fyta = value; ((kwz)info).__n4de41df38f5f83be3ebd209a(this); }
        state = 0;
    }
    public override void __neee8d0971a631aa0d7dc16f9() {
        state = 0;
    }
    public override string GetKey() {
        return StringTable.bcuv(516028753);
    }
    public override void Register() {
        ffvh(this);
    }
    public override void SetSource(tum source) {
        ffvd = source;
    }
    public override string NextValue(bool first, bool second, bool third) {
        if (state == 0) {
            state = 1;
            return __nf7ba2e6bccfcfa63e301e839();
        }
        return null;
    }
}
