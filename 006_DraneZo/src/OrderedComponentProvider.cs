/*
 * Wraps a parent attribute resolver and returns its candidates filtered, mapped and sorted by
 * order value. The three delegates are created on first use and kept in static fields of
 * DelegateCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class OrderedComponentProvider : TypeResolver3
{
    private readonly IAttributeResolver resolver;

    public OrderedComponentProvider(IAttributeResolver parentResolver)
    {
        resolver = parentResolver;
    }

    /// <summary>
    /// Each delegate is built only while its cached field is null, and later calls reuse it. The
    /// query is lazy, and OrderBy is stable, so candidates with equal order keep the parent's
    /// sequence.
    /// </summary>
    public override IEnumerable<Candidate> GetCandidates(Type type, object metaInfo)
    {
        var filter = DelegateCache.FilterPredicate;
        if (filter == null)
        {
            filter = new Func<Candidate, bool>(DelegateCache.Instance.Filter);
            DelegateCache.FilterPredicate = filter;
        }

        var mapper = DelegateCache.SelectMapper;
        if (mapper == null)
        {
            mapper = new Func<Candidate, Candidate>(DelegateCache.Instance.Map);
            DelegateCache.SelectMapper = mapper;
        }

        var orderKey = DelegateCache.OrderKey;
        if (orderKey == null)
        {
            orderKey = item => item.GetOrder();
            DelegateCache.OrderKey = orderKey;
        }

        return resolver.GetCandidates(type, metaInfo).Where(filter).Select(mapper).OrderBy(orderKey);
    }

    private sealed partial class DelegateCache
    {
        public static Func<Candidate, bool> FilterPredicate;

        public static Func<Candidate, Candidate> SelectMapper;

        public static Func<Candidate, int> OrderKey;

        public static readonly DelegateCache Instance = new DelegateCache();
    }
}
