/// <summary>
/// Formula value carrying a 16-bit Code, reported as kind Int16 and returned boxed by
/// GetObjectValue; CopyFlagsFrom and IsEqualTo add the other value's GetInt16Value to the base
/// class's handling.
/// </summary>
internal sealed class ShortValueNode : FormulaValue3
{
	internal short Code;

	internal ShortValueNode(short code)
	{
		this.Code = code;
	}

	internal override object GetObjectValue(bool raw)
	{
		return this.Code;
	}

	internal override ValueKind7 GetKind()
	{
		return ValueKind7.Int16;
	}

	internal override short GetInt16Value()
	{
		return this.Code;
	}

	internal override void CopyFlagsFrom(FormulaValue3 other)
	{
		base.CopyFlagsFrom(other);
		this.Code = other.GetInt16Value();
	}

	internal override bool IsEqualTo(FormulaValue3 other)
	{
		return base.IsEqualTo(other) && this.Code == other.GetInt16Value();
	}
}
