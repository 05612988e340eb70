/*
 * Extension helpers over ComponentModifiers. RunPipeline folds a value through each modifier in
 * order, and CollectResults calls every generator with one argument and gathers the outputs into a
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class PipelineExtensions
{
	public static TComponent RunPipeline<TComponent>(this ComponentModifiers<TComponent, TComponent> modifiers, TComponent initValue)
	{
		IEnumerable<Func<TComponent, TComponent>> enumerable = modifiers.GetModifiers();
		TComponent val = initValue;
		// With no modifiers the initial value comes back unchanged; with modifiers f then g, the
		// result is g(f(initValue)).
		return enumerable.Aggregate(val, (current, modifier) => modifier(current));
	}

	public static TComponent RunPipeline<TArgument, TComponent>(this ComponentModifiers<TArgument, TComponent> modifiers, TComponent initValue, Func<TComponent, TArgument> comp)
	{
		IEnumerable<Func<TArgument, TComponent>> enumerable = modifiers.GetModifiers();
		TComponent val = initValue;
		// Each step first turns the running value into the argument type with comp, then passes
		// that to the modifier.
		return enumerable.Aggregate(val, (current, modifier) => modifier(comp(current)));
	}

	public static List<TComponent> CollectResults<TComponent>(this ComponentModifiers<EmptyArgument, TComponent> itemGenerators)
	{
		ComponentModifiers<EmptyArgument, TComponent> modifiers = itemGenerators;
		return modifiers.Select(generator => generator(default(EmptyArgument))).ToList();
	}

	public static List<TComponent> CollectResults<TArgument, TComponent>(this ComponentModifiers<TArgument, TComponent> modifiers, TArgument arguments)
	{
		return modifiers.Select(generator => generator(arguments)).ToList();
	}
}
