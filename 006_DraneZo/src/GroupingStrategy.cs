/*
 * GridLayout3 arranges the route groups in its Members into rows of Command objects and keeps one
 * shared list of column specs (ColumnSpecs) that all rows are sized against. GroupSegments builds
 * Rows first. SplitAnchoredRows then moves an anchored leading group into a row of its own.
 * ResolveRowSizes merges each row's columns into the shared columns, and ExpandRows pads short
 * rows from those shared columns, so it needs ResolveRowSizes (or other code) to have created
 * enough columns. UpdateBounds merges bounds and pushes them to the owning PageLayout5, treating
 * -1 as unset. Members are also reached by integer selectors through the dynamic accessors, and
 * two small helper classes follow.
 */
#nullable disable
using System;

internal partial class GridLayout3 : Command
{
	public static int InitialCapacity;

	public static double DefaultOffset;

	/// <summary>
	/// Besides being the default size, the value 0 acts as the "no minimum yet" marker that
	/// ResolveRowSizes checks MinExtent against.
	/// </summary>
	public static double DefaultSize;

	public int Kind;

	/// <summary>
	/// Holds Command rows, each with RouteGroups in its Members. GroupSegments fills it, the rows
	/// are chained through Previous and Next, and most row accessors assume it is not empty.
	/// </summary>
	public DynamicArray<object> Rows;

	/// <summary>
	/// Initialize does not create this array. It stays null until Create or SetMember assigns it,
	/// and ApplyHighlight and ApplyBorderToRows pass it on as is.
	/// </summary>
	public DynamicArray<object> Templates;

	public DynamicArray<object> Columns;

	public DynamicArray<object> Segments;

	public DynamicArray<object> Markers;

	public TrajectoryMerger Style;

	public string Label;

	public int Level;

	/// <summary>
	/// Receives the clamped sizes and copied bounds that UpdateBounds computes.
	/// </summary>
	public PageLayout5 Owner;

	public int Index;

	static GridLayout3()
	{
		InitialCapacity = 2;
		DefaultOffset = 0.0;
		DefaultSize = 0.0;
	}

	public GridLayout3(PageLayout5 owner) : base(default(Handle3))
	{
		Initialize(this, owner);
	}

	/// <summary>
	/// Assignments made after Command.InitializeCommand override anything the base initialization
	/// put into the same fields.
	/// </summary>
	protected static void Initialize(GridLayout3 layout, PageLayout5 owner)
	{
		layout.Index = 0;
		layout.Level = 0;
		Command.InitializeCommand(layout, null);
		layout.Owner = owner;
		// All four bounds start at -1, which UpdateBounds and GroupSegments treat as unset, so the
		// first real value is taken as is instead of being min/max-merged.
		layout.YMin = -1.0;
		layout.XMin = -1.0;
		layout.XMax = -1.0;
		layout.YMax = -1.0;
		layout.Kind = 0;
		layout.Style = new TrajectoryMerger();
		layout.Rows = new DynamicArray<object>();
		layout.Columns = new DynamicArray<object>();
		layout.Segments = new DynamicArray<object>();
		layout.Markers = new DynamicArray<object>();
	}

	/// <summary>
	/// Builds no new instance: it takes owner.Host, gives it a label built from a decoded prefix
	/// and the owner's name, and points its Templates at the owner's templates.
	/// </summary>
	public static GridLayout3 Create(PageLayout5 owner)
	{
		GridLayout3 layout = owner.Host;
		layout.SetLabel(StringOps.Concat(StringDecoder2.DecodeString(1579444741), StringOps.ToText((object)owner.GetName())));
		layout.Templates = owner.GetTemplates();
		return layout;
	}

	/// <summary>
	/// Creates one shared PointComparer only on first use, reuses it on later calls, and hands it
	/// to ForEach over the items, with profiling around the whole call.
	/// </summary>
	public static void ApplyOverlay(DynamicArray<object> items)
	{
		Profiler2.StartProfile(StringDecoder2.DecodeString(1579444761));
		if (PointComparer.Instance == null)
		{
			PointComparer.Instance = new PointComparer();
		}
		items.ForEach(PointComparer.Instance);
		Profiler2.StopProfile();
	}

