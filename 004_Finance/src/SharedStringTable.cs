using System.Collections;

/// <summary>
/// Pool of shared strings with reference counting.
/// </summary>
internal sealed class SharedStringTable
{
	/// <summary>
	/// hash table to look up strings.
	/// </summary>
	private Hashtable lookup;

	/// <summary>
	/// entries of the pool by index
	/// </summary>
	internal Token2[] entries;

	/// <summary>
	/// Free indices of the pool
	/// </summary>
	private IntStack freeIndices;

	/// <summary>
	/// Number of entries in the pool
	/// </summary>
	private int count;

	/// <summary>
	/// Initializes a new instance of the <see cref="SharedStringTable"/> class
	/// </summary>
	internal SharedStringTable()
	{
		this.count = 0;
		this.lookup = new Hashtable();
		// Starts with 16 slots and doubles as needed.
		this.entries = new Token2[16];
		this.freeIndices = new IntStack();
	}

	/// <summary>
	/// Gets total references present in this pool
	/// </summary>
	internal uint GetTotalReferences()
	{
		uint cReferences = 0;
		for (int i = 0; i < entries.Length; i++)
		{
			if (entries[i] != null)
			{
				// Offset holds the reference count of an entry, not a position. Length holds the
				// entry's index in the pool.
				cReferences += (uint)entries[i].Offset;
			}
		}

		return cReferences;
	}

	/// <summary>
	/// Gets underlying value of <see cref="count"/>.
	/// </summary>
	internal int Count()
	{
		return count;
	}

	/// <summary>
	/// Sets value of <see cref="count"/>.
	/// </summary>
	internal void SetCount(int value)
	{
		this.count = value;
	}

	/// <summary>
	/// Increase size of the pool
	/// </summary>
	/// <param name="amount">Number of entries to add</param>
	private void EnsureCapacity(int amount)
	{
		// Grows when count + amount reaches the length. Entries are indexed by slot, so count is
		// only an approximate bound when slots are free.
		if (this.count + amount >= this.entries.Length)
		{
			Token2[] temp = new Token2[this.entries.Length * 2];
			for (int i = 0; i < this.entries.Length; i++)
			{
				temp[i] = this.entries[i];
			}

			this.entries = temp;
		}
	}

	/// <summary>
	/// Adds a string to the pool if not present and stores it in a cell
	/// </summary>
	/// <param name="resource">String to add</param>
	/// <param name="pg">Cell to store the entry in</param>
	internal void WriteSharedString(string resource, Cell pg)
	{
		pg.SetValueObject(this.AddString(resource));
	}

	/// <summary>
	/// Adds a string to the pool if not present, otherwise increases its references
	/// </summary>
	/// <param name="resource">String to add</param>
	internal Token2 AddString(string resource)
	{
		// The Hashtable indexer returns null for a missing key, which is what marks the string as
		// new.
		Token2 temp = (Token2)this.lookup[resource];
		if (temp != null)
		{
			temp.Offset++;
		}
		else
		{
			temp = new Token2(resource, 1);
			this.lookup[resource] = temp;
			// reuse a free index if there is one
			if (this.freeIndices.GetCount() != 0)
			{
				int iIndex = this.freeIndices.Pop();
				this.entries[iIndex] = temp;
				temp.Length = iIndex;
			}
			else if (this.count < this.entries.Length)
			{
				this.entries[this.count] = temp;
				// set back pointer to index
				temp.Length = this.count;
			}
			else
			{
				// no place left, expand the pool
				this.EnsureCapacity(1);
				this.entries[this.count] = temp;
				temp.Length = this.count;
			}

			// increment size of pool
			this.count++;
		}

		return temp;
	}

	/// <summary>
	/// Decrements the references of the given entry and removes it from the pool
	/// if no references remain
	/// </summary>
	/// <param name="resource">Entry to release</param>
	internal void ReleaseString(object resource, Cell pg)
	{
		if (resource != null)
		{
			Token2 temp = (Token2)resource;

			// decrease references
			temp.Offset--;

			// When the count reaches zero the slot becomes free. Marker entries were never added
			// to the lookup table, so they are not removed from it.
			if (temp.Offset <= 0)
			{
				this.entries[temp.Length] = null;

				if (temp.IsNotMarker())
				{
					this.lookup.Remove(temp.Text);
				}

				this.count--;
				this.freeIndices.PushItem(temp.Length);
			}
		}
	}

	/// <summary>
	/// Adds an entry to the pool.
	/// </summary>
	/// <param name="element">Entry to add</param>
	internal void AddEntry(SegmentedRecord element)
	{
		// if free indices is empty append to the end
		int index;
		// Entries added here are not registered in the lookup table. InternEntry later finds
		// duplicates by scanning.
		if (this.freeIndices.GetCount() == 0)
		{
			this.EnsureCapacity(1);
			this.entries[this.count] = element;
			element.Length = this.count++;
		}
		else
		{
			// replace an existing index
			index = this.freeIndices.Pop();
			this.entries[index] = element;
			element.Length = index;
			this.count++;
		}
	}

	/// <summary>
	/// Interns an entry that is already in the pool: if an equal entry exists its
	/// references are increased and the given entry is removed again
	/// </summary>
	/// <param name="element">Entry to intern</param>
	internal int InternEntry(SegmentedRecord element, int acDataType, SheetCollection p)
	{
		// The element must already be in the pool, because a duplicate is removed through its
		// Length index.
		RangeTables.MergeRanges(element.Segments(), element.Text.Length, p.TryGetItem(acDataType), false);
		int i;
		Token2 item;
		int j;
		CountedNode[] nodes = new CountedNode[element.Segments().Count];
		for (i = 0; i < nodes.Length; i++)
		{
			nodes[i] = (CountedNode)element.Segments()[i];
		}

		byte[] o;
		string res = element.Text;
		o = RangeTables.BuildRunTable(acDataType, res, nodes, p);
		// -1 means no run table could be built, and the element stays in the pool unchanged.
		if (o == null)
		{
			return -1;
		}

		item = null;
		// Linear scan over every slot, so this costs time proportional to the capacity of the
		// pool.
		for (j = 0; j < this.entries.Length; j++)
		{
			item = this.entries[j];
			// The element itself is a marker entry too. If it reaches its own slot first, it
			// matches itself and is reported as existing.
			if (item != null && item.IsMarker() && ((SegmentedRecord)item).Matches(res, o))
			{
				// add reference count because already exists
				item.Offset++;

				int iDelete = element.Length;

				// add it to the free indices, we will use it later
				this.freeIndices.PushItem(iDelete);

				// delete duplicate entry from pool
				this.entries[iDelete] = null;

				// reduce size
				this.count--;

				return j;
			}
		}

		// keep the run data and drop the segments
		element.SetData(o);
		element.SetSegments(null);

		return element.Length;
	}
}
