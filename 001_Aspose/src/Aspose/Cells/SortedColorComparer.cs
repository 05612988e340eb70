/*
 * Keeps an array of SortedItem objects in order by inserting one item at a time, and tags each run
 * of equal values with a two-bit SameKey. Neighbouring runs always get different keys.
 * SortedItemComparer.AddItemValue does the insertion, using the subclass's SetItemValue to store a
 * normalized value and its Compare to order values. SortInitial builds the first ordering from a
 * SortedItemValueProvider. Sort then reorders each run of equal keys by the provider's next
 * values, so it expects an array already tagged by an earlier pass. SortedColorComparer orders by
 * whether a color matches one target color.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Aspose.Cells
{
	/// <summary>
	/// Sorts the smart sub total data.
	/// </summary>
	internal class SortedColorComparer : SortedItemComparer
	{
        readonly Color _color;
        /// <summary>
        /// Only the low 24 bits are kept, so a color that matches the target in RGB but has a
        /// different alpha still counts as the target.
        /// </summary>
        readonly int _rgb;

		internal SortedColorComparer(SortedItem[] vs, bool descend, Color color)
			: base(vs, descend)
		{
            _color = color;
			_rgb = color.ToArgb() & 0xFFFFFF;
		}

		/// <summary>
		/// Colors are stored as given; no normalization is needed for Compare.
		/// </summary>
		internal override void SetItemValue(object v, int index)
		{
			_vs[index].Value = v;

		}

		/// <summary>
		/// There are only two classes: colors that match the target and all others. Matching colors
		/// sort first when ascending and last when descending, and colors within one class compare
		/// equal. Ascending, Compare(target, blue) returns -1.
		/// </summary>
		public override int Compare(object x, object y)
		{
            Color xc = (Color)x;
            Color yc = (Color)y;
            if (xc == yc || ((xc == _color || (xc.ToArgb() & 0xFFFFFF) == _rgb) && (yc == _color || (yc.ToArgb() & 0xFFFFFF) == _rgb)))
            {
                return 0;
            }
            else if (xc == _color || (xc.ToArgb() & 0xFFFFFF) == _rgb)
            {
                return _descend ? 1 : -1;
            }
            else if (yc == _color || (yc.ToArgb() & 0xFFFFFF) == _rgb)
            {
                return _descend ? -1 : 1;
            }
            return 0;
		}
	}

    /// <summary>
    /// Sorted item.
    /// </summary>
    internal class SortedItem
    {
        /// <summary>
        /// The item's original position, which moves with it while the array is reordered.
        /// </summary>
        internal readonly int Index;
        internal object Value;
        /// <summary>
        /// Bits 0–1 hold SameKey and bit 0x40 is set once a non-null value has been seen.
        /// </summary>
        internal byte mOptions;

        internal SortedItem(int index)
        {
            Index = index;
        }

        internal SortedItem(int index, int sameKey)
        {
            Index = index;
            mOptions = (byte)sameKey;
        }

        internal bool AllNull 
        {
            get 
            {
                return (mOptions & 0x40) == 0;
            }
        }

        internal void OnNonNull()
        {
            mOptions |= 0x40;
        }

        internal int SameKey
        {
            get 
            {
                // The setter clears only the low two bits, so values above 3 would spill into the
                // flag bits.
                return mOptions & 0x03;
            }
            set 
            {
                mOptions &= 0xFC;
                mOptions |= (byte)value;

            }
        }

        /// <summary>
        /// When the two neighbour keys are different values from 0–2, the result is the third one:
        /// 0 and 1 give 2, 1 and 2 give 0.
        /// </summary>
        internal void UpdateSameKeyBetween(int leftKey, int rightKey)
        {
            mOptions &= 0xFC;
            mOptions |= (byte)(3 - leftKey - rightKey);
        }

        /// <summary>
        /// Picks a key that differs from the one neighbour: 0 becomes 1, and any other key becomes
        /// 0.
        /// </summary>
        internal void UpdateSameKeyBesides(int neighborKey)
        {
            mOptions &= 0xFC;
            mOptions |= (byte)(neighborKey == 0 ? 1 : 0);
        }

        /// <summary>
        /// Formats as "index:key-" followed by the value.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(Index));
            sb.Append(':');
            sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(SameKey));
            sb.Append('-');
            sb.Append(Value);

            return sb.ToString();
        }
    }

    /// <summary>
    /// Sorted item comparer.
    /// </summary>
	internal abstract class SortedItemComparer : global::System.Collections.IComparer
	{
		/// <summary>
		/// The array is shared with the caller and reordered in place by AddItemValue.
		/// </summary>
		readonly protected SortedItem[] _vs;
		readonly protected bool _descend;

        public abstract int Compare(object x, object y);

        internal abstract void SetItemValue(object v, int index);

		internal SortedItemComparer(SortedItem[] vs, bool descend)
		{
			_descend = descend;
            _vs = vs;
		}
		
		internal bool DescendOrder
		{
			get
			{
				return _descend;
			}
		}

        /// <summary>
        /// Inserts the item at index, plus the count-1 items after it that move as one block, into
        /// the sorted prefix from rangeStart to index-1. Returns true when the item joins an equal
        /// run or when a block of several items is placed, meaning keys are now shared.
        /// </summary>
        internal bool AddItemValue(object v, int index, int count, int rangeStart)
		{
			this.SetItemValue(v, index);
            SortedItem vi = _vs[index];
            // The value is read back after SetItemValue because subclasses may replace the raw
            // value, for example with a parsed number.
            v = vi.Value;
            int k, c, leftKey;
			// The first item of a range has nothing to compare against; its key only needs to
			// differ from the item just before the range.
			if (index == rangeStart)
			{
                if (index > 0 && vi.SameKey == _vs[index - 1].SameKey)
				{
                    vi.UpdateSameKeyBesides(vi.SameKey);
				}
				if (count < 2) return false;
                int sameKey = vi.SameKey;
				for (int i = index + count - 1; i > index; i--)
				{
                    SortedItem vti = _vs[i];
                    vti.SameKey = sameKey;
                    vti.Value = v;
				}
				return true;
			}
            SortedItem left = _vs[index - 1];
            // The item is first compared with the current last item of the prefix: if equal it
            // joins that run, and if greater it stays at the end with a key that differs from its
            // left neighbour.
            c = this.Compare(v, left.Value);
			if (c == 0)
			{
                vi.Value = left.Value;
                vi.SameKey = left.SameKey;
				if (count > 1)
				{
                    v = vi.Value;
                    int sameKey = vi.SameKey;
					for (int i = index + count - 1; i > index; i--)
					{
                        left = _vs[i];
                        left.SameKey = sameKey;
                        left.Value = v;
					}
				}
				return true;
			}
            leftKey = left.SameKey;
			if (c > 0)
			{
                vi.UpdateSameKeyBesides(leftKey);
				if (count > 1)
				{
                    int sameKey = vi.SameKey;
					for (int i = index + count - 1; i > index; i--)
					{
                        left = _vs[i];
                        left.SameKey = sameKey;
                        left.Value = v;
					}
					return true;
				}
                return false;
			}
			// When the item is smaller, the loop walks left and compares only once per run,
			// skipping items whose key equals k. It stops at the first value that is not greater,
			// and k keeps the key of the run just to the right of the insertion point.
			k = leftKey;
			for (int i = index - 2; i >= rangeStart; i--)
			{
				left = _vs[i];
				int sameKey = left.SameKey;
				if (sameKey == k) continue;
                c = Compare(v, left.Value);
                if (c < 0)
                {
                    k = sameKey;
                    continue;
                }
                // The insertion point moves to just after the item that stopped the walk.
                i++;
				if (count > 1)
				{
                    Aspose.Cells.Collections.CollectionUtil.Shift(_vs, i, index - i, count);
                    if (c == 0)
                    {
                        v = left.Value;
                        for (int j = i + count - 1; j >= i; j--)
                        {
                            left = _vs[j];
                            left.SameKey = sameKey;
                            left.Value = v;
                        }
                        return true;
                    }
                    vi.UpdateSameKeyBetween(sameKey, k);
                    sameKey = vi.SameKey;
                    for (int j = i + count - 1; j > i; j--)
                    {
                        left = _vs[j];
                        left.SameKey = sameKey;
                        left.Value = v;
                    }
                    return true;
				}
                // Array.Copy handles overlapping ranges, so items i to index-1 slide one slot
                // right to make room at i.
                System.Array.Copy(_vs, i, _vs, i + 1, index - i);
                _vs[i] = vi;
                // When the item equals the item that stopped the walk, it joins that run and
                // reuses its Value and key.
                if (c == 0)
                {
                    vi.Value = left.Value;
                    vi.SameKey = sameKey;
                    return true;
                }
                // The item sits between two different runs, so it takes a key unlike both.
                vi.UpdateSameKeyBetween(sameKey, k);
                return false;
			}
			// The walk found no smaller value, so the item is smallest and goes to rangeStart. Its
			// key must differ from the item before the range, if there is one, and from k.
			if (count > 1)
			{
                Aspose.Cells.Collections.CollectionUtil.Shift(_vs, rangeStart, index - rangeStart, count);

                if (rangeStart > 0)
                {
                    vi.UpdateSameKeyBetween(_vs[rangeStart - 1].SameKey, k);
                }
                else
                {
                    vi.UpdateSameKeyBesides(k);
                }
                int sameKey = vi.SameKey;
				for (int i = rangeStart + count - 1; i > rangeStart; i--)
				{
                    left = _vs[i];
                    left.SameKey = sameKey;
                    left.Value = v;
				}
				return true;

			}
            System.Array.Copy(_vs, rangeStart, _vs, rangeStart + 1, index - rangeStart);
            _vs[rangeStart] = vi;
			if (rangeStart > 0)
			{
                vi.UpdateSameKeyBetween(_vs[rangeStart - 1].SameKey, k);
			}
			else
			{
                vi.UpdateSameKeyBesides(k);
			}
			return false;
		}

        /// <summary>
        /// Each item is inserted into the sorted prefix of the items before it. For values 5, 3, 5
        /// the result is 3 (key 1) followed by the two 5s sharing key 0, and the method returns
        /// true.
        /// </summary>
        internal bool SortInitial(SortedItemValueProvider provider)
		{
			bool hasSame = false;
			for (int i = 0; i < _vs.Length; i++)
			{
                if (this.AddItemValue(provider.GetValue(i), i, 1, 0))
				{
					hasSame = true;
				}
			}
			return hasSame;
		}

        /// <summary>
        /// Walks the runs of equal SameKey left by the previous pass. The first member of each run
        /// is inserted only when a second member is found, with rangeStart at the run start, so
        /// items never leave their run. Returns true if ties remain.
        /// </summary>
        internal bool Sort(SortedItemValueProvider provider)
		{
			bool ret = false;
			int prevIndex = 0;
			int prevSameKey = _vs[0].SameKey;
			bool isSoloKey = true;
			for (int k = 1; k < _vs.Length; k++)
			{
                if (_vs[k].SameKey != prevSameKey)
				{
					// A single-item run keeps its place, but its key is changed if it now matches
					// the reordered run before it, and its non-null flag is refreshed from the
					// provider.
					if (isSoloKey)
					{
                        SortedItem si = _vs[prevIndex];
                        if (prevIndex > 0)
						{
                            int sameKey = si.SameKey;
                            if (sameKey == _vs[prevIndex - 1].SameKey)
							{
                                si.UpdateSameKeyBesides(sameKey);
							}
						}
                        if (si.AllNull && provider.IsNonNullItem(prevIndex))
						{
                            si.OnNonNull();
						}
					}
					else
					{
						isSoloKey = true;
					}
					prevIndex = k;
                    prevSameKey = _vs[k].SameKey;
				}
				else
				{
					if (isSoloKey)
					{
                        this.AddItemValue(provider.GetValue(prevIndex), prevIndex, 1, prevIndex);
						isSoloKey = false;
					}
                    if (this.AddItemValue(provider.GetValue(k), k, 1, prevIndex))
					{
						ret = true;
					}
				}
			}
			// The last run is closed here because the loop only closes a run when the key changes.
			if (isSoloKey)
			{
                SortedItem si = _vs[prevIndex];
                if (prevIndex > 0)
				{
                    int sameKey = si.SameKey;
                    if (sameKey == _vs[prevIndex - 1].SameKey)
					{
                        si.UpdateSameKeyBesides(sameKey);
					}
				}
                if (si.AllNull && provider.IsNonNullItem(prevIndex))
				{
                    si.OnNonNull();
				}
			}
			return ret;
		}

	}
	
	/// <summary>
	/// Sorted item value provider.
	/// </summary>
	internal abstract class SortedItemValueProvider
	{

		/// <summary>
		/// Gets item value.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
        public abstract object GetValue(int index);

		/// <summary>
		/// Indicates whether item is null item.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
        public virtual bool IsNonNullItem(int index)
		{
			// By default every item counts as non-null.
			return true;
		}

        public virtual void ReleaseResource()
		{
		}

	};
}