	/// <summary>
	/// Same lazy shared-instance pattern as ApplyOverlay, using PositionComparer, without
	/// profiling.
	/// </summary>
	public static void ApplyBorder(DynamicArray<object> items)
	{
		if (PositionComparer.Instance == null)
		{
			PositionComparer.Instance = new PositionComparer();
		}
		items.ForEach(PositionComparer.Instance);
	}

	/// <summary>
	/// Reads the element at Count - 1, so Rows must hold at least one row. GetTrailingRow does the
	/// same.
	/// </summary>
	public virtual Command GetLastRow()
	{
		return (Command)this.Rows[this.Rows.Count - 1];
	}

	/// <summary>
	/// Grows ColumnSpecs one column per recursive call until index exists, and every appended
	/// column gets the same arguments. For example, with 1 column and index 3, three columns are
	/// appended, then ColumnSpecs[3] is returned.
	/// </summary>
	public virtual ArcSegment GetOrCreateColumn(int index, double offset, double size, double upper, double lower)
	{
		if (this.ColumnSpecs.Count <= index)
		{
			ArcSegment column = new ArcSegment(0.0, offset, upper, lower);
			column.MinExtent = size;
			this.ColumnSpecs.Add(column);
			return this.GetOrCreateColumn(index, offset, size, upper, lower);
		}
		return (ArcSegment)this.ColumnSpecs[index];
	}

	/// <summary>
	/// Numbers each group's stops 0, 1, 2… into their Level and gives the groups 1-based Weights in
	/// Members order. Three groups get Weights 1, 2 and 3.
	/// </summary>
	public virtual void AssignIndices()
	{
		Profiler2.StartProfile(StringDecoder2.DecodeString(1579444791));
		int weight = 0;
		DynamicArray<object> members = this.Members;
		for (int i = 0; i < members.Count; i++)
		{
			RouteGroup group = (RouteGroup)members[i];
			int level = 0;
			DynamicArray<object> stops = group.GetStops();
			for (int j = 0; j < stops.Count; j++)
			{
				ChartNode node = (ChartNode)stops[j];
				node.Level = level;
				level++;
			}
			group.Weight = weight + 1;
			weight++;
		}
		Profiler2.StopProfile();
	}

	/// <summary>
	/// First pass: for every row column k, merges it into shared column k (Extent by max, MinExtent
	/// by min, StartAngle by min). Second pass: sets Extent and MinExtent of each shared column to
	/// the larger of the two.
	/// </summary>
	public virtual void ResolveRowSizes(int columnCount)
	{
		Profiler2.StartProfile(StringDecoder2.DecodeString(1579444956));
		DynamicArray<object> rows = this.Rows;
		for (int i = 0; i < rows.Count; i++)
		{
			Command row = (Command)rows[i];
			DynamicArray<object> rowColumns = row.ColumnSpecs;
			for (int k = 0; k < rowColumns.Count; k++)
			{
				ArcSegment source = (ArcSegment)rowColumns[k];
				// A missing shared column is created here with this row's XMax and YMax, so only
				// the first row that reaches index k sets those values.
				ArcSegment column = this.GetOrCreateColumn(k, DefaultOffset, DefaultSize, row.XMax, row.YMax);
				// Skips the extent merge only for a row's last column when the row's column count
				// differs from columnCount. With columnCount 4, a row of 3 columns leaves out k =
				// 2, while a row of 4 merges all of them.
				if (k != row.ColumnSpecs.Count - 1 || row.ColumnSpecs.Count == columnCount)
				{
					column.Extent = Math.Max(source.Extent, column.Extent);
					// MinExtent still equals DefaultSize (0) when no row has set it, so the first
					// source value is copied instead of taking the minimum with 0.
					if (column.MinExtent == DefaultSize)
					{
						column.MinExtent = source.MinExtent;
					}
					else
					{
						column.MinExtent = Math.Min(source.MinExtent, column.MinExtent);
					}
				}
				// StartAngle 0 counts as unset. Unlike the extents, the start angle is merged for
				// every column, including a skipped last one.
				if (column.StartAngle == 0.0)
				{
					column.StartAngle = source.StartAngle;
				}
				else
				{
					column.StartAngle = Math.Min(column.StartAngle, source.StartAngle);
				}
			}
		}
		// Makes both fields equal the larger value. Extent 30 with MinExtent 20 gives 30 and 30,
		// and MinExtent 40 with Extent 10 gives 40 and 40.
		DynamicArray<object> columns = this.ColumnSpecs;
		for (int h = 0; h < columns.Count; h++)
		{
			ArcSegment column = (ArcSegment)columns[h];
			if (column.MinExtent > column.Extent)
			{
				column.Extent = column.MinExtent;
			}
			else
			{
				column.MinExtent = column.Extent;
			}
			// When both are 0, MinExtent becomes 50 while Extent stays 0.
			if (column.MinExtent == 0.0)
			{
				column.MinExtent = 50.0;
			}
		}
		Profiler2.StopProfile();
	}

