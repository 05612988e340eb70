/*
 * Carries a script number either as a double (kind Number) or as a BigInteger (kind BigInt), and
 * the implicit conversion used decides which. Double and integer types up to 32 bits become
 * Number, while long, ulong and BigInteger become BigInt; the other field stays zero. ToNumber
 * turns the value into a script object of the matching kind, and Deconstruct exposes all three
 * fields. Most IConvertible members read one of the two fields directly, while the boolean, char,
 * date, string and type-code members call ThrowHelper.fbwn.
 */
using System;
using System.Numerics;

/// <summary>
/// Auto layout lets the runtime reorder the three fields, so the struct has no fixed memory layout
/// for interop.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
struct NumericValue : System.IConvertible
{
    private ScriptValueKind kind;
    private double real;
    private System.Numerics.BigInteger integer;

    #region Constructors

    public NumericValue(ScriptValueKind valueKind, double realValue, BigInteger integerValue)
    {
        SetKind(valueKind);
        SetReal(realValue);
        SetInteger(integerValue);
    }

    /// <summary>
    /// A double maps to Number with the integer field zero; the byte, int, ushort, short and uint
    /// overloads do the same after widening to double.
    /// </summary>
    public static implicit operator NumericValue(double value) => new NumericValue(ScriptValueKind.Number, value, new BigInteger());

    public static implicit operator NumericValue(byte value) => new NumericValue(ScriptValueKind.Number, value, new BigInteger());

    public static implicit operator NumericValue(int value) => new NumericValue(ScriptValueKind.Number, value, new BigInteger());

    public static implicit operator NumericValue(ushort value) => new NumericValue(ScriptValueKind.Number, value, new BigInteger());

    public static implicit operator NumericValue(short value) => new NumericValue(ScriptValueKind.Number, value, new BigInteger());

    public static implicit operator NumericValue(uint value) => new NumericValue(ScriptValueKind.Number, value, new BigInteger());

    /// <summary>
    /// 64-bit and BigInteger inputs keep full precision in the integer field; for example
    /// (NumericValue)5L gives kind BigInt, integer 5, real 0.
    /// </summary>
    public static implicit operator NumericValue(BigInteger value) => new NumericValue(ScriptValueKind.BigInt, 0, value);

    public static implicit operator NumericValue(ulong value) => new NumericValue(ScriptValueKind.BigInt, 0, value);

    public static implicit operator NumericValue(long value) => new NumericValue(ScriptValueKind.BigInt, 0, value);

    #endregion
    
    #region Properties

    internal ScriptValueKind GetKind() => this.kind;

    private void SetKind(ScriptValueKind value) => kind = value;

    internal double GetReal() => this.real;

    private void SetReal(double value) => real = value;

    internal BigInteger GetInteger() => this.integer;

    private void SetInteger(BigInteger value) => integer = value;

    #endregion

    #region Methods

    /// <summary>
    /// Any kind other than Number is routed to IntegerNumber.glii.
    /// </summary>
    public IScriptObject ToNumber()
    {
        if(GetKind() == ScriptValueKind.Number) return FloatNumber.ator(GetReal());
        else return IntegerNumber.glii(GetInteger());
    }

    public TypeCode GetTypeCode()
    {
        // The return after this call is only reached if ThrowHelper.fbwn returns.
        ThrowHelper.fbwn(null);
        return TypeCode.Empty;
    }

    public bool ToBoolean(IFormatProvider provider)
    {
        ThrowHelper.fbwn(null);
        return false;
    }

    public char ToChar(IFormatProvider provider)
    {
        ThrowHelper.fbwn(null);
        return '\0';
    }

    /// <summary>
    /// Casts from the real field truncate toward zero, so 3.7 becomes 3.
    /// </summary>
    public sbyte ToSByte(IFormatProvider provider) => (sbyte) GetReal();

    public byte ToByte(IFormatProvider provider) => (byte) GetReal();

    public short ToInt16(IFormatProvider provider) => (short) GetReal();

    public ushort ToUInt16(IFormatProvider provider) => (ushort) GetReal();

    public int ToInt32(IFormatProvider provider) => (int) GetReal();

    public uint ToUInt32(IFormatProvider provider) => (uint) GetReal();

    /// <summary>
    /// Reads the integer field, so a Number-kind value such as 3.7 yields 0; the BigInteger cast
    /// throws OverflowException when the value does not fit in 64 bits.
    /// </summary>
    public long ToInt64(IFormatProvider provider) => (long) GetInteger();

    public ulong ToUInt64(IFormatProvider provider) => (ulong) GetInteger();

    public float ToSingle(IFormatProvider provider) => (float) GetReal();
    
    public double ToDouble(IFormatProvider provider) => GetReal();

    /// <summary>
    /// The decimal cast throws OverflowException for NaN, infinity or doubles outside decimal
    /// range.
    /// </summary>
    public decimal ToDecimal(IFormatProvider provider) => (decimal) GetReal();

    public DateTime ToDateTime(IFormatProvider provider)
    {
        ThrowHelper.fbwn(null);
        return default(DateTime);
    }

    public string ToString(IFormatProvider provider)
    {
        ThrowHelper.fbwn(null);
        return string.Empty;
    }

    public object ToType(Type conversionType, IFormatProvider provider)
    {
        // Only a BigInt value asked for as BigInteger converts; every other request goes to
        // ThrowHelper.fbwn.
        if(conversionType == typeof(BigInteger) && GetKind() == ScriptValueKind.BigInt) return GetInteger();
        ThrowHelper.fbwn(null);
        return null;
    }

    /// <summary>
    /// Allows positional deconstruction such as var (kind, real, integer) = value.
    /// </summary>
    public void Deconstruct(out ScriptValueKind valueKind, out double realValue, out BigInteger integerValue)
    {
        valueKind = GetKind();
        realValue = GetReal();
        integerValue = GetInteger();
    }

    #endregion
}
