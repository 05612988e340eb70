/*
 * Wraps an attribute resolver and passes each candidate it yields through MapCandidate. The
 * attribute resolver and the encoder are both required, and the constructor throws
 * ArgumentNullException if either is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class MappingResolver : TypeResolver3
{
	private readonly IAttributeResolver attributeResolver;

	private readonly IEncoder encoder;

	public MappingResolver(IAttributeResolver attributeResolver, IEncoder encoder)
	{
		if (attributeResolver != null)
		{
			this.attributeResolver = attributeResolver;
		}
		else
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1579418177));
		}
		if (encoder != null)
		{
			this.encoder = encoder;
			return;
		}
		throw new ArgumentNullException(StringDecoder2.GetString(1579418202));
	}

	public override IEnumerable<Candidate> __nc3e7ea2a0bb12998a8adafde(Type type, object source)
	{
		// Select is deferred, so each candidate is mapped one at a time, only when the returned
		// sequence is enumerated.
		return System.Linq.Enumerable.Select<Candidate, Candidate>(attributeResolver.__nc3e7ea2a0bb12998a8adafde(type, source), MapCandidate);
	}
}