	/// <summary>
	/// Pads each non-empty row that has fewer than desiredNumberOfColumns columns. It reads
	/// this.ColumnSpecs[i] up to desiredNumberOfColumns - 1, so those shared columns must already
	/// exist.
	/// </summary>
	public virtual void ExpandRows(int desiredNumberOfColumns)
	{
		DynamicArray<object> rows = this.Rows;
		for (int r = 0; r < rows.Count; r++)
		{
			Command row = (Command)rows[r];
			if (row.ColumnSpecs.Count != 0 && row.ColumnSpecs.Count < desiredNumberOfColumns)
			{
				ArcSegment lastColumn = row.GetLastColumn();
				int existing = row.ColumnSpecs.Count;
				// The start of the loop reads row.ColumnSpecs.Count only once, and existing keeps
				// that original count for finding the stop under the row's last column.
				for (int i = row.ColumnSpecs.Count; i < desiredNumberOfColumns; i++)
				{
					ArcSegment column = (ArcSegment)this.ColumnSpecs[i];
					// Fills only the shared columns that begin before the row's last column ends.
					if (lastColumn.EndAngle > column.StartAngle)
					{
						DynamicArray<object> members = row.Members;
						for (int f = 0; f < members.Count; f++)
						{
							RouteGroup group = (RouteGroup)members[f];
							ChartNode node = (ChartNode)group.GetStops()[existing - 1];
							// A stop that has an open node, a merged node or the single-node flag
							// gets no filler.
							if (!node.HasOpenNode() && !node.HasMergedNode() && !node.HasSingleNodeFlag())
							{
								// Inserts a fixed filler at position i and widens the node by one.
								// A row with 2 columns padded to 4, where both shared columns
								// qualify, gets fillers at 2 and 3, and the node's weight rises by
								// 2.
								group.InsertStop(row.CreateSegment(i, column.StartAngle, column.Extent, column.MinExtent, group.XMax, group.YMax), i).IsFixed = true;
								node.SetWeight(node.GetWeight() + 1);
							}
						}
					}
				}
			}
		}
	}

	public virtual Command GetTrailingRow()
	{
		return (Command)this.Rows[this.Rows.Count - 1];
	}

	public virtual Command GetFirstRow()
	{
		return (Command)this.Rows[0];
	}

	/// <summary>
	/// Makes a one-member row that copies the segment's bounds and takes YMax from its minimum
	/// time. It neither adds the row to Rows nor sets the segment's ParentTrack.
	/// </summary>
	public virtual Command CreateRowFromSegment(GridLayout3 container, RouteGroup segment)
	{
		Command result = new Command(container);
		result.XMax = segment.XMax;
		result.YMin = segment.YMin;
		// XMin is set from the segment's XMin.
		result.XMin = segment.XMin;
		result.YMax = segment.GetMinimumTime();
		result.Members.Add(segment);
		return result;
	}

