/// <summary>
/// Holds eight editable values for a shape and exposes them as name/value entries through
/// GetTables. Fields start unset except flag (false), amount (zero) and mode (Auto). Each getter
/// and setter pair reads or replaces one field without checks. GetGlyphs always returns an empty
/// array.
/// </summary>
internal sealed class ShapeSettings3 : IBlockProvider {
    private SourceReference source;
    private string title;
    private string subtitle;
    private string note;
    private string label;
    private OptionSet3 flag = new OptionSet3(false);
    private DecimalValue amount = new DecimalValue(decimal.Zero);
    private Mode mode = Mode.Auto;
    public ShapeSettings3() {
    }
    internal OptionSet3 GetFlag() {
        return flag;
    }
    internal void SetFlag(OptionSet3 value) {
        flag = value;
    }
    internal SourceReference GetSource() {
        return source;
    }
    internal void SetSource(SourceReference value) {
        source = value;
    }
    internal string GetTitle() {
        return title;
    }
    internal void SetTitle(string value) {
        title = value;
    }
    internal string GetSubtitle() {
        return subtitle;
    }
    internal void SetSubtitle(string value) {
        subtitle = value;
    }
    internal string GetNote() {
        return note;
    }
    internal void SetNote(string value) {
        note = value;
    }
    internal DecimalValue GetAmount() {
        return amount;
    }
    internal void SetAmount(DecimalValue value) {
        amount = value;
    }
    internal string GetLabel() {
        return label;
    }
    internal void SetLabel(string value) {
        label = value;
    }
    internal Mode GetMode() {
        return mode;
    }
    internal void SetMode(Mode value) {
        mode = value;
    }
    /// <summary>
    /// Builds the entries in a fixed order: source, title, subtitle, note, amount, label, mode,
    /// flag. Each has an empty first part and the same lookup string last. String fields pass
    /// through as they are, null included. Source goes through SourceFormatter and the others
    /// through their display conversions, so amount and flag must be non-null when this runs.
    /// </summary>
    public QualifiedName2[] GetTables() {
        QualifiedName2[] entries = new QualifiedName2[8];
        entries[0] = new QualifiedName2(string.Empty, StringTable5.Lookup(-844747364), SourceFormatter.Format(source), StringTable5.Lookup(-844728449));
        entries[1] = new QualifiedName2(string.Empty, StringTable5.Lookup(-844749415), title, StringTable5.Lookup(-844728449));
        entries[2] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845109110), subtitle, StringTable5.Lookup(-844728449));
        entries[3] = new QualifiedName2(string.Empty, StringTable5.Lookup(-844926234), note, StringTable5.Lookup(-844728449));
        entries[4] = new QualifiedName2(string.Empty, StringTable5.Lookup(-844868877), amount.ToDisplayString(), StringTable5.Lookup(-844728449));
        entries[5] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845014445), label, StringTable5.Lookup(-844728449));
        entries[6] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845004490), ModeConverter.ToLabel(mode), StringTable5.Lookup(-844728449));
        entries[7] = new QualifiedName2(string.Empty, StringTable5.Lookup(-845109091), flag.ToDisplayString(), StringTable5.Lookup(-844728449));
        return entries;
    }
    public ChildNode[] GetGlyphs() {
        return new ChildNode[0];
    }
}
