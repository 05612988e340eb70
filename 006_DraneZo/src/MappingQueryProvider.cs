/*
 * Resolves attribute information for a type and target through a service locator. When a selector
 * is configured, each resolved item is wrapped in a ForwardingMember that carries the selector and
 * target type along with it. The wrapper answers every call by delegating to the wrapped item, so
 * callers see the same names, types, order, defaults and values either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class MappingQueryProvider : HandlerResolver
{
    private readonly IServiceLocator2 locator;
    private readonly SelectorFunction selector;

    public MappingQueryProvider(IServiceLocator2 locator, SelectorFunction selector)
    {
        this.locator = locator;
        this.selector = selector;
    }

    public override IEnumerable<IAttributeInfo> ProjectResults(Type type, object target)
    {
        IEnumerable<IAttributeInfo> results = locator.ResolveAll(type, target);
        // Without a selector, the locator's sequence is returned unchanged.
        if (selector != null)
        {
            // Select is deferred, so the wrappers are created when the returned sequence is
            // enumerated, and again on each new enumeration, not at this point.
            results = results.Select<IAttributeInfo, IAttributeInfo>(item => new ForwardingMember(item, selector, type));
        }
        return results;
    }

    /// <summary>
    /// Each member below delegates to the matching member of the inner item. The setters therefore
    /// change the wrapped item's state, not anything held by the wrapper.
    /// </summary>
    internal sealed class ForwardingMember : IAttributeInfo
    {
        private readonly IAttributeInfo inner;
        private readonly SelectorFunction selector;
        private readonly Type targetType;

        public ForwardingMember(IAttributeInfo inner, SelectorFunction selector, Type targetType)
        {
            this.inner = inner;
            this.selector = selector;
            this.targetType = targetType;
        }

        public string GetName()
        {
            return inner.GetName();
        }

        public bool IsRequired()
        {
            return inner.IsRequired();
        }

        public Type GetValueType()
        {
            return inner.GetValueType();
        }

        public Type GetDeclaringType()
        {
            return inner.GetDeclaringType();
        }

        public void SetValueType(Type valueType)
        {
            inner.SetValueType(valueType);
        }

        public int GetOrder()
        {
            return inner.GetOrder();
        }

        public void SetOrder(int order)
        {
            inner.SetOrder(order);
        }

        public ScalarStyle GetDefault()
        {
            return inner.GetDefault();
        }

        public void SetDefault(ScalarStyle style)
        {
            inner.SetDefault(style);
        }

        public void SetValue(object target, object value)
        {
            inner.SetValue(target, value);
        }

        public IDescriptor GetValue(object target)
        {
            return inner.GetValue(target);
        }
    }
}
