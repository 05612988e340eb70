/// <summary>
/// Cursor over a fixed-length range laid on a source cursor buns, with bunt as the fill value that
/// pcs and pct return. Flag 0x100 in vsb shifts source positions forward by TrailingCount and
/// widens the range to LeadingCount + TrailingCount. Flag 0x200 marks that the source holds a
/// current element at CurrentIndex. Flag 0x80 picks which boundary getters report the range's ends.
/// The clone methods copy the flags and fill value and pass both counts summed.
/// </summary>
internal sealed class SparseArrayNode : ArrayView2
{
	public SparseArrayNode(ValueKind6 valueKind, ValueKind4 kind, Cursor2 source, FormulaValue2 fillValue, int count, bool leading, bool trailing)
		: base(valueKind, kind, source, fillValue, count, leading, trailing)
	{
	}

	private SparseArrayNode(int flags, Cursor2 source, FormulaValue2 fillValue, int count)
		: base(flags, source, fillValue, count)
	{
	}

	public override Cursor2 loy()
	{
		return new SparseArrayNode(vsb, buns.loy(), bunt, LeadingCount + TrailingCount);
	}

	public override Cursor2 loz(EvalContext3 context)
	{
		return new SparseArrayNode(vsb, buns.loz(context), bunt, LeadingCount + TrailingCount);
	}

	public override Cursor2 uzg(Cursor2 source)
	{
		return new SparseArrayNode(vsb, source, bunt, LeadingCount + TrailingCount);
	}

	public override Cursor2 uzg(FormulaValue2 fillValue)
	{
		return new SparseArrayNode(vsb, buns, fillValue, LeadingCount + TrailingCount);
	}

	/// <summary>
	/// With 0x100 set, the position starts at TrailingCount - 1, so the first lpe lands on
	/// TrailingCount, the first slot mapped to source index 0.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		if ((vsb & 0x100) != 0)
		{
			LastIndex = TrailingCount - 1;
		}
	}

	/// <summary>
	/// Example with 0x100, TrailingCount 2 and LeadingCount 3: lpg(4) seeks source index 2, while
	/// lpg(1) clamps to source index 0 and sets the position to 2. Returns false only when the
	/// shifted index is LeadingCount or more, and true even if the source seek fails.
	/// </summary>
	public override bool lpg(int index)
	{
		LastIndex = index;
		if ((vsb & 0x100) != 0)
		{
			index -= TrailingCount;
			if (index < 0)
			{
				index = 0;
				LastIndex = TrailingCount;
			}
		}
		if (index < LeadingCount)
		{
			if (buns.lpg(index))
			{
				vsb |= 512;
				CurrentIndex = buns.GetLastIndex();
			}
			else
			{
				vsb &= -513;
			}
			return true;
		}
		return false;
	}

	public override bool lpe()
	{
		LastIndex++;
		if (LastIndex >= (((vsb & 0x100) != 0) ? (LeadingCount + TrailingCount) : LeadingCount))
		{
			return false;
		}
		// Advances the source only once the position has passed its current element. When the
		// source runs out, 0x200 is cleared and pcp falls back to the source's pcs.
		if ((vsb & 0x200) != 0 && LastIndex > ((((vsb & 0x100) != 0) ? (CurrentIndex + TrailingCount) : CurrentIndex)))
		{
			if (buns.lpe())
			{
				CurrentIndex = buns.GetLastIndex();
			}
			else
			{
				vsb &= -513;
			}
		}
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override FormulaValue2 pcp()
	{
		if ((vsb & 0x200) == 0 || LastIndex != ((((vsb & 0x100) != 0) ? (CurrentIndex + TrailingCount) : CurrentIndex)))
		{
			return buns.pcs();
		}
		return buns.pcp();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override FormulaValue2 pcs()
	{
		return bunt;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override FormulaValue2 pct()
	{
		return bunt;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool mok()
	{
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int mol()
	{
		// Returns TrailingCount only when both 0x80 and 0x100 are set; mon does so only when 0x100
		// is set without 0x80.
		if ((vsb & 0x180) != 384)
		{
			return 0;
		}
		return TrailingCount;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int mom()
	{
		if ((vsb & 0x80) == 0)
		{
			return 0;
		}
		if ((vsb & 0x100) != 0)
		{
			return LeadingCount + TrailingCount - 1;
		}
		return LeadingCount - 1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int mon()
	{
		if ((vsb & 0x180) != 256)
		{
			return 0;
		}
		return TrailingCount;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int moo()
	{
		if ((vsb & 0x80) != 0)
		{
			return 0;
		}
		if ((vsb & 0x100) != 0)
		{
			return LeadingCount + TrailingCount - 1;
		}
		return LeadingCount - 1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int mop()
	{
		if ((vsb & 0x100) == 0)
		{
			return 0;
		}
		return TrailingCount;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int moq()
	{
		if ((vsb & 0x100) != 0)
		{
			return LeadingCount + TrailingCount - 1;
		}
		return LeadingCount - 1;
	}
}
