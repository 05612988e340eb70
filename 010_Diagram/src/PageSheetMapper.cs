/*
 * Maps a page sheet's sections, using one sub-mapper per section kind. OnLoad and WriteHeader
 * handle the sheet's own attributes: the unique ID, and the fill, line and text style references
 * held as style sheet IDs. OnFinish walks child elements by local name and passes each to the
 * matching section method. That method finds or creates the target object and calls Execute on its
 * mapper. WriteFooter instead calls Validate on a mapper for every section object already held by
 * the page sheet, in a fixed order.
 */
using System.Collections.Generic;
using System.Security.Authentication;
using Aspose.Diagram;

internal sealed class PageSheetMapper : DocumentProcessorBase
{
	/// <summary>
	/// The base receives the page sheet's aesq() value and the same context. Every section object
	/// created below is also constructed with that aesq() value.
	/// </summary>
	public PageSheetMapper(Diagram diagram, PageSheet pageSheet, DisposableBase2 context, MapperXMLFactory factory) : base(pageSheet.aesq(), context)
	{
		this.diagram = diagram;
		this.pageSheet = pageSheet;
		this.context = context;
		this.factory = factory;
	}

	protected override void OnFinish()
	{
		TokenReader reader = new TokenReader();
		// Each pass handles one child element; the loop ends when eyo returns false.
		while (this.GetSheet().eyo(reader, ""))
		{
			string localName;
			if ((localName = reader.ooh()) != null)
			{
				string key;
				if ((key = localName) != null)
				{
					// The 16-entry name-to-index table is built on first use and cached in the
					// shared LookupTables field, so later mappers reuse it.
					if (LookupTables.LookupTable076 == null)
					{
						Dictionary<string, int> dictionary = new Dictionary<string, int>(16);
						dictionary.Add("XForm", 0);
						dictionary.Add("PageProps", 1);
						dictionary.Add("RulerGrid", 2);
						dictionary.Add("PageLayout", 3);
						dictionary.Add("PrintProps", 4);
						dictionary.Add("Scratch", 5);
						dictionary.Add("Connect", 6);
						dictionary.Add("ConnectionABCD", 7);
						dictionary.Add("Act", 8);
						dictionary.Add("Layer", 9);
						dictionary.Add("User", 10);
						dictionary.Add("Prop", 11);
						dictionary.Add("Hyperlink", 12);
						dictionary.Add("SmartTagDef", 13);
						dictionary.Add("Annotation", 14);
						dictionary.Add("ForeignData", 15);
						LookupTables.LookupTable076 = dictionary;
					}
					int num;
					// Names not in the table are skipped without error, and the loop moves on to
					// the next child.
					if (LookupTables.LookupTable076.TryGetValue(key, out num))
					{
						switch (num)
						{
						case 0:
							this.WriteXForm();
							break;
						case 1:
							this.WritePageProps();
							break;
						case 2:
							this.WriteRulerGrid();
							break;
						case 3:
							this.WritePageLayout();
							break;
						case 4:
							this.WritePrintProps();
							break;
						case 5:
							this.WriteScratches();
							break;
						case 6:
							this.WriteConnections();
							break;
						case 7:
							this.WriteConnectionABCDs();
							break;
						case 8:
							this.WriteActs();
							break;
						case 9:
							this.WriteLayers();
							break;
						case 10:
							this.WriteUsers();
							break;
						case 11:
							this.WriteProps();
							break;
						case 12:
							this.WriteHyperlinks();
							break;
						case 13:
							this.WriteSmartTagDefs();
							break;
						case 14:
							this.WriteAnnotations();
							break;
						case 15:
							this.WriteForeignData();
							break;
						}
					}
				}
			}
		}
	}

	protected override void WriteFooter()
	{
		// Sections are validated in the same order as the dispatch table, XForm through
		// ForeignData. Single-valued sections get one Validate call; collections get one per item.
		this.WriteXFormNamed("XForm");
		this.WritePagePropsNamed("PageProps");
		this.WriteRulerGridNamed("RulerGrid");
		this.WritePageLayoutNamed("PageLayout");
		this.WritePrintPropsNamed("PrintProps");
		this.WriteScratchesNamed("Scratch");
		this.WriteConnectionsNamed("Connect");
		this.WriteConnectionABCDsNamed("ConnectionABCD");
		this.WriteActsNamed("Act");
		this.WriteLayersNamed("Layer");
		this.WriteUsersNamed("User");
		this.WritePropsNamed("Prop");
		this.WriteHyperlinksNamed("Hyperlink");
		this.WriteSmartTagDefsNamed("SmartTagDef");
		this.WriteAnnotationsNamed("Annotation");
		this.WriteForeignDataNamed("ForeignData");
	}

