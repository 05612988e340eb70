/*
 * Binds one Aspose.Diagram.SplineKnot to an ElementBase row and moves its X, Y and A fields and
 * its IX and Del attributes through the base reader and writer. ReadFields and WriteFields share
 * the same three string-table keys. Each field has a parameterless overload, used when dispatching
 * a token by name, and a named overload, used when writing all fields.
 */
using System.Runtime.CompilerServices;
internal sealed class SplineKnotRow : ElementBase {

    private Aspose.Diagram.SplineKnot knot;

    /// <summary>
    /// The base receives the knot's own value from its unreadable-name method, and the knot is kept
    /// for the field accessors.
    /// </summary>
    public SplineKnotRow(Aspose.Diagram.SplineKnot knot, DisposableBase2 parent) : base(knot.__nb8570371d9e171c0af5c0cd1(), parent) {
        this.knot = knot;
    }

    protected override void ReadFields() {
        TokenReader reader = new TokenReader();
        // The loop runs while eyo reports another token. Names other than the three keys are
        // skipped.
        while (abap().eyo(reader, StringTable.GetString2(-231466277))) {
            string name = reader.ooh();
            if (name == StringTable.GetString2(-231420291)) {
                WriteX();
            } else if (name == StringTable.GetString2(-231420323)) {
                WriteY();
            } else if (name == StringTable.GetString2(-231420797)) {
                WriteA();
            }
        }
    }

    protected override void WriteFields() {
        // Uses the keys that ReadFields matches, in the order X, Y, A.
        WriteX(StringTable.GetString2(-231420291));
        WriteY(StringTable.GetString2(-231420323));
        WriteA(StringTable.GetString2(-231420797));
    }

    protected override void ReadAttributes() {
        // IX is read before Del. For each, the current value is passed in with the key and the
        // result replaces it.
        knot.IX = abap().eyo(StringTable.GetString2(-231419198), knot.IX);
        knot.Del = abap().eyo(StringTable.GetString2(-231419205), knot.Del);
    }

    protected override void WriteAttributes() {
        // Writes in the same key order as ReadAttributes: IX, then Del.
        abaq().snw(StringTable.GetString2(-231419198), knot.IX);
        abaq().snw(StringTable.GetString2(-231419205), knot.Del);
    }

    public void WriteX() {
        this.fuq(knot.X);
    }

    public void WriteY() {
        this.fuq(knot.Y);
    }

    public void WriteA() {
        this.fuq(knot.A);
    }

    public void WriteX(string name) {
        this.fuq(name, knot.X);
    }

    public void WriteY(string name) {
        this.fuq(name, knot.Y);
    }

    public void WriteA(string name) {
        this.fuq(name, knot.A);
    }
}
