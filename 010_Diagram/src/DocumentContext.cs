/// <summary>
/// Holds one document's styles, title, masters, layers, links and a ShapeCollection6 built around
/// this context. Apply walks these parts for a ContentVisitor in a fixed order. VisitBjs comes
/// first, then styles, masters, layers, links and the collection's items, and VisitBjsAlternate
/// comes last. The visitor therefore gets an opening and a closing call around every part.
/// </summary>
internal sealed class DocumentContext
{
	private ShapeCollection6 observer;

	private DocumentInfo styles = new DocumentInfo();

	private string title = string.Empty;

	private ShapeNamedCollection masters = new ShapeNamedCollection();

	private SheetHolder layers = new SheetHolder();

	private ShapeLinkSink links = new ShapeLinkSink();

	public DocumentContext()
	{
		this.observer = new ShapeCollection6(this);
	}

	public DocumentInfo GetStyles()
	{
		return this.styles;
	}

	public string GetTitle()
	{
		return this.title;
	}

	public void SetTitle(string value)
	{
		this.title = value;
	}

	public ShapeNamedCollection GetMasters()
	{
		return this.masters;
	}

	public void SetMasters(ShapeNamedCollection value)
	{
		this.masters = value;
	}

	public SheetHolder GetLayers()
	{
		return this.layers;
	}

	public ShapeLinkSink GetLinks()
	{
		return this.links;
	}

	public ShapeCollection6 GetObserver()
	{
		return this.observer;
	}

	public void Apply(ContentVisitor visitor)
	{
		visitor.VisitBjs(this);
		this.GetStyles().ApplyTo(visitor);
		this.GetMasters().ApplyTo(visitor);
		this.GetLayers().Accept(visitor);
		this.GetLinks().Apply(visitor);
		this.GetObserver().ApplyToItems(visitor);
		visitor.VisitBjsAlternate(this);
	}
}
