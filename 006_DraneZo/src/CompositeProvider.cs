/*
 * Merges several attribute resolvers into one: the constructor copies the given sequence into a
 * list, and Resolve concatenates each resolver's candidates in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class CompositeProvider : TypeResolver3
{
    private readonly IEnumerable<IAttributeResolver> resolvers;

    public CompositeProvider(IEnumerable<IAttributeResolver> resolvers)
    {
        if (resolvers == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579418188));
        }
        if (Enumerable.ToList(resolvers) == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579418555));
        }
        this.resolvers = Enumerable.ToList(resolvers);
    }

    public override IEnumerable<Candidate> Resolve(Type targetType, object context)
    {
        // SelectMany is deferred, so the resolvers run only when the result is enumerated, and
        // again on each enumeration.
        return Enumerable.SelectMany(resolvers, (IAttributeResolver resolver) => resolver.Resolve(targetType, context));
    }
}
