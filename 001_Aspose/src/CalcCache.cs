/// <summary>
/// Holds evaluation cache state in three fields: a pending FormulaValue2, a current node and a tail
/// node. Resolve chooses the current node from the context kind and range shape, and Apply
/// re-resolves that node and resets both nodes. CreateChild and Inherit copy selected fields by
/// flag bit and mark the shared nodes inactive. Release sets them active again.
/// </summary>
internal class CalcCache
{
	internal virtual void Reset()
	{
		this.pendingLink = null;
		this.currentNode = null;
		this.tailNode = null;
	}

	internal virtual int GetStartIndex()
	{
		return -1;
	}

	internal virtual void SetLevel(int level)
	{
	}

	internal virtual int GetLevel()
	{
		return -1;
	}

	internal virtual void SetCount(int count)
	{
	}

	internal virtual void Bind(FormulaValue2 value, int start, int count)
	{
		this.pendingLink = value;
	}

	internal virtual void Unbind()
	{
		this.pendingLink = null;
	}

	/// <summary>
	/// The row, column and flag arguments are ignored; the pending value is cleared and then Apply
	/// runs.
	/// </summary>
	internal void Update(EvalContext3 context, int row, int column, bool flag)
	{
		this.pendingLink = null;
		this.Apply(context);
	}

	internal void Apply(EvalContext3 context)
	{
		if (this.currentNode != null)
		{
			ArrayRangeView2 resolved = this.currentNode.Resolve(context);
			// When Resolve returns a different node, that node is activated and replaces the
			// current one before it is reset.
			if (this.currentNode != resolved)
			{
				((ArgumentBase)resolved).IsActive(true);
				this.currentNode = resolved;
			}
			((ArgumentBase)this.currentNode).Reset(context);
		}
		if (this.tailNode != null)
		{
			this.tailNode.Reset(context);
		}
	}

	internal virtual CalcCache CreateChild(int flags)
	{
		CalcCache child = new CalcCache();
		child.Inherit(this, flags);
		return child;
	}

	internal virtual void Inherit(CalcCache source, int flags)
	{
		// Bits 30, 29 and 28 choose which fields to copy. The pending value is cloned, while the
		// two nodes are shared with the source and deactivated.
		if ((flags & 1073741824) != 0 && source.pendingLink != null)
		{
			this.pendingLink = source.pendingLink.Clone(flags);
		}
		if ((flags & 536870912) != 0 && source.currentNode != null)
		{
			this.currentNode = source.currentNode;
			((ArgumentBase)this.currentNode).IsActive(false);
		}
		if ((flags & 268435456) != 0 && source.tailNode != null)
		{
			this.tailNode = source.tailNode;
			this.tailNode.IsActive(false);
		}
	}

	internal virtual void Release()
	{
		if (this.currentNode != null)
		{
			((ArgumentBase)this.currentNode).IsActive(true);
		}
		if (this.tailNode != null)
		{
			this.tailNode.IsActive(true);
		}
	}

	/// <summary>
	/// In a range with one row and one column, a two-dimensional range builds a RowColumnCache once
	/// and reuses it. The cache takes false for rows and true for columns. Example: Row kind on a
	/// 3×1 range stores the dereferenced cursor itself.
	/// </summary>
	internal Cursor2 Resolve(Cursor2 cursor, EvalContext3 context)
	{
		switch (context.Kind)
		{
		case CacheKind.Row:
			if (context.Range.GetRowCount() <= 1)
			{
				break;
			}
			if (cursor.IsReference())
			{
				cursor = ArrayFormulaHelpers.Dereference(cursor, context);
			}
			if (context.Range.GetColumnCount() > 1)
			{
				if (this.currentNode == null)
				{
					this.currentNode = new RowColumnCache(context, false);
				}
				this.currentNode.SetItem(context, cursor);
			}
			else
			{
				this.currentNode = cursor;
			}
			return cursor;
		case CacheKind.Column:
			if (context.Range.GetColumnCount() <= 1)
			{
				break;
			}
			if (cursor.IsReference())
			{
				cursor = ArrayFormulaHelpers.Dereference(cursor, context);
			}
			if (context.Range.GetRowCount() > 1)
			{
				if (this.currentNode == null)
				{
					this.currentNode = new RowColumnCache(context, true);
				}
				this.currentNode.SetItem(context, cursor);
			}
			else
			{
				this.currentNode = cursor;
			}
			return cursor;
		case CacheKind.Direct:
			if (cursor.IsReference())
			{
				cursor = ArrayFormulaHelpers.Dereference(cursor, context);
			}
			this.currentNode = cursor;
			return cursor;
		default:
			break;
		}
		// This is reached for a Row kind on a range with one row or fewer, a Column kind with one
		// column or fewer, or any other kind.
		this.currentNode = NullFormat.Instance;
		return cursor;
	}

	internal FormulaValue2 pendingLink;

	internal ArrayRangeView2 currentNode;

	internal ArgumentBase tailNode;

	internal bool isDirty;
}
