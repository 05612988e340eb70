/// <summary>
/// Represents one cell position in a grid. It holds the row and column index, the source element,
/// and four edge styles: a row track, a column track, and start and end borders. Construction takes
/// these from the source, keeping the source's style only in the first or last row or column and
/// using fwgp() elsewhere. Neighbouring nodes reconcile shared edges through LinkEdge. Outside
/// styles are folded in through the ApplyEdge and ApplyTrackStyle overloads, with the edge chosen
/// by an int from 0 to 3.
/// </summary>
internal class TrackNode
{
	/// <summary>
	/// On this path source stays null, so HasNoSource is true. AttachValue still runs, and the base
	/// InitializeTracks reads source.
	/// </summary>
	protected TrackNode(CellValue value, int rowIndex, int columnIndex) : this(rowIndex, columnIndex)
	{
		this.AttachValue(value);
	}

	/// <summary>
	/// source is assigned before AttachValue because InitializeTracks reads it.
	/// </summary>
	protected TrackNode(BodyElement source, int rowIndex, int columnIndex) : this(rowIndex, columnIndex)
	{
		this.source = source;
		this.AttachValue(source.__n93bc4133e12bb9250d5daebc());
	}

	/// <summary>
	/// parentGroup is set only after the chained constructors finish, so GetParentGroup still
	/// returns null during InitializeTracks.
	/// </summary>
	internal TrackNode(CellGroup group, int rowIndex, int columnIndex) : this(group.GetSource(), rowIndex, columnIndex)
	{
		this.parentGroup = group;
	}

	private TrackNode(int rowIndex, int columnIndex)
	{
		this.rowIndex = rowIndex;
		this.columnIndex = columnIndex;
	}

	/// <summary>
	/// These match the edge numbers used by LinkEdge, ApplyEdge and ApplyTrackStyle. Those methods
	/// test the literals 0 to 3, so assigning new values here does not change their behaviour.
	/// </summary>
	public static int RowAxis = 0;

	public static int ColumnAxis = 1;

	public static int StartEdge = 2;

	public static int EndEdge = 3;

	private CellGroup parentGroup;

	protected BodyElement source;

	private CursorState2 state;

	private int rowIndex;

	private int columnIndex;

	/// <summary>
	/// Holds up to eight bit flags, accessed through IsFlagSet and SetFlag.
	/// </summary>
	private byte flags;

	internal TypeTriple rowTrack;

	internal TypeTriple columnTrack;

	internal BorderStyle3 startBorder;

	internal BorderStyle3 endBorder;

	/// <summary>
	/// Stays null when the value given to AttachValue reports efkg(). Every border merge is then
	/// skipped.
	/// </summary>
	protected StyleResolver resolver;

	private void AttachValue(CellValue value)
	{
		// When efkg() is true, the resolver, tracks and borders all stay null.
		if (!value.efkg())
		{
			this.resolver = StyleResolver.gfzw(value.efkf());
			this.InitializeTracks();
		}
	}

	/// <summary>
	/// Example with gotu() returning 3: column 0 keeps rowTrack's cfug from the source, and columns
	/// 1 and 2 replace it with fwgp(). Columns 0 and 1 replace columnTrack's cfug, and column 2
	/// keeps it. By the same rule, startBorder comes from the source only on row 0, and endBorder
	/// only on the last row.
	/// </summary>
	protected virtual void InitializeTracks()
	{
		this.rowTrack = this.source.fywf.Clone();
		if (this.columnIndex > 0)
		{
			this.rowTrack.cfug = BorderStyle3.fwgp();
		}
		this.columnTrack = this.source.fywg.Clone();
		if (!this.IsLastColumn())
		{
			this.columnTrack.cfug = BorderStyle3.fwgp();
		}
		if (this.rowIndex == 0)
		{
			this.startBorder = this.source.fywh;
		}
		else
		{
			this.startBorder = BorderStyle3.fwgp();
		}
		if (this.IsLastRow())
		{
			this.endBorder = this.source.fywi;
			return;
		}
		this.endBorder = BorderStyle3.fwgp();
	}

