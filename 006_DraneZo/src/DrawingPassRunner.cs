/// <summary>
/// A step that runs only while the stack is active. It looks for a ConfigSection whose default int
/// is 3, taken either from a saved state popped off the session or from the top of the operand
/// stack. It then clears the exec stack and refills it with a fixed run of operations built around
/// the string of that section's used glyph indices. It returns false after queuing that work and
/// true when there is nothing to do.
/// </summary>
internal sealed class DrawingPassRunner : ActionBase2
{
	public override string GetStepName()
	{
		return "stbbf";
	}
	public override bool Apply(EvalStack stack)
	{
		if (!stack.IsActive())
			return true;
		ConfigSection parameter = null;
		bool errorToReturn = false;
		DocumentItem ds = null;
		object[] obj = null;
		NamedKey key = new NamedKey(StringTable5.Lookup(-845030429), true);
		// The pop happens whenever a saved state exists, even if its section is then rejected, but
		// the saved DocumentItem ds is still kept for the push further down.
		if (stack.GetSessionState().GetSavedStates().Size() > 0)
		{
			obj = stack.GetSessionState().GetSavedStates().Pop();
			if (obj != null)
			{
				ds = (DocumentItem)obj[0];
				parameter = (ConfigSection)obj[1];
				if (parameter.GetDefaultInt() != 3)
				{
					parameter = null;
				}
				else
				{
					errorToReturn = true;
				}
			}
		}
		ConfigSection type;
		if (parameter == null && stack.Count() > 0 && stack.MatchesTypes(new System.Type[] { typeof(ConfigSection) }))
		{
			type = stack.PeekAsBinding();
			if (type.GetDefaultInt() == 3)
				parameter = type;
		}
		if (parameter == null)
			return true;

		System.Collections.Generic.List<uint> arr_ch = FontPatcher.GetUsedGlyphIndices(parameter.GetList(StringTable5.Lookup(-844877449)));
		// On a resumed pass, stop once the node count covers every used glyph index: for example,
		// 5 nodes against 5 indices returns true without queuing anything.
		if (errorToReturn && parameter.GetNode(StringTable5.Lookup(-844877348))
				.NodeCount() >= arr_ch.Count)
			return true;

		string sequence = FontPatcher.BuildStringFromCodes(arr_ch);

		stack.GetExecStack().Clear();
		((ObjectList)stack.GetExecStack()).Push(new TextSegment4());
		((ObjectList)stack.GetExecStack()).Push(new TextSegment6(sequence, false));
		((ObjectList)stack.GetExecStack()).Push(new SwapOperation2());
		((ObjectList)stack.GetExecStack()).Push(new IntegerValue(100));
		((ObjectList)stack.GetExecStack()).Push(new IntegerValue(100));
		((ObjectList)stack.GetExecStack()).Push(new HatchPattern());
		((ObjectList)stack.GetExecStack()).Push(new ObjectReferenceSerializer2());
		if (ds != null)
		{
			((ObjectList)stack.GetExecStack()).Push(ds);
		} else {
			((ObjectList)stack.GetExecStack()).Push(key);
		}

		// Only a fresh pass queues these extra operations and pushes the section itself, so a
		// resumed pass replays just the shared run above.
		if (!errorToReturn)
		{
			((ObjectList)stack.GetExecStack()).Push(new ValueCaptureFilter());
			((ObjectList)stack.GetExecStack()).Push(new ResourceOperator2());
			((ObjectList)stack.GetExecStack()).Push(new TextNode3());
			((ObjectList)stack.GetExecStack()).Push(key);
			stack.Push((DocumentItem)parameter);
		}
		return false;
	}
}
