using System;
using System.Collections.Generic;

/// <summary>
/// Represents a lazy list that walks its nodes only when they are requested.
/// </summary>
internal sealed class LazyItemList : NodeListBase
{
	/// <summary>
	/// Creates the walker over the nodes of the list.
	/// </summary>
	private Func<ITreeWalker> walkerFactory;

	/// <summary>
	/// Initializes a new instance of the <see cref="LazyItemList"/> class.
	/// </summary>
	/// <param name="node">The root node.</param>
	/// <param name="index">The start index.</param>
	/// <param name="filter">The node filter.</param>
	public LazyItemList(Node3 node, long index, Filter2 filter)
	{
		// A fresh walker is made on every enumeration, so each pass starts again from the same
		// node, index and filter, and the list holds no snapshot of the nodes.
		this.walkerFactory = () => node.Context.CreateWalker(node, index, (INodeFilter)filter);
	}

	/// <summary>
	/// Gets the node at the specified position.
	/// </summary>
	/// <param name="index">The index position.</param>
	/// <returns>The requested node, or null when there is none.</returns>
	public override Node3 this[int index]
	{
		get
		{
			// A negative index, or one past the end, yields null rather than an exception.
			if (index < 0)
			{
				return null;
			}

			// Every access walks from the start, so looping over the list by index costs quadratic
			// time.
			using (IEnumerator<Node3> enumerator = GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					if (index == 0)
					{
						return enumerator.Current;
					}

					index--;
				}
			}

			return null;
		}
	}

	/// <summary>
	/// Gets the length of the list.
	/// </summary>
	public override int Length
	{
		get
		{
			// The count walks the whole list on each call.
			using (IEnumerator<Node3> enumerator = GetEnumerator())
			{
				int count = 0;
				while (enumerator.MoveNext())
				{
					count++;
				}

				return count;
			}
		}
	}

	/// <summary>
	/// Gets the enumerator.
	/// </summary>
	/// <returns>A new enumerator.</returns>
	public override IEnumerator<Node3> GetEnumerator()
	{
		return new LazyEnumerator(this.walkerFactory.Invoke());
	}
}
