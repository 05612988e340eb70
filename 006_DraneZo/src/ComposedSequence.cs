/*
 * Chains several projected, optionally filtered sources into one sequence of T. Each AddStage
 * stores a factory rather than an enumerator. Every GetEnumerator call therefore builds fresh
 * enumerators for all stages, in the order they were added, and passes the list to
 * ChainedEnumerator. The sources are read again on each enumeration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal sealed class ComposedSequence<T> : IEnumerable<T>, IEnumerable
{
	public ComposedSequence()
	{
		this.stages = new List<Func<IEnumerator<T>>>();
	}

	public ComposedSequence(IEnumerable<T> source, Func<T, bool> predicate) : this()
	{
		this.AddStage<T>(source, item => item, predicate);
	}

	public void AddStage<TSource>(IEnumerable<TSource> source, Func<TSource, T> selector)
	{
		this.AddStage<TSource>(source, selector, null);
	}

	public void AddStage<TSource>(IEnumerable<TSource> source, Func<TSource, T> selector, Func<TSource, bool> predicate)
	{
		bool flag = predicate == null;
		if (flag)
		{
			this.stages.Add(() => new SelectWhereEnumerator<TSource, T>(source, selector));
		}
		else
		{
			this.stages.Add(() => new SelectWhereEnumerator<TSource, T>(source, selector, predicate));
		}
	}

	public IEnumerator<T> GetEnumerator()
	{
		return new ChainedEnumerator<T>(this.stages.Select(stage => stage()).ToList<IEnumerator<T>>());
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	private readonly List<Func<IEnumerator<T>>> stages;
}
