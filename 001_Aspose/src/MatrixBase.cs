/// <summary>
/// Combines several child cursors element by element through a shared combiner. Each child's value
/// goes into Combiner.SetElementAt, and the loop stops early when that call returns true.
/// CachedFinal holds the current element and CachedResult the zero and one elements, while
/// PrimaryMask and SecondaryMask hold one flag per child. Prepare pushes the evaluation context
/// down to the children and the combiner. Structural queries merge the children's answers or defer
/// to the first child.
/// </summary>
internal abstract class MatrixBase : ArrayView
{
	protected readonly EvalContext3 Context;

	protected readonly Cursor2[] Children;

	protected readonly IScalable2 Combiner;

	/// <summary>
	/// Cached zero or one result; ContainsElement compares against it by reference.
	/// </summary>
	protected FormulaValue2 CachedResult;

	protected FlagSet2 PrimaryMask;

	protected FlagSet2 SecondaryMask;

	/// <summary>
	/// Index of the child read by CurrentRow, CurrentColumn and LinearIndex; the constructor and
	/// Reset set it to the child count.
	/// </summary>
	protected int CurrentIndex;

	protected FormulaValue2 CachedFinal;

	/// <summary>
	/// CurrentElement sets this to the child whose value left the combiner empty; Reset sets it to
	/// -1.
	/// </summary>
	protected int LastIndex2;

	public MatrixBase(ValueKind6 layout, ValueKind4 order, Cursor2[] children, IScalable2 combiner, EvalContext3 context)
		: base(layout, order)
	{
		Children = children;
		Combiner = combiner;
		Context = context;
		// Both masks get one flag per child.
		PrimaryMask = FlagSet2.ajss(children.Length);
		SecondaryMask = FlagSet2.ajss(children.Length);
		CurrentIndex = children.Length;
	}

	/// <summary>
	/// Copy constructor: shares the context, copies the cached results and indices, clones both
	/// masks with ajsw, and clones the combiner with nhe against the shared context.
	/// </summary>
	protected MatrixBase(MatrixBase source, int flags, Cursor2[] children)
		: base(flags)
	{
		Children = children;
		Context = source.Context;
		Combiner = (IScalable2)((FormulaCopy)source.Combiner).nhe(Context);
		CachedResult = source.CachedResult;
		CachedFinal = source.CachedFinal;
		LastIndex2 = source.LastIndex2;
		PrimaryMask = (FlagSet2)source.PrimaryMask.ajsw();
		SecondaryMask = (FlagSet2)source.SecondaryMask.ajsw();
		CurrentIndex = source.CurrentIndex;
	}

	protected virtual FormulaValue2 ProjectChild(Cursor2 child, int index)
	{
		return child.loz(index);
	}

	public override Cursor2 Transpose()
	{
		return Diagonal(Context);
	}

	protected Cursor2[] EvaluateChildren(EvalContext3 context)
	{
		Cursor2[] array = new Cursor2[Children.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = Children[i].loz(context);
		}
		return array;
	}

	protected Cursor2[] SnapshotChildren()
	{
		Cursor2[] array = new Cursor2[Children.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = Children[i].npj();
		}
		return array;
	}

