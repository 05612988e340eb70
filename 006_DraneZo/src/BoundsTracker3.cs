/*
 * Holds a low, mid and high bound plus bit flags for which were set explicitly. Setters store a
 * value and clear the normalized mark; the bound getters repair out-of-order bounds lazily against
 * an argument, with explicit bounds taking priority. The nested factory builds trackers and turns
 * negative inputs into Defaults.bdsm.
 */
using System.Text;
using System.IO;

internal class BoundsTracker3 : Value2, IIndexedStore
{
	private Value2 lowBound;

	private Value2 midBound;

	private Value2 highBound;

	/// <summary>
	/// Bit 1 is low, 2 is mid and 4 is high; a bit is set only by a non-implicit set.
	/// </summary>
	private int explicitFlags;

	/// <summary>
	/// True after a normalization pass with a non-null argument; any setter clears it.
	/// </summary>
	private bool normalized;

	public IntVector3 GetRange(Argument2 argument)
	{
		// An empty bound (cota true) falls back: low to 0, mid to the low slot, high to
		// int.MaxValue. Normalization runs at most once until the next set.
		int num = (GetLowBound(argument).cota() ? 0 : ((ITimingValues)GetLowBound(argument).__na0ba9654c4432c8d4b8ad9cf()).GetSlot(argument));
		int num2 = (GetMidBound(argument).cota() ? num : ((ITimingValues)GetMidBound(argument).__na0ba9654c4432c8d4b8ad9cf()).GetSlot(argument));
		int num3 = (GetHighBound(argument).cota() ? int.MaxValue : ((ITimingValues)GetHighBound(argument).__na0ba9654c4432c8d4b8ad9cf()).GetSlot(argument));
		return IntVector3.Create(num, num2, num3);
	}

	/// <summary>
	/// Ids 3072, 3584 and 2560 map to low, mid and high; any other id is ignored.
	/// </summary>
	public virtual void SetItem(int id, Value2 value, bool isImplicit)
	{
		if (id == 3072)
		{
			SetLowBound(value, isImplicit);
		}
		else if (id == 3584)
		{
			SetMidBound(value, isImplicit);
		}
		else if (id == 2560)
		{
			SetHighBound(value, isImplicit);
		}
	}

	/// <summary>
	/// Passing null skips normalization, so this returns the stored bounds unchanged; unknown ids
	/// give null.
	/// </summary>
	public virtual Value2 GetItem(int id)
	{
		if (id == 3072)
		{
			return GetLowBound(null);
		}
		if (id == 3584)
		{
			return GetMidBound(null);
		}
		if (id == 2560)
		{
			return GetHighBound(null);
		}
		return null;
	}

	protected void SetLowBound(Value2 value, bool isImplicit)
	{
		lowBound = value;
		if (!isImplicit)
		{
			explicitFlags |= 1;
		}
		normalized = false;
	}

	protected void SetHighBound(Value2 value, bool isImplicit)
	{
		highBound = value;
		if (!isImplicit)
		{
			explicitFlags |= 4;
		}
		normalized = false;
	}

	protected void SetMidBound(Value2 value, bool isImplicit)
	{
		midBound = value;
		if (!isImplicit)
		{
			explicitFlags |= 2;
		}
		normalized = false;
	}

	/// <summary>
	/// Reads all three bounds, so each must be set before a non-null argument is passed. With a
	/// null argument nothing is checked, and normalized stays false.
	/// </summary>
	private void Normalize(Argument2 argument)
	{
		if (normalized || argument == null)
		{
			return;
		}
		if (!lowBound.cota() && !highBound.cota() && ((ITimingValues)lowBound.__na0ba9654c4432c8d4b8ad9cf()).GetSlot(argument) > ((ITimingValues)highBound.__na0ba9654c4432c8d4b8ad9cf()).GetSlot(argument))
		{
			// An explicit low wins: high is replaced by low, or by a new wrapper when high's slot
			// is negative or high is a WeightedValue. Otherwise low is lowered to high.
			if ((explicitFlags & 1) != 0)
			{
				if (((ITimingValues)highBound.__na0ba9654c4432c8d4b8ad9cf()).GetSlot(argument) < 0 || highBound is WeightedValue)
				{
					highBound = new ValueWrapper2(InternedKey.Create(9, StringDecoder2.GetString(1579517090)));
				}
				else
				{
					highBound = lowBound;
				}
			}
			else
			{
				lowBound = highBound;
			}
		}
		// A mid above high is resolved toward whichever side is explicit; an explicit high wins
		// over an explicit mid. A mid below low is checked only when mid is not above high.
		if (!midBound.cota() && !highBound.cota() && ((ITimingValues)midBound.__na0ba9654c4432c8d4b8ad9cf()).GetSlot(argument) > ((ITimingValues)highBound.__na0ba9654c4432c8d4b8ad9cf()).GetSlot(argument))
		{
			if ((explicitFlags & 2) != 0)
			{
				if ((explicitFlags & 4) != 0)
				{
					midBound = highBound;
				}
				else
				{
					highBound = midBound;
				}
			}
			else
			{
				midBound = highBound;
			}
		}
		else if (!midBound.cota() && !lowBound.cota() && ((ITimingValues)midBound.__na0ba9654c4432c8d4b8ad9cf()).GetSlot(argument) < ((ITimingValues)lowBound.__na0ba9654c4432c8d4b8ad9cf()).GetSlot(argument))
		{
			if ((explicitFlags & 1) != 0)
			{
				midBound = lowBound;
			}
			else
			{
				lowBound = midBound;
			}
		}
		// An explicit low fills an empty mid when high is also empty.
		if (midBound.cota() && highBound.cota() && (explicitFlags & 1) != 0)
		{
			midBound = lowBound;
		}
		normalized = true;
	}

