/*
 * Holds an instance provider for forwarding, and can build an instance of a type through
 * Activator, returning null when BaseTypeProvider.byap rejects the type.
 */
using System;

internal sealed class ActivatingForwardingRule : ForwardingRule {
    readonly InstanceProvider3 provider;

    public ActivatingForwardingRule(InstanceProvider3 provider, IDispatcher<IVisitorHost> dispatcher)
        : base(dispatcher) {
        this.provider = provider;
    }

    static object CreateInstance(Type type) {
        if (!BaseTypeProvider.byap(type)) return null;
        return Activator.CreateInstance(type);
    }
}
