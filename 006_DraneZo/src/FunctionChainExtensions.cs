/*
 * Runs a FunctionChain's functions in order. Fold threads a seed through each function,
 * FoldWithSelector converts the running value with the selector before each step, and both
 * ToResultList overloads call every function with one shared argument and collect the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;

static class FunctionChainExtensions
{
    public static TComponent Fold<TComponent>(this FunctionChain<TComponent, TComponent> a, TComponent b)
    {
        return a.fcpr().Aggregate(b, (TComponent g, Func<TComponent, TComponent> h) => h(g));
    }

    public static TComponent FoldWithSelector<TArgument, TComponent>(this FunctionChain<TArgument, TComponent> a, TComponent b, Func<TComponent, TArgument> c)
    {
        return a.fcpr().Aggregate(b, (TComponent d, Func<TArgument, TComponent> e) => e(c(d)));
    }

    public static List<TComponent> ToResultList<TComponent>(this FunctionChain<InputValue, TComponent> a)
    {
        // Each function receives default(InputValue) as its argument.
        return ((IEnumerable<Func<InputValue, TComponent>>)a).Select((Func<InputValue, TComponent> a0) => a0(default(InputValue))).ToList<TComponent>();
    }

    public static List<TComponent> ToResultList<TArgument, TComponent>(this FunctionChain<TArgument, TComponent> a, TArgument b)
    {
        return ((IEnumerable<Func<TArgument, TComponent>>)a).Select((Func<TArgument, TComponent> a0) => a0(b)).ToList<TComponent>();
    }
}
