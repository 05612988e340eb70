/*
 * Maps each BinaryOperator value to its display text by passing a fixed integer key to
 * StringDecoder2.GetString, as the description hook inherited from EnumDescriptionProvider. Values
 * with no case end in an ArgumentException.
 */
using System;
using System.Text;

internal sealed class OperatorNameResolver : EnumDescriptionProvider
{
	/// <summary>
	/// The boxed value is unboxed to BinaryOperator before any lookup, so a null argument fails at
	/// that cast with a NullReferenceException.
	/// </summary>
	public override string GetDescription(Enum value)
	{
		switch ((BinaryOperator)value) {
			// Each case returns at once with its own key. A member added to BinaryOperator without
			// a matching case here falls through to the exception below.
			case BinaryOperator.And: return StringDecoder2.GetString(1580838411);
			case BinaryOperator.Or: return StringDecoder2.GetString(1580838429);
			case BinaryOperator.NotEqual: return StringDecoder2.GetString(1580838420);
			case BinaryOperator.LesserOrEqual: return StringDecoder2.GetString(1580838437);
			case BinaryOperator.GreaterOrEqual: return StringDecoder2.GetString(1580838449);
			case BinaryOperator.Lesser: return StringDecoder2.GetString(1580838620);
			case BinaryOperator.Greater: return StringDecoder2.GetString(1580838611);
			case BinaryOperator.Equal: return StringDecoder2.GetString(1580838625);
			case BinaryOperator.Minus: return StringDecoder2.GetString(1580838645);
			case BinaryOperator.Plus: return StringDecoder2.GetString(1580838537);
			case BinaryOperator.Modulo: return StringDecoder2.GetString(1580838530);
			case BinaryOperator.Div: return StringDecoder2.GetString(1580727711);
			case BinaryOperator.Times: return StringDecoder2.GetString(1580224417);
			case BinaryOperator.Pow: return StringDecoder2.GetString(1580838545);
			case BinaryOperator.BitwiseAnd: return StringDecoder2.GetString(1580838571);
			case BinaryOperator.BitwiseOr: return StringDecoder2.GetString(1580838586);
			case BinaryOperator.BitwiseXOr: return StringDecoder2.GetString(1580837194);
			case BinaryOperator.Same: return StringDecoder2.GetString(1580837205);
			case BinaryOperator.NotSame: return StringDecoder2.GetString(1580837230);
			case BinaryOperator.LeftShift: return StringDecoder2.GetString(1580837244);
			case BinaryOperator.RightShift: return StringDecoder2.GetString(1580837132);
			case BinaryOperator.UnsignedRightShift: return StringDecoder2.GetString(1580837151);
			case BinaryOperator.InstanceOf: return StringDecoder2.GetString(1580837158);
			case BinaryOperator.In: return StringDecoder2.GetString(1580837169);
			// Unknown is mapped like any other operator, so it yields text instead of throwing.
			case BinaryOperator.Unknown: return StringDecoder2.GetString(1580339314);
			default: break;
		}
		
		// This is reached only from the default branch, for example by an integer cast to
		// BinaryOperator that names no listed member.
		throw new ArgumentException();
	}
}
