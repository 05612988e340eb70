/*
 * Holds a provider, a source, the cache read from that source at construction, and a scope stack
 * created on the first push. GetCurrentOrDefault returns the top scope's queue. It falls back to
 * the provider's value for the source when there is no scope, the top scope is null or its queue
 * is null.
 */
using System.Collections.Generic;

internal sealed class NodeResolver
{
    private jeg provider;
    private Scope2 source;
    private Options cache;
    private Stack<IScheduler> scopes;

    public NodeResolver(jeg a, Scope2 b)
    {
        provider = a;
        source = b;
        cache = b.aukh();
    }

    public IDimensionSource GetCurrentOrDefault()
    {
        IDimensionSource dimensionSource = GetScopeValue();
        if (dimensionSource == null)
        {
            return provider.__nca0fca00080b17c6383762fd(source);
        }

        return dimensionSource;
    }

    public mgj GetFirstChild()
    {
        return source.aukl(103).__nd1a9ff77fed7bac1542f2565();
    }

    public Options GetCache()
    {
        return cache;
    }

    public Scope2 GetSource()
    {
        return source;
    }

    public jeg GetProvider()
    {
        return provider;
    }

    public void PushScope(
        IScheduler a)
    {
        if (scopes == null)
        {
            scopes = new Stack<IScheduler>();
        }

        scopes.Push(a);
    }

    /// <summary>
    /// Calls must pair with PushScope. With no stack this does nothing, but popping an emptied
    /// stack throws InvalidOperationException.
    /// </summary>
    public void PopScope()
    {
        if (scopes != null)
        {
            IScheduler scheduler = scopes.Pop();
        }
    }

    internal eld GetSession()
    {
        if (source.aukg() == null)
        {
            return null;
        }

        return source.aukg().gksf();
    }

    private IDimensionSource GetScopeValue()
    {
        if (scopes != null && scopes.Count > 0)
        {
            IScheduler scheduler = scopes.Peek();
            if (scheduler != null)
            {
                return scheduler.GetQueue();
            }
        }

        return null;
    }
}
