/*
 * Wraps an attribute resolver and stores its candidate list for each requested type in a
 * concurrent dictionary. The wrapped resolver is asked once per type, and later calls return the
 * stored list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

internal sealed class CachingResolver : TypeResolver3
{
	private readonly IAttributeResolver resolver;

	private readonly ConcurrentDictionary<Type, List<Candidate>> cache = new ConcurrentDictionary<Type, List<Candidate>>();

	public CachingResolver(IAttributeResolver resolver)
	{
		if (resolver != null)
		{
			this.resolver = resolver;
			return;
		}
		throw new ArgumentNullException(StringDecoder2.GetString(1579418534));
	}

	public override IEnumerable<Candidate> GetCandidates(Type type, object key)
	{
		return cache.GetOrAdd(type, (Type requestedType) => resolver.GetCandidates(requestedType, key).ToList());
	}
}
