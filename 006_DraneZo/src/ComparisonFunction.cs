/*
 * Compares the first two operands in a mode chosen by the first operand's label: as strings, as
 * doubles or as truthiness, and stores the comparison's sign as a number result.
 */
using System;

internal sealed class ComparisonFunction : PropertySpec
{
	private IRenderContext3 context = null;
	public ComparisonFunction(IRenderContext3 context) : base(context)
	{
		this.context = context;
	}
	public override Operand Bind(CallInfo call, VariableScope scope, Operand[] operands)
	{
		double number;
		bool flag;
		string label = operands[0].GetLabel();
		if (label == StringDecoder2.GetString(1581139911))
		{
			call.SetResult(context.GetTextContent().CreateNumber(operands[0].ToString().CompareTo(operands[1].ToString())));
			return EmptyValue.Instance;
		}
		if (label == StringDecoder2.GetString(1580387614))
		{
			number = operands[0].AsDouble();
			call.SetResult(context.GetTextContent().CreateNumber(((double)number.CompareTo(operands[1].AsDouble()))));
			return EmptyValue.Instance;
		}
		if (label == StringDecoder2.GetString(1580888184))
		{
			flag = operands[0].IsTruthy();
			// Booleans order false before true, so false compared with true gives -1.
			call.SetResult(context.GetTextContent().CreateNumber(((double)flag.CompareTo(operands[1].IsTruthy()))));
			return EmptyValue.Instance;
		}
		// Labels that match none of the three modes go to the base class.
		return base.Bind(call, scope, operands);
	}
}
