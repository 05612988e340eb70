/*
 * Extension helpers on IServiceProvider: a typed GetService that casts the result, and scope
 * creation that requires the provider to be a ServiceContainer3, optionally after the caller fills
 * a new collection.
 */
using System;

internal static class ServiceProviderExtensions
{
    public static T GetService<T>(this IServiceProvider provider)
    {
        return (T)provider.GetService(typeof(T));
    }

    public static IServiceScopeHost GetSession(this IServiceProvider provider)
    {
        return ((ServiceContainer3)provider).CreateScope();
    }

    public static IServiceScopeHost GetSession(this IServiceProvider provider, Action<ServiceCollection> configure)
    {
        var collection = new ItemCollection11();
        configure((ServiceCollection)collection);
        return ((ServiceContainer3)provider).CreateScope(collection);
    }
}
