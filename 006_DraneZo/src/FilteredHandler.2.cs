/*
 * Sends each descriptor's value to a writer and uses the base processor only as a fallback. The
 * first converter whose CanConvert accepts the descriptor's source type writes the value. Failing
 * that, a value that is an IAccessorRegistry or IDrawingSurface writes itself. Anything else goes
 * to base.TryAdd. Every case handled here returns false.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class FilteredHandler : DelegatingProcessor
{
    private readonly IEnumerable<IJsonConverter> converters;

    private readonly ValueCallback callback;

    public FilteredHandler(IRegistry2<IElementAcceptor> registry, IEnumerable<IJsonConverter> converters, ValueCallback callback)
        : base(registry)
    {
        // The sequence is copied once, so later changes to the caller's collection are not seen;
        // null becomes an empty sequence.
        this.converters = converters?.ToList() ?? Enumerable.Empty<IJsonConverter>();
        this.callback = callback;
    }

    public override bool TryAdd(ITypeDescriptor descriptor, IElementAcceptor acceptor)
    {
        MatchContext context = new MatchContext();
        context.descriptor = descriptor;
        // Converters are checked before the interface tests, so a matching converter takes
        // priority over an object's own Write.
        IJsonConverter converter = converters.FirstOrDefault(context.MatchesFilter);
        if (converter != null)
        {
            converter.Write(acceptor, context.descriptor.GetValue(), context.descriptor.GetSourceType());
            return false;
        }
        if (context.descriptor.GetValue() is IAccessorRegistry accessorRegistry)
        {
            accessorRegistry.Write(acceptor, callback);
            return false;
        }
        if (context.descriptor.GetValue() is IDrawingSurface drawingSurface)
        {
            drawingSurface.Write(acceptor);
            return false;
        }
        return base.TryAdd(context.descriptor, acceptor);
    }

    /// <summary>
    /// Carries the descriptor into the FirstOrDefault predicate.
    /// </summary>
    private sealed class MatchContext
    {
        public ITypeDescriptor descriptor;

        internal bool MatchesFilter(IJsonConverter converter)
        {
            return converter.CanConvert(descriptor.GetSourceType());
        }
    }
}
