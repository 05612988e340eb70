/*
 * A number value node that wraps a DoubleNumber, with helpers that tell negative zero from
 * positive zero by bit pattern.
 */
using System;

internal class NumericLiteral : ArgumentNode, IDocumentContainer2
{
	private DoubleNumber value;

	protected NumericLiteral(ExecutionContext context, JsValueFlags flags)
		: base(context, BuiltinType.Number, flags)
	{
		SetValue(DoubleNumber.Zero);
	}

	public NumericLiteral(ExecutionContext context, DoubleNumber number)
		: base(context, BuiltinType.Number, JsValueFlags.Object)
	{
		SetValue(number);
	}

	JsValueKind IDocumentContainer2.GetMetadata() => JsValueKind.Number;

	Value2 IDocumentContainer2.GetStructure() => GetValueType();

	internal DoubleNumber GetValueType() => value;

	private void SetValue(DoubleNumber number) => value = number;

	/// <summary>
	/// -0.0 and 0.0 compare equal with ==, so the sign of zero shows only in the raw bits.
	/// </summary>
	private static readonly long NegativeZeroBits =
		BitConverter.DoubleToInt64Bits(-0d);

	public static bool IsNegativeZero(double number)
	{
		// NaN and every non-zero value fail this test, so both helpers return false for them.
		if (number == 0)
		{
			return BitConverter.DoubleToInt64Bits(number) == NegativeZeroBits;
		}

		return false;
	}

	public static bool IsPositiveZero(double number)
	{
		if (number == 0)
		{
			return BitConverter.DoubleToInt64Bits(number) != NegativeZeroBits;
		}

		return false;
	}
}