	/// <summary>
	/// Reads Members[0] of every row, so each row must have at least one member. A row whose first
	/// group is anchored and which has other members loses that group to a new row inserted before
	/// it.
	/// </summary>
	public virtual void SplitAnchoredRows()
	{
		Command previous = null;
		int count = this.Rows.Count;
		for (int i = 0; i < count; i++)
		{
			Command row = (Command)this.Rows[i];
			RouteGroup first = (RouteGroup)row.Members[0];
			if (first.IsAnchored && row.Members.Count > 1)
			{
				Command split = this.CreateRowFromSegment(this, first);
				// Inserting at i shifts the current row to i + 1, and count grows with it, so the
				// loop reaches the same row again and still visits the last original rows. The now
				// shorter row is checked again.
				this.Rows.Insert(i, split);
				count++;
				row.Members.Remove(first);
				// The split row takes over the row's old Previous link and points forward to the
				// row, which now points back to it.
				split.Previous = row.Previous;
				split.Next = row;
				row.Previous = split;
				previous = row;
			}
			else
			{
				// When the loop returns to a row it has just split, previous is that same row, so
				// this check skips relinking and keeps the Previous link to the split row.
				if (previous != null && !ReferenceEquals(previous, row))
				{
					previous.Next = row;
					row.Previous = previous;
				}
				previous = row;
			}
		}
	}

	/// <summary>
	/// Walks Members in order and starts a new row when a break condition holds. With groups A, B
	/// and C where only B is start-locked, the rows are [A] and [B, C]. If B also had one stop, C
	/// would start its own row as well.
	/// </summary>
	public virtual void GroupSegments()
	{
		Profiler2.StartProfile(StringDecoder2.DecodeString(1579444984));
		Command row = new Command(this);
		RouteGroup previous = null;
		DynamicArray<object> members = this.Members;
		for (int i = 0; i < members.Count; i++)
		{
			RouteGroup group = (RouteGroup)members[i];
			if (row.Members.Count != 0)
			{
				// previous is never null here, because the row being non-empty means an earlier
				// group set it.
				if (group.IsStartLocked
					|| (previous != null && previous.GetStops().Count == 1 && previous.IsStartLocked)
					|| (group.IsCollapsed && !group.IsAnchored))
				{
					// When the previous group has both anchors, the closed row ends at its frame
					// end instead of its minimum time.
					if (previous.HasUpperAnchor() && previous.HasLowerAnchor())
					{
						row.YMax = previous.Frame.End;
					}
					this.Rows.Add(row);
					row = new Command(this);
					row.XMax = group.XMax;
					// The row just added becomes the new row's Previous, and the new row takes
					// over its Next.
					Command last = (Command)this.Rows[this.Rows.Count - 1];
					row.Next = last.Next;
					last.Next = row;
					row.Previous = last;
					row.Previous.Next = row;
				}
			}
			else
			{
				row.XMax = group.XMax;
			}
			// The first group in a row sets YMin and XMin directly. Later groups take the minimum
			// for YMin and the maximum for XMin, and HasAnchoredBounds is set whenever a bounds
			// object supplies the value.
			if (row.YMin == -1.0)
			{
				if (group.GetFirstBounds() != null)
				{
					row.YMin = group.GetFirstBounds().Start;
					row.HasAnchoredBounds = true;
				}
				else
				{
					row.YMin = group.YMin;
				}
				if (group.GetLastBounds() != null)
				{
					row.XMin = group.GetLastBounds().Start;
					row.HasAnchoredBounds = true;
				}
				else
				{
					row.XMin = group.XMin;
				}
			}
			else
			{
				if (group.GetFirstBounds() != null)
				{
					row.YMin = Math.Min(row.YMin, group.GetFirstBounds().Start);
					row.HasAnchoredBounds = true;
				}
				else
				{
					row.YMin = Math.Min(row.YMin, group.YMin);
				}
				if (group.GetLastBounds() != null)
				{
					row.XMin = Math.Max(row.XMin, group.GetLastBounds().Start);
					row.HasAnchoredBounds = true;
				}
				else
				{
					row.XMin = Math.Max(row.XMin, group.XMin);
				}
			}
			group.ParentTrack = row;
			row.Members.Add(group);
			// YMax is overwritten for every group, so a row ends with its last group's minimum
			// time unless the anchor case above replaces it.
			row.YMax = group.GetMinimumTime();
			previous = group;
		}
		// Adds the unfinished last row. An empty Members list adds no rows at all.
		if (row.Members.Count > 0)
		{
			this.Rows.Add(row);
		}
		Profiler2.StopProfile();
	}

