/// <summary>
/// Stack operation that reads an integer count from the top of the stack without popping it and
/// resizes the glyph arrays of one glyph in the shared template to that count.
/// </summary>
[System.Serializable]
internal sealed class ScriptRunner : BinaryRecord6
{
	private bool initialized;

	public ScriptRunner()
	{
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	}

	private void InitializeOperandTypes()
	{
		OperandTypes = new System.Type[1]
		{
			typeof(ActionTypeBase)
		};
	}

	public override string GetTypeName()
	{
		return StringTable5.Lookup(-845034615);
	}

	public override bool WriteState(EvalStack stack)
	{
		int count = stack.PeekAsIntValue().GetValue();
		GlyphInfo3 glyph = BinaryRecord6.Template.Glyphs[BinaryRecord6.BaseOffset];
		// Each array is replaced with new zeroed storage, discarding earlier contents; a negative
		// count throws OverflowException.
		glyph.Indices = new int[count];
		glyph.Advances = new int[count];
		glyph.XOffsets = new int[count];
		glyph.YOffsets = new int[count];
		glyph.Attributes = new object[count];
		return true;
	}
}
