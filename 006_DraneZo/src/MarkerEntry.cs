/// <summary>
/// Command entry with no operands: parsing ignores its text and returns 0, rendering closes the
/// current path on the compression state, and ToString returns a fixed string.
/// </summary>
internal sealed class MarkerEntry : ResolverBase2 {
    public override string GetEmptyKeyword() {
        return StringTable.bjbg(391331180);
    }

    public override int ParseEmpty(string? text) {
        return 0;
    }

    public override void __necba5520e3c5651fba9df453(IRenderContext context) {
        context.GetCompressionState().ClosePath();
    }

    public override string ToString() {
        return StringTable.bjbg(392056198);
    }
}
