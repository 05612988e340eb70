/// <summary>
/// Holds one code table in plain fields that the constructor sets: a short code array, an int value
/// array, and three integer limits. Three shared instances and two short arrays are kept as
/// statics.
/// </summary>
internal sealed class CodeTable5 {
    internal static readonly short[] lengthsA;
    internal static readonly short[] lengthsB;
    internal static CodeTable5 tableA;
    internal static CodeTable5 tableB;
    internal static CodeTable5 tableC;
    internal short[] codes;
    internal int[] values;
    internal int bitCount;
    internal int maxCode;
    internal int maxLength;
    
    internal CodeTable5(short[] codes, int[] values, int bitCount, int maxCode, int maxLength) {
        this.codes = codes;
        this.values = values;
        this.bitCount = bitCount;
        this.maxCode = maxCode;
        this.maxLength = maxLength;
    }
}
