/// <summary>
/// Parses, applies and prints a vertical position value that is either absolute or relative. Find
/// reads the number from a control text, Apply passes it to a render context, and ToString rebuilds
/// the control text from the value.
/// </summary>
internal sealed class VerticalPositionSetting : ContentElementBase {
    private float value;
    private bool isAbsolute;
    public override string Keyword {
        get {
            return StringTable5.Lookup(-844201510);
        }
    }
    public float GetValue() {
        return value;
    }
    public void SetValue(float newValue) {
        value = newValue;
    }
    public bool IsAbsolute() {
        return isAbsolute;
    }
    public void SetAbsolute(bool absolute) {
        isAbsolute = absolute;
    }
    public override int Find(string text) {
        // Drops the first two characters and the last one. For example, a 6-character text keeps
        // only characters 2 through 4.
        string number = text.Substring(2, text.Length - 1 - 2);
        // A value containing '+' is parsed after its first character with a fixed culture, and it
        // leaves the absolute flag unchanged.
        if (number.IndexOf('+') > -1) {
            value = float.Parse(number.Substring(1), new System.Globalization.CultureInfo(StringTable5.Lookup(-844749351)));
        } else {
            value = float.Parse(number, ValueBase3.Culture);
            // A value of zero or more becomes absolute. A negative value does not reset the flag,
            // so it keeps its earlier setting.
            if (value >= 0f) {
                isAbsolute = true;
            }
        }
        return 0;
    }
    public override void Apply(RenderContext2 context) {
        // Values outside ±32767 are dropped. A relative zero is also dropped, because it would not
        // move anything.
        if (value >= -32767f && value <= 32767f && (value != 0f || isAbsolute)) {
            context.SetVerticalOffset(LayoutMath.TenthsToUnits((int)value), isAbsolute);
        }
    }
    public override string ToString() {
        string text = FormatValue(value, ValueBase3.NumberFormat);
        // Only positive relative values get the prefix. Negative values already carry their sign,
        // and absolute values are written bare.
        if (!isAbsolute) {
            if (value > 0f) {
                text = StringTable5.Lookup(-844715376) + text;
            }
        }
        return ValueBase3.ControlPrefix + StringTable5.Lookup(-844201504).Replace(StringTable5.Lookup(-844751025), text);
    }
}
