/*
 * Holds a float list that Parse fills from text, that WriteTo passes to the render context's
 * SetDashPattern with a true flag, and that ToString writes back as the type label, the values
 * joined by commas, and a closing semicolon.
 */
using System.Runtime.CompilerServices;

using System.Text;

internal sealed class FloatListValue : ValueBase3 {
    internal float[] Values;

    [SpecialName]
    public override string TypeName() {
        return StringTable5.Lookup(-844203982);
    }

    public float[] GetValues() {
        return Values;
    }

    public void SetValues(float[] value) {
        Values = value;
    }

    /// <summary>
    /// The first two characters are skipped. Text of two characters or fewer leaves Values
    /// unchanged, and the method still returns 0.
    /// </summary>
    public override int Parse(string text) {
        if (text.Length > 2) {
            Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringTable5.Lookup(-844202225));
            Values = new float[tokenizer.gwtj()];
            int i = 0;
            while (tokenizer.gwth()) {
                Values[i++] = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
            }
        }
        return 0;
    }

    public override void WriteTo(RenderContext2 provider) {
        provider.__nb905b5d755922750d24dffae().SetDashPattern(true, Values);
    }

    public override string ToString() {
        var sb = new StringBuilder(StringTable5.Lookup(-844203982));
        if (Values != null) {
            foreach (float num in GetValues()) {
                var num2 = num;
                sb.Append(__n7504658cfab83d4f65d4ef0a(num2, null));
                sb.Append(',');
            }
            // Removes the trailing comma, so two values give the label, the two formatted values
            // joined by one comma, then ';'. A null or empty list gives just the label and ';'.
            if (Values.Length > 0) {
                sb.Remove(sb.Length - 1, 1);
            }
        }
        sb.Append(';');
        return sb.ToString();
    }
}
