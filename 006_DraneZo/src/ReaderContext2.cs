/// <summary>
/// Pairs a StyleEngine with an Element6; both are fixed at construction and returned unchanged by
/// the two getters.
/// </summary>
internal sealed class ReaderContext2 {
    private readonly StyleEngine styleEngine;
    private readonly Element6 element;
    public ReaderContext2(StyleEngine styleEngine, Element6 element) {
        this.styleEngine = styleEngine;
        this.element = element;
    }
    internal StyleEngine GetMainPart() {
        return styleEngine;
    }
    internal Element6 GetSubPart() {
        return element;
    }
}
