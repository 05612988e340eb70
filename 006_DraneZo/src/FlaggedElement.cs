/// <summary>
/// Reports a fixed node kind and a fixed pair of associated types, answers true to each of its
/// three overridden state queries, and keeps two independent flags, writing and reading, which
/// change only through their setters.
/// </summary>
internal sealed class FlaggedElement : NodeTraversal, IStreamWrapper, IContentWriter, IPropertySet, System.IDisposable {
    private bool writing;
    private bool reading;
    public override bool IsPaused() {
        return true;
    }
    public override bool IsBuffered() {
        return true;
    }
    public override bool IsPinned() {
        return true;
    }
    public override System.Type[] Types() {
        return new System.Type[]{typeof(FilterGroup), typeof(UnitKindProvider)};
    }
    public bool IsWriting() {
        return writing;
    }
    public void SetWriting(bool value) {
        writing = value;
    }
    public bool IsReading() {
        return reading;
    }
    public void SetReading(bool value) {
        reading = value;
    }
    public override NodeKind8 Font() {
        return NodeKind8.FlaggedElement;
    }
}
