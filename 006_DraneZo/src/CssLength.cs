/*
 * Wraps an integer together with a numeric type code and renders it as CSS text. The number is
 * that integer plus a suffix picked by the type code. The numeric getters ignore the unit they are
 * asked for and return the stored integer. Equality needs the same CSSValueType and the same
 * integer.
 */
using System;

/// <summary>Represents an integer value in CSS.</summary>
internal sealed class CssLength : NotSupportedWriter
{
    #region Constructors
    internal CssLength(int value, ushort numberType)
        : base(numberType)
    {
        _value = value;
        // Kept here as well as passed to the base, because CSSText uses it to index UnitSuffixes.
        _numberType = numberType;
    }
    #endregion

    #region Methods (3) 

    // Public Methods (2) 

    public static CssLength Create(int value, ushort numberType)
    {
        return new CssLength(value, numberType);
    }

    /// <summary>
    /// The requested unit is ignored, so a stored 12 always comes back as 12f.
    /// </summary>
    public override float GetFloatValue(ushort unitType)
    {
        return (float) _value;
    }

    // Protected Methods (1) 

    protected override bool IsEqualTo(CssValue3 otherCSSValue)
    {
        // Anything that is not a CssLength, null included, is unequal.
        if (otherCSSValue is not CssLength otherValue)
        {
            return false;
        }

        if ((object) this == otherValue)
        {
            return true;
        }

        // _numberType is not compared directly, only the base CSSValueType and the integer.
        return (base.CSSValueType.Equals(otherValue.CSSValueType) && _value.Equals(otherValue._value));
    }
    #endregion


    #region Properties (1) 

    // Public Properties (1) 

    /// <summary>Gets the CSS text.</summary>
    public override string CSSText
    {
        get
        {
            // The suffix index is _numberType - 1, so type 1 takes the empty first entry and 5
            // renders as "5". Type 0 or any type above 34 throws IndexOutOfRangeException.
            return _value.ToString(StyleEngine.eiou) + UnitSuffixes[_numberType - 1];
        }
        set
        {
            // CSSText is read-only here, so the setter only calls ThrowHelper.ThrowError15.
            ThrowHelper.ThrowError15();
        }
    }

    /// <summary>
    /// unitType is ignored.
    /// </summary>
    public override int GetIntValue(ushort unitType)
    {
        return _value;
    }

    #endregion Properties

    #region Fields (3) 

    /// <summary>
    /// Holds 34 entries, indexed by type code minus one. Each empty entry leaves the number without
    /// a suffix.
    /// </summary>
    protected static readonly string[] UnitSuffixes = { string.Empty, StringDecoder2.GetString(1580711229), StringDecoder2.GetString(1580722358), StringDecoder2.GetString(1580723017), StringDecoder2.GetString(1580723008), StringDecoder2.GetString(1580723026), StringDecoder2.GetString(1580723045), StringDecoder2.GetString(1580723035), StringDecoder2.GetString(1580709982), StringDecoder2.GetString(1580723068), StringDecoder2.GetString(1580381897), StringDecoder2.GetString(1580381891), StringDecoder2.GetString(1580381909), StringDecoder2.GetString(1580631816), StringDecoder2.GetString(1580565707), StringDecoder2.GetString(1580381934), StringDecoder2.GetString(1580381921), string.Empty, StringDecoder2.GetString(1580381947), StringDecoder2.GetString(1580605910), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, StringDecoder2.GetString(1580381737), StringDecoder2.GetString(1580381731), StringDecoder2.GetString(1580381748), StringDecoder2.GetString(1580381837), StringDecoder2.GetString(1580381828), StringDecoder2.GetString(1580381855), StringDecoder2.GetString(1580381840) };

    private int _value;
    private ushort _numberType;
    #endregion Fields
}
