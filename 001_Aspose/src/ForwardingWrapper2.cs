/*
 * Wraps another Cursor2 and answers each query about shape, position, elements and iteration by
 * passing it straight to that cursor. Calls that yield a different cursor (Row, Column,
 * AsColumnMajor, AsRowMajor, Slice, Transpose, Diagonal) hand the result to the abstract
 * WrapResult so a subclass can put its own wrapper around it. isNew is true only for Slice,
 * Transpose and Diagonal. The wrapped cursor is fixed at construction and shared by every call, so
 * Reset and MoveNext move its position rather than a separate one.
 */
using System;

internal abstract class ForwardingWrapper2 : ArrayView
{

	/// <summary>
	/// Set by every constructor and never replaced; all forwarded state is read from here.
	/// </summary>
	protected readonly Cursor2 wrapped;

	/// <summary>
	/// Subclass hook deciding what a derived cursor becomes; isNew is the only hint given about
	/// which operation produced it.
	/// </summary>
	protected abstract Cursor2 WrapResult(Cursor2 result, bool isNew);

	/// <summary>
	/// Copies layout and order from the wrapped cursor so the base view matches it.
	/// </summary>
	protected ForwardingWrapper2(Cursor2 u): base(u.Layout(), u.Order())
    {
		wrapped = u;
    }

    /// <summary>
    /// Lets a subclass report a layout and order that differ from the wrapped cursor's.
    /// </summary>
    protected ForwardingWrapper2(Cursor2 u, ValueKind6 layout, ValueKind4 order): base(layout, order)
    {
		wrapped = u;
    }

    /// <summary>
    /// Passes only a size to the base, leaving layout and order to the base constructor.
    /// </summary>
    protected ForwardingWrapper2(Cursor2 u, int size): base(size)
    {
		wrapped = u;
    }

    public override int Rows()
    {
		return wrapped.Rows();
	}

    public override int Columns()
    {
		return wrapped.Columns();
	}

    public override int Count()
    {
		return wrapped.Count();
	}

    public override int CurrentRow()
    {
		return wrapped.CurrentRow();
	}

    public override int CurrentColumn()
    {
		return wrapped.CurrentColumn();
	}

    public override int LinearIndex()
    {
		return wrapped.LinearIndex();
	}

    public override FormulaValue2 CurrentElement()
    {
		return wrapped.CurrentElement();
	}

    public override bool IsScalar()
    {
		return wrapped.IsScalar();
	}

    public override bool IsColumnVector()
    {
		return wrapped.IsColumnVector();
	}

    public override bool IsRowVector()
    {
		return wrapped.IsRowVector();
	}

    public override bool IsSparse()
    {
		return wrapped.IsSparse();
	}

    public override bool IsDense()
    {
		return wrapped.IsDense();
	}

    public override bool HasCurrent()
    {
		return wrapped.HasCurrent();
	}

    public override int LastRow()
    {
        return wrapped.LastRow();
    }

    public override int FirstRow()
    {
        return wrapped.FirstRow();
    }

    public override int LastColumn()
    {
        return wrapped.LastColumn();
    }

    public override int FirstColumn()
    {
        return wrapped.FirstColumn();
    }

    public override int LastIndex()
    {
        return wrapped.LastIndex();
    }

    public override int FirstIndex()
    {
        return wrapped.FirstIndex();
    }

    public override FormulaValue2 ZeroElement()
    {
        return wrapped.ZeroElement();
    }

    public override FormulaValue2 OneElement()
    {
        return wrapped.OneElement();
    }

    public override bool IsEmpty()
    {
        return wrapped.IsEmpty();
    }

    public override void Reset()
    {
        wrapped.Reset();
    }

    public override bool MoveNext()
    {
        return wrapped.MoveNext();
    }

    public override bool HasElement(int row, int col)
    {
        return wrapped.HasElement(row, col);
    }

    public override bool HasIndex(int index)
    {
        return wrapped.HasIndex(index);
    }

    public override FormulaValue2 GetElement(int row, int col)
    {
        return wrapped.GetElement(row, col);
    }

    public override Cursor2 Row(int row)
    {
		// For a column vector the wrapper returns itself, keeping its own wrapping, instead of
		// asking the wrapped cursor for a row.
		if (IsColumnVector()) {
			return this;
		}
		return WrapResult(wrapped.Row(row), false);
	}

    public override Cursor2 Column(int col)
    {
		// Same shortcut as Row: a row vector returns this wrapper rather than a wrapped column.
		if (IsRowVector()) {
			return this;
		}
		return WrapResult(wrapped.Column(col), false);
	}

    public override bool ContainsElement(FormulaValue2 value)
    {
        return wrapped.ContainsElement(value);
    }

    public override bool IsReversed()
    {
        // Here, in the setter and in Prepare the wrapped cursor must be an ArgumentBase, or the
        // cast throws InvalidCastException.
        return ((ArgumentBase)wrapped).IsReversed();
    }

    public override void IsReversed(bool v)
    {
        ((ArgumentBase)wrapped).IsReversed(v);
    }

    public override bool IsContiguous()
    {
        return wrapped.IsContiguous();
    }

    public override bool IsValid()
    {
        return wrapped.IsValid();
    }

    public override void SetSorted(bool v)
    {
         wrapped.SetSorted(v);
    }

    public override void Prepare(EvalContext3 context)
    {
        ((ArgumentBase)wrapped).Prepare(context);
    }

    public override bool TryGetBounds(EvalContext3 context, int[] bounds)
    {
        return wrapped.TryGetBounds(context, bounds);
    }

    public override bool TryGetIndices(EvalContext3 context, int[] indices)
    {
        return wrapped.TryGetIndices(context, indices);
    }

    /// <summary>
    /// Reordered views are wrapped with isNew false, as are Row and Column results.
    /// </summary>
    public override Cursor2 AsColumnMajor()
    {
        return WrapResult(wrapped.AsColumnMajor(), false);
    }

    public override Cursor2 AsRowMajor()
    {
        return WrapResult(wrapped.AsRowMajor(), false);
    }

    public override Cursor2 Slice(EvalContext3 context)
    {
        // Requires the wrapped cursor to be an ArrayRangeView2, or the cast throws.
        Cursor2 df = ((ArrayRangeView2)wrapped).Slice(context);
        // When slicing hands back the same object nothing changed, so this wrapper is reused
        // instead of wrapping again.
        if (!ReferenceEquals(df, wrapped))
        {
            return WrapResult(df, true);
        }
        else
        {
            return this;
        }
    }

    public override Cursor2 Transpose()
    {
        Cursor2 l = wrapped.Transpose();
        // A null transpose is passed through without calling WrapResult.
        if (l == null)
            return null;
        return WrapResult(l, true);
    }

    public override Cursor2 Diagonal(EvalContext3 context)
    {
		return WrapResult(wrapped.Diagonal(context), true);
	}
}
