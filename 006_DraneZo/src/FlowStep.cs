internal sealed class FlowStep : BinderBase
{
	public FlowStep(string name, BindingContext context)
	{
		sourceName = name;
		bindingContext = context;
		fallbackText = StringTable.GetString(391536520);
	}

	public override void Apply(BindingContext context)
	{
	}

	public override void Resolve()
	{
		// The fallback is set first and replaced only when HasValue accepts sourceName. Apply does
		// nothing.
		resultText = fallbackText;
		if (ConvertHelper.HasValue(sourceName))
		{
			resultText = sourceName;
		}
	}
}
