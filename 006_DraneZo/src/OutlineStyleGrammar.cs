/*
 * A keyword-only, non-inheritable property grammar on ColorKeywordBase. It has five keywords, and
 * its initial value encu is the first one registered. Four of the values are shared with
 * ListStyleGrammar's map.
 */
using System.Linq;
using System.Runtime.CompilerServices;

internal sealed class OutlineStyleGrammar : ColorKeywordBase {
    private static Registry2<CssValue> keywords;
    static OutlineStyleGrammar() {
        keywords = new Registry2<CssValue>();
        keywords.guzc(StringTable5.Lookup(-844740309), Registry6.Defaults.encu);
        keywords.guzc(StringTable5.Lookup(-844740289), Registry6.Defaults.encv);
        keywords.guzc(StringTable5.Lookup(-844740331), Registry6.Defaults.encs);
        keywords.guzc(StringTable5.Lookup(-844740328), Registry6.Defaults.enct);
        keywords.guzc(StringTable5.Lookup(-844988598), Registry6.Defaults.enfv);
    }
    public override string GetPropertyName() {
        return StringTable5.Lookup(-844952018);
    }
    public override ValueKind3 GetPropertyId() {
        return ValueKind3.OutlineStyle;
    }
    public override bool IsInheritable() {
        return false;
    }
    public override CssValue GetInitialValue() {
        // Matches the value registered on the first keyword line in the static constructor.
        return Registry6.Defaults.encu;
    }
    public override Registry2<CssValue> GetKeywordMap() {
        return keywords;
    }
}
