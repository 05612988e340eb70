/*
 * A keyword-only, non-inheritable property grammar built on ColorKeywordBase. The static
 * constructor maps ten looked-up names to shared default values. The initial value emys is the
 * first value in that map.
 */
using System.Linq;
using System.Runtime.CompilerServices;

internal sealed class ListStyleGrammar : ColorKeywordBase {
    /// <summary>
    /// Filled once in the static constructor. encs, enct, encu and encv are the same default
    /// objects that OutlineStyleGrammar registers.
    /// </summary>
    private static Registry2<CssValue> keywords;
    static ListStyleGrammar() {
        keywords = new Registry2<CssValue>();
        keywords.guzc(StringTable5.Lookup(-844747028), Registry6.Defaults.emys);
        keywords.guzc(StringTable5.Lookup(-844716053), Registry6.Defaults.encr);
        keywords.guzc(StringTable5.Lookup(-844740331), Registry6.Defaults.encs);
        keywords.guzc(StringTable5.Lookup(-844740328), Registry6.Defaults.enct);
        keywords.guzc(StringTable5.Lookup(-844740309), Registry6.Defaults.encu);
        keywords.guzc(StringTable5.Lookup(-844740289), Registry6.Defaults.encv);
        keywords.guzc(StringTable5.Lookup(-844740158), Registry6.Defaults.encw);
        keywords.guzc(StringTable5.Lookup(-844740116), Registry6.Defaults.encx);
        keywords.guzc(StringTable5.Lookup(-844740139), Registry6.Defaults.ency);
        keywords.guzc(StringTable5.Lookup(-844740135), Registry6.Defaults.encz);
    }
    public override string GetPropertyName() {
        return StringTable5.Lookup(-844955667);
    }
    public override ValueKind3 GetPropertyId() {
        return ValueKind3.ListStyle;
    }
    public override bool IsInheritable() {
        return false;
    }
    /// <summary>
    /// Returns the same emys object that is mapped to the first keyword.
    /// </summary>
    public override CssValue GetInitialValue() {
        return Registry6.Defaults.emys;
    }
    public override Registry2<CssValue> GetKeywordMap() {
        return keywords;
    }
}
