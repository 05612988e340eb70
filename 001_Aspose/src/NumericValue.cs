/// <summary>
/// Number-kind operand wrapping a double. GetValue and GetNumber return it, and GetErrorCode
/// truncates it toward zero (7.9 gives 7). CopyFrom and IsSameAs use the other operand's GetNumber
/// after the base step.
/// </summary>
internal sealed class NumericValue : Operand2
{
	internal double value;

	internal NumericValue(double value)
	{
		this.value = value;
	}

	internal override object GetValue(bool flag)
	{
		return value;
	}

	internal override ValueKind7 GetKind()
	{
		return ValueKind7.Number;
	}

	internal override double GetNumber()
	{
		return value;
	}

	internal override int GetErrorCode()
	{
		return (int)value;
	}

	internal override void CopyFrom(Operand2 other)
	{
		base.CopyFrom(other);
		value = other.GetNumber();
	}

	internal override bool IsSameAs(Operand2 other)
	{
		if (base.IsSameAs(other))
		{
			return value == other.GetNumber();
		}
		return false;
	}
}
