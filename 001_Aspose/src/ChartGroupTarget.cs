/*
 * Holds TextStyleBase segments for one ChartElement and orders them for output. In
 * BuildOrderedSequence, SelectByRole splits the list into four role and flag groups.
 * GroupAndReverse and Reverse flip groups according to the caller's flags, the title and subtitle,
 * and ContainsReversed. SortByOrder then runs an insertion sort over the combined Primary groups,
 * and the Secondary groups are appended unsorted.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal abstract class ChartGroupTarget : CollectionBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	protected ChartElement chartElement;

	internal abstract TextStyleBase BuildSegment(int index);

	internal ChartGroupTarget(ChartElement element)
	{
		this.chartElement = element;
	}

	[IndexerName("Segment")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public TextStyleBase this[int index]
	{
		get
		{
			// An index at or past Count returns null; a negative index still reaches InnerList,
			// which throws ArgumentOutOfRangeException.
			if (index < this.Count)
			{
				return (TextStyleBase)this.InnerList[index];
			}
			return null;
		}
	}

	/// <summary>
	/// Returns the first segment whose GetDepth equals id, or null when none does.
	/// </summary>
	internal TextStyleBase FindById(int id)
	{
		foreach (object obj in this.InnerList)
		{
			TextStyleBase segment = (TextStyleBase)obj;
			if (segment.GetDepth() == id)
			{
				return segment;
			}
		}
		return null;
	}

	/// <summary>
	/// Appends without a duplicate check and returns the new position, for example 3 when three
	/// segments were already held.
	/// </summary>
	internal int AddSegment(TextStyleBase segment)
	{
		this.InnerList.Add(segment);
		return this.InnerList.Count - 1;
	}

	internal int CountClosed()
	{
		int num = 0;
		foreach (object obj in this.InnerList)
		{
			TextStyleBase segment = (TextStyleBase)obj;
			if (segment.IsLinked())
			{
				num++;
			}
		}
		return num;
	}

	internal int CountOpen()
	{
		int num = 0;
		foreach (object obj in this.InnerList)
		{
			TextStyleBase segment = (TextStyleBase)obj;
			if (!segment.IsLinked())
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Returns true at the first format reporting aqhb or aqhe, and false for an empty list.
	/// </summary>
	private bool ContainsReversed(ArrayList segments)
	{
		for (int i = 0; i < segments.Count; i++)
		{
			TextStyleBase segment = (TextStyleBase)segments[i];
			if (segment.GetFormat().aqhb() || segment.GetFormat().aqhe())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Splits the list into runs of adjacent segments whose aqgw equals the run start's, and
	/// reverses a run when keepOrder is false or the run holds a reversed segment. With A, A, B and
	/// keepOrder false, the result is s1, s0, s2. Empty input is returned as the same list.
	/// </summary>
	private ArrayList GroupAndReverse(ArrayList segments, bool keepOrder)
	{
		ArrayList arrayList = new ArrayList();
		DataPoint format;
		if (segments.Count > 0)
		{
			format = ((TextStyleBase)segments[0]).GetFormat();
			ArrayList arrayList2 = new ArrayList();
			arrayList2.Add(segments[0]);
			arrayList.Add(arrayList2);
		}
		else
		{
			return segments;
		}
		for (int i = 1; i < segments.Count; i++)
		{
			TextStyleBase segment = (TextStyleBase)segments[i];
			if (segment.GetFormat().aqgw() == format.aqgw())
			{
				((ArrayList)arrayList[arrayList.Count - 1]).Add(segments[i]);
			}
			else
			{
				format = segment.GetFormat();
				ArrayList arrayList3 = new ArrayList();
				arrayList3.Add(segments[i]);
				arrayList.Add(arrayList3);
			}
		}
		ArrayList arrayList4 = new ArrayList();
		for (int j = 0; j < arrayList.Count; j++)
		{
			ArrayList arrayList2 = (ArrayList)arrayList[j];
			bool flag = this.ContainsReversed(arrayList2);
			if (!keepOrder || flag)
			{
				arrayList2.Reverse();
			}
			arrayList4.AddRange(arrayList2);
		}
		return arrayList4;
	}

	/// <summary>
	/// The four groups are Primary unflagged, Primary flagged, Secondary unflagged and Secondary
	/// flagged, where flagged means the format's aqfk is true.
	/// </summary>
	internal ArrayList BuildOrderedSequence(bool allowReverse, bool reversePrimary, bool reverseSecondary, ChartGroupTarget other)
	{
		ArrayList arrayList = this.SelectByRole(ItemRole.Primary, false);
		ArrayList arrayList2 = this.SelectByRole(ItemRole.Primary, true);
		ArrayList arrayList3 = this.SelectByRole(ItemRole.Secondary, false);
		ArrayList arrayList4 = this.SelectByRole(ItemRole.Secondary, true);
		bool flag = this.chartElement.GetTitle().bskq();
		bool flag2 = this.chartElement.GetSubtitle().bskq();
		bool flag3 = true;
		ArrayList arrayList5 = this.chartElement.GetPoints().bqav();
		// flag3 turns false only when the first point's aqfk is set; an empty point list keeps it
		// true.
		if (arrayList5.Count > 0 && ((DataPoint)arrayList5[0]).aqfk())
		{
			flag3 = false;
		}
		bool flag4 = this.ContainsReversed(arrayList);
		bool flag5 = this.ContainsReversed(arrayList2);
		// Whenever a Primary group is flipped, its Secondary partner is reversed whole. The
		// title's bskq or a reversed segment suppresses the flip here.
		if (reversePrimary)
		{
			if (!flag4 && !flag)
			{
				arrayList = this.GroupAndReverse(arrayList, false);
				arrayList3.Reverse();
			}
		}
		else if (flag4 && allowReverse)
		{
			arrayList = this.GroupAndReverse(arrayList, true);
			arrayList3.Reverse();
		}
		if (reverseSecondary)
		{
			if (!flag5 && !flag2)
			{
				arrayList2 = this.GroupAndReverse(arrayList2, false);
				arrayList4.Reverse();
			}
		}
		else if (flag5 && allowReverse)
		{
			arrayList2 = this.GroupAndReverse(arrayList2, true);
			arrayList4.Reverse();
		}
		ArrayList arrayList6 = new ArrayList();
		// Only the Primary groups are sorted. In the else branch the flagged Secondary group comes
		// first, and the Primary order depends on whether other has segments.
		if (flag3)
		{
			arrayList6.AddRange(arrayList);
			arrayList6.AddRange(arrayList2);
			this.SortByOrder(arrayList6);
			arrayList6.AddRange(arrayList3);
			arrayList6.AddRange(arrayList4);
		}
		else
		{
			if (other != null && other.Count > 0)
			{
				arrayList6.AddRange(arrayList);
				arrayList6.AddRange(arrayList2);
			}
			else
			{
				arrayList6.AddRange(arrayList2);
				arrayList6.AddRange(arrayList);
			}
			this.SortByOrder(arrayList6);
			arrayList6.AddRange(arrayList4);
			arrayList6.AddRange(arrayList3);
		}
		return arrayList6;
	}

	/// <summary>
	/// Insertion sort: after step i the first i+1 elements are ordered, and a segment is moved only
	/// when it compares below its predecessor.
	/// </summary>
	private void SortByOrder(ArrayList segments)
	{
		if (segments.Count < 2)
		{
			return;
		}
		for (int i = 1; i < segments.Count; i++)
		{
			TextStyleBase previous = (TextStyleBase)segments[i - 1];
			TextStyleBase current = (TextStyleBase)segments[i];
			OrderComparer comparer = new OrderComparer();
			if (comparer.Compare(previous, current) > 0)
			{
				this.MoveToOrderedPosition(current, segments, i - 1);
			}
		}
	}

	/// <summary>
	/// The segment sits at index + 1 and is placed after the first earlier element that is not
	/// greater, so ties keep their order. Keys 1, 3, 5, 2 with index 2 give 1, 2, 3, 5.
	/// </summary>
	private void MoveToOrderedPosition(TextStyleBase segment, ArrayList segments, int index)
	{
		if (index == 0)
		{
			segments.RemoveAt(index + 1);
			segments.Insert(0, segment);
			return;
		}
		for (int i = index; i >= 0; i--)
		{
			TextStyleBase rhs = (TextStyleBase)segments[i];
			OrderComparer comparer = new OrderComparer();
			int num = comparer.Compare(rhs, segment);
			if (num == 0)
			{
				segments.RemoveAt(index + 1);
				segments.Insert(i + 1, segment);
				break;
			}
			if (num < 0 || i == 0)
			{
				segments.RemoveAt(index + 1);
				segments.Insert(num < 0 ? i + 1 : 0, segment);
				break;
			}
		}
	}

	private ArrayList SelectByRole(ItemRole role, bool flagged)
	{
		ArrayList arrayList = new ArrayList();
		for (int i = 0; i < this.Count; i++)
		{
			TextStyleBase segment = this[i];
			if (segment.GetMode() == role && segment.GetFormat().aqfk() == flagged)
			{
				arrayList.Add(segment);
			}
		}
		return arrayList;
	}

	internal void InsertAt(int index, TextStyleBase segment)
	{
		this.InnerList.Insert(index, segment);
	}

	/// <summary>
	/// Returns true on the first Secondary segment, or on a Primary segment whose format has aqgy;
	/// returns false for an empty or null list.
	/// </summary>
	internal bool HasBlockingSegment()
	{
		if (this.InnerList == null)
		{
			return false;
		}
		foreach (object oDataSeries in this.InnerList)
		{
			TextStyleBase segment = (TextStyleBase)oDataSeries;
			if (segment.GetMode() == ItemRole.Secondary)
			{
				return true;
			}
			if (segment.GetMode() == ItemRole.Primary && segment.GetFormat().aqgy())
			{
				return true;
			}
		}
		return false;
	}

	internal void ResetAll()
	{
		foreach (object oDataSeries in this.InnerList)
		{
			TextStyleBase segment = (TextStyleBase)oDataSeries;
			segment.ApplyStyle();
		}
	}
}
