/*
 * Keeps DataPoint objects in a CollectionBase and answers chart-layout queries over them: counts,
 * lookups and filtered lists keyed by axis group and chart type, plus a min/max over their values.
 * Filtered lists are built from a copy sorted with SeriesComparer, so their order, and the
 * positions IndexOfWithKind and IndexOfWithKinds return, follow that comparer. Counts and Find
 * methods scan in insertion order instead. The ordered, reverse, grouped and pending ArrayLists
 * are only stored and returned here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal abstract class DataPointCollectionBase : CollectionBase
{
	internal DataPointCollectionBase(ChartElement owner)
	{
		this.owner = owner;
		this.orderedItems = new ArrayList();
		this.reverseItems = new ArrayList();
		this.isSorted = false;
	}

	public List<CategoryLabel> GetPrimaryItems()
	{
		return this.primaryItems;
	}

	public List<CategoryLabel> GetSecondaryItems()
	{
		return this.secondaryItems;
	}

	internal ArrayList GetOrderedItems()
	{
		return this.orderedItems;
	}

	internal void SetOrderedItems(ArrayList orderedItems)
	{
		this.orderedItems = orderedItems;
	}

	internal ArrayList GetReverseItems()
	{
		return this.reverseItems;
	}

	internal void SetReverseItems(ArrayList reverseItems)
	{
		this.reverseItems = reverseItems;
	}

	internal ArrayList[] GetGroupedItems()
	{
		return this.groupedItems;
	}

	internal void SetGroupedItems(ArrayList[] groupedItems)
	{
		this.groupedItems = groupedItems;
	}

	internal ArrayList GetPendingItems()
	{
		return this.pendingItems;
	}

	internal ArrayList[] GetGroupedCopy()
	{
		return this.groupedCopy;
	}

	internal void SetGroupedCopy(ArrayList[] groupedCopy)
	{
		this.groupedCopy = groupedCopy;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public DataPoint this[int index]
	{
		get
		{
			// The cast throws InvalidCastException if anything other than a DataPoint was stored;
			// the foreach loops below cast the same way.
			return (DataPoint)base.InnerList[index];
		}
	}

	/// <summary>
	/// Both bounds start at zero, so the range always includes zero. Values 3 and 7 give 0 and 7,
	/// values -2 and 5 give -2 and 5, and an empty collection gives 0 and 0.
	/// </summary>
	internal void GetValueRange(out double minLeft, out double maxLeft)
	{
		minLeft = 0.0;
		maxLeft = 0.0;
		for (int i = 0; i < this.Count; i++)
		{
			ItemCollectionBase values = this[i].GetValues();
			for (int j = 0; j < values.Count; j++)
			{
				double num = values[j].GetValue();
				if (num < minLeft)
				{
					minLeft = num;
				}
				if (num > maxLeft)
				{
					maxLeft = num;
				}
			}
		}
	}

	internal int CountVisible(AxisGroup group)
	{
		int num = 0;
		foreach (DataPoint point in this)
		{
			// Only visible points are counted, unlike CountByKind, which ignores visibility.
			if (point.IsVisible() && group == point.GetAxisGroup())
			{
				num++;
			}
		}
		return num;
	}

	internal int CountByKind(AxisGroup group, ChartType2 type)
	{
		int num = 0;
		foreach (DataPoint point in this)
		{
			if (point.GetChartType() == type && group == point.GetAxisGroup())
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Returns true as soon as one point is on the Secondary axis group.
	/// </summary>
	internal bool ContainsKindTwo()
	{
		foreach (object item in this)
		{
			if (((DataPoint)item).GetAxisGroup() == AxisGroup.Secondary)
			{
				return true;
			}
		}
		return false;
	}

	public IList GetInnerList()
	{
		return base.InnerList;
	}

	internal ArrayList GetSortedCopy()
	{
		ArrayList arrayList = new ArrayList();
		// The sort runs on a shallow copy, so the collection's own order is left unchanged.
		arrayList.AddRange(this.InnerList);
		SeriesComparer comparer = new SeriesComparer();
		arrayList.Sort(comparer);
		return arrayList;
	}

	internal IList SelectByKinds(AxisGroup group, ChartType2[] types)
	{
		ArrayList sorted = this.GetSortedCopy();
		ArrayList arrayList = new ArrayList();
		foreach (DataPoint point in sorted)
		{
			// Results keep the SeriesComparer order of the sorted copy.
			if (point.MatchesAnyType(types) && point.GetAxisGroup() == group)
			{
				arrayList.Add(point);
			}
		}
		return arrayList;
	}

	internal IList SelectByKind(AxisGroup group, ChartType2 type)
	{
		ArrayList sorted = this.GetSortedCopy();
		ArrayList arrayList = new ArrayList();
		foreach (DataPoint point in sorted)
		{
			if (point.IsType(type) && point.GetAxisGroup() == group)
			{
				arrayList.Add(point);
			}
		}
		return arrayList;
	}

	internal DataPoint GetItemAtByKinds(int index, AxisGroup group, ChartType2[] types)
	{
		IList list = this.SelectByKinds(group, types);
		// An index at or past the end of the filtered list yields null instead of throwing.
		if (list.Count > index)
		{
			return (DataPoint)list[index];
		}
		return null;
	}

	internal DataPoint GetItemAtByKind(int index, AxisGroup group, ChartType2 type)
	{
		IList list = this.SelectByKind(group, type);
		if (list.Count > index)
		{
			return (DataPoint)list[index];
		}
		return null;
	}

	internal ArrayList GetSortedUnique()
	{
		ArrayList beforeSorted = this.GetSortedCopy();
		return DataPointCollectionBase.SortLayerOnCallout(beforeSorted);
	}

	/// <summary>
	/// Runs an insertion pass over the sorted list. Each point goes before the first kept point
	/// with the same IsInCanvas value and a larger default series count, or at the end if there is
	/// none. Counts 5, 3, 4 with equal canvas flags become 3, 4, 5, and equal counts keep their
	/// input order because the test is strictly less.
	/// </summary>
	private static ArrayList SortLayerOnCallout(ArrayList points)
	{
		ArrayList arrayList = new ArrayList();
		if (points.Count > 0)
		{
			arrayList.Add(points[0]);
		}
		for (int i = 1; i < points.Count; i++)
		{
			DataPoint point = (DataPoint)points[i];
			bool flag = false;
			for (int j = 0; j < arrayList.Count; j++)
			{
				DataPoint other = (DataPoint)arrayList[j];
				if (point.IsInCanvas() == other.IsInCanvas() && point.GetDefaultSeriesCount() < other.GetDefaultSeriesCount())
				{
					arrayList.Insert(j, point);
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				arrayList.Add(point);
			}
		}
		return arrayList;
	}

	/// <summary>
	/// Flattens, in collection order, the children of points whose IsInCanvas is false;
	/// CollectFlagged does the same for points where it is true.
	/// </summary>
	internal ArrayList CollectUnflagged()
	{
		ArrayList arrayList = new ArrayList();
		for (int i = 0; i < this.InnerList.Count; i++)
		{
			DataPoint point = this[i];
			if (!point.IsInCanvas())
			{
				for (int j = 0; j < point.GetChildren().Count; j++)
				{
					arrayList.Add(point.GetChildren()[j]);
				}
			}
		}
		return arrayList;
	}

	public AxisKind4 GetSettings()
	{
		return this.settings;
	}

	public void SetSettings(AxisKind4 settings)
	{
		this.settings = settings;
	}

	internal DataPoint FindFirstOfKind(AxisGroup group)
	{
		foreach (DataPoint point in this)
		{
			if (point.IsVisible() && point.GetAxisGroup() == group)
			{
				return point;
			}
		}
		return null;
	}

	internal DataPoint FindFirstOfKindAndGroup(AxisGroup group, ChartType2 type)
	{
		foreach (DataPoint point in this)
		{
			if (point.GetChartType() == type && group == point.GetAxisGroup())
			{
				return point;
			}
		}
		return null;
	}

	internal DataPoint FindByGroup(ChartType2 type)
	{
		foreach (DataPoint point in this)
		{
			if (point.GetGroupType() == type)
			{
				return point;
			}
		}
		return null;
	}

	internal int IndexOfWithKinds(DataPoint itemObject, AxisGroup group, ChartType2[] types)
	{
		ArrayList arrayList = new ArrayList();
		foreach (DataPoint point in this)
		{
			for (int j = 0; j < types.Length; j++)
			{
				ChartType2 type = types[j];
				// A point is kept when its chart type equals any listed type and its group
				// matches; the break stops it being added twice when the types array repeats a
				// value.
				if (point.GetChartType() == type && point.GetAxisGroup() == group)
				{
					arrayList.Add(point);
					break;
				}
			}
		}
		if (arrayList.Count > 0)
		{
			SeriesComparer comparer = new SeriesComparer();
			arrayList.Sort(comparer);
			for (int k = 0; k < arrayList.Count; k++)
			{
				DataPoint other = (DataPoint)arrayList[k];
				// The result is a position within the sorted, filtered list, not within the
				// collection, and -1 means the point is absent or nothing matched.
				if (itemObject.Equals(other))
				{
					return k;
				}
			}
		}
		return -1;
	}

	internal int IndexOfWithKind(DataPoint itemObject, AxisGroup group, ChartType2 type)
	{
		ArrayList arrayList = new ArrayList();
		foreach (DataPoint point in this)
		{
			if (point.GetChartType() == type && point.GetAxisGroup() == group)
			{
				arrayList.Add(point);
			}
		}
		if (arrayList.Count > 0)
		{
			SeriesComparer comparer = new SeriesComparer();
			arrayList.Sort(comparer);
			for (int i = 0; i < arrayList.Count; i++)
			{
				DataPoint other = (DataPoint)arrayList[i];
				if (itemObject.Equals(other))
				{
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Returns null here, and HasAnyRows reads Count on the result, so HasAnyRows needs a subclass
	/// override that returns a list.
	/// </summary>
	internal virtual ArrayList GetRows()
	{
		return null;
	}

	internal ArrayList CollectFlagged()
	{
		ArrayList arrayList = new ArrayList();
		for (int i = 0; i < this.InnerList.Count; i++)
		{
			DataPoint point = this[i];
			if (point.IsInCanvas())
			{
				for (int j = 0; j < point.GetChildren().Count; j++)
				{
					arrayList.Add(point.GetChildren()[j]);
				}
			}
		}
		return arrayList;
	}

	internal bool HasAnyRows()
	{
		return this.GetRows().Count != 0;
	}

	internal bool HasAnyFlagged()
	{
		if (this.InnerList == null)
		{
			return false;
		}
		foreach (object item in this.InnerList)
		{
			if (((DataPoint)item).IsFlagged())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Matches on the point's own index value and returns the first hit, or null.
	/// </summary>
	internal DataPoint FindById(int id)
	{
		foreach (DataPoint point in this.InnerList)
		{
			if (point.GetIndex() == id)
			{
				return point;
			}
		}
		return null;
	}

	public virtual DataPoint FindRow(ChartType2 type)
	{
		return null;
	}

	/// <summary>
	/// Calls ResetState on every stored point, in collection order.
	/// </summary>
	internal void RefreshAll()
	{
		foreach (object item in this.InnerList)
		{
			((DataPoint)item).ResetState();
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal ChartElement owner;

	/// <summary>
	/// These two lists are never assigned in this class, so their getters return whatever a derived
	/// class stores, or null.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected List<CategoryLabel> primaryItems;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected List<CategoryLabel> secondaryItems;

	/// <summary>
	/// Both start as empty lists, while groupedItems, groupedCopy and settings stay null until
	/// their setters are called.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ArrayList orderedItems;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ArrayList reverseItems;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool isSorted;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool isDirty;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool isLocked;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ArrayList[] groupedItems;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ArrayList[] groupedCopy;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private AxisKind4 settings;

	/// <summary>
	/// Starts empty and has no setter, so it changes only through the list that GetPendingItems
	/// returns.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ArrayList pendingItems = new ArrayList();
}
