/// <summary>
/// Walks formula references depth-first to decide whether a cell depends, directly or through other
/// formulas, on what EvaluateArrayFormula reports, and caches each answer in the shared LookupTable
/// under the packed sheet-and-cell key. IsReferenceDependent pushes a frame for each cell it visits
/// onto levels, lets EvaluateArrayFormula recurse back into it, and records the keys found
/// dependent in the caller's frame. A table entry is one of three things: a two-slot array of flags
/// and depth while the cell is being visited, a finished array, or one of the marker arrays. Flag
/// bit 1 means the cell is on the stack, bit 2 that it is part of a cycle, and bit 4 that it is
/// dependent. A cell met again while still on the stack joins cycleKeys, and the whole cycle is
/// settled when its shallowest member finishes.
/// </summary>
internal sealed class DependencyTracker : FormulaReferenceChecker
{
	/// <summary>
	/// Index of the frame for the cell now being visited; 0 is the root frame, which collects
	/// top-level results.
	/// </summary>
	private int level;
	/// <summary>
	/// Keys handed over by StoreValuesWithFlag; when the next visit finishes they receive that
	/// visit's table entry, and the field is then cleared.
	/// </summary>
	private long[] pendingKeys;
	/// <summary>
	/// Stack of frames, grown by doubling. In a frame above 0, slot 0 holds the flags, slot 1 the
	/// cell key, and later slots the keys of dependent cells found under it.
	/// </summary>
	private BitFlagSet[] levels = new BitFlagSet[8];
	/// <summary>
	/// Keys of the cycle being resolved; slot 0 is kept as the member with the shallowest depth.
	/// </summary>
	private BitFlagSet cycleKeys = new BitFlagSet(8);
	/// <summary>
	/// The markers are distinct empty arrays told apart by reference: NoChildren marks a settled
	/// non-dependent cell and Stale a settled dependent cell with no recorded keys.
	/// </summary>
	internal static readonly long[] NoChildren = new long[0];
	internal static readonly long[] Stale = new long[0];
	internal static readonly long[] Placeholder = new long[0];
	internal DependencyTracker(int sheetIndex, int row, int column, EvalContext3 context)
		: base(sheetIndex, row, column, context)
	{
		levels[0] = new BitFlagSet(8);
	}
	internal DependencyTracker(int sheetIndex, int row, int column, EvalContext3 context, System.Collections.Hashtable lookup)
		: base(sheetIndex, row, column, context, lookup)
	{
		levels[0] = new BitFlagSet(8);
	}
	internal static System.Collections.Hashtable CopyLiveEntries(System.Collections.Hashtable table)
	{
		// The string.Empty slot counts the cells found dependent; with none, there is nothing to
		// copy.
		int count = (int)table[string.Empty];
		if (count < 1)
		{
			return null;
		}
		System.Collections.Hashtable result = new System.Collections.Hashtable(count + 4);
		foreach (object key in table.Keys)
		{
			// Skips the count slot and settled non-dependent cells, and keeps Stale markers and
			// finished arrays.
			if (key != (object)string.Empty)
			{
				object value = table[key];
				if (value != NoChildren)
				{
					result.Add(key, value);
				}
			}
		}
		return result;
	}
	internal void ResetLevel()
	{
		BitFlagSet root = levels[0];
		root.bgfz(0, root.bgfz());
		level = 0;
	}
	internal long[] TakePending()
	{
		BitFlagSet root = levels[0];
		if (root.bgfz() > 0)
		{
			root.bgfz(0, false);
			return root.bgfz(false);
		}
		return null;
	}
	internal override bool IsReferenceDependent(int sheetIndex, FormulaCell cell)
	{
		long key = FormulaCell.avde(sheetIndex, cell.avcx);
		System.Collections.Hashtable table = LookupTable;
		object entry = table[key];
		if (entry != null)
		{
			if (entry == NoChildren)
			{
				return false;
			}
			if (entry == Stale)
			{
				levels[level].bgfz(key);
				return true;
			}
			long flags = ((long[])entry)[0];
			if ((flags & 4L) != 0L)
			{
				levels[level].bgfz(key);
				return true;
			}
			// Bit 1 means the cell is still on the stack, so this reference closes a cycle; a
			// reference from the cell's own frame is ignored.
			if ((flags & 1L) != 0L)
			{
				if (levels[level][1] == key)
				{
					return false;
				}
				long[] state = (long[])table[key];
				// The frame at the recorded depth is flagged as cyclic. A new member goes to slot
				// 0 when the current head has left the stack or sits deeper, which keeps the
				// shallowest member first.
				int depth = (int)state[1];
				BitFlagSet frame = levels[depth];
				flags = frame[0];
				if ((flags & 2L) == 0L)
				{
					flags |= 2L;
					frame[0] = flags;
					state[0] = flags;
					if (cycleKeys.bgfz() > 0)
					{
						state = (long[])table[cycleKeys[0]];
						if ((state[0] & 1L) == 0L || state[1] > depth)
						{
							cycleKeys.bgga(key, 0);
						}
						else
						{
							cycleKeys.bgfz(key);
						}
					}
					else
					{
						cycleKeys.bgfz(key);
					}
				}
				// Every frame between that depth and the current one is also in the cycle, so each
				// one is flagged in both its frame and the table and then added to cycleKeys.
				depth++;
				while (depth <= level)
				{
					frame = levels[depth];
					flags = frame[0];
					if ((flags & 2L) == 0L)
					{
						flags |= 2L;
						frame[0] = flags;
						((long[])table[frame[1]])[0] = flags;
						cycleKeys.bgfz(frame[1]);
					}
					depth++;
				}
				return false;
			}
			return false;
		}
		if (HasPendingCell(sheetIndex, cell.avdb, (int)cell.avdc))
		{
			return false;
		}
		// Pushes a frame holding flags 1 and the key, with a matching in-progress table entry that
		// records this depth.
		level++;
		if (level == levels.Length)
		{
			BitFlagSet[] grown = new BitFlagSet[level * 2];
			System.Array.Copy(levels, 0, grown, 0, level);
			levels = grown;
		}
		BitFlagSet current = (levels[level] = new BitFlagSet(8));
		current.bgfz(1L);
		current.bgfz(key);
		table.Add(key, new long[2] { 1L, level });
		if (EvaluateArrayFormula(sheetIndex, cell))
		{
			int count = (int)table[string.Empty];
			table[string.Empty] = count + 1;
			long currentFlags = current[0];
			// In a cycle the dependency spreads to every member, which gets bit 4 and loses bit 2.
			// Members whose frames are still on the stack get the same flags in the frame; the
			// others are settled as Stale.
			if ((currentFlags & 2L) != 0L)
			{
				int cycleCount = cycleKeys.bgfz();
				long[] cycleItems = cycleKeys.bggb();
				for (int i = 0; i < cycleCount; i++)
				{
					long cycleKey = cycleItems[i];
					long[] cycleState = (long[])table[cycleKey];
					currentFlags = cycleState[0];
					cycleState[0] = ((currentFlags & 0xFDL) | 4L);
					int cycleLevel = (int)cycleState[1];
					if (cycleLevel < level && levels[cycleLevel][1] == cycleKey)
					{
						currentFlags = levels[cycleLevel][0];
						levels[cycleLevel][0] = ((currentFlags & 0xFDL) | 4L);
					}
					else
					{
						table[cycleKey] = Stale;
					}
				}
				cycleKeys.bgfz(0, cycleCount);
			}
			else if (current.bgfz() > 2)
			{
				// When the frame holds more than the flags and the key, an array built from it is
				// cached with slot 0 set to 4, which later lookups read as dependent.
				current.bgfz(2, false);
				long[] value = current.bgga(1, current.bgfz() - 1);
				value[0] = 4L;
				table[key] = value;
			}
			else
			{
				table[key] = Stale;
			}
			// Pops the frame and reports this cell as a dependent key to the caller's frame.
			level--;
			levels[level].bgfz(key);
			if (pendingKeys != null)
			{
				this.ApplyPendingKeys(key);
			}
			return true;
		}
		long finalFlags = current[0];
		if ((finalFlags & 2L) != 0L)
		{
			// Only the shallowest member settles the cycle, giving every member the same answer
			// taken from bit 4; other members only drop their on-stack bit.
			if (key == cycleKeys[0])
			{
				long[] result = (((finalFlags & 4L) == 0L) ? NoChildren : Stale);
				int cycleCount = cycleKeys.bgfz();
				long[] cycleItems = cycleKeys.bggb();
				for (int j = 0; j < cycleCount; j++)
				{
					table[cycleItems[j]] = result;
				}
				cycleKeys.bgfz(0, cycleCount);
			}
			else
			{
				((long[])table[key])[0] &= 0xFEL;
			}
		}
		else
		{
			table[key] = (((finalFlags & 4L) == 0L) ? NoChildren : Stale);
		}
		level--;
		if (pendingKeys != null)
		{
			this.ApplyPendingKeys(key);
		}
		return false;
	}
	/// <summary>
	/// Marks the keys as in progress at the current depth, so later references to them take the
	/// cycle path instead of being visited.
	/// </summary>
	protected override void StoreValues(long[] keys)
	{
		System.Collections.Hashtable table = LookupTable;
		foreach (long key in keys)
		{
			object entry = table[key];
			if (entry == null)
			{
				table.Add(key, new long[2] { 1L, level });
			}
			else
			{
				((long[])entry)[0] |= 1L;
			}
		}
	}
	protected override void StoreValuesWithFlag(long[] keys, bool flag)
	{
		pendingKeys = keys;
	}
	private void ApplyPendingKeys(long key)
	{
		System.Collections.Hashtable table = LookupTable;
		object value = table[key];
		long[] keys = pendingKeys;
		foreach (long pendingKey in keys)
		{
			table[pendingKey] = value;
		}
		pendingKeys = null;
	}
	/// <summary>
	/// Works together with SaveResult: the frame's current count marks a start point, and
	/// SaveResult copies the keys added after it, or returns null if none were added.
	/// </summary>
	protected override object CaptureState()
	{
		return levels[level].bgfz();
	}
	protected override object SaveResult(object state)
	{
		int start = (int)state;
		BitFlagSet frame = levels[level];
		if (frame.bgfz() > start)
		{
			long[] saved = new long[frame.bgfz() - start];
			System.Array.Copy(frame.bggb(), start, saved, 0, saved.Length);
			return saved;
		}
		return null;
	}
	protected override void RestoreResult(object state)
	{
		long[] saved = (long[])state;
		levels[level].bgfz(saved, 0, saved.Length);
	}
	/// <summary>
	/// Adds back only the saved keys whose cell passes both tests: avdb against cbll and avdc
	/// against cblo.
	/// </summary>
	protected override void ApplyResult(object state, Aspose.Cells.CellArea area)
	{
		long[] keys = (long[])state;
		Aspose.Cells.WorksheetCollection worksheets = Context.alwv.aayh;
		BitFlagSet frame = levels[level];
		foreach (long key in keys)
		{
			FormulaCell cell = worksheets[FormulaCell.avde(key)].Cells.cbmg[FormulaCell.avds(key)];
			if (area.cbll(cell.avdb) && area.cblo((int)cell.avdc))
			{
				frame.bgfz(key);
			}
		}
	}
}
