/*
 * Runs the functions a brg builder holds, either chaining them so each result feeds the next step
 * or calling each once to build a list; also adds a settable boolean to FontOptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class FunctionPipelineExtensions
{
    public static TComponent Compose<TComponent>(this brg<TComponent, TComponent> builder, TComponent parentComponent) 
    {
        // With steps f then g, the result is g(f(parentComponent)); with no steps, parentComponent
        // comes back unchanged.
        return builder.arkq().Aggregate(parentComponent, (current, build) => build(current));
    }

    public static TComponent Compose<TArgument, TComponent>(this brg<TArgument, TComponent> builder, TComponent documentSummaryComponent, Func<TComponent, TArgument> argument) 
    {
        // Each step receives argument applied to the running component, not the component itself.
        return builder.arkq().Aggregate(documentSummaryComponent, (current, build) => build(argument(current)));
    }

    public static List<TComponent> ToComponentList<TComponent>(this brg<krn, TComponent> builder) 
    {
        // Every function receives default(krn), so no result depends on a supplied argument.
        return ((IEnumerable<Func<krn, TComponent>>)builder).Select(build => build(default(krn))).ToList();
    }

    public static List<TComponent> ToBoundComponentList<TArgument, TComponent>(this brg<TArgument, TComponent> builder, TArgument argument) 
    {
        return ((IEnumerable<Func<TArgument, TComponent>>)builder).Select(build => build(argument)).ToList();
    }
}

internal sealed class EnabledFlag : FontOptions
{
    public bool GetEnabled() 
    {
        return this.isEnabled;
    }

    public void SetEnabled(bool restore) 
    {
        this.isEnabled = restore;
    }

    /// <summary>
    /// False until SetEnabled is called.
    /// </summary>
    private bool isEnabled; 
}
