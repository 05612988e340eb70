/// <summary>
/// Wraps a DiagnosticContext, passing its owner and location to the base node; GetSettings reads
/// the location from the context again on each call. The constructor is private, so instances come
/// only from Create.
/// </summary>
internal sealed class PageCacheHost : FormulaNode
{
	private DiagnosticContext owner;

	private PageCacheHost(Exporter exporter, DiagnosticContext context)
	: base(exporter, context.GetOwner(), context.GetLocation())
	{
		SetOwner(context);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override IndexRange GetSettings()
	{
		return GetOwner().GetLocation();
	}

	internal DiagnosticContext GetOwner()
	{
		return owner;
	}

	private void SetOwner(DiagnosticContext context)
	{
		owner = context;
	}

	internal static PageCacheHost Create(Exporter exporter, DiagnosticContext context)
	{
		return new PageCacheHost(exporter, context);
	}
}
