/// <summary>
/// Resolve sets bqxj to the default bqxh, first swaps one specific bqxi value for the result of
/// PathUtil.gqol on bqxg.csnl, then keeps bqxi only if PatternMatcher.dgwr accepts it against
/// acceptedValues.
/// </summary>
internal sealed class PathResolver : ResolverBase {
    private string acceptedValues = StringTable.alfo(-1309816507);

    public PathResolver(string value, ResolveContext context) {
        bqxi = value;
        bqxg = context;
        bqxh = StringTable.alfo(-1309877772);
        bqxl = false;
        bqxn = false;
    }

    public override void __ne483ba66dec0495caf8ba0d7(ResolveContext context) { }

    public override void Resolve() {
        // Setting the default first means a value that dgwr rejects leaves bqxj at bqxh.
        bqxj = bqxh;
        if (bqxi.Equals(StringTable.alfo(-1309884789))) {
            bqxi = PathUtil.gqol(bqxg.csnl, StringTable.alfo(-1309923655));
        }
        // The same string is added on both sides of bqxi before the check.
        if (PatternMatcher.dgwr(acceptedValues, StringTable.alfo(-1309875415) + bqxi + StringTable.alfo(-1309875415), true)) {
            bqxj = bqxi;
        }
    }
}
