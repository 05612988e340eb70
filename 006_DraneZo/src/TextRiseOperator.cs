/*
 * Stores one real operand, the rise, and handles it in three ways: ExecuteCore passes it to the
 * canvas state's SetLeading, WriteOperands writes it as a real, and AppendTo gives its text form
 * followed by the operator name. SetOperators loads the value from a parsed operand list.
 */
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Operators;

internal sealed partial class TextRiseOperator : OperatorBase
{
	private double rise;

	public TextRiseOperator(double value)
	: this()
	{
		SetRise(value);
	}

	public double GetRise()
	{
		return rise;
	}

	private void SetRise(double value)
	{
		rise = value;
	}

	protected override void ExecuteCore(PageRenderer2 renderer)
	{
		renderer.GetCanvas().__n2084787146c36a112b7ad05b().SetLeading(GetRise());
	}

	public override Operator GetOperator(int index)
	{
		return new SetTextRise(index, this);
	}

	public override void SetOperators(IList<PdfValue> operands)
	{
		// A wrong operand count disables the operator and leaves the stored value unchanged.
		if (operands.Count != 1)
		{
			enabled = false;
			return;
		}
		double value = operands[0].GetDouble();
		SetRise(value);
	}

	protected override void WriteOperands(IByteWriter writer)
	{
		WriteReal(writer, GetRise());
	}

	public override void AppendTo(StringBuilder builder)
	{
		// A rise of 2.5, for example, is written as the formatted real, a space and then the name.
		builder.Append(OperatorBase.FormatReal(GetRise())).Append(' ');
		builder.Append(GetName());
	}
}
