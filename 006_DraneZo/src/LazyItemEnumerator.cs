/*
 * Element source that yields one tree node, adding it to Items only when HasValue first runs past
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class LazyItemEnumerator : ElementSourceBase
{
	private ITreeNode item;

	private bool itemAdded;

	public LazyItemEnumerator(DecorationPainter painter, ITreeNode item) : base(painter)
	{
		this.Items = new List<ITreeNode>(10);
		this.item = item;
	}

	public override bool HasValue()
	{
		if (this.Position < this.Items.Count)
		{
			return true;
		}
		return this.EnsureItem(this.Position);
	}

	/// <summary>
	/// The flag stops a second add, so once Position reaches 1 this returns false.
	/// </summary>
	protected bool EnsureItem(int index)
	{
		if (!this.itemAdded)
		{
			this.Items.Add(this.item);
			this.itemAdded = true;
		}
		return index < this.Items.Count;
	}
}
