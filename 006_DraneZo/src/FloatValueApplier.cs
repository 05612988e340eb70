/// <summary>
/// When run, climbs parent sections from the current one until a named integer entry is nonzero,
/// then sets Spacing and Start2 on that section's TextSpan from values read off the stack; its
/// argument types are two ActionTypeBase entries.
/// </summary>
[System.Serializable]
internal sealed class FloatValueApplier : FontEmbedder
{
	private bool initialized;

	public FloatValueApplier()
	{
		// initialized is false on every fresh instance, so InitArgumentTypes runs on each
		// construction.
		if (!initialized)
		{
			InitArgumentTypes();
			initialized = true;
		}
	}

	public override string GetKindName()
	{
		return StringTable5.Lookup(-844232820);
	}

	private void InitArgumentTypes()
	{
		ArgumentTypes = new System.Type[] { typeof(ActionTypeBase), typeof(ActionTypeBase) };
	}

	public override bool ThrowUnsupported(EvalStack stack)
	{
		ConfigSection section = stack.GetContext().GetCurrentSection();
		while (section.GetInt(StringTable5.Lookup(-844776370)) == 0)
		{
			section = section.GetNode(StringTable5.Lookup(-845032113));
		}
		TextSpan span = (TextSpan)section.GetEntryByName(StringTable5.Lookup(-845032086));
		float spacing = stack.PeekAsStringValue().ToFloat();
		span.Spacing = spacing;
		span.Start2 = stack.PeekAsStringValue().ToFloat();
		return true;
	}
}
