/// <summary>
/// A formatted value record, read from bytes or built from three integers and a string collection,
/// whose format template is a fixed table string.
/// </summary>
internal sealed class TextRecord7 : FormattedValueBase {
    public TextRecord7(byte[] data, int offset, ShapeTextResolver resolver) : base(data, offset, resolver) {
    }
    public TextRecord7(int first, int second, int third, ShapeTextResolver resolver, System.Collections.Specialized.StringCollection values) : base(first, second, third, resolver, values) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override string FormatTemplate() {
        return StringTable.GetString2(-231396586);
    }
}
