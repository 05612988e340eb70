/// <summary>
/// Holds a binding's source kind, name and target handler, none of which can change after
/// construction. Whether the target is a DependencyResolver is checked once in the constructor and
/// then reported by IsInline.
/// </summary>
internal sealed class BindingInfo2
{
	public BindingInfo2(ValueKind2 source, string name, PropertyHandlerBase target)
	{
		this.source = source;
		this.name = name;
		this.target = target;
		this.isInline = (target is DependencyResolver);
	}

	internal ValueKind2 GetSource()
	{
		return this.source;
	}

	internal string GetName()
	{
		return this.name;
	}

	internal PropertyHandlerBase GetTarget()
	{
		return this.target;
	}

	internal bool IsInline()
	{
		return this.isInline;
	}

	private readonly ValueKind2 source;

	private readonly string name;

	private readonly PropertyHandlerBase target;

	private readonly bool isInline;
}
