/// <summary>
/// Registration helpers. Each returns the collection it was given, so calls can be chained.
/// </summary>
static class Collector
{
    /// <summary>
    ///   Adds the default handler to the list.
    /// </summary>
    /// <returns>The same list.</returns>
    public static TypeList AddDefaultItem(this TypeList  a)
    {
        // The default value of NullOperatorHandler is added as the default item.
        IServiceModule d = default(NullOperatorHandler);
        a.Add(d);
		
        return a;
    }

    /// <summary>
    ///   Registers the default time source.
    /// </summary>
    /// <returns>The same collection.</returns>
    public static ServiceCollection ApplyDefaults(this ServiceCollection  self)
    {
        // Delegates to Apply with the time source from TimeSourceBase.Default().
        return self.Apply(TimeSourceBase.Default());
    }

    /// <summary>
    ///   Registers the given time source as a transient service.
    /// </summary>
    /// <param name="a">The collection being operated on.</param>
    /// <param name="b">The time source to register.</param>
    /// <returns>The collection.</returns>
    public static ServiceCollection Apply(this ServiceCollection  a, TimeSourceBase b)
    {
        // Each resolution of the service yields a new transient registration.
        return ServiceCollectionExtensions.AddTransient(a, b);
    }
}
