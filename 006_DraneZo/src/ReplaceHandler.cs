/// <summary>
/// Record that can copy one keyed value from another record and prints the value of a resolved
/// provider.
/// </summary>
internal class ReplaceHandler : IRecordBase {
    internal void ReplaceEntry(Token token) {
        IRecordBase source = token as IRecordBase;
        // The copy happens only when token is an IRecordBase and __n38c4a8cc39b060c20fca4e1d
        // reports the key; otherwise this record is left unchanged.
        if (source != null && source.__n38c4a8cc39b060c20fca4e1d(StringTable.bbaj(1815975927))) {
            Token value = source.cish(StringTable.bbaj(1815975927));
            fvlm(StringTable.bbaj(1815975927), value);
        }
    }
    public override string ToString() {
        // Resolves the provider chain twice: once to test for null and once to read the value.
        string text = fvkg().eoaz().gpib().bpgv().ejvz().bvyp(this, ProviderKind.bphy).__n0d70e3b8134ef0ef171c890e() != null ? fvkg().eoaz().gpib().bpgv().ejvz().bvyp(this, ProviderKind.bphy).__n0d70e3b8134ef0ef171c890e().ToString() : null;
        if (text != null) {
            return text;
        }
        // Returns an empty string instead of null when nothing resolves.
        return string.Empty;
    }
}
