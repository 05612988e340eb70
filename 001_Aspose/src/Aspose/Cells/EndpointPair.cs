/*
 * Keeps two EcDomain endpoints and an includeEnds flag. At construction it derives one IPoint per
 * endpoint by passing domain.atjb() and that endpoint's apec() to txd and then calling acdh. The
 * getters only return these stored values.
 */
using System;

namespace Aspose.Cells;

internal sealed class EndpointPair : CipherParameters
{
	private readonly bool includeEnds;

	private readonly EcDomain startEndpoint;

	private readonly IPoint startBounds;

	private readonly EcDomain endEndpoint;

	private readonly IPoint endBounds;

	public EndpointPair(bool includeEnds, EcDomain start, EcDomain end)
	{
		if (start == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301844169));
		}
		if (end == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301844180));
		}
		EcDomain2 domain = start.bhky();
		// The end's bhky() domain must be equal to the start's by Equals, not the same object; a
		// mismatch throws before any field is set.
		if (!domain.Equals((object)end.bhky()))
		{
			throw new ArgumentException(StringTable.xjd(-301843790));
		}
		IMultiplier multiplier = new SecureRandomSource();
		this.includeEnds = includeEnds;
		startEndpoint = start;
		startBounds = multiplier.txd(domain.atjb(), start.apec()).acdh();
		endEndpoint = end;
		endBounds = multiplier.txd(domain.atjb(), end.apec()).acdh();
	}

	public bool GetIncludeEnds()
	{
		return includeEnds;
	}

	public EcDomain GetStartEndpoint()
	{
		return startEndpoint;
	}

	public IPoint GetStartBounds()
	{
		return startBounds;
	}

	public EcDomain GetEndEndpoint()
	{
		return endEndpoint;
	}

	public IPoint GetEndBounds()
	{
		return endBounds;
	}
}