	public Value2 GetLowBound(Argument2 argument)
	{
		Normalize(argument);
		return lowBound;
	}

	public Value2 GetHighBound(Argument2 argument)
	{
		Normalize(argument);
		return highBound;
	}

	public Value2 GetMidBound(Argument2 argument)
	{
		Normalize(argument);
		return midBound;
	}

	public override string ToString()
	{
		return string.Concat(StringDecoder2.GetString(1579545737), GetLowBound(null).CloneAsObject()?.ToString(), StringDecoder2.GetString(1579545750), GetHighBound(null).CloneAsObject()?.ToString(), StringDecoder2.GetString(1579545765), GetMidBound(null).CloneAsObject()?.ToString(), StringDecoder2.GetString(1580709332));
	}

	public override BoundsTracker3 __n142550abeb62f1113c8f424c()
	{
		return this;
	}

	public override object CloneAsObject()
	{
		return this;
	}

	/// <summary>
	/// Includes the flags and the normalized mark, so trackers with equal bounds but different
	/// normalization state hash and compare differently.
	/// </summary>
	public override int GetHashCode()
	{
		int num = 1;
		num = 31 * num + explicitFlags;
		num = 31 * num + (normalized ? 1231 : 1237);
		num = 31 * num + EqualityHelper.HashOf(lowBound);
		num = 31 * num + EqualityHelper.HashOf(midBound);
		return 31 * num + EqualityHelper.HashOf(highBound);
	}

	public override bool Equals(object obj)
	{
		if (this == obj)
		{
			return true;
		}
		if (!(obj is BoundsTracker3 other))
		{
			return false;
		}
		if (explicitFlags != other.explicitFlags)
		{
			return false;
		}
		if (normalized != other.normalized)
		{
			return false;
		}
		if (!EqualityHelper.ObjectsEqual(lowBound, other.lowBound))
		{
			return false;
		}
		if (!EqualityHelper.ObjectsEqual(midBound, other.midBound))
		{
			return false;
		}
		if (!EqualityHelper.ObjectsEqual(highBound, other.highBound))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Creates trackers and applies values to them, replacing negative values with Defaults.bdsm
	/// when cadp is 17 or 127.
	/// </summary>
	internal sealed class BoundsTrackerFactory : SlotTable2
	{
		public override Value2 ResolveSelf()
		{
			return new BoundsTracker3();
		}

		/// <summary>
		/// Negative means a WeightedValue with a negative percentage, or a ready value whose slot
		/// is below zero. A value that is not ready and not a negative WeightedValue counts as
		/// non-negative.
		/// </summary>
		private static bool IsNegative(BlockValue value)
		{
			if (value is WeightedValue && ((WeightedValue)value).WeightPercent() < 0.0)
			{
				return true;
			}
			if (!value.IsReady())
			{
				return false;
			}
			return ((ITimingValues)value).GetSlot() < 0;
		}

		public override Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase node)
		{
			if (value is BoundsTracker3)
			{
				return value;
			}
			// For cadp 17 or 127, a negative value becomes Defaults.bdsm before the base applies
			// it.
			if (cadp == 17 || cadp == 127)
			{
				BlockValue block = value.__na0ba9654c4432c8d4b8ad9cf();
				if (block != null && IsNegative(block))
				{
					value = Defaults.bdsm;
				}
				BoundsTracker3 tracker = (BoundsTracker3)base.ApplyResult(value, context, node);
				// If mid was set explicitly, every other explicit flag is dropped, leaving only
				// bit 2.
				if ((tracker.explicitFlags & 2) != 0)
				{
					tracker.explicitFlags = 2;
				}
				return tracker;
			}
			return base.ApplyResult(value, context, node);
		}

		internal override Value2 __nbab1281fe5f456cafaa45101(Value2 target, int id, Value2 value)
		{
			// For a BoundsTracker3 target, CloneAsObject returns the same instance, so SetItem
			// changes target itself. Values set here always count as explicit.
			IIndexedStore store = (IIndexedStore)target.CloneAsObject();
			if (cadp == 17 || cadp == 127)
			{
				BlockValue block = value.__na0ba9654c4432c8d4b8ad9cf();
				if (block != null && IsNegative(block))
				{
					store.SetItem(id, Defaults.bdsm, false);
					return target;
				}
			}
			store.SetItem(id, value, false);
			return target;
		}
	}
}
