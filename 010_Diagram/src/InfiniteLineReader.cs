/// <summary>
/// Maps an InfiniteLine's X, Y, A and B cells and its IX and Del attributes to and from its element
/// reader and writer. ReadRecords loops while abap().eyo accepts the next token and dispatches on
/// the name from ooh to the matching no-argument Record method. ApplyNames instead records all four
/// cells under their names. ReadValues replaces IX and Del with the values that abap().eyo reads,
/// passing the current values in. WriteValues emits both through abaq().snw.
/// </summary>
internal sealed class InfiniteLineReader : ElementBase {
    private Aspose.Diagram.InfiniteLine infiniteLine;
    public InfiniteLineReader(Aspose.Diagram.InfiniteLine line, DisposableBase2 owner) : base(line.__nb8570371d9e171c0af5c0cd1(), owner) {
        infiniteLine = line;
    }
    protected override void ReadRecords() {
        TokenReader tokens = new TokenReader();
        while (abap().eyo(tokens, StringTable.GetString2(-231466475))) {
            string name;
            // A null name, or a name that matches none of the four, is skipped, and the loop moves
            // on to the next token.
            if ((name = tokens.ooh()) != null) {
                if (name == StringTable.GetString2(-231420291)) {
                    RecordX();
                } else if (name == StringTable.GetString2(-231420323)) {
                    RecordY();
                } else if (name == StringTable.GetString2(-231420797)) {
                    RecordA();
                } else if (name == StringTable.GetString2(-231412290)) {
                    RecordB();
                }
            }
        }
    }
    /// <summary>
    /// Unlike ReadRecords, this records every cell, always in the order X, Y, A, B.
    /// </summary>
    protected override void ApplyNames() {
        RecordX(StringTable.GetString2(-231420291));
        RecordY(StringTable.GetString2(-231420323));
        RecordA(StringTable.GetString2(-231420797));
        RecordB(StringTable.GetString2(-231412290));
    }
    protected override void ReadValues() {
        infiniteLine.IX = abap().eyo(StringTable.GetString2(-231419198), infiniteLine.IX);
        infiniteLine.Del = abap().eyo(StringTable.GetString2(-231419205), infiniteLine.Del);
    }
    protected override void WriteValues() {
        abaq().snw(StringTable.GetString2(-231419198), infiniteLine.IX);
        abaq().snw(StringTable.GetString2(-231419205), infiniteLine.Del);
    }
    public void RecordX() {
        this.fuq(infiniteLine.X);
    }
    public void RecordY() {
        this.fuq(infiniteLine.Y);
    }
    public void RecordA() {
        this.fuq(infiniteLine.A);
    }
    public void RecordB() {
        this.fuq(infiniteLine.B);
    }
    public void RecordX(string name) {
        this.fuq(name, infiniteLine.X);
    }
    public void RecordY(string name) {
        this.fuq(name, infiniteLine.Y);
    }
    public void RecordA(string name) {
        this.fuq(name, infiniteLine.A);
    }
    public void RecordB(string name) {
        this.fuq(name, infiniteLine.B);
    }
}
