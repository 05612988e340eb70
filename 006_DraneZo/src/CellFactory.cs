/// <summary>
/// Builds filter writers for font table entries by index and chooses the writer type from the
/// entry's kind. FindFeature sends the default role to the row table and any other role to the
/// content binding. Each writer receives the role and the index. GetLayer creates one style applier
/// per role on first request and returns that same one on later requests. The item, child-array,
/// binding-array and search writers also receive this factory.
/// </summary>
internal sealed class CellFactory : IFeatureLookup, IFactoryResolver
{
	private OpenTypeFont font;

	/// <summary>
	/// Stays null until GetLayer is first called with the default role; segmentApplier works the
	/// same way for every other role.
	/// </summary>
	private GlyphStyleApplier rowApplier;

	private GlyphStyleApplier segmentApplier;

	private LayoutItem5 labelsCollector;

	public CellFactory(OpenTypeFont page, LayoutItem5 labelsCollector)
	{
		font = page;
		this.labelsCollector = labelsCollector;
	}

	IFilterWriter IFeatureLookup.FindFeature(FontTableKind role, int i)
	{
		if (role != default(FontTableKind))
		{
			return CreateSegmentWriter(i, role);
		}
		return CreateRowWriter(i, role);
	}

	public ILayer GetLayer(FontTableKind role)
	{
		if (role == default(FontTableKind))
		{
			if (rowApplier == null)
			{
				rowApplier = new GlyphStyleApplier(font.GetTables().GetRowTable().GetAttribute(), role, this);
			}
			return rowApplier;
		}
		if (segmentApplier == null)
		{
			segmentApplier = new GlyphStyleApplier(font.GetTables().GetContentBinding().GetAttribute(), role, this);
		}
		return segmentApplier;
	}

	private IFilterWriter CreateRowWriter(int i, FontTableKind role)
	{
		RowTable rowTable = font.GetTables().GetRowTable();
		RowInfo row = rowTable.GetRows()[i];
		// A row kind with no case here yields null, so callers must expect a missing writer.
		switch (row.GetKind())
		{
		case RowKind.Text:
			return new TextCell(row, role, i);
		case RowKind.Channel:
			return new ChannelBinder(row, role, i);
		case RowKind.Child:
			return new ChildBuilder3(row, role, i);
		case RowKind.Column:
		case RowKind.ColumnGroup:
			return new ColumnBindingBuilder(row, role, i);
		case RowKind.Binding:
			return new BindingInitializer(row, role, i);
		case RowKind.Item:
			return new ItemBuilder(row, role, this, i);
		default:
			return null;
		}
	}

	private IFilterWriter CreateSegmentWriter(int i, FontTableKind role)
	{
		ContentBinding binding = font.GetTables().GetContentBinding();
		OffsetSegment segment = binding.GetItems()[i];
		return CreateSegmentWriter(segment, role, i);
	}

	/// <summary>
	/// Takes the segment itself, so it skips the content-binding lookup that the private overload
	/// does. As with rows, an unlisted segment kind returns null.
	/// </summary>
	public IFilterWriter CreateSegmentWriter(OffsetSegment ifi, FontTableKind role, int i)
	{
		switch (ifi.GetKind())
		{
		case SegmentKind.ItemArray:
			return new ItemArrayBuilder(ifi, role, i);
		case SegmentKind.ChildWrapper:
			return new ChildWrapperBuilder(ifi, role, i);
		case SegmentKind.SegmentList:
			return new SegmentListBinder(ifi, role, i);
		case SegmentKind.ResourceList:
			return new ResourceListBinder(ifi, role, i);
		case SegmentKind.ChildArray:
			return new ChildArrayBuilder(ifi, role, this, i);
		case SegmentKind.BindingArray:
			return new BindingArrayBuilder(ifi, role, this, i);
		case SegmentKind.Search:
			return new NodeSearcher(ifi, role, this, i);
		default:
			return null;
		}
	}
}
