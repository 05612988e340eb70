/*
 * Reads a page's content, importing shapes into the page's shape collection and connects into its
 * connect collection. OnEnd walks child elements until the owner's element closes and dispatches
 * on each local name. RegisterHandlers maps element names to method names through MethodInvoker.
 */
using System;

using Aspose.Diagram;

internal sealed class PageContentReader : ProcessorBase
{
	// FieldOfs
	private Diagram diagram;
	private Page page;

	// Constructors
	public PageContentReader(Diagram diagram, Page page, DisposableBase context) : base(page.GetParentContext(), context)
	{
		this.diagram = diagram;
		this.page = page;
	}

	// Functions
	protected override void OnEnd()
	{
		// Any exception thrown while reading is caught and dropped, so reading just stops, and
		// items already imported stay on the page.
		try
		{
			TokenReader reader = new TokenReader();
			reader.LocalName(string.Empty);
			while (ReaderHelper.ReadNextElement(reader, GetOwner().GetElementName()))
			{
				if (reader.LocalName() == StringTable.GetString2(-231364913))
				{
					ReadShapes();
				}
				else if (reader.LocalName() == (StringTable.GetString2(-231413026)))
				{
					ReadConnects();
				}
			}
		}
		catch (Exception)
		{
		}
	}

	protected void RegisterHandlers()
	{
		GetOptions().Register(StringTable.GetString2(-231364913), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231364900)) });
		GetOptions().Register(StringTable.GetString2(-231413076), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231364975)) });
		GetOptions().Register(StringTable.GetString2(-231413026), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231365297)) });
	}

	public void ReadShapes()
	{
		new ShapeImporter(null, this.diagram, this.page.Shapes, GetSource()).Run();
	}

	public void OnEnd2()
	{
	}


	public void ReadConnects()
	{
		// Each connect takes the collection's next ID before it is filled, and is added only after
		// its importer has run.
		Connect connect = new Connect(page.Connects.GetNextId());
		new ConnectImporter(connect, GetSource()).Run();
		page.Connects.Add(connect);
	}
}
