/*
 * Wraps another binder so that, when a projection context is given, each attribute holder it
 * returns is presented through a ForwardingItem. Without a projection, the inner binder's sequence
 * passes through unchanged. ForwardingItem keeps the projection and source type beside the wrapped
 * holder and sends every member call straight to it. Callers therefore see the same name, order,
 * binder and values as the inner item.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ProjectingProvider : ResolverBase3
{
    private readonly IBinder inner;
    private readonly ProjectionContext projection;

    public ProjectingProvider(IBinder inner, ProjectionContext projection)
    {
        this.inner = inner;
        this.projection = projection;
    }

    /// <summary>
    /// Select is lazy: wrappers are built only while the result is enumerated. Each enumeration
    /// builds new wrappers and enumerates inner.BindAll's sequence again.
    /// </summary>
    public override IEnumerable<IAttributeHolder> ResolveAllItems(Type sourceType, object source)
    {
        IEnumerable<IAttributeHolder> enumerable = inner.BindAll(sourceType, source);
        if (projection != null)
        {
            enumerable = enumerable.Select((IAttributeHolder item) => new ForwardingItem(item, projection, sourceType));
        }
        return enumerable;
    }

    /// <summary>
    /// Setters write through to the wrapped holder, and the wrapper keeps no copy of those values.
    /// </summary>
    internal sealed class ForwardingItem : IAttributeHolder
    {
        private readonly IAttributeHolder inner;
        private readonly ProjectionContext projection;
        private readonly Type sourceType;

        public ForwardingItem(IAttributeHolder inner, ProjectionContext projection, Type sourceType)
        {
            this.inner = inner;
            this.projection = projection;
            this.sourceType = sourceType;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string GetName()
        {
            return inner.GetName();
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public bool IsEnabled()
        {
            return inner.IsEnabled();
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public Type GetDeclaringType()
        {
            return inner.GetDeclaringType();
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public Type GetReflectedType()
        {
            return inner.GetReflectedType();
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetDeclaringType(Type type)
        {
            inner.SetDeclaringType(type);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public int GetOrder()
        {
            return inner.GetOrder();
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetOrder(int order)
        {
            inner.SetOrder(order);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public ScalarStyle GetBinder()
        {
            return inner.GetBinder();
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetBinder(ScalarStyle binder)
        {
            inner.SetBinder(binder);
        }

        public void SetValue(object target, object value)
        {
            inner.SetValue(target, value);
        }

        public ITypeDescriptor GetValue(object target)
        {
            return inner.GetValue(target);
        }
    }
}
