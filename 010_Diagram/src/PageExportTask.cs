using Aspose.Diagram;

/// <summary>
/// Reads the pages of a drawing and processes their connections.
/// </summary>
internal sealed class PageExportTask : DocumentProcessorBase
{

	# region Fields

	private Diagram diagram;
	private MapperXMLFactory mapperFactory;

	# endregion

	# region Constructor

	/// <summary>
	/// Creates a processor for a drawing's pages. </summary>
	/// <param name="draw">              the drawing </param>
	/// <param name="connects">          connections </param>
	/// <param name="mapperXMLFactory">  a Mapper XML factory </param>
	public PageExportTask(Diagram draw, DisposableBase2 connects, MapperXMLFactory mapperXMLFactory) : base(draw.Pages.aeoy(), connects)
	{
		this.diagram = draw;
		this.mapperFactory = mapperXMLFactory;
	}

	# endregion

	# region Methods

	protected override void OnInitialize()
	{
		GetProperties().Register(StringTable.GetString2(-231434739), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395207)) });
	}

	protected override void OnFinish()
	{
		TokenReader node = new TokenReader();

		// Reads elements in document order and adds a page for each element with the page tag.
		while (GetSheet().eyo(node, StringTable.GetString2(-231414784)))
		{
			string markup = node.ooh();
			string temp = markup;
			if (temp != null && temp == StringTable.GetString2(-231434739))
			{
				AddPageWithConnectors();
			}
		}

		// Runs after all pages are read, so it sees the complete page list.
		diagram.Pages.aepe();
	}

	protected override void WriteFooter()
	{
		int num = diagram.Pages.Count;

		// In this case only the first page is written.
		if (diagram.adjp(2, FileFormatType.VDX))
		{
			num = 1;
		}

		for (int i = 0; i < num; i++)
		{
			diagram.adjp();

			(new PageWriter3(diagram, diagram.Pages[i], GetList(), mapperFactory)).Validate();
		}
	}

	/// <summary>
	/// Reads a Page element from a document and re-routes the connectors
	/// that connect shapes on it.
	/// </summary>
	public void AddPageWithConnectors()
	{
		// The page must be read, then added, before its connects are scanned below.
		Page page = new Page(diagram.Pages.aeoy());
		(new PageWriter3(diagram, page, GetSheet(), mapperFactory)).Execute();
		diagram.Pages.Add(page);

		// Resolve the [endpoint] shapes of connection that connect shapes.
		foreach (Connect connect in page.Connects)
		{
			Aspose.Diagram.Shape fromShape = page.Shapes.GetShape(connect.FromSheet);
			// Looks for a second connect from the same connector, giving its other endpoint.
			Connect anotherConnect = page.Connects.adai(connect.FromSheet, connect.ToSheet);

			// Only connectors joined at both ends, passing the transform test and having no
			// geometry of their own are re-routed.
			if (anotherConnect != null && fromShape != null && fromShape.XForm.agju() && fromShape.Geoms.Count == 0)
			{
				ConnectorRouter.RouteConnector(page.Shapes.GetShape(connect.ToSheet), page.Shapes.GetShape(anotherConnect.ToSheet), fromShape, page); // Recalculate shape's position.
			}
		}
	}

	# endregion

}
