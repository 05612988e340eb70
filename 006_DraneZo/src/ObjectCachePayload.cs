/// <summary>
/// Stack operation that applies a shading built from the configuration section on top of the stack.
/// The first call creates the shading and stores it in that section under a fixed entry name,
/// wrapped in a pattern host; later calls reuse the stored one.
/// </summary>
[System.Serializable]
internal sealed class ObjectCachePayload : ThrowingNode
{
	private bool initialized;

	public ObjectCachePayload()
	{
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	}

	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844234165);
	}

	private void InitializeOperandTypes()
	{
		OperandTypes = new System.Type[1]
		{
			typeof(ConfigSection)
		};
	}

	public override bool Execute(EvalStack stack)
	{
		ConfigSection section = stack.PeekAsBinding();
		object obj = section.GetEntryByName(StringTable5.Lookup(-845025483));
		BrushSourceBase font = null;
		// If the entry is not a pattern host, for instance null, a fresh shading is created and
		// stored, replacing whatever was there.
		if (obj is PatternHost)
		{
			font = (BrushSourceBase)((PatternHost)obj).GetValue();
		}
		else
		{
			font = ShadingFactory.CreateShading(section);
			section.SetEntryByName(StringTable5.Lookup(-845025483), (DocumentItem)new PatternHost(font));
		}
		stack.GetRenderer().ApplyShading(font, stack);
		return true;
	}
}
