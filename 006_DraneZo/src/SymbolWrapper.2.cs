/*
 * Wraps a value as a symbol-kind value with identity semantics: equality compares instances, and
 * the hash comes from RuntimeHelpers.GetHashCode, so two wrappers of the same inner value are
 * unequal.
 */
using System.Runtime.CompilerServices;
internal sealed class SymbolWrapper : Value2, global::System.IEquatable<SymbolWrapper>
{
	internal readonly Value2 inner;

	internal SymbolWrapper(Value2 value)
		: base(JsValueKind.Symbol)
	{
		inner = value;
	}

	public override object GetValue()
	{
		return inner;
	}

	public override string ToString()
	{
		// An undefined inner value prints as nothing between the two delimiters.
		return StringTable5.Lookup(-843803459) + (BigIntegerHelper.IsUndefined(inner) ? string.Empty : BigIntegerHelper.ToDisplayString(inner)) + StringTable5.Lookup(-844758521);
	}

	public override bool Equals(object other)
	{
		return Equals(other as SymbolWrapper);
	}

	public override bool Equals(Value2 other)
	{
		return Equals(other as SymbolWrapper);
	}

	public bool Equals(SymbolWrapper other)
	{
		return this == other;
	}

	public override int GetHashCode()
	{
		return RuntimeHelpers.GetHashCode(this);
	}
}
