using System;

[Serializable]
internal sealed class ErrorReportingSerializer : TimestampProvider
{
	private bool initialized;

	public override string GetTypeName()
	{
		return StringTable5.Lookup(-845030498);
	}

	public ErrorReportingSerializer()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	private void InitializeTypes()
	{
		coxn = new Type[1] { typeof(BoolValue) };
	}

	/// <summary>
	/// Ignores the operands and always reports an empty-result marker, then returns true.
	/// </summary>
	public override bool Validate(EvalStack stack)
	{
		EmptyResultMarker item = new EmptyResultMarker();
		DocumentItem.ReportError(stack, item);
		return true;
	}
}
