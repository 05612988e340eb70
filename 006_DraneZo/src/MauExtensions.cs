using System;
using System.Globalization;

/// <summary>
/// Every method here changes the given query in place and returns that same instance so calls can
/// be chained.
/// </summary>
internal static class MauExtensions
{
    public static Query2 SetFlag(this Query2 query, bool value)
    {
        query.SetStrict(value);
        return query;
    }

    public static Query2 SetOption(this Query2 query, ExecutionMode2 mode)
    {
        query.GetDebugging().SetStatementMode(mode);
        return query;
    }

    public static Query2 SetSwitch(this Query2 query, bool value)
    {
        query.GetDebugging().SetEnabled(value);
        return query;
    }

    public static Query2 SetMode(this Query2 query, DispatchOutcome outcome)
    {
        query.GetDebugging().SetStepMode(outcome);
        return query;
    }

    /// <summary>
    /// T needs a public parameterless constructor; each call adds a new instance.
    /// </summary>
    public static Query2 AddNew<T>(this Query2 query) where T : ITypeResolver4, new()
    {
        return AddItem(query, new T());
    }

    public static Query2 AddItem(this Query2 query, ITypeResolver4 resolver)
    {
        query.GetInterop().GetConverters().Add(resolver);
        return query;
    }

    public static Query2 SetLimit(this Query2 query, int limit)
    {
        query.GetConstraints().SetMaxDepth(limit);
        return query;
    }

    public static Query2 WithCulture(this Query2 query, CultureInfo culture)
    {
        query.SetCulture(culture);
        return query;
    }

    public static Query2 WithTimeZone(this Query2 query, TimeZoneInfo timeZone)
    {
        query.SetTimeZone(timeZone);
        return query;
    }

    /// <summary>
    /// The flag is inverted, so true disallows compilation and false allows it.
    /// </summary>
    public static Query2 WithNegation(this Query2 query, bool value)
    {
        query.SetCompilationAllowed(!value);
        return query;
    }

    public static Query2 AddTypes(this Query2 query, Type[] types)
    {
        // A null array makes AddRange throw.
        query.GetInterop().GetExtensionTypes().AddRange(types);
        return query;
    }

    public static Query2 AddMapper(this Query2 query, Func<Context6, IFormatter> mapper)
    {
        // The mapper is not called here; it is stored and runs later for each context that the
        // configurations are applied to.
        query.GetConfigurations().Add(context => context.SetFormatter(mapper(context)));
        return query;
    }

    public static Query2 WithOptions(this Query2 query, Query2.WrapHandler handler)
    {
        query.GetInterop().SetWrapHandler(handler);
        return query;
    }

    public static Query2 SetEnabled(this Query2 query, bool value)
    {
        query.GetInterop().SetAllowWrite(value);
        return query;
    }

    public static Query2 SetVisible(this Query2 query, bool value)
    {
        query.GetInterop().SetAllowOperators(value);
        return query;
    }

    /// <summary>
    /// Installs a filter that returns true for every exception and replaces any filter set earlier.
    /// </summary>
    public static Query2 WithDefaultFilter(this Query2 query)
    {
        WithFilter(query, exception => true);
        return query;
    }

    public static Query2 WithFilter(this Query2 query, Query2.ExceptionFilter filter)
    {
        query.GetInterop().SetExceptionFilter(filter);
        return query;
    }

    /// <summary>
    /// A null entry is ignored instead of being added.
    /// </summary>
    public static Query2 AddEntry(this Query2 query, ScopeBase entry)
    {
        if (entry != null)
        {
            query.GetConstraints().GetEntries().Add(entry);
        }

        return query;
    }

    public static Query2 RemoveEntries(this Query2 query, Predicate<ScopeBase> match)
    {
        // Every entry matching the predicate is removed; a null predicate makes RemoveAll throw.
        query.GetConstraints().GetEntries().RemoveAll(match);
        return query;
    }

    public static Query2 WithTimeout(this Query2 query, TimeSpan timeout)
    {
        query.GetConstraints().SetTimeout(timeout);
        return query;
    }

    public static Query2 WithLimitValue(this Query2 query, uint limit)
    {
        query.GetConstraints().SetLimit(limit);
        return query;
    }

    /// <summary>
    /// The count is passed as the maximum size of the limits, not the constraints.
    /// </summary>
    public static Query2 WithRetries(this Query2 query, int count)
    {
        query.GetLimits().SetMaxSize(count);
        return query;
    }

    public static Query2 WithPolicy(this Query2 query, IMatcher matcher)
    {
        query.SetMatcher(matcher);
        return query;
    }

    public static Query2 AddListener(this Query2 query, Action<Context6> listener)
    {
        query.GetConfigurations().Add(listener);
        return query;
    }

    public static Query2 WithHeader(this Query2 query, string path, bool restricted)
    {
        return WithHeaderItem(query, new ConverterPair(path, restricted));
    }

    public static Query2 WithHeaderItem(this Query2 query, IConverterPair pair)
    {
        // Each call replaces the loader, so only the most recent header pair is kept.
        query.GetModules().SetLoader(pair);
        return query;
    }
}
