/*
 * Rule that handles a component itself when it can and otherwise passes it to the base
 * ForwardingRule. It tries, in order, the first converter that accepts the source type, then a
 * value that is an IEventBinder, then a value that is an IElementSink. Each of these cases returns
 * false.
 */
using System.Linq;

internal sealed class FilteredHandler : ForwardingRule
{
    private readonly System.Collections.Generic.IEnumerable<IConverterContext> converters;
    private readonly ValueTypeHandler valueHandler;

    public FilteredHandler(IDispatcher<IVisitorHost> renderer, System.Collections.Generic.IEnumerable<IConverterContext> strategies, ValueTypeHandler mountedFontResourceProvider) : base(renderer)
    {
        // A null strategy list becomes an empty sequence; any other list is copied once with
        // ToList.
        this.converters = ((strategies == null) ? System.Linq.Enumerable.Empty<IConverterContext>() : System.Linq.Enumerable.ToList(strategies));
        this.valueHandler = mountedFontResourceProvider;
    }

    public override bool Evaluate(IBindingInfo component, IVisitorHost renderingContext)
    {
        // The order of the converters decides which one wins when several accept the same source
        // type.
        IConverterContext converter = System.Linq.Enumerable.FirstOrDefault(this.converters, (IConverterContext x) => x.CanConvert(component.GetSourceType()));
        if (converter != null)
        {
            converter.ApplyValue(renderingContext, component.GetValue(), component.GetSourceType());
            return false;
        }
        IEventBinder binder = component.GetValue() as IEventBinder;
        if (binder != null)
        {
            binder.Bind(renderingContext, this.valueHandler);
            return false;
        }
        IElementSink sink = component.GetValue() as IElementSink;
        if (sink != null)
        {
            sink.AcceptValue(renderingContext);
            return false;
        }
        return base.Evaluate(component, renderingContext);
    }
}
