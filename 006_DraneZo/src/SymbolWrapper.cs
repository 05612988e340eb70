/*
 * A script value of symbol type that keeps a reference to another script value. ToString puts the
 * wrapped value's text between two fixed strings, or nothing when that value is null or undefined.
 * Equality compares the wrappers with ==, not the values they wrap. The hash is the identity hash
 * from RuntimeHelpers, ignoring any GetHashCode override on the class.
 */
using System;

/// <summary>
/// Wraps a script value as a symbol.
/// </summary>
internal sealed class SymbolWrapper : ScriptValue2, IEquatable<SymbolWrapper>
{
    internal readonly ScriptValue2 inner;

    // Just keeps reference to the wrapped value
    internal SymbolWrapper(ScriptValue2 inner) : base(JsValueType.Symbol)
    {
        this.inner = inner;
    }

    public override object GetInner() => this.inner;

    public override string ToString()
    {
        string innerStr = BigNumberHelper.IsNullOrUndefined(this.inner) ? string.Empty : BigNumberHelper.ToText(this.inner);
        return StringDecoder2.GetString(1579490968) + innerStr + StringDecoder2.GetString(1580704161);
    }

    public override bool Equals(object obj)
    {
        return this.Equals(obj as SymbolWrapper);
    }

    public override bool Equals(ScriptValue2 other)
    {
        return this.Equals(other as SymbolWrapper);
    }

    public bool Equals(SymbolWrapper other)
    {
        return this == other;
    }

    public override int GetHashCode()
    {
        return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    }

}