	public BodyElement GetSource()
	{
		return this.source;
	}

	public CursorState2 GetState()
	{
		return this.state;
	}

	internal void SetState(CursorState2 state)
	{
		this.state = state;
	}

	public virtual CellGroup GetParentGroup()
	{
		return this.parentGroup;
	}

	public virtual bool IsSpanning()
	{
		return false;
	}

	public bool HasNoSource()
	{
		return this.source == null;
	}

	/// <summary>
	/// Virtual and read through source, so the base version needs source set.
	/// </summary>
	public virtual bool IsLastRow()
	{
		return this.rowIndex == this.source.gots() - 1;
	}

	public virtual bool IsLastColumn()
	{
		return this.columnIndex == this.source.gotu() - 1;
	}

	public int GetColumnIndex()
	{
		return this.columnIndex;
	}

	public int GetRowIndex()
	{
		return this.rowIndex;
	}

	public SymbolStyle.StyleSlot GetRowEdge(int index)
	{
		// Indexes 0, 1 and 2 select cfug, SecondaryType and TertiaryType; any other index returns
		// null.
		if (index == 0)
		{
			return this.rowTrack.cfug.fwgq();
		}
		if (index == 1)
		{
			return this.rowTrack.SecondaryType.fwgq();
		}
		if (index != 2)
		{
			return null;
		}
		return this.rowTrack.TertiaryType.fwgq();
	}

	public SymbolStyle.StyleSlot GetColumnEdge(int index)
	{
		if (index == 0)
		{
			return this.columnTrack.cfug.fwgq();
		}
		if (index == 1)
		{
			return this.columnTrack.SecondaryType.fwgq();
		}
		if (index != 2)
		{
			return null;
		}
		return this.columnTrack.TertiaryType.fwgq();
	}

	public SymbolStyle.StyleSlot GetStartBorder()
	{
		return this.startBorder.fwgq();
	}

	public SymbolStyle.StyleSlot GetEndBorder()
	{
		return this.endBorder.fwgq();
	}

	internal void LinkEdge(TrackNode other, int edge)
	{
		// Edge 0 merges the other node's columnTrack into this rowTrack, and edge 1 merges its
		// rowTrack into this columnTrack. Both use MergeWithCopy with only the first flag set.
		if (edge == 0)
		{
			this.rowTrack.MergeWithCopy(other.columnTrack, true, false, false);
			return;
		}
		if (edge == 1)
		{
			this.columnTrack.MergeWithCopy(other.rowTrack, true, false, false);
			return;
		}
		// For edges 2 and 3, the resolver combines this node's border with the other node's
		// opposite border. A non-null result is stored in both nodes, which then share one object.
		// A null result or a missing resolver leaves both untouched, and other edge values do
		// nothing.
		BorderStyle3 merged = null;
		if (edge == 2)
		{
			if (this.resolver != null)
			{
				merged = this.resolver.__nd1c5af8e1e3b9d9056fed1cc(this.startBorder, other.endBorder);
			}
			if (merged != null)
			{
				this.startBorder = merged;
				other.endBorder = merged;
				return;
			}
		}
		else if (edge == 3)
		{
			if (this.resolver != null)
			{
				merged = this.resolver.__nd1c5af8e1e3b9d9056fed1cc(this.endBorder, other.startBorder);
			}
			if (merged != null)
			{
				this.endBorder = merged;
				other.startBorder = merged;
			}
		}
	}

	internal void ApplyEdge(int edge, EdgeSource edges, bool mergePrimary, bool mergeSecondary, bool mergeTertiary)
	{
		if (edge == 0)
		{
			this.rowTrack.MergeAll(edges.fywf, mergePrimary, mergeSecondary, mergeTertiary);
			return;
		}
		if (edge != 1)
		{
			return;
		}
		this.columnTrack.MergeAll(edges.fywg, mergePrimary, mergeSecondary, mergeTertiary);
	}

