/// <summary>
/// Pairs a yqd handler with an optional sho rule set; the private constructor limits callers to the
/// six static instances, read through the two getters.
/// </summary>
internal sealed class Policy {
    private yqd handler;
    private sho rules;

    private Policy(yqd handler, sho rules) {
        this.handler = handler;
        this.rules = rules;
    }

    internal static readonly Policy Default = new Policy(new yqd(), null);

    internal static readonly Policy Strict = new Policy(new srt(), null);

    internal static readonly Policy Lenient = new Policy(new cbe(), null);

    internal static readonly Policy DefaultWithRules = new Policy(new yqd(), sho.ewlb());

    internal static readonly Policy StrictWithRules = new Policy(new srt(), sho.ewlb());

    public static readonly Policy LenientWithRules = new Policy(new cbe(), sho.ewlc());

    internal yqd GetHandler() {
        return handler;
    }

    /// <summary>
    /// Returns null for Default, Strict and Lenient, which are built without rules.
    /// </summary>
    internal sho GetRules() {
        return rules;
    }
}
