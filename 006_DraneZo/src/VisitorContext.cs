/// <summary>
/// Visitor that builds a TextTable from an extracted table. Visiting the extractor sets a new
/// BufferSink, builds the table through the resolver and appends it, then writes each row back
/// through this visitor. Each row visit adds a row, and each cell visit adds a cell with its column
/// and row spans. Row and cell visits use the table and row fields set earlier, so the extractor
/// must be visited first.
/// </summary>
internal sealed class VisitorContext : IRuleVisitor
{
	private readonly IResolver resolver;
	private readonly IFeatureProvider featureProvider;
	private TextTable table;
	private TextTable.TableRow row;
	private Canvas sink;

	public VisitorContext(IResolver resolver, IFeatureProvider featureProvider)
	{
		this.resolver = resolver;
		this.featureProvider = featureProvider;
	}

	public Canvas GetSink()
	{
		return sink;
	}

	private void SetSink(Canvas value)
	{
		sink = value;
	}

	public void Visit(TableExtractor extractor)
	{
		SetSink(new BufferSink());
		table = resolver.Build(extractor);
		GetSink().Append(table);
		foreach (ITextNode rowNode in extractor.GetRows())
		{
			rowNode.Write(this);
		}
	}

	public void Visit(ITextNode rowNode)
	{
		row = table.AddRow();
		foreach (TableCellElement2 cellElement in rowNode.GetCells())
		{
			cellElement.Write(this);
		}
	}

	public void Visit(TableCellElement2 cellElement)
	{
		TextTable.TableCell cell = row.AddCell(cellElement.GetColSpan(), cellElement.GetRowSpan());
		foreach (MemberNode node in featureProvider.GetContent(cellElement))
		{
			// Content nodes that are not CompositeNode2 are skipped, and each composite gets its
			// own ContentVisitor2 over the same cell.
			CompositeNode2 composite = node as CompositeNode2;
			if (composite == null)
			{
				continue;
			}
			ContentVisitor2 visitor = new ContentVisitor2(resolver, cell);
			foreach (ChildNode3 child in composite.GetChildren())
			{
				visitor.Visit(child);
			}
		}
	}
}
