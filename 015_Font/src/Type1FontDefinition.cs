/// <summary>
/// Stores three lengths given with a Type1 font definition built over a stream source. The getters
/// return them unchanged.
/// </summary>
internal sealed class Type1FontDefinition : Aspose.Font.Sources.FontDefinition {
    private int length1;
    private int length2;
    private int length3;
    public Type1FontDefinition(Aspose.Font.Sources.StreamSource source, int length1, int length2, int length3) : base(Aspose.Font.FontType.Type1, source) {
        this.length1 = length1;
        this.length2 = length2;
        this.length3 = length3;
    }
    public int GetLength1() {
        return length1;
    }
    public int GetLength2() {
        return length2;
    }
    public int GetLength3() {
        return length3;
    }
}
