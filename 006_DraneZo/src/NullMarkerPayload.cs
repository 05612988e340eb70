/// <summary>
/// Stack operation that pushes the value of TimestampProvider.GetTimestampMillis and reports
/// success.
/// </summary>
[System.Serializable]
internal sealed class NullMarkerPayload : TimestampProvider
{
	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844232037);
	}

	public override bool Validate(EvalStack stack)
	{
		stack.Push(TimestampProvider.GetTimestampMillis());
		return true;
	}
}
