/*
 * Two extension helpers for building registrations: one appends a default PassThroughVisitor2
 * entry to a type list, the other registers JobFactory as transient through a cached factory
 * delegate.
 */
using System;

internal static partial class ProviderExtensions
{
    public static TypeList AppendEmptyEntry(this TypeList list)
    {
        list.Add(default(PassThroughVisitor2));
        return list;
    }

    public static ServiceCollection ResolveService(this ServiceCollection services)
    {
        // The delegate is made from the singleton's CreateJobFactory on the first call and kept in
        // Factory, so later calls reuse it; because the registration is transient, each resolution
        // calls it again.
        Func<IServiceProvider, JobFactory> factory = FactoryHolder.Factory;
        if (factory == null)
        {
            factory = FactoryHolder.Instance.CreateJobFactory;
            FactoryHolder.Factory = factory;
        }
        return ServiceCollectionExtensions.AddTransient<JobFactory>(services, factory);
    }

    [Serializable]
    private sealed partial class FactoryHolder
    {
        public static Func<IServiceProvider, JobFactory> Factory;
        public static readonly FactoryHolder Instance = new FactoryHolder();
    }
}
