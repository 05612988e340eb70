/*
 * Decorates another enumerable source; the base gets null, and every override here forwards to the
 * wrapped source.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract class ContentVisitorWrapper : EnumerableSourceBase
{
	private readonly EnumerableSourceBase inner;

	protected ContentVisitorWrapper(EnumerableSourceBase source)
		: base(null)
	{
		inner = source;
	}

	[SpecialName]
	public override DomDocument InnerSource()
	{
		return inner.InnerSource();
	}

	public override void OnStart(IPrintSession session)
	{
		inner.OnStart(session);
	}

	public override void OnEnd(IPrintSession session)
	{
		inner.OnEnd(session);
	}

	public override IEnumerable<RenderableBase2> Enumerate(IPrintSession session, EnumerableSourceBase source)
	{
		// Passes along the caller's source argument, not the wrapped one.
		return inner.EnumerateItems(session, source);
	}
}
