/*
 * Extension methods that register services on an IServiceCollection as MemberBinding objects and
 * return the same collection so calls can be chained. Factory overloads end in AddService, which
 * stores a service type, a factory and a VisualStyle, while instance overloads construct their
 * binding directly. The lifetime-named helpers only choose the style: AddSingleton passes
 * EnabledOnly, AddScoped passes Disabled and AddTransient passes LockedOnly.
 */
using System;

internal static class ServiceCollectionExtensions
{
	/// <summary>
	/// Central path for factory registrations; nothing is validated here, so a null type or factory
	/// reaches MemberBinding as given.
	/// </summary>
	public static IServiceCollection AddService(this IServiceCollection services, Type serviceType, Func<IServiceProvider, object> factory, VisualStyle style)
	{
		MemberBinding binding = new MemberBinding(serviceType, factory, style);
		services.Add(binding);
		return services;
	}

	public static IServiceCollection AddService<TService>(this IServiceCollection services, Func<IServiceProvider, object> factory, VisualStyle style)
	{
		return ServiceCollectionExtensions.AddService(services, typeof(TService), factory, style);
	}

	/// <summary>
	/// The typed factory is wrapped in a lambda returning object so it fits the non-generic
	/// overload; the binding is keyed by TService, not TImplementation.
	/// </summary>
	public static IServiceCollection AddService<TService, TImplementation>(this IServiceCollection services, Func<IServiceProvider, TImplementation> factory, VisualStyle style) where TService : class where TImplementation : class, TService
	{
		return ServiceCollectionExtensions.AddService(services, typeof(TService), (IServiceProvider provider) => factory(provider), style);
	}

	/// <summary>
	/// The key is the compile-time TService, e.g. passing a derived object typed as its base
	/// registers it under the base type.
	/// </summary>
	public static IServiceCollection AddService<TService>(this IServiceCollection services, TService instance, VisualStyle style) where TService : class
	{
		MemberBinding binding = new MemberBinding(typeof(TService), instance, style);
		services.Add(binding);
		return services;
	}

	public static IServiceCollection AddSingleton(this IServiceCollection services, Type serviceType, Func<IServiceProvider, object> factory)
	{
		return ServiceCollectionExtensions.AddService(services, serviceType, factory, VisualStyle.EnabledOnly);
	}

	public static IServiceCollection AddSingleton<TService>(this IServiceCollection services, Func<IServiceProvider, TService> factory) where TService : class
	{
		// The same wrapping lets a typed factory reach the Type-based overload, keyed by TService.
		return ServiceCollectionExtensions.AddSingleton(services, typeof(TService), (IServiceProvider provider) => factory(provider));
	}

	public static IServiceCollection AddSingleton<TService, TImplementation>(this IServiceCollection services, Func<IServiceProvider, TImplementation> factory) where TService : class where TImplementation : class, TService
	{
		return ServiceCollectionExtensions.AddSingleton(services, typeof(TService), (IServiceProvider provider) => factory(provider));
	}

	/// <summary>
	/// The provider argument is ignored and each call of the factory creates a new TImplementation
	/// through its parameterless constructor; this method never calls the factory itself.
	/// </summary>
	public static IServiceCollection AddSingleton<TService, TImplementation>(this IServiceCollection services) where TService : class where TImplementation : class, TService, new()
	{
		return ServiceCollectionExtensions.AddSingleton(services, typeof(TService), (IServiceProvider provider) => new TImplementation());
	}

	public static IServiceCollection AddScoped(this IServiceCollection services, Type serviceType, Func<IServiceProvider, object> factory)
	{
		return ServiceCollectionExtensions.AddService(services, serviceType, factory, VisualStyle.Disabled);
	}

	public static IServiceCollection AddScoped<TService>(this IServiceCollection services, Func<IServiceProvider, TService> factory) where TService : class
	{
		return ServiceCollectionExtensions.AddScoped(services, typeof(TService), (IServiceProvider provider) => factory(provider));
	}

	public static IServiceCollection AddScoped<TService, TImplementation>(this IServiceCollection services, Func<IServiceProvider, TImplementation> factory) where TService : class where TImplementation : class, TService
	{
		return ServiceCollectionExtensions.AddScoped(services, typeof(TService), (IServiceProvider provider) => factory(provider));
	}

	public static IServiceCollection AddScoped<TService, TImplementation>(this IServiceCollection services) where TService : class where TImplementation : class, TService, new()
	{
		// Same pattern as the singleton and transient variants: a fresh TImplementation per
		// factory call, provider unused.
		return ServiceCollectionExtensions.AddScoped(services, typeof(TService), (IServiceProvider provider) => new TImplementation());
	}

	public static IServiceCollection AddTransient(this IServiceCollection services, Type serviceType, Func<IServiceProvider, object> factory)
	{
		return ServiceCollectionExtensions.AddService(services, serviceType, factory, VisualStyle.LockedOnly);
	}

	public static IServiceCollection AddTransient<TService>(this IServiceCollection services, Func<IServiceProvider, TService> factory) where TService : class
	{
		return ServiceCollectionExtensions.AddTransient(services, typeof(TService), (IServiceProvider provider) => factory(provider));
	}

	public static IServiceCollection AddTransient<TService, TImplementation>(this IServiceCollection services, Func<IServiceProvider, TImplementation> factory) where TService : class where TImplementation : class, TService
	{
		return ServiceCollectionExtensions.AddTransient(services, typeof(TService), (IServiceProvider provider) => factory(provider));
	}

	public static IServiceCollection AddTransient<TService, TImplementation>(this IServiceCollection services) where TService : class where TImplementation : class, TService, new()
	{
		return ServiceCollectionExtensions.AddTransient(services, typeof(TService), (IServiceProvider provider) => new TImplementation());
	}

	/// <summary>
	/// Uses the two-argument MemberBinding constructor, so no VisualStyle is passed for a ready
	/// instance.
	/// </summary>
	public static IServiceCollection AddInstance(this IServiceCollection services, Type serviceType, object instance)
	{
		MemberBinding binding = new MemberBinding(serviceType, instance);
		services.Add(binding);
		return services;
	}

	/// <summary>
	/// Keyed by typeof(TService), so AddInstance&lt;IFoo&gt;(impl) registers impl under IFoo.
	/// </summary>
	public static IServiceCollection AddInstance<TService>(this IServiceCollection services, TService instance) where TService : class
	{
		return ServiceCollectionExtensions.AddInstance(services, typeof(TService), instance);
	}
}
