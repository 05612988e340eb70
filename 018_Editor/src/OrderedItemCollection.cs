/// <summary>
/// Holds StyleBlocks in insertion order and looks them up by the string form of each block's
/// selector. Two structures are kept in step: the keys list gives the order, and the dictionary
/// gives lookup and catches duplicate selector strings. Every mutation updates both, and Remove and
/// RemoveAt throw InvalidOperationException when they find the two out of step. Positions are
/// 1-based, negatives count from the end, and 0 is always rejected. Enumeration walks the indexer
/// from position 1 upward.
/// </summary>
internal sealed class OrderedItemCollection : System.Collections.Generic.IEnumerable<StyleBlock>, System.Collections.IEnumerable
{
	/// <summary>
	/// Keyed by ISelector.ToString, so distinct selector objects with the same text collide. The
	/// keys list is searched with the selector's own equality, in IndexOf and Remove.
	/// </summary>
	private readonly System.Collections.Generic.Dictionary<string, StyleBlock> itemsByKey;

	private readonly System.Collections.Generic.List<ISelector> keys;

	public OrderedItemCollection()
	{
		this.itemsByKey = new System.Collections.Generic.Dictionary<string, StyleBlock>();
		this.keys = new System.Collections.Generic.List<ISelector>();
	}

	public OrderedItemCollection(int capacity)
	{
		this.itemsByKey = new System.Collections.Generic.Dictionary<string, StyleBlock>(capacity);
		this.keys = new System.Collections.Generic.List<ISelector>(capacity);
	}

	/// <summary>
	/// The count comes from the dictionary, which matches the list while the two are in step.
	/// </summary>
	public int Count()
	{
		return this.itemsByKey.Count;
	}

	public void Add(StyleBlock item)
	{
		if (item == null)
		{
			throw new System.ArgumentNullException(StringResolver.GetString(-1069124521));
		}
		// int.MaxValue is above any reachable Count, so InsertAt takes its append branch.
		this.InsertAt(int.MaxValue, item);
	}

	public void AddFirst(StyleBlock item)
	{
		if (item == null)
		{
			throw new System.ArgumentNullException(StringResolver.GetString(-1069124500));
		}
		this.InsertAt(1, item);
	}

	/// <summary>
	/// Returns the 1-based position the item ends up at. 0 throws, and a duplicate selector string
	/// throws with the existing position. -1, or any value above Count, appends. 1, or a negative
	/// whose size exceeds Count, inserts at the front. Other negatives count from the end: with
	/// Count 3, -2 gives index 3 - 2 + 1 = 2, the item becomes third, and 3 is returned.
	/// </summary>
	public int InsertAt(int position, StyleBlock item)
	{
		if (item == null)
		{
			throw new System.ArgumentNullException(StringResolver.GetString(-1069124487));
		}
		if (position == 0)
		{
			throw new System.ArgumentOutOfRangeException(StringResolver.GetString(-1069124490), position, StringResolver.GetString(-1069124605));
		}
		if (this.Count() == 2147483647)
		{
			throw new System.InvalidOperationException(string.Format(StringResolver.GetString(-1069123647), 2147483647));
		}
		if (this.itemsByKey.ContainsKey(item.GetSource().ToString()))
		{
			int existingIndex = this.keys.IndexOf(item.GetSource());
			throw new System.ArgumentException(string.Format(StringResolver.GetString(-1069123663), item.GetSource().ToString(), existingIndex + 1), StringResolver.GetString(-1069123793));
		}
		int insertedPosition;
		if (position <= this.Count() && position != -1)
		{
			if (position == 1 || (position < 0 && System.Math.Abs(position) > this.Count()))
			{
				this.keys.Insert(0, item.GetSource());
				insertedPosition = 1;
			}
			else
			{
				int index = (position > 0) ? (position - 1) : (this.Count() + position + 1);
				this.keys.Insert(index, item.GetSource());
				insertedPosition = index + 1;
			}
		}
		else
		{
			this.keys.Add(item.GetSource());
			// Count still excludes the new item, because the dictionary is updated after this. So
			// with 3 items the result is 4.
			insertedPosition = this.Count() + 1;
		}
		// The dictionary is updated only here, after every position calculation above has used the
		// old Count.
		this.itemsByKey.Add(item.GetSource().ToString(), item);
		return insertedPosition;
	}

