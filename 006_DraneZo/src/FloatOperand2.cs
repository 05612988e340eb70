/// <summary>
/// A REAL32-tagged operand with three constructors. One sets only the link and leaves FloatValue at
/// 0, one sets only the value and leaves the link unset, and one sets both. The accessors read and
/// write the public field.
/// </summary>
internal sealed class FloatOperand2 : NodeBinding2
{
	internal float FloatValue;

	public FloatOperand2(PclParameter A_0)
		: base(AttributeType.REAL32)
	{
		link = A_0;
	}

	public FloatOperand2(float A_0)
		: base(AttributeType.REAL32)
	{
		FloatValue = A_0;
	}

	public FloatOperand2(PclParameter A_0, float A_1)
		: base(AttributeType.REAL32)
	{
		link = A_0;
		FloatValue = A_1;
	}

	public float GetFloatValue()
	{
		return FloatValue;
	}

	public void SetFloatValue(float A_0)
	{
		FloatValue = A_0;
	}
}
