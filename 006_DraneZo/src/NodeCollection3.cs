/*
 * Ordered list of StyledRun items tagged with a fixed ushort level. Runs added at either end get a
 * depth when theirs is zero, unless their code is 2. FindById searches only runs whose code is not
 * 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

internal sealed class NodeCollection3 : IEnumerable<StyledRun>, IEnumerable
{
	public NodeCollection3(ushort level)
	{
		this.SetLevel(level);
		this.items = new List<StyledRun>();
	}

	public NodeCollection3(ushort level, IEnumerable<StyledRun> runs)
	{
		this.SetLevel(level);
		bool flag = runs == null;
		if (flag)
		{
			this.items = new List<StyledRun>();
		}
		else
		{
			// ToList builds a new list, so later changes to the passed sequence do not affect this
			// collection.
			this.items = runs.ToList<StyledRun>();
		}
	}

	internal ushort GetLevel()
	{
		return this.level;
	}

	private void SetLevel(ushort value)
	{
		this.level = value;
	}

	internal int GetCount()
	{
		return this.items.Count;
	}

	[IndexerName("Item")]
	internal StyledRun this[int index]
	{
		get
		{
			return this.items[index];
		}
	}

	public IEnumerator<StyledRun> GetEnumerator()
	{
		return this.items.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	public void InsertFirst(StyledRun run)
	{
		bool flag = run.GetCode() != 2;
		if (flag)
		{
			bool flag2 = run.GetDepth() == 0;
			if (flag2)
			{
				// At the front, a zero depth becomes one less than the current first run's depth;
				// a first depth of 3 gives 2.
				run.SetDepth(this.FirstOrDefault<StyledRun>().GetDepth() - 1);
			}
		}
		this.items.Insert(0, run);
	}

	public void AppendNode(StyledRun run)
	{
		bool flag = run.GetCode() != 2;
		if (flag)
		{
			bool flag2 = run.GetDepth() == 0;
			if (flag2)
			{
				// At the end, a zero depth becomes count + 1 before adding, so with 2 items the
				// new run gets depth 3.
				run.SetDepth(this.GetCount() + 1);
			}
		}
		this.items.Add(run);
	}

	public void ClearItems()
	{
		this.items.Clear();
	}

	public StyledRun FindById(int id)
	{
		NodeCollection3.IdMatcher matcher = new NodeCollection3.IdMatcher();
		matcher.Id = id;
		// Code-2 runs are filtered out first; the first remaining run whose left item's id matches
		// is returned, or null when none does.
		return this.items.Where((StyledRun p) => p.GetCode() != 2).FirstOrDefault(new Func<StyledRun, bool>(matcher.MatchesId));
	}

	private readonly List<StyledRun> items;

	private ushort level;

	private sealed class IdMatcher
	{
		internal bool MatchesId(StyledRun p)
		{
			return p.GetLeft().GetId() == this.Id;
		}

		public int Id;
	}
}