	protected override void OnLoad()
	{
		// Each eyo call gets a fallback: the current UniqueID, or -1 for a style, so an absent
		// attribute leaves the ID unchanged and the style index at -1.
		this.pageSheet.UniqueID = this.GetSheet().eyo("uID", this.pageSheet.UniqueID);
		int num = this.GetSheet().eyo("FillStyle", -1);
		int num2 = this.GetSheet().eyo("LineStyle", -1);
		int num3 = this.GetSheet().eyo("TextStyle", -1);
		// Each style reference is looked up through the diagram's StyleSheets by the numeric ID
		// read above.
		this.pageSheet.FillStyle = this.diagram.StyleSheets.GetStyleSheet(num);
		this.pageSheet.LineStyle = this.diagram.StyleSheets.GetStyleSheet(num2);
		this.pageSheet.TextStyle = this.diagram.StyleSheets.GetStyleSheet(num3);
	}

	protected override void WriteHeader()
	{
		// The unique ID is always emitted; a style reference is emitted only when it is set, as
		// its ID.
		this.GetList().snv("uID", this.pageSheet.UniqueID);
		if (this.pageSheet.FillStyle != null)
		{
			this.GetList().snw("FillStyle", this.pageSheet.FillStyle.ID, -1);
		}
		if (this.pageSheet.LineStyle != null)
		{
			this.GetList().snw("LineStyle", this.pageSheet.LineStyle.ID, -1);
		}
		if (this.pageSheet.TextStyle != null)
		{
			this.GetList().snw("TextStyle", this.pageSheet.TextStyle.ID, -1);
		}
	}

	/// <summary>
	/// Single-valued sections (XForm, PageProps, RulerGrid, PageLayout, PrintProps, ForeignData)
	/// run a mapper over the page sheet's existing object; nothing is created or added.
	/// </summary>
	public void WriteXForm()
	{
		new crc(this.pageSheet.XForm, this.context).Execute();
	}

	/// <summary>
	/// The PageProps, PageLayout and Act mappers come from the factory instead of being constructed
	/// here, so the factory decides which instance runs.
	/// </summary>
	public void WritePageProps()
	{
		this.factory.CreatePagePropsMapperXML(this.pageSheet.PageProps, this.context).Execute();
	}

	public void WriteRulerGrid()
	{
		new RulerGridSerializer(this.pageSheet.RulerGrid, this.context).Execute();
	}

	public void WritePageLayout()
	{
		this.factory.CreatePageLayoutMapperXML(this.pageSheet.PageLayout, this.context).Execute();
	}

	public void WritePrintProps()
	{
		new ColorTableMapper(this.pageSheet.PrintProps, this.context).Execute();
	}

	public void WriteScratches()
	{
		// Keyed row: IX defaults to int.MinValue when absent. If acxw(IX) is true, the stored
		// Scratch is reused; otherwise a new Scratch is added to the collection before its mapper
		// runs.
		int IX = this.GetSheet().eyo("IX", -2147483648);
		Scratch scratch;
		if (this.pageSheet.Scratchs.acxw(IX))
		{
			scratch = this.pageSheet.Scratchs[IX];
		}
		else
		{
			scratch = new Scratch(this.pageSheet.aesq());
			this.pageSheet.Scratchs.Add(scratch);
		}
		new ChildShapeReader(scratch, this.context).Execute();
	}

	public void WriteConnections()
	{
		// Unkeyed rows such as Connection are always new: the mapper's Execute fills the object,
		// which is appended afterward, so repeated elements give repeated entries. ConnectionABCD,
		// Layer, Hyperlink, SmartTagDef and Annotation follow the same pattern.
		Connection connection = new Connection(this.pageSheet.aesq());
		new ConnectionBinding(connection, this.context).Execute();
		this.pageSheet.Connections.Add(connection);
	}

	public void WriteConnectionABCDs()
	{
		ConnectionABCD connectionABCD = new ConnectionABCD(this.pageSheet.aesq());
		new ConnectionReader(connectionABCD, this.context).Execute();
		this.pageSheet.ConnectionABCDs.Add(connectionABCD);
	}

	public void WriteActs()
	{
		int num = this.GetSheet().eyo("IX", -2147483648);
		// When GetAct yields null, a fresh Act is appended and then run through the mapper;
		// otherwise the existing Act is passed to it.
		Act act = this.pageSheet.Acts.GetAct(num);
		if (act == null)
		{
			act = new Act(this.pageSheet.aesq());
			this.pageSheet.Acts.Add(act);
		}
		this.factory.CreateActMapperXML(act, this.context).Execute();
	}

	public void WriteLayers()
	{
		Layer layer = new Layer(this.pageSheet.aesq());
		new LayerBinder(layer, this.context).Execute();
		this.pageSheet.Layers.Add(layer);
	}

