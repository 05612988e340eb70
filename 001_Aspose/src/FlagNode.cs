/// <summary>
/// Formula value of kind Flag carrying one bool, Enabled, which is returned as the shared boxed
/// true or false and also reported by IsError. CopyFlagsFrom and IsEqualTo take the other value's
/// IsError result as its flag.
/// </summary>
internal sealed class FlagNode : FormulaValue3
{
	internal FlagNode(bool enabled)
	{
		this.Enabled = enabled;
	}

	internal override object GetObjectValue(bool boxed)
	{
		if (!this.Enabled)
		{
			return WorkbookConstants.BoxedFalse;
		}
		return WorkbookConstants.BoxedTrue;
	}

	internal override ValueKind7 GetKind()
	{
		return ValueKind7.Flag;
	}

	internal override bool IsError()
	{
		return this.Enabled;
	}

	internal override void CopyFlagsFrom(FormulaValue3 source)
	{
		base.CopyFlagsFrom(source);
		this.Enabled = source.IsError();
	}

	internal override bool IsEqualTo(FormulaValue3 other)
	{
		return base.IsEqualTo(other) && this.Enabled == other.IsError();
	}

	internal bool Enabled;
}