	/// <summary>
	/// Merges left into YMin by minimum, bottom into XMin by maximum, right into XMax by maximum
	/// and top into YMax by minimum, taking the incoming value directly when a field is still -1.
	/// YMin -1 then left 12 gives 12, and a later left 8 gives 8.
	/// </summary>
	public virtual void UpdateBounds(double left, double bottom, double right, double top, bool updatePageContainer)
	{
		if (this.YMin == -1.0)
		{
			this.YMin = left;
		}
		else
		{
			this.YMin = Math.Min(this.YMin, left);
		}
		if (this.XMin == -1.0)
		{
			this.XMin = bottom;
		}
		else
		{
			this.XMin = Math.Max(this.XMin, bottom);
		}
		if (this.XMax == -1.0)
		{
			this.XMax = right;
		}
		else
		{
			this.XMax = Math.Max(this.XMax, right);
		}
		if (this.YMax == -1.0)
		{
			this.YMax = top;
		}
		else
		{
			this.YMax = Math.Min(this.YMax, top);
		}
		// Each owner size is floored at 0, and the depth is also capped at
		// PageLayout5.DefaultWidth.
		this.Owner.ClampWidth(Math.Max(0.0, this.Owner.Length - this.XMax));
		this.Owner.ClampDepth(Math.Max(0.0, Math.Min(PageLayout5.DefaultWidth, this.Owner.Offset - this.XMin)));
		this.Owner.ClampHeight(Math.Max(0.0, this.YMin));
		this.Owner.ClampSpacing(Math.Max(0.0, this.YMax));
		this.Owner.Origin.YMin = this.YMin;
		this.Owner.Origin.XMin = this.XMin;
		this.Owner.Origin.XMax = this.XMax;
		this.Owner.Origin.YMax = this.YMax;
		// The container box is merged with the raw arguments, not with the merged bounds, and has
		// no -1 check.
		if (updatePageContainer)
		{
			double xMin = Math.Max(this.Owner.ContainerBox.XMin, bottom);
			this.Owner.ContainerBox.XMin = xMin;
			double yMin = Math.Min(this.Owner.ContainerBox.YMin, left);
			this.Owner.ContainerBox.YMin = yMin;
			double xMax = Math.Max(this.Owner.ContainerBox.XMax, right);
			this.Owner.ContainerBox.XMax = xMax;
			double yMax = Math.Min(this.Owner.ContainerBox.YMax, top);
			this.Owner.ContainerBox.YMax = yMax;
		}
	}

	public virtual int GetIndex()
	{
		return this.Index;
	}

	public virtual int SetIndex(int value)
	{
		this.Index = value;
		return value;
	}

	public virtual PageLayout5 GetOwner()
	{
		return this.Owner;
	}

	public virtual void ApplyHighlight()
	{
		ApplyOverlay(this.Templates);
	}

	public virtual void ApplyBorderToRows()
	{
		ApplyBorder(this.Templates);
	}

	public virtual string GetLabel()
	{
		return this.Label;
	}

	public virtual string SetLabel(string value)
	{
		this.Label = value;
		return value;
	}

	/// <summary>
	/// Sets numeric fields by selector. The double value is truncated by the int cast, so 2.9
	/// becomes 2, and the value passed in is returned unchanged.
	/// </summary>
	public override double GetDoubleWithFlag(string name, int selector, double value, bool flag)
	{
		switch (selector)
		{
		case 996960205:
			this.Index = (int)value;
			return value;
		case 2121838510:
			this.Level = (int)value;
			return value;
		case 1564428205:
			this.SetIndex((int)value);
			return value;
		case 1924098195:
			this.Kind = (int)value;
			return value;
		default:
			return base.GetDoubleWithFlag(name, selector, value, flag);
		}
	}

	/// <summary>
	/// Converts the value per field through StringOps or by casting, and resolves array fields from
	/// an IDynamicObject. Unknown selectors go to the base class.
	/// </summary>
	public override object SetMember(string name, int selector, object value, bool flag)
	{
		switch (selector)
		{
		case 869834347:
			this.SetLabel(StringOps.ToText(value));
			return value;
		case 996960205:
			this.Index = StringOps.ToInt32(value);
			return value;
		case 1768155289:
			this.Owner = (PageLayout5)value;
			return value;
		case 2121838510:
			this.Level = StringOps.ToInt32(value);
			return value;
		case 1224700491:
			this.Label = StringOps.ToText(value);
			return value;
		case 1564428205:
			this.SetIndex(StringOps.ToInt32(value));
			return value;
		case 137317855:
			this.Style = (TrajectoryMerger)value;
			return value;
		case 50354538:
			this.Markers = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
			return value;
		case 572071632:
			this.Segments = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
			return value;
		case 261142408:
			this.Columns = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
			return value;
		case 480335491:
			this.Templates = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
			return value;
		case 1011099698:
			this.Rows = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
			return value;
		case 1924098195:
			this.Kind = StringOps.ToInt32(value);
			return value;
		default:
			return base.SetMember(name, selector, value, flag);
		}
	}