	internal void ApplyEdge(int edge, EdgeSource edges)
	{
		// Edges 0 and 1 forward to the overload above with all three merge flags set.
		if (edge == 0 || edge == 1)
		{
			this.ApplyEdge(edge, edges, true, true, true);
			return;
		}
		if (edge == 2)
		{
			if (this.resolver != null)
			{
				// A null result from the resolver keeps the current border.
				this.startBorder = this.resolver.__nd1c5af8e1e3b9d9056fed1cc(this.startBorder, edges.fywh) ?? this.startBorder;
			}
		}
		else if (edge == 3 && this.resolver != null)
		{
			this.endBorder = this.resolver.__nd1c5af8e1e3b9d9056fed1cc(this.endBorder, edges.fywi) ?? this.endBorder;
		}
	}

	internal void ApplyEdge(int edge, BorderStyle3 border)
	{
		// Only edges 2 and 3 are handled; any other edge returns without change.
		if (edge != 2)
		{
			if (edge != 3)
			{
				return;
			}
			if (this.resolver != null)
			{
				this.endBorder = this.resolver.__nd1c5af8e1e3b9d9056fed1cc(this.endBorder, border) ?? this.endBorder;
			}
		}
		else if (this.resolver != null)
		{
			this.startBorder = this.resolver.__nd1c5af8e1e3b9d9056fed1cc(this.startBorder, border) ?? this.startBorder;
		}
	}

	internal void ApplyTrackStyle(int edge, TypeTriple style, bool mergePrimary, bool mergeSecondary, bool mergeTertiary)
	{
		if (edge == 0)
		{
			this.rowTrack.MergeInto(style, mergePrimary, mergeSecondary, mergeTertiary);
			return;
		}
		if (edge != 1)
		{
			return;
		}
		this.columnTrack.MergeInto(style, mergePrimary, mergeSecondary, mergeTertiary);
	}

	public bool IsFlagSet(int bit)
	{
		// 1 << bit is computed as an int, so bits 8 to 31 never test true, and SetFlag has no
		// effect for them.
		return (this.flags & 1 << bit) != 0;
	}

	public void SetFlag(int bit, bool value)
	{
		if (value)
		{
			this.flags |= (byte)(1 << bit);
			return;
		}
		// For bit 3, setting ORs in 8, and clearing ANDs with 247, the byte complement of 8.
		this.flags &= (byte)(~(byte)(1 << bit));
	}

	public void SetFlag(int bit)
	{
		this.SetFlag(bit, true);
	}

	/// <summary>
	/// Builds a diagnostic string. It contains a marker for no source or spanning, and row and
	/// column numbers only when above 0, marked again when last. The parent group's details appear
	/// unless the node is spanning, and the flags byte is written as a number.
	/// </summary>
	public override string ToString()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		if (this.HasNoSource())
		{
			stringBuilder.Append(StringTable5.Lookup(-843835162));
		}
		else if (this.IsSpanning())
		{
			stringBuilder.Append(StringTable5.Lookup(-844183378));
		}
		stringBuilder.Append(StringTable5.Lookup(-843835158));
		if (this.rowIndex > 0)
		{
			stringBuilder.Append(StringTable5.Lookup(-843835142)).Append(this.rowIndex);
			if (this.IsLastRow())
			{
				stringBuilder.Append(StringTable5.Lookup(-843835254));
			}
		}
		if (this.columnIndex > 0)
		{
			stringBuilder.Append(StringTable5.Lookup(-843835235)).Append(this.columnIndex);
			if (this.IsLastColumn())
			{
				stringBuilder.Append(StringTable5.Lookup(-843835254));
			}
		}
		if (!this.IsSpanning() && this.GetParentGroup() != null)
		{
			stringBuilder.Append(StringTable5.Lookup(-843835219)).Append(this.GetParentGroup().cqfa());
			stringBuilder.Append('/').Append(this.GetParentGroup().cqfb());
			if (this.GetParentGroup().GetSource() != null)
			{
				stringBuilder.Append(StringTable5.Lookup(-843835203) + this.GetParentGroup().GetSource().__n778e4ef03615385c4998a8ce());
			}
		}
		stringBuilder.Append(StringTable5.Lookup(-843835070)).Append(this.flags);
		return stringBuilder.ToString();
	}
}
