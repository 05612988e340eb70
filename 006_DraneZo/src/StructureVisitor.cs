/// <summary>
/// Turns a table into a ColumnGrid inside a fresh EmptyShape2. Each row adds a grid row, each cell
/// adds a grid cell with its spans, and the paragraphs of ScopeBuilder elements in a cell are
/// written into that cell. The grid and the current row are shared state, so VisitTable must run
/// before VisitNode, and VisitNode before VisitLeaf.
/// </summary>
internal sealed class StructureVisitor : IVisitTarget
{
    private readonly IElementVisitor4 elementVisitor;

    private readonly IQueryProvider queryProvider;

    private ColumnGrid grid;

    private ColumnGrid.Row2 currentRow;

    private DrawingShape currentResult;

    public StructureVisitor(IElementVisitor4 elementVisitor, IQueryProvider queryProvider)
    {
        this.elementVisitor = elementVisitor;
        this.queryProvider = queryProvider;
    }

    public DrawingShape GetCurrentResult()
    {
        return currentResult;
    }

    private void SetCurrentResult(DrawingShape shape)
    {
        currentResult = shape;
    }

    public void VisitTable(AbsorbedTableBuilder table)
    {
        // Each table visit replaces the previous result.
        SetCurrentResult(new EmptyShape2());
        grid = elementVisitor.CreateComment(table);
        GetCurrentResult().AddItem(grid);
        foreach (SegmentCollection2 row in table.GetRows())
        {
            row.Accept(this);
        }
    }

    public void VisitNode(SegmentCollection2 row)
    {
        currentRow = grid.AddRow();
        foreach (CellContent cell in row.GetSegments())
        {
            cell.Accept(this);
        }
    }

    public void VisitLeaf(CellContent cell)
    {
        ColumnGrid.Cell2 gridCell = currentRow.AddCell(cell.ColumnSpan(), cell.RowSpan());

        foreach (IPageElement element in queryProvider.QueryByOrder(cell))
        {
            // Elements that are not a ScopeBuilder add nothing to the cell.
            if (element is ScopeBuilder)
            {
                // Each ScopeBuilder gets its own writer, and all of them target the same grid
                // cell.
                ElementWriter writer = new ElementWriter(elementVisitor, gridCell);

                foreach (TreeNode13 paragraph in ((ScopeBuilder)element).GetScopes())
                {
                    writer.VisitParagraph(paragraph);
                }
            }
        }
    }
}