	/// <summary>
	/// Returns field values for some selectors and, for others, a TargetMethodBinding that carries
	/// the same selector Invoke dispatches on.
	/// </summary>
	public override object GetFlags(string name, int selector, bool first, bool second, bool third)
	{
		switch (selector)
		{
		case 50354538:
			return this.Markers;
		case 94150635:
			return this.GetLastRow();
		case 137317855:
			return this.Style;
		case 202156866:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447492), 202156866);
		case 218342374:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447618), 218342374);
		case 261142408:
			return this.Columns;
		case 480335491:
			return this.Templates;
		case 503489952:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447588), 503489952);
		case 514005892:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447576), 514005892);
		case 572071632:
			return this.Segments;
		case 649492905:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447417), 649492905);
		case 667744661:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447728), 667744661);
		case 745370593:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447385), 745370593);
		case 865294836:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579444911), 865294836);
		case 866025598:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447333), 866025598);
		case 869834347:
			return this.GetLabel();
		case 996413156:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447753), 996413156);
		case 996663818:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447781), 996663818);
		case 996960205:
			return this.Index;
		case 1011099698:
			return this.Rows;
		case 1122097164:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447348), 1122097164);
		case 1224700491:
			return this.Label;
		case 1302595111:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447720), 1302595111);
		case 1356493206:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579444924), 1356493206);
		case 1443083741:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447681), 1443083741);
		case 1443525890:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447649), 1443525890);
		case 1564428205:
			return this.GetIndex();
		case 1606915339:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447325), 1606915339);
		case 1611984057:
			return this.GetOwner();
		case 1643164520:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579444894), 1643164520);
		case 1672019344:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447564), 1672019344);
		case 1768155289:
			return this.Owner;
		case 1924098195:
			return this.Kind;
		case 2121838510:
			return this.Level;
		default:
			return base.GetFlags(name, selector, first, second, third);
		}
	}

	public override double GetNumberWithFlags(string name, int selector, bool first, bool second)
	{
		switch (selector)
		{
		case 996960205:
			return this.Index;
		case 1564428205:
			return this.GetIndex();
		case 1924098195:
			return this.Kind;
		case 2121838510:
			return this.Level;
		default:
			return base.GetNumberWithFlags(name, selector, first, second);
		}
	}

	/// <summary>
	/// Converts positional parameters with StringOps before the call. Void methods return null.
	/// </summary>
	public override object Invoke(string name, int selector, object[] parameters)
	{
		switch (selector)
		{
		case 202156866:
			return this.GetLastRow();
		case 218342374:
			this.ApplyHighlight();
			return null;
		case 503489952:
			this.UpdateBounds(StringOps.ToDouble(parameters[0]), StringOps.ToDouble(parameters[1]), StringOps.ToDouble(parameters[2]), StringOps.ToDouble(parameters[3]), StringOps.ToBoolean(parameters[4]));
			return null;
		case 514005892:
			return this.GetIndex();
		case 865294836:
			return this.GetLabel();
		case 667744661:
			return this.GetTrailingRow();
		case 745370593:
			this.ExpandRows(StringOps.ToInt32(parameters[0]));
			return null;
		case 649492905:
			this.ResolveRowSizes(StringOps.ToInt32(parameters[0]));
			return null;
		case 866025598:
			this.AssignIndices();
			return null;
		case 1643164520:
			return this.SetLabel(StringOps.ToText(parameters[0]));
		case 1356493206:
			this.ApplyBorderToRows();
			return null;
		case 1443525890:
			return this.GetOwner();
		case 1672019344:
			return this.SetIndex(StringOps.ToInt32(parameters[0]));
		case 996413156:
			this.GroupSegments();
			return null;
		case 996663818:
			this.SplitAnchoredRows();
			return null;
		case 1443083741:
			return this.CreateRowFromSegment((GridLayout3)parameters[0], (RouteGroup)parameters[1]);
		case 1302595111:
			return this.GetFirstRow();
		case 1606915339:
			return this.ComputeLayout();
		case 1122097164:
			return this.GetOrCreateColumn(StringOps.ToInt32(parameters[0]), StringOps.ToDouble(parameters[1]), StringOps.ToDouble(parameters[2]), StringOps.ToDouble(parameters[3]), StringOps.ToDouble(parameters[4]));
		default:
			return base.Invoke(name, selector, parameters);
		}
	}

	/// <summary>
	/// Adds fifteen decoded names before the base class appends its own.
	/// </summary>
	public override void SetHandler(DynamicArray<string> names)
	{
		names.Add(StringDecoder2.DecodeString(1580722739));
		names.Add(StringDecoder2.DecodeString(1579447532));
		names.Add(StringDecoder2.DecodeString(1579447548));
		names.Add(StringDecoder2.DecodeString(1579447439));
		names.Add(StringDecoder2.DecodeString(1580696750));
		names.Add(StringDecoder2.DecodeString(1579447451));
		names.Add(StringDecoder2.DecodeString(1580717352));
		names.Add(StringDecoder2.DecodeString(1579447467));
		names.Add(StringDecoder2.DecodeString(1579447472));
		names.Add(StringDecoder2.DecodeString(1579448154));
		names.Add(StringDecoder2.DecodeString(1579448191));
		names.Add(StringDecoder2.DecodeString(1579448079));
		names.Add(StringDecoder2.DecodeString(1579448091));
		names.Add(StringDecoder2.DecodeString(1579448106));
		names.Add(StringDecoder2.DecodeString(1579448119));
		base.SetHandler(names);
	}
}