	/// <summary>
	/// If a block with the same selector string exists, the new block's contents are merged into it
	/// and the new block itself is not stored. Otherwise the block is appended. overwrite is passed
	/// through to Merge.
	/// </summary>
	public void AddOrMerge(StyleBlock item, bool overwrite)
	{
		if (item == null)
		{
			throw new System.ArgumentNullException(StringResolver.GetString(-1069123804));
		}
		StyleBlock existing = this.TryGetByKey(item.GetSource(), false);
		if (existing == null)
		{
			this.Add(item);
			return;
		}
		existing.GetContents().Merge(item.GetContents(), overwrite);
	}

	public bool Contains(ISelector key)
	{
		if (key == null)
		{
			throw new System.ArgumentNullException(StringResolver.GetString(-1069123791));
		}
		return this.itemsByKey.ContainsKey(key.ToString());
	}

	/// <summary>
	/// Returns 0 when the selector string is absent, so 0 means not found and real positions start
	/// at 1.
	/// </summary>
	public int IndexOf(ISelector key)
	{
		if (key == null)
		{
			throw new System.ArgumentNullException(StringResolver.GetString(-1069123890));
		}
		if (!this.itemsByKey.ContainsKey(key.ToString()))
		{
			return 0;
		}
		return this.keys.IndexOf(key) + 1;
	}

	/// <summary>
	/// Valid positions are 1..Count and -1..-Count, where -1 is the last item (index Count - 1).
	/// InsertAt maps negatives one step differently: there -1 appends after the last item.
	/// </summary>
	public StyleBlock this[int position]
	{
		get
		{
			if (position == 0)
			{
				throw new System.ArgumentOutOfRangeException(StringResolver.GetString(-1069123877), position, StringResolver.GetString(-1069124605));
			}
			if (position > this.Count())
			{
				throw new System.ArgumentOutOfRangeException(StringResolver.GetString(-1069123888), position, string.Format(StringResolver.GetString(-1069123859), this.Count()));
			}
			if (position < 0 && System.Math.Abs(position) > this.Count())
			{
				throw new System.ArgumentOutOfRangeException(StringResolver.GetString(-1069123931), position, string.Format(StringResolver.GetString(-1069123918), this.Count()));
			}
			int index = (position > 0) ? (position - 1) : (this.Count() + position);
			ISelector key = this.keys[index];
			return this.itemsByKey[key.ToString()];
		}
		// Position Count + 1 appends; other valid positions replace the block there. A value whose
		// selector string already exists is allowed only at its own position, so a block can be
		// replaced by another with the same selector. The list slot is overwritten before the old
		// dictionary key is removed.
		set
		{
			if (position == 0)
			{
				throw new System.ArgumentOutOfRangeException(StringResolver.GetString(-1069124086), position, StringResolver.GetString(-1069124605));
			}
			if (position > this.Count() + 1)
			{
				throw new System.ArgumentOutOfRangeException(StringResolver.GetString(-1069124089), position, string.Format(StringResolver.GetString(-1069124068), this.Count()));
			}
			if (position < 0 && System.Math.Abs(position) > this.Count())
			{
				throw new System.ArgumentOutOfRangeException(StringResolver.GetString(-1069127197), position, string.Format(StringResolver.GetString(-1069123918), this.Count()));
			}
			if (value == null)
			{
				throw new System.ArgumentNullException(StringResolver.GetString(-1069127176));
			}
			int index = (position > 0) ? (position - 1) : (this.Count() + position);
			if (this.itemsByKey.ContainsKey(value.GetSource().ToString()))
			{
				int existingIndex = this.keys.IndexOf(value.GetSource());
				if (index != existingIndex)
				{
					throw new System.ArgumentException(string.Format(StringResolver.GetString(-1069127179), value.GetSource().ToString(), existingIndex + 1), StringResolver.GetString(-1069127317));
				}
			}
			if (index == this.Count())
			{
				this.keys.Add(value.GetSource());
				this.itemsByKey.Add(value.GetSource().ToString(), value);
				return;
			}
			ISelector key = this.keys[index];
			this.keys[index] = value.GetSource();
			if (!this.itemsByKey.Remove(key.ToString()))
			{
				throw new System.InvalidOperationException(string.Format(StringResolver.GetString(-1069127328), key.ToString(), value.GetSource().ToString()));
			}
			this.itemsByKey.Add(value.GetSource().ToString(), value);
		}
	}

