/// <summary>
/// Shared helpers for commands working on gicf() state. ApplyName and ResetState form a pair around
/// nameMatched, and ProcessTargets parses text into runs and routes them.
/// </summary>
abstract class ScriptCommandBase : ydi {
    /// <summary>
    /// Set by ApplyName when the name equals one of five fixed strings, and ResetState makes its
    /// matching call only then.
    /// </summary>
    private bool nameMatched;
    protected void ApplyName(string name) {
        gicf().__nb41c5759721030b0e36a776c(!name.Contains(StringTable.bcuv(515999257)));
        if ((nameMatched = IsSpecialName(name)))
            gicf().__n2b27bed2ed7648e965a1f247();
    }
    protected void ProcessTargets(string text) {
        var runs = new TextContext(gicf()).gswv(text);
        gicf().__n9687c865ff3176ff06516894(runs);
        // An empty run list stops here after being stored. Otherwise the runs go to FontFactory2
        // unless either gicf flag is set, in which case a syx.feth entry is queued.
        if (runs.Count <= 0)
            return;
        if (!gicf().__n9d0966918a5771e1a59cb865() && !gicf().__nc9f907402fbadbe98103fbe7()) {
            FontFactory2.fhpn().__nc01a2c4da8232b2b3070748b().__na27c7b58952a732a183264bd(runs.ToArray());
        }
        else {
            gicf().__naf4dba5dcc7527d11110f15b().Add(syx.feth(gicf(), runs.ToArray()));
        }
    }
    protected void ResetState() {
        if (nameMatched)
            gicf().__n993c2b6eab7aa48082ce2b9f();
        gicf().__n4eaedf0ff4ae125fc3ada3ec(false);
    }
    protected string ExtractPrefix(string name, string text) {
        // If the formatted marker is absent, IndexOf gives -1 and Substring throws
        // ArgumentOutOfRangeException.
        var index = text.IndexOf(string.Format(StringTable.bcuv(517113919), name));
        return text.Substring(0, index);
    }
    static bool IsSpecialName(string name) => (name == StringTable.bcuv(517113869) || name == StringTable.bcuv(517163003) || name == StringTable.bcuv(517114269)) || (name == StringTable.bcuv(517114350) || name == StringTable.bcuv(516279770));
}
