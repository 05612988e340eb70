/// <summary>
/// Represents an angle as a unit plus a number, stored either as an int or as a float in the same
/// four bytes. The top bit of a flag byte records which storage kind is in use. The factory methods
/// reject unitless values, and TryParse only yields Zero when no unit is given, so the unitless
/// Zero doubles as the default. Equality is approximate and works across units: numbers are
/// compared with MathHelper.AreClose after converting through units-per-turn ratios. The right,
/// straight, three-quarter and full-turn tests rely on the same tolerance.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 4, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
internal struct Angle : System.IEquatable<Angle>, IDefaultValue, System.IEquatable<IDefaultValue> {
    /// <summary>
    /// The low seven bits hold the Unit value, and bit 7 is set when the number is stored as a
    /// float.
    /// </summary>
    [System.Runtime.InteropServices.FieldOffset(0)]
    private readonly byte flags;
    /// <summary>
    /// intValue and floatValue share offset 4, so only one of them is meaningful at a time, and
    /// reading the other yields the raw bits of the stored one.
    /// </summary>
    [System.Runtime.InteropServices.FieldOffset(4)]
    private readonly int intValue;
    [System.Runtime.InteropServices.FieldOffset(4)]
    private readonly float floatValue;
    private Angle(Angle.Unit unit, int value) {
        byte unitByte = (byte)unit;
        byte combined = (byte)(0 | unitByte);
        flags = combined;
        // A struct constructor must assign every field, and these two overlap, so the stored value
        // is written last. If the order were swapped, the zero written to the other field would
        // overwrite the stored value.
        floatValue = 0f;
        intValue = value;
    }
    private Angle(Angle.Unit unit, float value) {
        byte unitByte = (byte)unit;
        // Setting bit 7 (128) marks float storage; for example, Degree (1) gives flags 129.
        byte combined = (byte)(128 | unitByte);
        flags = combined;
        intValue = 0;
        floatValue = value;
    }
    /// <summary>
    /// Zero is the unitless integer 0, with flags 0 and intValue 0, which is the one combination
    /// IsDefault recognizes; default(Angle) has the same bits.
    /// </summary>
    public static readonly Angle Zero = new Angle(Angle.Unit.Unitless, 0);
    /// <summary>
    /// Maps each unit to the same resolved string that ParseUnit accepts for it, so
    /// SerializeDefault output can be read back by TryParse. Unitless has no suffix, and undefined
    /// values throw.
    /// </summary>
    private static string GetUnitSuffix(Angle.Unit unit) {
        switch (unit) {
        case Angle.Unit.Unitless:
            return string.Empty;
        case Angle.Unit.Degree:
            return StringResolver.Resolve(-1069058861);
        case Angle.Unit.Gradian:
            return StringResolver.Resolve(-1069058839);
        case Angle.Unit.Radian:
            return StringResolver.Resolve(-1069058842);
        case Angle.Unit.Turn:
            return StringResolver.Resolve(-1069058820);
        default:
            throw new System.ComponentModel.InvalidEnumArgumentException(StringResolver.Resolve(-1069058935), (int)unit, unit.GetType());
        }
    }
    /// <summary>
    /// The input is trimmed and lower-cased before comparison, so surrounding spaces and letter
    /// case are ignored. Blank or unrecognized text yields Unitless, which the callers treat as
    /// failure.
    /// </summary>
    public static Angle.Unit ParseUnit(string text) {
        if (StringHelpers.IsBlank(text)) {
            return Angle.Unit.Unitless;
        }
        string unitText = text.Trim().ToLowerInvariant();
        if (unitText == StringResolver.Resolve(-1069058861)) {
            return Angle.Unit.Degree;
        }
        if (unitText == StringResolver.Resolve(-1069058820)) {
            return Angle.Unit.Turn;
        }
        if (unitText == StringResolver.Resolve(-1069058842)) {
            return Angle.Unit.Radian;
        }
        if (unitText == StringResolver.Resolve(-1069058839)) {
            return Angle.Unit.Gradian;
        }
        return Angle.Unit.Unitless;
    }
    /// <summary>
    /// Gives how many of each unit make one full turn; ConvertTo divides by the source's count and
    /// multiplies by the target's. Unitless has no entry and throws, which is why no conversion may
    /// start from the default value.
    /// </summary>
    private static double GetUnitsPerTurn(Angle.Unit unit) {
        switch (unit) {
        case Angle.Unit.Turn:
            return 1d;
        case Angle.Unit.Degree:
            return 360d;
        case Angle.Unit.Gradian:
            return 400d;
        case Angle.Unit.Radian:
            return 6.283185307179586;
        default:
            throw new System.ComponentModel.InvalidEnumArgumentException(StringResolver.Resolve(-1069058935), (int)unit, unit.GetType());
        }
    }
    public bool IsDefault {
        get {
            // True only for the unitless integer zero. A float zero, or a zero in any unit, is not
            // default, although AreEqual still treats those as equal to it.
            return flags == 0 && intValue == 0;
        }
    }
    public Angle.Unit GetUnit() {
        // Masking with 127 drops the float bit; for example, flags 131 gives Radian (3).
        return (Angle.Unit)(byte)(flags & 127);
    }
    public bool IsInteger() {
        // Only bit 7 decides the storage kind, and IsFloat is its exact complement.
        return flags >> 7 == 0;
    }
    public bool IsFloat() {
        return flags >> 7 == 1;
    }
    /// <summary>
    /// Integers are widened to float, so callers see one numeric type whatever the storage.
    /// </summary>
    public float GetNumber() {
        if (IsFloat()) {
            return floatValue;
        }
        return intValue;
    }
    /// <summary>
    /// Throws when the value is float-stored, even if the float holds a whole number such as 90.0.
    /// </summary>
    public int GetIntValue() {
        if (IsInteger()) {
            return intValue;
        }
        throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069058938), StringResolver.Resolve(-1069059003), floatValue));
    }
    /// <summary>
    /// Reads the shared four bytes as an int, so it is true for integer 0 and also for a float
    /// whose bits are all zero, such as +0.0f.
    /// </summary>
    public bool IsZeroInteger() {
        return intValue == 0;
    }
    /// <summary>
    /// The default value serializes to the same resolved keyword that TryParse accepts as zero.
    /// Otherwise the number is written in invariant culture followed by the unit suffix; for
    /// example, integer 90 in degrees becomes 90 plus the degree suffix.
    /// </summary>
    public string SerializeDefault() {
        if (IsDefault) {
            return StringResolver.Resolve(-1069058991);
        }
        return GetNumber().ToString(System.Globalization.CultureInfo.InvariantCulture) + GetUnitSuffix(this.GetUnit());
    }
    /// <summary>
    /// Non-zero results are always float-stored, even when they are whole. For example, 90 degrees
    /// to turns is 90 * 1 / 360 = 0.25, and 1 turn to degrees is 1 * 360 / 1 = 360 stored as a
    /// float.
    /// </summary>
    public Angle ConvertTo(Angle.Unit unit) {
        if (unit == Angle.Unit.Unitless) {
            throw new System.ArgumentOutOfRangeException(StringResolver.Resolve(-1069058967), unit, StringResolver.Resolve(-1069058970));
        }
        if (!System.Enum.IsDefined(typeof(Angle.Unit), unit)) {
            throw new System.ComponentModel.InvalidEnumArgumentException(StringResolver.Resolve(-1069059044), (int)unit, unit.GetType());
        }
        // The default value is returned unchanged because its Unitless unit has no units-per-turn
        // entry.
        if (IsDefault || unit == this.GetUnit()) {
            return this;
        }
        // A zero keeps integer storage in the new unit rather than becoming a float.
        if (IsZeroInteger()) {
            return new Angle(unit, 0);
        }
        double converted = GetNumber() * GetUnitsPerTurn(unit) / GetUnitsPerTurn(this.GetUnit());
        return new Angle(unit, (float)converted);
    }
    /// <summary>
    /// Integer storage compares exactly, while float storage compares within the
    /// MathHelper.AreClose tolerance.
    /// </summary>
    private bool EqualsNumber(int number) {
        if (IsInteger()) {
            return intValue == number;
        }
        return MathHelper.AreClose(floatValue, (float)number);
    }
    /// <summary>
    /// Reads floatValue without checking the storage kind; the callers shown pass only fractional
    /// targets to this overload.
    /// </summary>
    private bool EqualsNumber(float number) {
        return MathHelper.AreClose(floatValue, number);
    }
    /// <summary>
    /// Whole targets use the int overload, so integer-stored values compare exactly. The radian
    /// target is a float approximation of pi/2 and depends on the tolerance. A unitless value
    /// returns false.
    /// </summary>
    public bool IsRightAngle() {
        switch (this.GetUnit()) {
        case Angle.Unit.Degree:
            return this.EqualsNumber(90);
        case Angle.Unit.Gradian:
            return this.EqualsNumber(100);
        case Angle.Unit.Turn:
            return this.EqualsNumber(0.25f);
        case Angle.Unit.Radian:
            return this.EqualsNumber(1.5707964f);
        default:
            return false;
        }
    }
    /// <summary>
    /// Follows the same pattern as IsRightAngle, with half-turn targets in each unit.
    /// </summary>
    public bool IsStraightAngle() {
        switch (this.GetUnit()) {
        case Angle.Unit.Degree:
            return this.EqualsNumber(180);
        case Angle.Unit.Gradian:
            return this.EqualsNumber(200);
        case Angle.Unit.Turn:
            return this.EqualsNumber(0.5f);
        case Angle.Unit.Radian:
            return this.EqualsNumber(3.1415927f);
        default:
            return false;
        }
    }
    public bool IsThreeQuarterTurn() {
        switch (this.GetUnit()) {
        case Angle.Unit.Degree:
            return this.EqualsNumber(270);
        case Angle.Unit.Gradian:
            return this.EqualsNumber(300);
        case Angle.Unit.Turn:
            return this.EqualsNumber(0.75f);
        case Angle.Unit.Radian:
            return this.EqualsNumber(4.712389f);
        default:
            return false;
        }
    }
    public bool IsFullTurn() {
        switch (this.GetUnit()) {
        case Angle.Unit.Degree:
            return this.EqualsNumber(360);
        case Angle.Unit.Gradian:
            return this.EqualsNumber(400);
        case Angle.Unit.Turn:
            return this.EqualsNumber(1);
        case Angle.Unit.Radian:
            return this.EqualsNumber(6.2831855f);
        default:
            return false;
        }
    }
    /// <summary>
    /// Any argument that is not an Angle is unequal, including null and other IDefaultValue types.
    /// </summary>
    private static bool AreEqual(Angle left, object right) {
        if (!(right is Angle)) {
            return false;
        }
        Angle other = (Angle)right;
        return AreEqual(left, other);
    }
    /// <summary>
    /// Checks run from cheapest to costliest. First, identical bits are equal. Next, the same unit
    /// with different storage kinds (integer 90 against float 90.0 degrees) is compared by value.
    /// Then two zero-bit values are equal regardless of unit. A default operand that gets past
    /// these checks faces a non-zero value and is unequal, which also keeps ConvertTo away from
    /// Unitless. Finally, right is converted into left's unit: 0.5 turn against 180 degrees becomes
    /// 0.5 * 360 / 1 = 180 and compares close.
    /// </summary>
    private static bool AreEqual(Angle left, Angle right) {
        if (left.flags == right.flags && left.intValue == right.intValue) {
            return true;
        }
        if (left.GetUnit() == right.GetUnit() && left.IsInteger() != right.IsInteger()) {
            return MathHelper.AreClose(left.GetNumber(), right.GetNumber());
        }
        if (left.IsZeroInteger() && right.IsZeroInteger()) {
            return true;
        }
        if (left.IsDefault || right.IsDefault) {
            return false;
        }
        Angle converted = right.ConvertTo(left.GetUnit());
        return MathHelper.AreClose(left.GetNumber(), converted.GetNumber());
    }
    public static bool operator ==(Angle left, Angle right) {
        return AreEqual(left, right);
    }
    public static bool operator !=(Angle left, Angle right) {
        return !AreEqual(left, right);
    }
    public bool Equals(Angle other) {
        return AreEqual(this, other);
    }
    public bool Equals(IDefaultValue other) {
        return AreEqual(this, (object)other);
    }
    public override bool Equals(object obj) {
        return AreEqual(this, obj);
    }
    /// <summary>
    /// Equal values can differ in unit and bits, so a hash built from the fields would break the
    /// Equals/GetHashCode contract. A constant hash keeps the contract, at the cost of putting
    /// every Angle in one hash bucket.
    /// </summary>
    public override int GetHashCode() {
        return 0;
    }
    /// <summary>
    /// FromInt, FromFloat and FromSource all reject Unitless and undefined units, so none of them
    /// can create a unitless value.
    /// </summary>
    public static Angle FromInt(int value, Angle.Unit unit) {
        if (unit == Angle.Unit.Unitless) {
            throw new System.ArgumentOutOfRangeException(StringResolver.Resolve(-1069059026), unit, StringResolver.Resolve(-1069058970));
        }
        if (!System.Enum.IsDefined(typeof(Angle.Unit), unit)) {
            throw new System.ComponentModel.InvalidEnumArgumentException(StringResolver.Resolve(-1069058935), (int)unit, unit.GetType());
        }
        return new Angle(unit, value);
    }
    public static Angle FromFloat(float value, Angle.Unit unit) {
        if (unit == Angle.Unit.Unitless) {
            throw new System.ArgumentOutOfRangeException(StringResolver.Resolve(-1069059013), unit, StringResolver.Resolve(-1069058970));
        }
        if (!System.Enum.IsDefined(typeof(Angle.Unit), unit)) {
            throw new System.ComponentModel.InvalidEnumArgumentException(StringResolver.Resolve(-1069058935), (int)unit, unit.GetType());
        }
        // NaN and the infinities are refused before anything is stored.
        if (float.IsNaN(value) || float.IsInfinity(value)) {
            throw new System.ArgumentOutOfRangeException(StringResolver.Resolve(-1069059024), value, StringResolver.Resolve(-1069058099));
        }
        // Values within the MathHelper.IsZero tolerance collapse to integer zero, so every zero
        // shares the bit pattern that IsZeroInteger and AreEqual rely on.
        if (MathHelper.IsZero(value)) {
            return new Angle(unit, 0);
        }
        return new Angle(unit, value);
    }
    public static Angle FromSource(NumericValue value, Angle.Unit unit) {
        if (unit == Angle.Unit.Unitless) {
            throw new System.ArgumentOutOfRangeException(StringResolver.Resolve(-1069058061), unit, StringResolver.Resolve(-1069058970));
        }
        if (!System.Enum.IsDefined(typeof(Angle.Unit), unit)) {
            throw new System.ComponentModel.InvalidEnumArgumentException(StringResolver.Resolve(-1069058935), (int)unit, unit.GetType());
        }
        // Zero takes integer storage here too; kind 0 is stored through AsInt and any other kind
        // through AsFloat.
        if (value.IsZeroValue()) {
            return new Angle(unit, 0);
        }
        if (value.GetKind() == 0) {
            return new Angle(unit, value.AsInt());
        }
        return new Angle(unit, value.AsFloat());
    }
    /// <summary>
    /// Accepts the resolved keyword or a bare zero as Zero; otherwise it needs a number followed by
    /// a recognized unit suffix. Every failure sets result to Zero. Bare non-zero numbers are
    /// rejected because they carry no unit.
    /// </summary>
    public static bool TryParse(string text, out Angle result) {
        if (StringHelpers.IsBlank(text)) {
            result = Zero;
            return false;
        }
        string normalized = text.Trim().ToLowerInvariant();
        if (normalized == StringResolver.Resolve(-1069058991)) {
            result = Zero;
            return true;
        }
        string numberText;
        int index, lastDigitIndex;
        Angle.Unit unit;
        int fractionIndex, pointIndex;
        string suffix;
        bool hasFraction;
        int plainInteger;
        // For example, 0 and -0 succeed as Zero, while 45 parses as a number but fails.
        if (int.TryParse(normalized, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out plainInteger)) {
            result = Zero;
            if (plainInteger == 0) {
                return true;
            }
            return false;
        }
        float plainFloat;
        if (float.TryParse(normalized, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out plainFloat)) {
            result = Zero;
            if (MathHelper.IsZero(plainFloat)) {
                return true;
            }
            return false;
        }
        // Scans backwards for the last digit; everything after it is taken as the unit suffix, and
        // everything up to it as the number.
        lastDigitIndex = -1;
        for (index = normalized.Length - 1; index >= 0; index--) {
            if (char.IsDigit(normalized[index])) {
                lastDigitIndex = index;
                break;
            }
        }
        if (lastDigitIndex < 0) {
            result = Zero;
            return false;
        }
        suffix = normalized.Substring(lastDigitIndex + 1);
        // A suffix that begins with this resolved string is refused before any unit lookup.
        if (suffix.StartsWith(StringResolver.Resolve(-1069069169), System.StringComparison.Ordinal)) {
            result = Zero;
            return false;
        }
        unit = ParseUnit(suffix);
        if (unit == Angle.Unit.Unitless) {
            result = Zero;
            return false;
        }
        numberText = normalized.Substring(0, lastDigitIndex + 1);
        int integerValue;
        // Whole numbers keep integer storage. For 45 followed by the degree suffix, numberText is
        // 45 and the result is integer 45 in degrees.
        if (int.TryParse(numberText, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out integerValue)) {
            result = new Angle(unit, integerValue);
            return true;
        }
        // A decimal point followed only by zeros, as in 90.00, still yields integer 90 when the
        // part before the point parses as an int.
        pointIndex = numberText.LastIndexOf('.');
        int wholeValue;
        if (pointIndex >= 0) {
            hasFraction = false;
            for (fractionIndex = pointIndex + 1; fractionIndex < numberText.Length; fractionIndex++) {
                if (numberText[fractionIndex] != '0') {
                    hasFraction = true;
                    break;
                }
            }
            if (!hasFraction && int.TryParse(numberText.Substring(0, pointIndex), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out wholeValue)) {
                result = new Angle(unit, wholeValue);
                return true;
            }
        }
        float floatValue;
        // NumberStyles.Float also allows an exponent. Any infinite result is refused, and
        // FromFloat collapses near-zero results to integer zero.
        if (float.TryParse(numberText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out floatValue) && !float.IsInfinity(floatValue)) {
            result = FromFloat(floatValue, unit);
            return true;
        }
        result = Zero;
        return false;
    }
    /// <summary>
    /// Values must stay below 128 because they share the flag byte with the float bit.
    /// </summary>
    internal enum Unit : byte {
        Unitless = 0,
        Degree = 1,
        Gradian = 2,
        Radian = 3,
        Turn = 4,
    }
}