	/// <summary>
	/// Looks up by the parsed selector's ToString, not by name as given. A name that does not parse
	/// throws ArgumentOutOfRangeException even when throwIfMissing is false.
	/// </summary>
	public StyleBlock GetByName(string name, bool throwIfMissing)
	{
		ISelector selector = SelectorParser.Parse(name);
		if (selector == null)
		{
			throw new System.ArgumentOutOfRangeException(StringResolver.GetString(-1069127426), name, StringResolver.GetString(-1069127541));
		}
		StyleBlock result;
		if (this.itemsByKey.TryGetValue(selector.ToString(), out result))
		{
			return result;
		}
		if (throwIfMissing)
		{
			throw new System.Collections.Generic.KeyNotFoundException(string.Format(StringResolver.GetString(-1069127500), selector.ToString()));
		}
		return null;
	}

	public StyleBlock TryGetByKey(ISelector key, bool throwIfMissing)
	{
		if (key == null)
		{
			throw new System.ArgumentNullException(StringResolver.GetString(-1069127666));
		}
		StyleBlock result;
		if (this.itemsByKey.TryGetValue(key.ToString(), out result))
		{
			return result;
		}
		if (throwIfMissing)
		{
			throw new System.Collections.Generic.KeyNotFoundException(string.Format(StringResolver.GetString(-1069127500), key.ToString()));
		}
		return null;
	}

	/// <summary>
	/// Uses the same position rules as the getter and returns the removed block. The list entry is
	/// removed before the dictionary is checked.
	/// </summary>
	public StyleBlock RemoveAt(int position)
	{
		if (position == 0)
		{
			throw new System.ArgumentOutOfRangeException(StringResolver.GetString(-1069127653), position, StringResolver.GetString(-1069124605));
		}
		if (position > this.Count())
		{
			throw new System.ArgumentOutOfRangeException(StringResolver.GetString(-1069127664), position, string.Format(StringResolver.GetString(-1069127635), position, this.Count()));
		}
		if (position < 0 && System.Math.Abs(position) > this.Count())
		{
			throw new System.ArgumentOutOfRangeException(StringResolver.GetString(-1069126657), position, string.Format(StringResolver.GetString(-1069126668), position, this.Count()));
		}
		int index = (position > 0) ? (position - 1) : (this.Count() + position);
		ISelector key = this.keys[index];
		this.keys.RemoveAt(index);
		StyleBlock result;
		if (!this.itemsByKey.TryGetValue(key.ToString(), out result))
		{
			throw new System.InvalidOperationException(string.Format(StringResolver.GetString(-1069126842), key.ToString(), position));
		}
		this.itemsByKey.Remove(key.ToString());
		return result;
	}

	/// <summary>
	/// The dictionary entry is removed first. If the list then holds no equal selector, the
	/// exception is thrown with that entry already gone.
	/// </summary>
	public bool Remove(ISelector key)
	{
		if (key == null)
		{
			throw new System.ArgumentNullException(StringResolver.GetString(-1069126960));
		}
		if (!this.itemsByKey.Remove(key.ToString()))
		{
			return false;
		}
		if (!this.keys.Remove(key))
		{
			throw new System.InvalidOperationException(string.Format(StringResolver.GetString(-1069126931), key.ToString(), this.itemsByKey.Count, this.keys.Count));
		}
		return true;
	}

	/// <summary>
	/// Returns how many items there were before clearing.
	/// </summary>
	public int Clear()
	{
		int result = this.Count();
		this.itemsByKey.Clear();
		this.keys.Clear();
		return result;
	}

	public System.Collections.Generic.IEnumerator<StyleBlock> GetEnumerator()
	{
		return new OrderedItemCollection.Enumerator(this);
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	/// <summary>
	/// position holds the last 1-based position returned, starting at 0. Count is read again on
	/// every step, so insertions or removals during enumeration change which items come back.
	/// </summary>
	private sealed class Enumerator : System.Collections.Generic.IEnumerator<StyleBlock>, System.IDisposable, System.Collections.IEnumerator
	{
		private readonly OrderedItemCollection collection;

		private StyleBlock current;

		private int position;

		internal Enumerator(OrderedItemCollection collection)
		{
			this.collection = collection;
			this.position = 0;
			this.current = null;
		}

		public void Dispose()
		{
		}

		public void Reset()
		{
			this.position = 0;
			this.current = null;
		}

		public StyleBlock Current
		{
			get
			{
				return this.current;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			get
			{
				return this.current;
			}
		}

		public bool MoveNext()
		{
			if (this.position >= this.collection.Count())
			{
				this.current = null;
				return false;
			}
			this.position++;
			this.current = this.collection[this.position];
			return true;
		}
	}
}
