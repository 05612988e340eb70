/*
 * Holds up to two float values parsed from command text and, when rendered, draws a line to them
 * on the context's compression state. Parse fills the values, and ToString rebuilds text that
 * starts with the same string-table entry GetKeyword returns.
 */
using System.Text;

internal sealed class CoordinatePair : ResolverBase2 {
    private float primaryValue = -1073741824f;

    private float secondaryValue = -1f;

    public override string GetKeyword() {
        return StringTable.bjbg(392056092);
    }

    public float GetPrimaryValue() {
        return primaryValue;
    }

    public void SetPrimaryValue(float value) {
        primaryValue = value;
    }

    public float GetSecondaryValue() {
        return secondaryValue;
    }

    public void SetSecondaryValue(float value) {
        secondaryValue = value;
    }

    public override int Parse(string? text) {
        // Text of two characters or fewer leaves both values unchanged. Otherwise the first two
        // characters are skipped and the rest is split into tokens, of which the second is
        // optional.
        if (text!.Length > 2) {
            tay tokenizer = new tay(text[2..], StringTable.bjbg(
                392056540));
            primaryValue = float.Parse(tokenizer.erej(), gecy);
            if (tokenizer.erei()) {
                secondaryValue = float.Parse(tokenizer.erej(), gecy);
            }
        }

        return 0;
    }

    public override void __necba5520e3c5651fba9df453(IRenderContext context) {
        context.GetCompressionState().LineTo(
            primaryValue, secondaryValue);
    }

    public override string ToString() {
        StringBuilder stringBuilder =
            new StringBuilder(StringTable.bjbg(392056092));
        stringBuilder.Append(__n1655a96490a295d88902a953(primaryValue, null));
        // The second value is written only when it is above -1, so with the default -1 the output
        // is just the keyword, the first value and ';'.
        if (secondaryValue > -1f) {
            stringBuilder.Append(',');
            stringBuilder.Append(__n1655a96490a295d88902a953(secondaryValue, null));
        }

        stringBuilder.Append(';');
        return stringBuilder.ToString();
    }
}
