/*
 * Holds a float array that is parsed from attribute text, written into an output header as matrix
 * values, and printed as a list ending in a semicolon.
 */
using System;

internal sealed class FloatArrayValue : AttributeBase {
    private float[] values;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetTypeName() {
        return StringTable2.GetString2(2121777115);
    }

    public float[] GetValues() {
        return values;
    }

    public void SetValues(float[] newValues) {
        values = newValues;
    }

    /// <summary>
    /// The first two characters are skipped before tokenizing, so text of two characters or fewer
    /// leaves the current values unchanged; the method returns 0 on every path.
    /// </summary>
    public override int __nc8c13654abbd54905304b386(string text) {
        if (text.Length > 2) {
            StringTokenizer tokenizer = new StringTokenizer(text.Substring(2), StringTable2.GetString2(2121777037));
            // The array is sized from the tokenizer's count before reading, and each token is
            // parsed with the culture held in AttributeBase.ajaj.
            values = new float[tokenizer.edag()];
            int index = 0;
            while (tokenizer.edae()) {
                values[index++] = float.Parse(tokenizer.edaf(), AttributeBase.ajaj);
            }
        }

        return 0;
    }

    public override void WriteTo(IOutputBuffer output) {
        // The array is handed over as it is, null included, with false as the second argument.
        output.GetHeader().SetMatrixValues(values, false);
    }

    public override string ToString() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable2.GetString2(2121777115));
        foreach (float value in values ?? new float[0]) {
            builder.Append(__n35d4dbb6768efd63bde1c18a(value, (IFormatProvider)null));
            builder.Append(',');
        }

        // Removes the comma written after the last value, so {1, 2} prints as the prefix, then
        // "1,2;".
        if (values != null && values.Length > 0) builder.Remove(builder.Length - 1, 1);
        builder.Append(';');
        return builder.ToString();
    }
}
