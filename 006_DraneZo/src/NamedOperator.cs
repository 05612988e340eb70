/*
 * Models an operator made of a name and a dictionary of operands, set either by the constructor or
 * from a parsed operand list. In binary form it writes the name and then the dictionary. As text
 * it writes the name, the formatted dictionary and the name again. Executing it on a page renderer
 * does nothing.
 */
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Operators;

internal sealed partial class NamedOperator : OperatorBase
{
	public NamedOperator(string tag, Dictionary<string, PdfValue> properties) : this()
	{
		this.SetOperatorName(tag);
		this.SetOperands(properties);
	}

	public string GetOperatorName()
	{
		return this.operatorName;
	}

	private void SetOperatorName(string value)
	{
		this.operatorName = value;
	}

	public Dictionary<string, PdfValue> GetOperands()
	{
		return this.operands;
	}

	private void SetOperands(Dictionary<string, PdfValue> value)
	{
		this.operands = value;
	}

	protected override void ExecuteCore(PageRenderer2 renderer)
	{
	}

	public override Operator GetOperator(int index)
	{
		return new DP(index, this);
	}

	public override void SetOperators(IList<PdfValue> values)
	{
		// Reads at most two values, the first as the name and the second as the dictionary; when
		// fewer values are given, the missing parts keep their previous state.
		if (values.Count > 0)
		{
			this.SetOperatorName(values[0].GetString());
		}
		if (values.Count > 1)
		{
			this.SetOperands(values[1].GetDictionary());
		}
	}

	protected override void WriteOperands(IByteWriter writer)
	{
		this.WriteName(writer, this.GetOperatorName());
		this.WriteDictionary(writer, this.GetOperands());
	}

	public override void AppendTo(StringBuilder builder)
	{
		builder.Append(this.GetOperatorName()).Append(' ');
		builder.Append(OperatorBase.FormatObject(NodeConversion.ToNode(new PdfValue(this.GetOperands()), this.GetHandler()))).Append(' ');
		builder.Append(this.GetOperatorName());
	}

	private string operatorName;

	private Dictionary<string, PdfValue> operands;
}
