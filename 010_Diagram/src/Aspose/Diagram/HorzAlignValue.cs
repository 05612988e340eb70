/*
 * Horizontal alignments 0 to 4, plus Undefined at int.MinValue, below every real member.
 */
namespace Aspose.Diagram {
    public enum HorzAlignValue {
        LeftAlign,
        Center,
        RightAlign,
        Justify,
        ForceJustify,
        Undefined = int.MinValue,
    }
}
