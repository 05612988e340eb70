/// <summary>
/// Tag holding a float that is parsed with the bmmv format provider and printed with bmmt. Write
/// converts the float with LayoutMath.TenthsToUnits and passes it on only when it is in range.
/// </summary>
internal sealed class FloatTag : ValueBase3 { 
    private float value;

    [System.Runtime.CompilerServices.SpecialName]
    public override string TagName() {
        return StringTable5.Lookup(-844197903);
    }

    public float GetValue() {
        return value;
    }

    public void SetValue(float newValue) {
        value = newValue;
    }

    public override int Parse(string text) {
        value = float.Parse(text.Substring(2, text.Length - 1 - 2), (System.IFormatProvider)ValueBase3.bmmv);
        return 0;
    }

    public override void Write(RenderContext2 context) {
        // Both bounds are inclusive, from 0 to 32767. Negative values, larger values and NaN,
        // which fails both comparisons, are skipped without any error.
        if (value >= 0f && value <= 32767f) {
            context.__nb905b5d755922750d24dffae().__n40c3b58719b6bb9ec02c8334(LayoutMath.TenthsToUnits(value));
        }
    }

    public override string ToString() {
        string text = value.ToString((System.IFormatProvider)ValueBase3.bmmt);
        return ValueBase3.bmms + StringTable5.Lookup(-844198012).Replace(StringTable5.Lookup(-844751025), text);
    }
}
