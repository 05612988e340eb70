/*
 * Resolves a rule to its own name when that name appears in a fixed list of known names, and
 * otherwise to a fixed default key.
 */
using System.Linq;

internal sealed class PatternRule : ModelBase {
    private string knownNames = StringDecoder2.GetString(1580608698);

    public PatternRule(string ruleName, ReportElement element) {
        name = ruleName;
        target = element;
        key = StringDecoder2.GetString(1580722351);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element) {
    }

    public override void Resolve() {
        result = key;
        // The name is wrapped in the same delimiter on both sides, so it matches as a bounded
        // entry rather than a fragment of a longer name.
        if (UtilityHelpers.Contains(knownNames, StringDecoder2.GetString(1580709144) + name + StringDecoder2.GetString(1580709144), true)) {
            result = name;
        }
    }
}
