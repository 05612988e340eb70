/*
 * Resolves services by type. Each instance owns a ServiceContainer store and a resolver bound to
 * that store, and falls back from the store to a table of registrations that pair a mapping with
 * its converter and an evaluator. CreateScope builds a nested container that shares the parent's
 * table, or works on a clone if it adds mappings of its own. When the options flag is set, every
 * registration is test-built at construction and all failures are thrown together. After Dispose,
 * lookups and new scopes throw ObjectDisposedException.
 */
using System.Collections.Generic;
using System.Data;
using System;


internal class ServiceContainer3 : IServiceProvider, IDisposable
{
    private bool disposed;

    private readonly ServiceContainer services;

    private readonly TypeConverterMap registrations;

    private readonly FlagState options;

    private readonly Evaluator4 scopedEvaluator;

    /// <summary>
    /// Chains to the options constructor first, so the store and the scoped resolver exist before
    /// Register picks evaluators.
    /// </summary>
    internal ServiceContainer3(ItemCollection11 mappings, FlagState options)
        : this(options)
    {
        registrations = new TypeConverterMap();
        Register(mappings);
        if (options.GetFlag())
        {
            ValidateRegistrations();
        }
    }

    /// <summary>
    /// Every constructor path runs this one. The store is created with this container as its owner
    /// and the scoped resolver is built over that store, so each container, scopes included, gets
    /// its own pair.
    /// </summary>
    private ServiceContainer3(FlagState options)
    {
        services = new ServiceContainer(this);
        scopedEvaluator = LazyResolver.Create(services);
        this.options = options;
    }

    private ServiceContainer3(TypeConverterMap registrations, FlagState options)
        : this(options)
    {
        this.registrations = registrations;
    }

    /// <summary>
    /// With no extra mappings, the parent's table is shared as is. Otherwise it is cloned first, so
    /// Register writes into the copy and not into the parent's table.
    /// </summary>
    private ServiceContainer3(TypeConverterMap registrations, ItemCollection11 mappings, FlagState options)
        : this(registrations, options)
    {
        if (mappings.Count > 0)
        {
            this.registrations = registrations.Clone();
            Register(mappings);
        }

        if (options.GetFlag())
        {
            ValidateRegistrations();
        }
    }

    private static readonly ItemCollection11 EmptyMappings = new ItemCollection11();

    /// <summary>
    /// Looks in the instance store first, then evaluates the registration for the type. An
    /// unregistered type yields null rather than an exception.
    /// </summary>
    public Object GetService(Type serviceType)
    {
        if (disposed)
        {
            throw new ObjectDisposedException(StringDecoder2.GetString(1580451695));
        }

        Object service;
        if (services.TryGetService(serviceType, out service))
        {
            return service;
        }

        RequestContext3 context;
        if (registrations.TryGetValue(serviceType, out context))
        {
            return context.GetTarget().Evaluate(context, services);
        }

        return null;
    }

    public IServiceScopeHost CreateScope()
    {
        return CreateScope(EmptyMappings);
    }

    public IServiceScopeHost CreateScope(ItemCollection11 mappings)
    {
        if (disposed)
        {
            throw new ObjectDisposedException(StringDecoder2.GetString(1580451695));
        }

        return new ServiceContainer3.ScopedServiceContainer(registrations, mappings, options);
    }

    /// <summary>
    /// Picks the evaluator from the mapping's flags. The third flag selects this container's scoped
    /// resolver. Otherwise, a clear first flag selects the shared cached resolver and a set first
    /// flag selects the expression evaluator. A later mapping for the same type overwrites an
    /// earlier one.
    /// </summary>
    private void Register(ItemCollection11 mappings)
    {
        foreach (TypeMapping2 mapping in mappings)
        {
            FlagSet3 source = mapping.GetValueSource();
            Evaluator4 evaluator;
            if (source.IsThirdFlag())
            {
                evaluator = scopedEvaluator;
            }
            else if (!source.IsFirstFlag())
            {
                evaluator = CachedResolver.Instance;
            }
            else
            {
                evaluator = ExpressionEvaluator.Instance;
            }

            Type serviceType = mapping.GetTargetType();
            RequestContext3 context = new RequestContext3(mapping, mapping.GetConverter(), evaluator);
            if (!registrations.ContainsKey(serviceType))
            {
                registrations.Add(serviceType, context);
            }
            else
            {
                registrations[serviceType] = context;
            }
        }
    }

    /// <summary>
    /// Tries to build each registration once against this container. It collects every exception
    /// rather than stopping at the first, and throws all of them in one AggregateError.
    /// </summary>
    private void ValidateRegistrations()
    {
        List<Exception> errors = null;
        foreach (RequestContext3 context in registrations.Values)
        {
            try
            {
                context.GetHandler().CreateEmptyCopy(this);
            }
            catch (Exception ex)
            {
                errors = errors ?? new List<Exception>();
                errors.Add(ex);
            }
        }

        if (errors != null)
        {
            throw new AggregateError(errors, StringDecoder2.GetString(1580451701));
        }
    }

    /// <summary>
    /// The store is released before the flag is set.
    /// </summary>
    public void Dispose()
    {
        services.ReleaseAll();
        disposed = true;
    }

    /// <summary>
    /// Nested container returned by CreateScope. Its scope reference points at itself.
    /// </summary>
    private sealed class ScopedServiceContainer : ServiceContainer3, IServiceScopeHost, IServiceProvider, IDisposable
    {
        private ServiceContainer3 scope;

        public ScopedServiceContainer(TypeConverterMap registrations, FlagState options)
            : base(registrations, options)
        {
            SetScope(this);
        }

        public ScopedServiceContainer(TypeConverterMap registrations, ItemCollection11 mappings, FlagState options)
            : base(registrations, mappings, options)
        {
            SetScope(this);
        }

        public ServiceContainer3 GetScope()
        {
            return scope;
        }

        private void SetScope(ServiceContainer3 container)
        {
            scope = container;
        }
    }
}
