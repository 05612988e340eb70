/// <summary>
/// Pushes a ValueList3 onto the stack's list: a held value is pushed as is, while an instance
/// without one checks the stack, reports UnsupportedError on a type mismatch, and otherwise pushes
/// a new TypeSurrogate wrapping PeekAsOperation's result.
/// </summary>
[ System.Serializable]
internal sealed class TypeSurrogate : MarkerFormatterBase, IFileOperation {
    private ValueList3 value;

    private TypeSurrogate(ValueList3 a) {
        value = a;
    }

    public override string GetSerializedName() {
        return StringTable5.Lookup( -845025535);
    }

    public override bool ReadValue(EvalStack a) {
        if (value == null) {
            if (!a.MatchesTypes(typeof(ValueList3))) {
                DocumentItem.ReportError(a, new UnsupportedError());
                return true;
            }
            a.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
            ((ObjectList) a.__nabea2c66d3e909f4f17241a1()).Push( new TypeSurrogate ( a.PeekAsOperation()));
            return false;
        }
        ((ObjectList) a.__nabea2c66d3e909f4f17241a1()).Push(value);
        return false;
    }
}
