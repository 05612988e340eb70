/*
 * Holds two unrelated types. CompositeSource pairs an optional identifier with an optional buffer
 * array and writes them out as a two-slot DerSequence. StridedArrayNode is a cursor that presents
 * an inner cursor's items next to a run of filler slots, all returning bunt. With flag 0x100 in
 * vsb, the TrailingCount filler slots come first. Otherwise the LeadingCount inner positions come
 * first and the filler follows. Flag 0x200 marks the inner cursor as positioned.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class CompositeSource : WritableContent
{
	private readonly ObjectIdentifier identifier;

	private readonly ByteBuffer7[] items;

	public CompositeSource(ObjectIdentifier identifier)
		: this(identifier, (ByteBuffer7[])null)
	{
	}

	public CompositeSource(ByteBuffer7[] items)
		: this((ObjectIdentifier)null, items)
	{
	}

	/// <summary>
	/// Both parts null throws, so every instance has an identifier, items or both.
	/// </summary>
	public CompositeSource(ObjectIdentifier identifier, ByteBuffer7[] items)
	{
		if (identifier == null && items == null)
		{
			throw new ArgumentException(StringTable.xjd(-301741307));
		}
		this.identifier = identifier;
		this.items = items;
	}

	/// <summary>
	/// Null maps to null, an existing instance is returned as is, and anything else is wrapped
	/// around Asn1Collection.FromObject(value).
	/// </summary>
	public static CompositeSource FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		CompositeSource source = value as CompositeSource;
		if (source != null)
		{
			return source;
		}
		return new CompositeSource(Asn1Collection.FromObject(value));
	}

	public static CompositeSource FromSource(CellRangeExpression source, bool explicitly)
	{
		return new CompositeSource(Asn1Collection.FromStream(source, explicitly));
	}

	public static CompositeSource FromSourceVariant(CellRangeExpression source, bool explicitly)
	{
		return new CompositeSource(Asn1Collection.FromStreamOptional(source, explicitly));
	}

	public ObjectIdentifier GetLeftSource()
	{
		return identifier;
	}

	public ByteBuffer7[] GetRightSources()
	{
		return items;
	}

	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(2);
		vector.agux(identifier);
		vector.agux(DerSequence.FromArrayOrNull(items));
		return new DerSequence(vector);
	}
}
internal sealed class StridedArrayNode : ArrayView2
{
	public StridedArrayNode(ValueKind6 kind, ValueKind4 valueKind, Cursor2 inner, FormulaValue2 fallback, int count, bool firstFlag, bool secondFlag)
		: base(kind, valueKind, inner, fallback, count, firstFlag, secondFlag)
	{
	}

	private StridedArrayNode(int flags, Cursor2 inner, FormulaValue2 fallback, int count)
		: base(flags, inner, fallback, count)
	{
	}

	/// <summary>
	/// Each copy keeps the current flags and passes LeadingCount + TrailingCount as the count.
	/// </summary>
	public override Cursor2 CloneCursor()
	{
		return new StridedArrayNode(vsb, buns.CloneCursor(), bunt, LeadingCount + TrailingCount);
	}

	public override Cursor2 CloneFiltered(EvalContext3 context)
	{
		return new StridedArrayNode(vsb, buns.CloneFiltered(context), bunt, LeadingCount + TrailingCount);
	}

	public override Cursor2 WithInner(Cursor2 inner)
	{
		return new StridedArrayNode(vsb, inner, bunt, LeadingCount + TrailingCount);
	}

	public override Cursor2 WithFallback(FormulaValue2 fallback)
	{
		return new StridedArrayNode(vsb, buns, fallback, LeadingCount + TrailingCount);
	}

	/// <summary>
	/// Take LeadingCount 3 and TrailingCount 2. Without 0x100, index 4 lies past the inner range:
	/// 0x200 is cleared, LastIndex becomes 4, and the call returns true since 4 &lt; 5. With 0x100
	/// set, index 1 is a filler slot, and index 3 moves the inner cursor to 1.
	/// </summary>
	public override bool MoveToIndex(int index)
	{
		if ((vsb & 0x100) != 0)
		{
			if (index < TrailingCount)
			{
				LastIndex = index;
				return true;
			}
			index -= TrailingCount;
			if (index < LeadingCount && buns.MoveToIndex(index))
			{
				vsb |= 512;
				CurrentIndex = buns.GetLastIndex();
				LastIndex = CurrentIndex + TrailingCount;
				return true;
			}
			vsb &= -513;
			LastIndex = LeadingCount + TrailingCount;
			return false;
		}
		if (index < LeadingCount && buns.MoveToIndex(index))
		{
			vsb |= 512;
			CurrentIndex = buns.GetLastIndex();
			LastIndex = CurrentIndex;
			return true;
		}
		vsb &= -513;
		LastIndex = index;
		return index < LeadingCount + TrailingCount;
	}

	/// <summary>
	/// In 0x100 mode the cursor counts through the filler slots first. It then follows the inner
	/// cursor only while 0x200 is set. Otherwise it advances the inner cursor while positioned,
	/// then counts filler slots up to the total.
	/// </summary>
	public override bool AdvanceCursor()
	{
		if ((vsb & 0x100) != 0)
		{
			LastIndex++;
			if (LastIndex < TrailingCount)
			{
				return true;
			}
			if ((vsb & 0x200) != 0)
			{
				if (buns.AdvanceCursor())
				{
					CurrentIndex = buns.GetLastIndex();
					LastIndex = CurrentIndex + TrailingCount;
					return true;
				}
				vsb &= -513;
			}
			return false;
		}
		// When the inner cursor runs out, the cursor moves to the first filler slot at
		// LeadingCount and reports success only if a filler slot exists.
		if ((vsb & 0x200) != 0)
		{
			if (buns.AdvanceCursor())
			{
				CurrentIndex = buns.GetLastIndex();
				LastIndex = CurrentIndex;
			}
			else
			{
				vsb &= -513;
				LastIndex = LeadingCount;
				return TrailingCount > 0;
			}
			return true;
		}
		LastIndex++;
		return LastIndex < LeadingCount + TrailingCount;
	}

	/// <summary>
	/// Filler slots return bunt and the other slots return the inner cursor's item. The boundary is
	/// the same one MoveToIndex uses.
	/// </summary>
	[SpecialName]
	public override FormulaValue2 GetCurrentItem()
	{
		if ((vsb & 0x100) != 0)
		{
			if (LastIndex >= TrailingCount)
			{
				return buns.GetCurrentItem();
			}
			return bunt;
		}
		if (LastIndex >= LeadingCount)
		{
			return bunt;
		}
		return buns.GetCurrentItem();
	}

	[SpecialName]
	public override FormulaValue2 GetFirstSource()
	{
		return buns.GetFirstSource();
	}

	[SpecialName]
	public override FormulaValue2 GetSecondSource()
	{
		return buns.GetSecondSource();
	}

	[SpecialName]
	public override bool GetFirstFlag()
	{
		return buns.GetFirstFlag();
	}

	/// <summary>
	/// Only when 0x80 is set and 0x100 is clear (masked value 128) is a real index returned. That
	/// index is the inner second start index, or LeadingCount when the inner value is negative.
	/// </summary>
	[SpecialName]
	public override int GetStartIndex()
	{
		if ((vsb & 0x180) != 128)
		{
			return 0;
		}
		if (buns.GetSecondStartIndex() < 0)
		{
			return LeadingCount;
		}
		return buns.GetSecondStartIndex();
	}

	/// <summary>
	/// Requires 0x80. Without 0x100 the result is the last slot of the full range. With 0x100 it is
	/// the inner end shifted past the filler, or TrailingCount - 1 when the inner end is negative.
	/// </summary>
	[SpecialName]
	public override int GetEndIndex()
	{
		if ((vsb & 0x80) == 0)
		{
			return 0;
		}
		if ((vsb & 0x100) == 0)
		{
			return LeadingCount + TrailingCount - 1;
		}
		if (buns.GetSecondEndIndex() < 0)
		{
			return TrailingCount - 1;
		}
		return buns.GetSecondEndIndex() + TrailingCount;
	}

	/// <summary>
	/// Mirrors GetStartIndex and GetEndIndex for the case where 0x80 is clear.
	/// </summary>
	[SpecialName]
	public override int GetAltStartIndex()
	{
		if ((vsb & 0x180) != 0)
		{
			return 0;
		}
		if (buns.GetSecondStartIndex() < 0)
		{
			return LeadingCount;
		}
		return buns.GetSecondStartIndex();
	}

	[SpecialName]
	public override int GetAltEndIndex()
	{
		if ((vsb & 0x80) != 0)
		{
			return 0;
		}
		if ((vsb & 0x100) == 0)
		{
			return LeadingCount + TrailingCount - 1;
		}
		if (buns.GetSecondEndIndex() < 0)
		{
			return TrailingCount - 1;
		}
		return buns.GetSecondEndIndex() + TrailingCount;
	}

	[SpecialName]
	public override int GetSecondStartIndex()
	{
		if ((vsb & 0x100) != 0)
		{
			return 0;
		}
		if (buns.GetSecondEndIndex() < 0)
		{
			return LeadingCount;
		}
		return buns.GetSecondStartIndex();
	}

	/// <summary>
	/// Uses the same end-index rule as GetEndIndex, without the 0x80 check.
	/// </summary>
	[SpecialName]
	public override int GetSecondEndIndex()
	{
		if ((vsb & 0x100) == 0)
		{
			return LeadingCount + TrailingCount - 1;
		}
		if (buns.GetSecondEndIndex() < 0)
		{
			return TrailingCount - 1;
		}
		return buns.GetSecondEndIndex() + TrailingCount;
	}
}
