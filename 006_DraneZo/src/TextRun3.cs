/// <summary>
/// A mutable token carrying a label, code, rank, level, extra value and group, each with a getter
/// and a setter. ToString renders all six into one diagnostic string, and no parent link is kept.
/// </summary>
internal sealed class TextRun3 : Token2 {
    protected internal string LabelValue;
    protected internal int CodeValue;
    protected internal int RankValue;
    protected internal int LevelValue;
    protected internal int ExtraValue;
    protected internal int GroupValue;

    /// <summary>
    /// Fields a constructor is not given keep their defaults: 0 for numbers and null for the label.
    /// </summary>
    public TextRun3(int code) {
        CodeValue = code;
    }

    /// <summary>
    /// Copies label, code, rank, level and extra from the source token; Group is not copied and
    /// stays 0.
    /// </summary>
    public TextRun3(Token2 source) {
        LabelValue = source.Label();
        CodeValue = source.Code();
        RankValue = source.Rank();
        LevelValue = source.Level();
        ExtraValue = source.Extra();
    }

    public TextRun3(int code, string label) {
        CodeValue = code;
        LabelValue = label;
    }

    public TextRun3(int code, string label, int extra) {
        CodeValue = code;
        LabelValue = label;
        ExtraValue = extra;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int Code() {
        return CodeValue;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetCode(int value) {
        CodeValue = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int Rank() {
        return RankValue;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetRank(int value) {
        RankValue = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int Level() {
        return LevelValue;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLevel(int value) {
        LevelValue = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int Extra() {
        return ExtraValue;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetExtra(int value) {
        ExtraValue = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int Group() {
        return GroupValue;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetGroup(int value) {
        GroupValue = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string Label() {
        return LabelValue;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLabel(string value) {
        LabelValue = value;
    }

    /// <summary>
    /// No parent is stored: Parent always returns null and SetParent discards its argument.
    /// </summary>
    internal ICounterSet Parent() {
        return null;
    }

    internal void SetParent(ICounterSet parent) {
    }

    public override string ToString() {
        var extra = string.Empty;
        // The extra part is added only for positive values, so 0 and negatives leave it empty;
        // ExtraValue 3 yields a fixed prefix followed by 3.
        if (ExtraValue > 0) {
            extra = StringDecoder2.GetString(1580709136) + ExtraValue.ToString();
        }

        var label = Label();
        if (label != null) {
            // The three substitutions run in order, so a later one also sees text produced by an
            // earlier one.
            label = label.Replace(StringDecoder2.GetString(1580706464), StringDecoder2.GetString(1580706488));
            label = label.Replace(StringDecoder2.GetString(1580706482), StringDecoder2.GetString(1580709194));
            label = label.Replace(StringDecoder2.GetString(1580709212), StringDecoder2.GetString(1580709204));
        } else {
            // A null label is shown as a fixed placeholder rather than causing a throw.
            label = StringDecoder2.GetString(1580709152);
        }

        // Fields appear in the order group, label, code, extra, rank, level, separated by fixed
        // decoded strings.
        return StringDecoder2.GetString(1580709168) + Group().ToString() + StringDecoder2.GetString(1580709323) + label + StringDecoder2.GetString(1580709314) + CodeValue.ToString() + StringDecoder2.GetString(1580706472) + extra + StringDecoder2.GetString(1580709144) + RankValue.ToString() + StringDecoder2.GetString(1580706436) + Level().ToString() + StringDecoder2.GetString(1580709332);
    }
}
