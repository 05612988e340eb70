/*
 * Pair of floats read from text and written back, with -32868 marking a value as unset. Apply does
 * nothing, so the values are only used through the getters and ToString.
 */
using System.Text;

internal sealed class PairedSpec : ValueBase3 {
    private float firstValue;
    private float secondValue;

    public PairedSpec() {
        firstValue = -32868;
        secondValue = -32868;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string Key() {
        return StringTable5.Lookup(-845108212);
    }

    public float GetFirstValue() {
        return firstValue;
    }

    public void SetFirstValue(float value) {
        firstValue = value;
    }

    public float GetSecondValue() {
        return secondValue;
    }

    public void SetSecondValue(float value) {
        secondValue = value;
    }

    /// <summary>
    /// Skips two characters. The first token is always parsed and the second only if present, then
    /// HasValue is set. Shorter text changes nothing.
    /// </summary>
    public override int Parse(string text) {
        if (text.Length > 2) {
            Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringTable5.Lookup(-844202225));
            firstValue = float.Parse(tokenizer.NextToken(), (System.IFormatProvider)ValueBase3.FormatCulture);
            if (tokenizer.HasMoreTokens()) {
                secondValue = float.Parse(tokenizer.NextToken(), (System.IFormatProvider)ValueBase3.FormatCulture);
            }
            HasValue = true;
        }
        return 0;
    }

    public override void Apply(RenderContext2 context) {
    }

    public override string ToString() {
        StringBuilder builder = new StringBuilder(StringTable5.Lookup(-845108212));
        if (HasValue) {
            builder.Append(FormatNumber(firstValue, null));
            // The second value is written only when it differs from the -32868 marker. For
            // example, a parse with one token gives the key, one number and ';'.
            if (secondValue != -32868f) {
                builder.Append(',');
                builder.Append(FormatNumber(secondValue, null));
            }
        }
        builder.Append(';');
        return builder.ToString();
    }
}
