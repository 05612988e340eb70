/// <summary>
/// Checks that one tag, named by a string-table entry, appears with each of two accepted values
/// across calls to HandleTag. Validate reports through bpco unless both flags are set. The first
/// value counts only while the second hasn't been seen, and any other value for that tag goes to
/// bpcn.
/// </summary>
internal sealed class DualFlagHandler : ElementBase4 {
    private static bool registered;
    private bool firstSeen;
    private bool secondSeen;
    public DualFlagHandler(Context context) : base(context) {
        // Registration runs once per process: the static flag skips it for every later instance.
        if (!registered) {
            bpck().__n2bfd68f08fcae278d1d2d44d(this, bpcv(), bpcv(), bpce());
            registered = true;
        }
    }
    static DualFlagHandler() {
    }
    internal override void Validate() {
        if ((!firstSeen) || (!secondSeen)) {
            bpco(StringTable5.Lookup(-843833721));
        }
    }
    internal override void HandleTag(IRange range, string name, string value) {
        if (StringTable5.Lookup(-844714396).Equals(name)) {
            if (value.Equals(StringTable5.Lookup(-844678789))) {
                if (secondSeen) {
                    bpcm(range, StringTable5.Lookup(-843833694), StringTable5.Lookup(-843833530));
                } else {
                    firstSeen = true;
                }
            } else if (value.Equals(StringTable5.Lookup(-844702394))) {
                if (secondSeen) {
                    bpcl(range, StringTable5.Lookup(-843833530));
                } else {
                    secondSeen = true;
                }
            } else {
                bpcn(range, name, value);
            }
        }
    }
    public override string TagName() {
        return StringTable5.Lookup(-844678814);
    }
    public override int TypeCode() {
        return 46;
    }
}
