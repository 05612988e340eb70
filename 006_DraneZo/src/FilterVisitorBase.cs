using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Adapts the dispatcher interface to protected abstract hooks, first filtering out nodes that
/// converters or binders already handle.
/// </summary>
internal abstract class FilterVisitorBase : IDispatcher<ComponentContext>
{
    protected readonly IEnumerable<IConverterContext> converters;

    public FilterVisitorBase(IEnumerable<IConverterContext> converters)
    {
        // Copies the sequence once, so later changes to the caller's collection are ignored; null
        // becomes empty.
        this.converters = converters == null ? Enumerable.Empty<IConverterContext>() : converters.ToList<IConverterContext>();
    }

    bool IDispatcher<ComponentContext>.Evaluate(IBindingInfo node, ComponentContext context)
    {
        // Any converter able to take the source type claims the node, so this visitor never
        // excludes it.
        if (converters.FirstOrDefault<IConverterContext>(converter => converter.CanConvert(node.GetSourceType())) != null)
        {
            return false;
        }

        // Event binders and element sinks are never excluded, whatever IsExcluded would say.
        if (node.GetValue() is IEventBinder)
        {
            return false;
        }

        if (node.GetValue() is IElementSink)
        {
            return false;
        }

        // Subclasses decide only for nodes that passed all three checks above.
        return IsExcluded(node);
    }

    /// <summary>
    /// The context argument is dropped by every forwarder, so subclasses cannot see it.
    /// </summary>
    bool IDispatcher<ComponentContext>.AreRelated(Candidate candidate, IBindingInfo node, ComponentContext context)
    {
        return IsCompatible(candidate, node);
    }

    bool IDispatcher<ComponentContext>.AreRelated(IBindingInfo first, IBindingInfo second, ComponentContext context)
    {
        return IsCompatible(first, second);
    }

    void IDispatcher<ComponentContext>.Remove(IBindingInfo node, ComponentContext context)
    {
        ProcessNode(node);
    }

    void IDispatcher<ComponentContext>.__n08c32a89f5b6fadc41043909(IBindingInfo node, Type sourceType, Type targetType, ComponentContext context)
    {
        ApplyTypes(node, sourceType, targetType);
    }

    void IDispatcher<ComponentContext>.Apply(IBindingInfo node, ComponentContext context)
    {
        Validate(node);
    }

    void IDispatcher<ComponentContext>.Reset(IBindingInfo node, ComponentContext context)
    {
        Normalize(node);
    }

    void IDispatcher<ComponentContext>.Bind(IBindingInfo node, Type type, ComponentContext context)
    {
        ApplyType(node, type);
    }

    protected abstract bool IsExcluded(IBindingInfo node);

    protected abstract bool IsCompatible(Candidate candidate, IBindingInfo node);

    protected abstract bool IsCompatible(IBindingInfo first, IBindingInfo second);

    protected abstract void ProcessNode(IBindingInfo node);

    protected abstract void ApplyTypes(IBindingInfo node, Type sourceType, Type targetType);

    protected abstract void Validate(IBindingInfo node);

    protected abstract void Normalize(IBindingInfo node);

    protected abstract void ApplyType(IBindingInfo node, Type type);
}
