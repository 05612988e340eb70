/// <summary>
/// Cell holding a single int: it reports the Integer kind, uses the value as its ordinal, and Clone
/// copies the value together with the acvu and acvv fields.
/// </summary>
internal sealed class IntegerCell : CellBase {
    internal int IntValue;
    internal IntegerCell() {
    }

    internal IntegerCell(int c, string e, Descriptor2 g) {
        IntValue = c;
        acvu = e;
        acvv = g;
    }

    internal override ValueKind3 GetKind() {
        return ValueKind3.Integer;
    }

    internal override CellBase Clone() {
        IntegerCell c = new IntegerCell();
        c.IntValue = IntValue;
        c.acvv = acvv;
        c.acvu = acvu;
        return c;
    }

    internal override object GetOrdinal() {
        return IntValue;
    }
}
