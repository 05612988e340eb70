/*
 * Registers service mappings on a ServiceCollection and returns the collection so calls can be
 * chained. Each overload ends in adding exactly one TypeMapping2. Factory overloads go through
 * AddService with a FlagSet3 lifetime: AddSingleton uses Default, AddScoped uses None and
 * AddTransient uses Alternate. Generic overloads key the mapping by typeof(TService) and wrap
 * typed factories in lambdas that return object. The parameterless two-type forms create
 * TImplementation with its default constructor on every factory call. Instance overloads store the
 * given object in the mapping instead of a factory.
 */
using System;
internal static class ServiceCollectionExtensions {
    public static ServiceCollection AddService(this ServiceCollection services, Type serviceType, Func<IServiceProvider, object> f, FlagSet3 lifetime) {
        TypeMapping2 mapping = new TypeMapping2(serviceType, f, lifetime);
        services.Add(mapping);
        return services;
    }
    public static ServiceCollection AddService<TService>(this ServiceCollection services, Func<IServiceProvider, object> f, FlagSet3 lifetime) {
        // The factory is passed on unchanged. Only the key comes from TService.
        return AddService(services, typeof(TService), f, lifetime);
    }
    public static ServiceCollection AddService<TService, TImplementation>(this ServiceCollection services, Func<IServiceProvider, TImplementation> f, FlagSet3 lifetime) where TService : class where TImplementation : class, TService {
        // The lambda widens the TImplementation result to object, and the constraint guarantees
        // that the result is assignable to TService.
        return AddService(services, typeof(TService), (IServiceProvider x) => f(x), lifetime);
    }
    public static ServiceCollection AddService<TService>(this ServiceCollection services, TService instance, FlagSet3 lifetime) where TService : class {
        // The key is the compile-time TService, not the runtime type of the instance, so a derived
        // object registered as its base is found under the base.
        TypeMapping2 mapping = new TypeMapping2(typeof(TService), (object)instance, lifetime);
        services.Add(mapping);
        return services;
    }
    public static ServiceCollection AddSingleton(this ServiceCollection services, Type serviceType, Func<IServiceProvider, object> f) {
        return AddService(services, serviceType, f, FlagSet3.Default);
    }
    public static ServiceCollection AddSingleton<TService>(this ServiceCollection services, Func<IServiceProvider, TService> f) where TService : class {
        // Adapts the typed factory to the object-returning signature that the untyped overload
        // requires.
        return AddSingleton(services, typeof(TService), (IServiceProvider x) => f(x));
    }
    public static ServiceCollection AddSingleton<TService, TImplementation>(this ServiceCollection services, Func<IServiceProvider, TImplementation> f) where TService : class where TImplementation : class, TService {
        return AddSingleton(services, typeof(TService), (IServiceProvider x) => f(x));
    }
    public static ServiceCollection AddSingleton<TService, TImplementation>(this ServiceCollection services) where TService : class where TImplementation : class, TService, new() {
        // The provider is ignored, and each invocation creates a new TImplementation. How often
        // the factory runs depends on the Default lifetime handling.
        return AddSingleton(services, typeof(TService), (IServiceProvider _) => new TImplementation());
    }
    public static ServiceCollection AddScoped(this ServiceCollection services, Type serviceType, Func<IServiceProvider, object> f) {
        return AddService(services, serviceType, f, FlagSet3.None);
    }
    public static ServiceCollection AddScoped<TService>(this ServiceCollection services, Func<IServiceProvider, TService> f) where TService : class {
        return AddScoped(services, typeof(TService), (IServiceProvider x) => f(x));
    }
    public static ServiceCollection AddScoped<TService, TImplementation>(this ServiceCollection services, Func<IServiceProvider, TImplementation> f) where TService : class where TImplementation : class, TService {
        return AddScoped(services, typeof(TService), (IServiceProvider x) => f(x));
    }
    public static ServiceCollection AddScoped<TService, TImplementation>(this ServiceCollection services) where TService : class where TImplementation : class, TService, new() {
        // Same shape as the singleton form, but registered with the None lifetime.
        return AddScoped(services, typeof(TService), (IServiceProvider _) => new TImplementation());
    }
    public static ServiceCollection AddTransient(this ServiceCollection services, Type serviceType, Func<IServiceProvider, object> f) {
        return AddService(services, serviceType, f, FlagSet3.Alternate);
    }
    public static ServiceCollection AddTransient<TService>(this ServiceCollection services, Func<IServiceProvider, TService> f) where TService : class {
        return AddTransient(services, typeof(TService), (IServiceProvider x) => f(x));
    }
    public static ServiceCollection AddTransient<TService, TImplementation>(this ServiceCollection services, Func<IServiceProvider, TImplementation> f) where TService : class where TImplementation : class, TService {
        return AddTransient(services, typeof(TService), (IServiceProvider x) => f(x));
    }
    public static ServiceCollection AddTransient<TService, TImplementation>(this ServiceCollection services) where TService : class where TImplementation : class, TService, new() {
        // Same shape again, registered with the Alternate lifetime.
        return AddTransient(services, typeof(TService), (IServiceProvider _) => new TImplementation());
    }
    public static ServiceCollection AddTransient(this ServiceCollection services, Type serviceType, object instance) {
        // This overload passes no lifetime, so the two-argument TypeMapping2 constructor decides
        // it.
        TypeMapping2 mapping = new TypeMapping2(serviceType, instance);
        services.Add(mapping);
        return services;
    }
    public static ServiceCollection AddTransient<TService>(this ServiceCollection services, TService instance) where TService : class {
        // The cast to object selects the Type-and-instance overload over the factory ones.
        return AddTransient(services, typeof(TService), (object)instance);
    }
}
