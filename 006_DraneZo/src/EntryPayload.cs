/// <summary>
/// Stack operation taking one text segment operand. WriteState peeks the top segment without
/// popping it and pushes a named key built from its string and enabled flag, then reports success.
/// </summary>
[System.Serializable]
internal sealed class EntryPayload : CommandBase6
{
	private bool initialized;

	public EntryPayload()
	{
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	}

	public override string GetTypeName()
	{
		return StringTable5.Lookup(-845030243);
	}

	private void InitializeOperandTypes()
	{
		OperandTypes = new System.Type[1]
		{
			typeof(TextSegment6)
		};
	}

	public override bool WriteState(EvalStack stack)
	{
		TextSegment6 segment = stack.PeekAsArrayRef();
		stack.Push((DocumentItem)new NamedKey(segment.GetString(), segment.IsEnabled()));
		return true;
	}
}
