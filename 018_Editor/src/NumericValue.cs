using System;
using System.Globalization;

/// <summary>
/// Represents a numeric value (integer or floating-point) with a unit and a sign state.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 4, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
internal partial struct NumericValue {

    internal enum SignKind : byte {
        Unspecified = 0, //The value isn't designated
        Absent = 1, //No value present
        Plus = 2,
        Minus = 3
    }

    /// <summary>
    /// Kind and sign each take one byte; the payload starts at offset 4 and the unit at offset 8.
    /// </summary>
    [System.Runtime.InteropServices.FieldOffset(0)]
    readonly NumericKind _kind;

    [System.Runtime.InteropServices.FieldOffset(1)]
    readonly SignKind _sign;

    /// <summary>
    /// _int and _float share offset 4, so only the field that _kind names holds a meaningful value.
    /// </summary>
    [System.Runtime.InteropServices.FieldOffset(4)]
    readonly int _int;

    [System.Runtime.InteropServices.FieldOffset(4)]
    readonly float _float;

    [System.Runtime.InteropServices.FieldOffset(8)]
    readonly TextSpan _unit;

    NumericValue(int value, TextSpan unit, SignKind sign) {
        _kind = NumericKind.Integer;
        _sign = sign;
        // Both overlapping fields are assigned so that every field is definitely assigned; the
        // later assignment wins.
        _float = default(float);
        _int = value;
        _unit = unit;
    }

    NumericValue(float value, TextSpan unit, SignKind sign) {
        _kind = NumericKind.Float;
        _sign = sign;
        _int = default(int);
        _float = value;
        _unit = unit;
    }

    public static readonly NumericValue Zero = new NumericValue(0, null, SignKind.Unspecified);

    public bool IsZero() {
        // Stricter than IsZeroValue: it requires an integer kind and no unit, so 0.0 or 0 with a
        // unit are not zero here.
        return _kind == NumericKind.Integer && _int == 0 && _unit == null;
    }

    public NumericKind GetKind() {
        return _kind;
    }

    public SignKind GetSign() {
        return _sign;
    }

    public TextSpan GetUnit() {
        return _unit;
    }

    public bool IsZeroValue() {
        if (GetKind() == NumericKind.Integer)
            return _int == 0;

        // Float zero is tested through MathHelper rather than with ==.
        return MathHelper.IsZero(_float);
    }

    /// <summary>
    /// Gets the integer version of the value.
    /// </summary>
    /// <exception cref="System.InvalidOperationException">The value contains no integer value.</exception>
    public int AsInt() {
        if (_kind == NumericKind.Integer)
            return _int;

        throw new InvalidOperationException(StringResolver.bsm(-1069062967));
    }

    /// <summary>
    /// Gets the floating-point version of the value.
    /// </summary>
    /// <exception cref="System.InvalidOperationException">The value contains no floating-point value.</exception>
    public float AsFloat() {
        if (_kind == NumericKind.Float)
            return _float;

        throw new InvalidOperationException(StringResolver.bsm(-1069062917));
    }

    /// <summary>
    /// Gets the floating-point copy of the value.
    /// </summary>
    public float Value() {
        if (_kind == NumericKind.Float)
            return _float;

        // An integer widens to float here, so values above 2^24 in size can lose precision.
        return _int;
    }

    /// <summary>
    /// Serializes the value to a string.
    /// </summary>
    /// <returns>A serialized string of the value.</returns>
    public override String ToString() {
        // Floats are formatted with the invariant culture, so the decimal point never becomes a
        // comma.
        if (_kind == NumericKind.Float)
            return _float.ToString(CultureInfo.InvariantCulture);
        else
            return _int.ToString();
    }

    private string CssValue {
        get {
            if (_kind == NumericKind.Float)
                return _float.ToString(StringResolver.bsm(-1069063019)) + StringResolver.bsm(-1069062995);
            else
                return _int.ToString(StringResolver.bsm(-1069076990)) + StringResolver.bsm(-1069063004);
        }
    }

    /// <summary>
    /// Constructs a new <see cref="NumericValue"/> instance with an integer as base value.
    /// </summary>
    /// <param name="value">The value as an integer.</param>
    /// <param name="unit">The unit the value is represented at.</param>
    /// <param name="sign">The sign state for this value.</param>
    /// <returns>A new <see cref="NumericValue"/> instance.</returns>
    public static NumericValue Create(int value, TextSpan unit, SignKind sign) {
        return new NumericValue(value, unit, sign);
    }

    /// <summary>
    /// Constructs a new <see cref="NumericValue"/> instance with a floating-point as base value.
    /// </summary>
    /// <param name="value">The value as a floating-point.</param>
    /// <param name="unit">The unit the value is represented at.</param>
    /// <param name="sign">The sign state for this value.</param>
    /// <returns>A new <see cref="NumericValue"/> instance.</returns>
    public static NumericValue CreateFloat(float value, TextSpan unit, SignKind sign) {
        return new NumericValue(value, unit, sign);
    }
}