/// <summary>
/// Supplies only a decoded name through GetName.
/// </summary>
internal sealed class GridLayoutDescriptor : MarkerKind2
{
	public override string GetName()
	{
		return StringDecoder2.DecodeString(1579437335);
	}
}

/// <summary>
/// Adds two operations to CodeGenerator that register symbols, reachable directly or through
/// selectors.
/// </summary>
internal sealed class ElementBridge : CodeGenerator
{
	public ElementBridge() : base(default(Handle3))
	{
		Initialize(this);
	}

	protected static void Initialize(ElementBridge bridge)
	{
		CodeGenerator.InitializeFields(bridge);
	}

	/// <summary>
	/// Registers one symbol whose text is the value placed between a decoded prefix and a decoded
	/// suffix, with null as the third argument.
	/// </summary>
	public void LogValue(int value)
	{
		this.RegisterSymbol(StringDecoder2.DecodeString(1579367516), StringOps.Concat(StringOps.Concat(StringDecoder2.DecodeString(1579359039), StringOps.ToText((object)value)), StringDecoder2.DecodeString(1580669796)), null);
	}

	/// <summary>
	/// Registers the normalized text and returns SymbolCount minus one, read after the call.
	/// </summary>
	public int RegisterName(string value)
	{
		this.RegisterSymbol(StringDecoder2.DecodeString(1580908770), TextSanitizer.Normalize(value), StringDecoder2.DecodeString(1580466128));
		return this.SymbolCount - 1;
	}

	/// <summary>
	/// Each of the two selectors yields a binding that Invoke resolves with the same number. Any
	/// other selector goes to the base class.
	/// </summary>
	public override object GetFlags(string name, int selector, bool first, bool second, bool third)
	{
		if (selector == 227716637)
		{
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579359169), 227716637);
		}
		if (selector == 1223733077)
		{
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579359206), 1223733077);
		}
		return base.GetFlags(name, selector, first, second, third);
	}

	public override object Invoke(string name, int selector, object[] parameters)
	{
		if (selector == 227716637)
		{
			return this.RegisterName(StringOps.ToText(parameters[0]));
		}
		if (selector == 1223733077)
		{
			this.LogValue(StringOps.ToInt32(parameters[0]));
			return null;
		}
		return base.Invoke(name, selector, parameters);
	}
}
