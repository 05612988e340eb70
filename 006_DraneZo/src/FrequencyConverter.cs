/// <summary>
/// Converts frequency values between hertz and kilohertz, and reports hertz as the display unit.
/// </summary>
internal sealed class FrequencyConverter : Measurement3 {
    protected override UnitKind Kind() {
        return UnitKind.Frequency;
    }
    protected override int Scale() {
        return 1000;
    }
    protected override CssUnit2 DisplayUnit() {
        return CssUnit2.Hertz;
    }
    public override bool IsValidUnit(CssUnit2 unit) {
        return unit == CssUnit2.Hertz || unit == CssUnit2.KiloHertz;
    }
    /// <summary>
    /// Both units must be hertz or kilohertz, or an ArgumentException is thrown, and equal units
    /// return the value unchanged. Example: 2500 Hz becomes 2.5 kHz, and 2.5 kHz becomes 2500 Hz.
    /// </summary>
    protected override double Convert(CssUnit2 from, CssUnit2 to, double value) {
        if (!IsValidUnit(from) || !IsValidUnit(to)) {
            throw new System.ArgumentException(StringDecoder2.GetString(1580495013));
        }
        if (from == to) {
            return value;
        }
        if (from == CssUnit2.Hertz) {
            return value / 1000d;
        }
        return value * 1000d;
    }
}
