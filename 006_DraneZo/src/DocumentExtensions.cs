/*
 * Adds two small registrations. AppendEmptyItem appends a default DefaultRewriter to an attribute
 * list and returns that same list for chaining. ResolveDefaultService registers TaskStarter as
 * transient, using a factory delegate that is built once and cached in a static field.
 */
using System;

internal static partial class DocumentExtensions
{
    public static AttributeList AppendEmptyItem(this AttributeList list)
    {
        list.Add((IElementRewriter) default(DefaultRewriter));
        return list;
    }

    public static IServiceCollection ResolveDefaultService(this IServiceCollection services)
    {
        Func<IServiceProvider, TaskStarter> factory = ServiceFactoryCache.factory;
        // The stored delegate is reused on later calls, so a new one is allocated only when none
        // has been stored yet.
        if (factory == null)
        {
            factory = new Func<IServiceProvider, TaskStarter>(ServiceFactoryCache.Instance.CreateTaskStarter);
            ServiceFactoryCache.factory = factory;
        }
        return ServiceCollectionExtensions.AddTransient<TaskStarter>(services, factory);
    }

    [Serializable]
    private sealed partial class ServiceFactoryCache
    {
        public static Func<IServiceProvider, TaskStarter> factory;
        public static readonly DocumentExtensions.ServiceFactoryCache Instance = new DocumentExtensions.ServiceFactoryCache();
    }
}