	/// <summary>
	/// Users and Props use the same IX lookup as Acts, appending a new row only when the lookup
	/// yields null.
	/// </summary>
	public void WriteUsers()
	{
		int num = this.GetSheet().eyo("IX", -2147483648);
		User user = this.pageSheet.Users.GetUser(num);
		if (user == null)
		{
			user = new User(this.pageSheet.aesq());
			this.pageSheet.Users.Add(user);
		}
		new dej(user, this.context).Execute();
	}

	public void WriteProps()
	{
		int num = this.GetSheet().eyo("IX", -2147483648);
		Prop prop = this.pageSheet.Props.GetProp(num);
		if (prop == null)
		{
			prop = new Prop(this.pageSheet.aesq());
			this.pageSheet.Props.Add(prop);
		}
		new PropRowBinding(prop, this.context).Execute();
	}

	public void WriteHyperlinks()
	{
		Hyperlink hyperlink = new Hyperlink(this.pageSheet.aesq());
		new HyperlinkSerializer(hyperlink, this.context).Execute();
		this.pageSheet.Hyperlinks.Add(hyperlink);
	}

	public void WriteSmartTagDefs()
	{
		SmartTagDef smartTagDef = new SmartTagDef(this.pageSheet.aesq());
		new SmartTagDefSerializer(smartTagDef, this.context).Execute();
		this.pageSheet.SmartTagDefs.Add(smartTagDef);
	}

	public void WriteAnnotations()
	{
		Annotation annotation = new Annotation(this.pageSheet.aesq());
		new AnnotationRecord(annotation, this.context).Execute();
		this.pageSheet.Annotations.Add(annotation);
	}

	public void WriteForeignData()
	{
		new ForeignDataSection(this.pageSheet.ForeignData, this.context).Execute();
	}

	public void WriteXFormNamed(string name)
	{
		new crc(this.pageSheet.XForm, this.context).Validate();
	}

	public void WritePagePropsNamed(string name)
	{
		this.factory.CreatePagePropsMapperXML(this.pageSheet.PageProps, this.context).Validate();
	}

	public void WriteRulerGridNamed(string name)
	{
		new RulerGridSerializer(this.pageSheet.RulerGrid, this.context).Validate();
	}

	public void WritePageLayoutNamed(string name)
	{
		this.factory.CreatePageLayoutMapperXML(this.pageSheet.PageLayout, this.context).Validate();
	}

	public void WritePrintPropsNamed(string name)
	{
		new ColorTableMapper(this.pageSheet.PrintProps, this.context).Validate();
	}

	public void WriteScratchesNamed(string name)
	{
		// This covers every Scratch currently held, including any added during OnFinish.
		foreach (Scratch scratch in this.pageSheet.Scratchs)
		{
			new ChildShapeReader(scratch, this.context).Validate();
		}
	}

	public void WriteConnectionsNamed(string name)
	{
		foreach (Connection connection in this.pageSheet.Connections)
		{
			new ConnectionBinding(connection, this.context).Validate();
		}
	}

	public void WriteConnectionABCDsNamed(string name)
	{
		foreach (ConnectionABCD connectionABCD in this.pageSheet.ConnectionABCDs)
		{
			new ConnectionReader(connectionABCD, this.context).Validate();
		}
	}

	public void WriteActsNamed(string name)
	{
		foreach (Act act in this.pageSheet.Acts)
		{
			this.factory.CreateActMapperXML(act, this.context).Validate();
		}
	}

	public void WriteLayersNamed(string name)
	{
		foreach (Layer layer in this.pageSheet.Layers)
		{
			new LayerBinder(layer, this.context).Validate();
		}
	}

	public void WriteUsersNamed(string name)
	{
		foreach (User user in this.pageSheet.Users)
		{
			new dej(user, this.context).Validate();
		}
	}

	public void WritePropsNamed(string name)
	{
		foreach (Prop prop in this.pageSheet.Props)
		{
			new PropRowBinding(prop, this.context).Validate();
		}
	}

	public void WriteHyperlinksNamed(string name)
	{
		foreach (Hyperlink hyperlink in this.pageSheet.Hyperlinks)
		{
			new HyperlinkSerializer(hyperlink, this.context).Validate();
		}
	}

	public void WriteSmartTagDefsNamed(string name)
	{
		foreach (SmartTagDef smartTagDef in this.pageSheet.SmartTagDefs)
		{
			new SmartTagDefSerializer(smartTagDef, this.context).Validate();
		}
	}

	public void WriteAnnotationsNamed(string name)
	{
		foreach (Annotation annotation in this.pageSheet.Annotations)
		{
			new AnnotationRecord(annotation, this.context).Validate();
		}
	}

	public void WriteForeignDataNamed(string name)
	{
		new ForeignDataSection(this.pageSheet.ForeignData, this.context).Validate();
	}

	private Diagram diagram;

	private PageSheet pageSheet;

	private DisposableBase2 context;

	private MapperXMLFactory factory;
}