	protected Cursor2[] SnapshotStrict()
	{
		Cursor2[] array = new Cursor2[Children.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = Children[i].npk();
		}
		return array;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsContiguous()
	{
		// False unless Context.alwv exists with aazg set; after that, true as soon as any child's
		// pco() is true.
		if (Context.alwv == null || !Context.alwv.aazg)
		{
			return false;
		}
		foreach (Cursor2 child in Children)
		{
			if (child.pco())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// While every child so far passes loz(value), nothing is fed to the combiner. At the first
	/// child that fails, the earlier children are back-filled with their pcs() values, and from
	/// then on each value goes in. Any true from SetElementAt returns Peek() at once.
	/// </summary>
	public override FormulaValue2 GetElement(int row, int column)
	{
		int num;
		bool flag = true;
		for (num = 0; num < Children.Length; num++)
		{
			Cursor2 child = Children[num];
			FormulaValue2 value = child.loz(row, column);
			if (flag)
			{
				if (child.loz(value))
				{
					continue;
				}
				flag = false;
				Combiner.EnsureOwnArray();
				if (num > 0)
				{
					for (int i = 0; i < num; i++)
					{
						if (Combiner.SetElementAt(i, Children[i].pcs()))
						{
							return Combiner.Peek();
						}
					}
				}
			}
			if (Combiner.SetElementAt(num, value))
			{
				return Combiner.Peek();
			}
		}
		// If every child passed, the zero element stands in; otherwise the combiner's Current2()
		// is the result. With three children where only the second fails, child 0's pcs() value is
		// set, then the values of children 1 and 2.
		if (flag)
		{
			return ZeroElement();
		}
		return ((IRowCursor)Combiner).Current2();
	}

	/// <summary>
	/// Same scheme as GetElement, except that each child's value is taken by linear index through
	/// the overridable ProjectChild.
	/// </summary>
	public override FormulaValue2 ElementAt(int index)
	{
		int num;
		bool flag = true;
		for (num = 0; num < Children.Length; num++)
		{
			Cursor2 child = Children[num];
			FormulaValue2 value = ProjectChild(child, index);
			if (flag)
			{
				if (child.loz(value))
				{
					continue;
				}
				flag = false;
				Combiner.EnsureOwnArray();
				if (num > 0)
				{
					for (int i = 0; i < num; i++)
					{
						if (Combiner.SetElementAt(i, Children[i].pcs()))
						{
							return Combiner.Peek();
						}
					}
				}
			}
			if (Combiner.SetElementAt(num, value))
			{
				return Combiner.Peek();
			}
		}
		if (flag)
		{
			return ZeroElement();
		}
		return ((IRowCursor)Combiner).Current2();
	}

	/// <summary>
	/// Resets every child, sets all flags in both masks, and moves LastIndex2 and CurrentIndex back
	/// to their start values.
	/// </summary>
	public override void Reset()
	{
		for (int i = 0; i < Children.Length; i++)
		{
			Children[i].lpd();
		}
		PrimaryMask.ajsu(0, Children.Length, true);
		SecondaryMask.ajsu(0, Children.Length, true);
		LastIndex2 = -1;
		CurrentIndex = Children.Length;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override FormulaValue2 CurrentElement()
	{
		// Computed once, then served from CachedFinal. Children whose PrimaryMask flag is set
		// contribute pcp(), the others pcs(); the first true from SetElementAt ends the loop.
		if (CachedFinal != null)
		{
			return CachedFinal;
		}
		Combiner.EnsureOwnArray();
		for (int i = 0; i < Children.Length; i++)
		{
			if (PrimaryMask[i])
			{
				if (Combiner.SetElementAt(i, Children[i].pcp()))
				{
					CachedFinal = Combiner.Peek();
					return CachedFinal;
				}
			}
			else if (Combiner.SetElementAt(i, Children[i].pcs()))
			{
				if (Combiner.IsEmpty())
				{
					LastIndex2 = i;
				}
				CachedFinal = Combiner.Peek();
				return CachedFinal;
			}
		}
		CachedFinal = ((IRowCursor)Combiner).Current2();
		return CachedFinal;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override FormulaValue2 ZeroElement()
	{
		// Feeds each child's pcs() value in turn; the first true from SetElementAt supplies the
		// result, or Seek(false) does if none comes. nqj(0) is applied before the result is
		// cached.
		if (CachedResult == null)
		{
			Combiner.EnsureOwnArray();
			for (int i = 0; i < Children.Length; i++)
			{
				if (Combiner.SetElementAt(i, Children[i].pcs()))
				{
					CachedResult = Combiner.Peek();
					CachedResult.nqj(0);
					return CachedResult;
				}
			}
			CachedResult = ((IRowCursor)Combiner).Seek(false);
			CachedResult.nqj(0);
		}
		return CachedResult;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override FormulaValue2 OneElement()
	{
		if (CachedResult == null)
		{
			Combiner.EnsureOwnArray();
			for (int i = 0; i < Children.Length; i++)
			{
				// A child with no pct() value makes the result null without caching it, so a later
				// call tries again.
				FormulaValue2 value = Children[i].pct();
				if (value == null)
				{
					return null;
				}
				if (Combiner.SetElementAt(i, value))
				{
					CachedResult = Combiner.Peek();
					CachedResult.nqj(0);
					return CachedResult;
				}
			}
			CachedResult = ((IRowCursor)Combiner).Seek(true);
			// Seek(true) may yield null, which is left uncached.
			if (CachedResult != null)
			{
				CachedResult.nqj(0);
			}
		}
		return CachedResult;
	}

	public override bool ContainsElement(FormulaValue2 value)
	{
		return (object)value == CachedResult;
	}

	public override void Prepare(EvalContext3 context)
	{
		// When the given context is a different object, only adrq and adrr are copied into the own
		// Context, and the children and combiner still receive the own Context.
		if ((object)Context != context)
		{
			Context.adrq = context.adrq;
			Context.adrr = context.adrr;
		}
		for (int i = 0; i < Children.Length; i++)
		{
			((ArgumentBase)Children[i]).moa(Context);
		}
		((FormulaCopy)Combiner).nhf(Context);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsSparse()
	{
		return Children[0].pcv();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsDense()
	{
		return Children[0].pcw();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsScalar()
	{
		return false;
	}

	/// <summary>
	/// Needs at least one child. Bounds merge as the minimum top and left and the maximum bottom
	/// and right: (2,3,10,8) and (5,1,12,6) give (2,1,12,8). Each child overwrites the shared
	/// array, so the running values are saved first.
	/// </summary>
	public override bool TryGetBounds(EvalContext3 context, int[] bounds)
	{
		Children[0].loz(context, bounds);
		int top = bounds[0];
		int left = bounds[1];
		int bottom = bounds[2];
		int right = bounds[3];
		for (int i = 1; i < Children.Length; i++)
		{
			Children[i].loz(context, bounds);
			if (top < bounds[0])
			{
				bounds[0] = top;
			}
			if (left < bounds[1])
			{
				bounds[1] = left;
			}
			if (bottom > bounds[2])
			{
				bounds[2] = bottom;
			}
			if (right > bounds[3])
			{
				bounds[3] = right;
			}
			top = bounds[0];
			left = bounds[1];
			bottom = bounds[2];
			right = bounds[3];
		}
		return true;
	}

	/// <summary>
	/// Same merge for a two-entry range: the smallest first index and the largest last index.
	/// </summary>
	public override bool TryGetIndices(EvalContext3 context, int[] indices)
	{
		Children[0].lpg(context, indices);
		int first = indices[0];
		int last = indices[1];
		for (int i = 1; i < Children.Length; i++)
		{
			Children[i].lpg(context, indices);
			if (first < indices[0])
			{
				indices[0] = first;
			}
			if (last > indices[1])
			{
				indices[1] = last;
			}
			first = indices[0];
			last = indices[1];
		}
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsValid()
	{
		// Valid only when the combiner and every child report valid.
		if (!((FormulaCopy)Combiner).nhf())
		{
			return false;
		}
		for (int i = 0; i < Children.Length; i++)
		{
			if (!Children[i].vsd())
			{
				return false;
			}
		}
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetSorted(bool sorted)
	{
		((FormulaCopy)Combiner).nhf(sorted);
		for (int i = 0; i < Children.Length; i++)
		{
			Children[i].loz(sorted);
		}
	}

	/// <summary>
	/// True only if every child reports reversed; with no children it is true.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsReversed()
	{
		for (int i = 0; i < Children.Length; i++)
		{
			if (!((ArgumentBase)Children[i]).moa())
			{
				return false;
			}
		}
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void IsReversed(bool reversed)
	{
		for (int i = 0; i < Children.Length; i++)
		{
			((ArgumentBase)Children[i]).moa(reversed);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int CurrentRow()
	{
		return Children[CurrentIndex].lpb();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int CurrentColumn()
	{
		return Children[CurrentIndex].lpc();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int LinearIndex()
	{
		return Children[CurrentIndex].lpa();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsEmpty()
	{
		return true;
	}
}
