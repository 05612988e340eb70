using System;

[Serializable]
internal sealed class ClearFlagSerializer : ItemCollection6
{
	private bool initialized;

	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844234478);
	}

	public ClearFlagSerializer()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	private void InitializeTypes()
	{
		coxn = new Type[1] { typeof(ConfigSection) };
	}

	public override bool ThrowUnsupported(EvalStack stack)
	{
		// Any operand other than a ConfigSection is reported as unsupported.
		if (!stack.MatchesTypes(typeof(ConfigSection)))
		{
			UnsupportedError item = new UnsupportedError();
			DocumentItem.ReportError(stack, item);
			return true;
		}
		ConfigSection section = stack.PeekAsBinding();
		// Clipping ends only when the attributes apply and the current element is visible.
		if (ApplyAttributes(stack, section) && stack.__n9ceaa4ac80af10b144b7e2f3().__na6f82662bb2590eab10fa7d8().IsVisible())
		{
			DrawingElement element = stack.__n9ceaa4ac80af10b144b7e2f3().__na6f82662bb2590eab10fa7d8();
			element.EndClip(false);
			IBorderSettings settings = element as IBorderSettings;
			// Only elements that also implement IBorderSettings get a new run started with null.
			if (settings != null)
			{
				settings.StartRun(null);
			}
		}
		return true;
	}
}
