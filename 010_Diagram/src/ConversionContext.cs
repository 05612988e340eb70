/*
 * Shared holder for the objects of the current conversion: diagram, style sheet, page sheet,
 * shape, element, page and master. Each one is read and replaced only through its own getter and
 * setter pair, with no checks, so callers decide what is current and for how long.
 */
using Aspose.Diagram;

/// <summary>
/// Holds the objects of the current conversion.
/// </summary>
internal sealed class ConversionContext
{
	// Drawing
	private Diagram diagram;
	// Style sheet
	private StyleSheet styleSheet;
	// Page sheet
	private PageSheet pageSheet;
	// Shape
	private Shape shape;
	/// <summary>
	/// The StringTableLoader currently being read; it changes only through SetElement.
	/// </summary>
	private StringTableLoader element;
	// Page
	private Page page;
	// Master
	private Master master;

	/// <summary>
	/// Every field starts as null, so each getter returns null until the matching setter has been
	/// called.
	/// </summary>
	public ConversionContext()
	{
	}

	public Diagram GetDiagram()
	{
		return this.diagram;
	}

	public void SetDiagram(Diagram value)
	{
		this.diagram = value;
	}

	public StyleSheet GetStyleSheet()
	{
		return this.styleSheet;
	}

	public void SetStyleSheet(StyleSheet value)
	{
		this.styleSheet = value;
	}

	public PageSheet GetPageSheet()
	{
		return this.pageSheet;
	}

	public void SetPageSheet(PageSheet value)
	{
		this.pageSheet = value;
	}

	public Shape GetShape()
	{
		return this.shape;
	}

	public void SetShape(Shape value)
	{
		this.shape = value;
	}

	public StringTableLoader GetElement()
	{
		return this.element;
	}

	public void SetElement(StringTableLoader value)
	{
		this.element = value;
	}

	public Page GetPage()
	{
		return this.page;
	}

	public void SetPage(Page value)
	{
		this.page = value;
	}

	public Master GetMaster()
	{
		return this.master;
	}

	public void SetMaster(Master value)
	{
		this.master = value;
	}
}
