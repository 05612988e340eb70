/// <summary>
/// Wraps a BigIntValues number in an ArrayObject built with the Int64 script type and Object kind.
/// Through IPairHolder it reports BigInt as the first element and the stored number as the second.
/// The number is set only in the constructor.
/// </summary>
sealed class BigIntLiteral : ArrayObject, IPairHolder
{
    #region implementation

    JsValueType IPairHolder.GetFirst()
    {
        return JsValueType.BigInt;
    }

    ScriptValue2 IPairHolder.GetSecond()
    {
        return GetValue();
    }

    #endregion implementation

    #region ctor

    public BigIntLiteral(Context6 typeSystem, BigIntValues value) : base(typeSystem, ScriptValueType.Int64, ValueKind4.Object) { SetValue(value); }

    #endregion ctor

    #region accessors

    BigIntValues _number;

    internal BigIntValues GetValue() { return _number; }

    void SetValue(BigIntValues value) { _number = value; }

    #endregion accessors
}
