/// <summary>
/// Stack operation that pushes a text segment holding a fixed looked-up string, flagged with the
/// stack's busy state, and reports success.
/// </summary>
[System.Serializable]
internal sealed class NamedValuePayload : TimestampProvider
{
	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844732016);
	}

	public override bool Validate(EvalStack stack)
	{
		string text = StringTable5.Lookup(-844233329);
		stack.Push((DocumentItem)new TextSegment6(text, stack.IsBusy()));
		return true;
	}
}
