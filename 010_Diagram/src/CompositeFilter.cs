/*
 * Combines two selectors into one test using AND, OR or XOR. IsMatch always evaluates the left
 * operand first. For AND and OR, the right operand is evaluated only when it can still change the
 * result. Assigning the right operand also keeps the operator consistent: a null value resets it
 * to NONE, and a non-null value turns NONE into AND.
 */
using System;
using System.Text;

internal sealed class CompositeFilter : SelectorBase
{
	internal LogicOperator Operator;

	internal SelectorBase LeftOperand;

	private SelectorBase rightOperand;

	public CompositeFilter()
	{
	}

	internal SelectorBase RightOperand()
	{
		return this.rightOperand;
	}

	/// <summary>
	/// Setting a right operand without choosing an operator yields an AND filter. Clearing it
	/// yields NONE, so a later IsMatch on text throws.
	/// </summary>
	internal void RightOperand(SelectorBase value)
	{
		this.rightOperand = value;
		if (value == null)
		{
			this.Operator = LogicOperator.NONE;
			return;
		}
		if (this.Operator == LogicOperator.NONE)
		{
			this.Operator = LogicOperator.AND;
		}
	}

	/// <summary>
	/// LeftOperand must be set. For AND, a false left result returns false without touching the
	/// right operand.
	/// </summary>
	internal override bool IsMatch(string text)
	{
		bool flag = this.LeftOperand.IsMatch(text);
		switch (this.Operator)
		{
		case LogicOperator.AND:
			if (flag)
			{
				flag = this.RightOperand().IsMatch(text);
			}
			break;
		case LogicOperator.OR:
			if (!flag)
			{
				flag = this.RightOperand().IsMatch(text);
			}
			break;
		case LogicOperator.XOR:
			flag ^= this.RightOperand().IsMatch(text);
			break;
		// NONE, or any other value, reaches here, so a filter without a right operand cannot match
		// text.
		default:
			throw new ArgumentException(StringTable.GetString2(-231385670));
		}
		return flag;
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		// Produces "(left OP right)", with a fixed placeholder string for any null operand.
		stringBuilder.Append('(').Append((this.LeftOperand != null) ? this.LeftOperand.ToString() : StringTable.GetString2(-231372777)).Append(' ').Append(this.Operator.ToString()).Append(' ').Append((this.RightOperand() != null) ? this.RightOperand().ToString() : StringTable.GetString2(-231372777)).Append(')');
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Same combination as the text overload, except that an unknown operator returns the left
	/// result instead of throwing.
	/// </summary>
	internal override bool IsMatch(ContentSource source)
	{
		bool flag = this.LeftOperand.IsMatch(source);
		switch (this.Operator)
		{
		case LogicOperator.AND:
			if (flag)
			{
				flag = this.RightOperand().IsMatch(source);
			}
			break;
		case LogicOperator.OR:
			if (!flag)
			{
				flag = this.RightOperand().IsMatch(source);
			}
			break;
		case LogicOperator.XOR:
			flag ^= this.RightOperand().IsMatch(source);
			break;
		}
		return flag;
	}
}
