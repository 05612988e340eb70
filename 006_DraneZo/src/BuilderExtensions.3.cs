/*
 * Fluent extension methods that configure a ConfigBuilder and return the same instance, so calls
 * can be chained. Most of them forward one value to a sub-settings object reached through a getter
 * (option writer, rule, limit, depth or record settings). Two of them, AddHandler and AddAction,
 * only queue delegates that take a Context, to be run whenever the builder's action list is later
 * used. None of the methods check their values, except AddFilterItem, which skips null.
 */
using System;
using System.Globalization;

internal static class BuilderExtensions
{
    public static ConfigBuilder WithFlag(this ConfigBuilder obj, bool value)
    {
        obj.SetFlag(value);
        return obj;
    }

    public static ConfigBuilder WithPolicy(this ConfigBuilder obj, Policy value)
    {
        obj.GetOptionWriter().SetPolicy(value);
        return obj;
    }

    public static ConfigBuilder WithToggle(this ConfigBuilder obj, bool value)
    {
        obj.GetOptionWriter().SetToggle(value);
        return obj;
    }

    public static ConfigBuilder WithSink(this ConfigBuilder obj, Sink value)
    {
        obj.GetOptionWriter().SetSink(value);
        return obj;
    }

    /// <summary>
    /// Each call creates a new T through its parameterless constructor and adds it through AddItem.
    /// </summary>
    public static ConfigBuilder AddNewItem<T>(this ConfigBuilder obj)
        where T : IValidator3, new() =>
        obj.AddItem(new T());

    public static ConfigBuilder AddItem(this ConfigBuilder obj, IValidator3 value)
    {
        obj.GetRuleSettings().GetItems().Add(value);
        return obj;
    }

    public static ConfigBuilder WithCount(this ConfigBuilder obj, int value)
    {
        obj.GetLimitSettings().SetCount(value);
        return obj;
    }

    public static ConfigBuilder WithCulture(this ConfigBuilder obj, CultureInfo value)
    {
        obj.SetCulture(value);
        return obj;
    }

    public static ConfigBuilder WithTimeZone(this ConfigBuilder obj, TimeZoneInfo value)
    {
        obj.SetTimeZone(value);
        return obj;
    }

    /// <summary>
    /// The flag is stored negated, so WithInverted(true) calls SetNotInverted(false) and
    /// WithInverted(false) calls SetNotInverted(true).
    /// </summary>
    public static ConfigBuilder WithInverted(this ConfigBuilder obj, bool value)
    {
        obj.SetNotInverted(!value);
        return obj;
    }

    public static ConfigBuilder AddTypes(this ConfigBuilder obj, Type[] value)
    {
        obj.GetRuleSettings().GetTypes().AddRange(value);
        return obj;
    }

    /// <summary>
    /// The selector is not called here. It is wrapped in an action that calls it once each time
    /// that action runs, then passes the converter it returns to SetConverter on the same context.
    /// </summary>
    public static ConfigBuilder AddHandler(this ConfigBuilder obj, Func<Context, IConverter3> selector)
    {
        obj.GetActions().Add(context => context.SetConverter(selector(context)));
        return obj;
    }

    public static ConfigBuilder WithRule(this ConfigBuilder obj, ConfigBuilder.Rule value)
    {
        obj.GetRuleSettings().SetRule(value);
        return obj;
    }

    public static ConfigBuilder WithPreference(this ConfigBuilder obj, bool value)
    {
        obj.GetRuleSettings().SetPreference(value);
        return obj;
    }

    public static ConfigBuilder WithOverride(this ConfigBuilder obj, bool value)
    {
        obj.GetRuleSettings().SetOverride(value);
        return obj;
    }

    /// <summary>
    /// Goes through WithHandler with a handler that returns true for every exception, so whatever
    /// SetHandler does with a handler applies here too.
    /// </summary>
    public static ConfigBuilder WithDefault(this ConfigBuilder obj)
    {
        obj.WithHandler(exception => true);
        return obj;
    }

    public static ConfigBuilder WithHandler(this ConfigBuilder obj, ConfigBuilder.DefaultHandler value)
    {
        obj.GetRuleSettings().SetHandler(value);
        return obj;
    }

    /// <summary>
    /// A null value is ignored and the builder is returned unchanged, so this list never gets null
    /// entries through this method.
    /// </summary>
    public static ConfigBuilder AddFilterItem(this ConfigBuilder obj, ActionBase2 value)
    {
        if (value != null)
        {
            obj.GetLimitSettings().GetFilterItems().Add(value);
        }
        return obj;
    }

    /// <summary>
    /// Works on the same filter list that AddFilterItem fills, and removes every entry for which
    /// match returns true, not only the first one.
    /// </summary>
    public static ConfigBuilder RemoveEntries(this ConfigBuilder obj, Predicate<ActionBase2> match)
    {
        obj.GetLimitSettings().GetFilterItems().RemoveAll(match);
        return obj;
    }

    public static ConfigBuilder WithTimeout(this ConfigBuilder obj, TimeSpan value)
    {
        obj.GetLimitSettings().SetTimeout(value);
        return obj;
    }

    public static ConfigBuilder WithSize(this ConfigBuilder obj, uint value)
    {
        obj.GetLimitSettings().SetSize(value);
        return obj;
    }

    public static ConfigBuilder WithDepth(this ConfigBuilder obj, int value)
    {
        obj.GetDepthSettings().SetDepth(value);
        return obj;
    }

    public static ConfigBuilder WithOptions(this ConfigBuilder obj, IErrorHandler2 value)
    {
        obj.SetErrorHandler(value);
        return obj;
    }

    public static ConfigBuilder AddAction(this ConfigBuilder obj, Action<Context> value)
    {
        obj.GetActions().Add(value);
        return obj;
    }

    /// <summary>
    /// Shorthand that wraps the name and flag in a NamedRecord and hands it to WithRecord as its
    /// resource builder.
    /// </summary>
    public static ConfigBuilder WithNameFlag(this ConfigBuilder obj, string name, bool value)
    {
        return obj.WithRecord(new NamedRecord(name, value));
    }

    public static ConfigBuilder WithRecord(this ConfigBuilder obj, IResourceBuilder value)
    {
        obj.GetRecordSettings().SetResourceBuilder(value);
        return obj;
    }
}
