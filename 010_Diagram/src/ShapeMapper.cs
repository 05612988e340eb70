/*
 * Reads and writes one Shape, and through nested mappers its child shapes, against the XML node
 * stream held by the shared node manager. On read, OnLoad takes the shape's own attributes and
 * resolves its master and style sheets from the Diagram. OnFinish then walks the child entries and
 * sends each known node name to a handler that fills one section, usually by running that
 * section's mapper on the matching Shape member. On write, WriteHeader emits the attributes and
 * WriteFooter calls the Write methods in a fixed order. Most of those hand a non-null section to
 * its mapper, and child shapes are written last. The factory supplies the mappers for events,
 * protection, layout, geometry and actions.
 */
using System.Collections.Generic;
using Aspose.Diagram;
using Aspose.Diagram.ActiveXControls;

internal sealed class ShapeMapper : DocumentProcessorBase
{
	/// <summary>
	/// Supplies the masters, style sheets and font data this shape refers to. It is passed
	/// unchanged to every child ShapeMapper.
	/// </summary>
	private Diagram m_Diagram;
	private Shape m_Shape;
	/// <summary>
	/// Shared with every section mapper and child ShapeMapper, so all of them work on the same XML
	/// node stream.
	/// </summary>
	private DisposableBase2 m_XmlNodeManager;
	/// <summary>
	/// Creates the event, protection, layout, geometry and action mappers. It is handed down to
	/// child mappers so they use the same factory.
	/// </summary>
	private MapperXMLFactory m_Factory;

	public ShapeMapper(Diagram aDiagram, Shape aShape, DisposableBase2 aXmlNodeManager, MapperXMLFactory factory) : base(aShape.GetParentContext(), aXmlNodeManager)
	{
		this.m_Diagram = aDiagram;
		this.m_Shape = aShape;
		this.m_XmlNodeManager = aXmlNodeManager;
		this.m_Factory = factory;
		// Runs in the constructor, so it applies to every ShapeMapper. That includes read mappers
		// and the write mappers built for each child in ProcessChildShapes.
		this.postProceesOfScanData();
	}

	protected override void OnFinish()
	{
		TokenReader token = new TokenReader();
		// Each call advances the token to the next entry. The loop ends when MoveNextAttribute
		// returns false.
		while (this.GetSheet().MoveNextAttribute(token, XMLNodeStrings.NODE_TEXTXFORM))
		{
			string nodename = token.Localname();
			// An entry without a local name has nothing to dispatch on and is skipped.
			if (nodename == null)
			{
				continue;
			}

			// Maps each recognised node name to a handler index for the switch below. For example,
			// a node named NODE_TEXTXFORM yields 36 and adds a child shape, and one named
			// NODE_FILL yields 35 and reads the ForeignData section.
			Dictionary<string, int> attributesDict = new Dictionary<string, int>(37)
			{
				{ XMLNodeStrings.NODE_SHAPE_NAME_U, 0 },
				{ XMLNodeStrings.NODE_SHAPE_NAME, 1 },
				{ XMLNodeStrings.NODE_SHAPE_TYPE, 2 },
				{ XMLNodeStrings.NODE_SHAPE_LINE, 3 },
				{ XMLNodeStrings.NODE_SHAPE_ID, 4 },
				{ XMLNodeStrings.NODE_SHAPE_UNIQUE_ID, 5 },
				{ XMLNodeStrings.NODE_SHAPE_LAYER_MEM, 6 },
				{ XMLNodeStrings.NODE_SHAPE_MASTER,	7 },
				{ XMLNodeStrings.NODE_SHAPE_DEL, 8 },
				{ XMLNodeStrings.NODE_HYPERLINK, 9 },
				{ XMLNodeStrings.NODE_HELP, 10 },
				{ XMLNodeStrings.NODE_CONNECTION_TYPE, 11 },
				{ XMLNodeStrings.NODE_GEOM, 12 },
				{ XMLNodeStrings.NODE_TAB, 13 },
				{ XMLNodeStrings.NODE_USER, 14 },
				{ XMLNodeStrings.NODE_PROP, 15 },
				{ XMLNodeStrings.NODE_SMART_TAG_DEF, 16 },
				{ XMLNodeStrings.NODE_FIELD, 17 },
				{ XMLNodeStrings.NODE_ACT, 18 },
				{ XMLNodeStrings.NODE_TAB_COLLECTION, 19 },
				{ XMLNodeStrings.NODE_SMART_TAG_DEF_COLLECTION, 20 },
				{ XMLNodeStrings.NODE_ACT_COLLECTION, 21 },
				{ XMLNodeStrings.NODE_TAB_COLLECTION_DEL, 22 },
				{ XMLNodeStrings.NODE_TAB_COLLECTION_IX, 23 },
				{ XMLNodeStrings.NODE_FOREIGN_DATA, 24 },
				{ XMLNodeStrings.NODE_FOREIGN_DATA_DATA1, 25 },
				{ XMLNodeStrings.NODE_FOREIGN_DATATYPE, 26 },
				{ XMLNodeStrings.NODE_FOREIGN_DATA_DATA2, 27 },
				{ XMLNodeStrings.NODE_FOREIGN_DATA_DATA3, 28 },
				{ XMLNodeStrings.NODE_CONTROL, 29 },
				{ XMLNodeStrings.NODE_CONNECTION, 30 },
				{ XMLNodeStrings.NODE_USER_COLLECTION, 31 },
				{ XMLNodeStrings.NODE_TEXT, 32 },
				{ XMLNodeStrings.NODE_XFORM, 33 },
				{ XMLNodeStrings.NODE_XFORM1D, 34 },
				{ XMLNodeStrings.NODE_FILL, 35 },
				{ XMLNodeStrings.NODE_TEXTXFORM, 36 }
			};

			int index;
			// Names missing from the dictionary are skipped without error, so unknown nodes do not
			// stop the walk.
			if (!attributesDict.TryGetValue(nodename, out index))
			{
				continue;
			}

			// Every dictionary value from 0 to 36 has its own case, so each recognised node runs
			// exactly one handler.
			switch (index)
			{
				case 0: ProcessText(); break;
				case 1: ProcessXForm(); break;
				case 2: ProcessLine(); break;
				case 3: ProcessFill(); break;
				case 4: ProcessXForm1D(); break;
				case 5: ProcessEvent(); break;
				case 6: ProcessLayerMem(); break;
				case 7: ProcessForeign(); break;
				case 8: ProcessTextBlock(); break;
				case 9: ProcessTextXForm(); break;
				case 10: ProcessAlign(); break;
				case 11: ProcessProtection(); break;
				case 12: ProcessHelp(); break;
				case 13: ProcessMisc(); break;
				case 14: ProcessImage(); break;
				case 15: ProcessGroup(); break;
				case 16: ProcessLayout(); break;
				case 17: ProcessChar(); break;
				case 18: ProcessPara(); break;
				case 19: ProcessTabCollection(); break;
				case 20: ProcessTab(); break;
				case 21: ProcessScratch(); break;
				case 22: ProcessConnection(); break;
				case 23: ProcessConnectionABCD(); break;
				case 24: ProcessField(); break;
				case 25: ProcessControl(); break;
				case 26: ProcessGeom(); break;
				case 27: ProcessAct(); break;
				case 28: ProcessUser(); break;
				case 29: ProcessProp(); break;
				case 30: ProcessHyperlink(); break;
				case 31: ProcessSmartTagDef(); break;
				case 32: ReadData1(); break;
				case 33: ReadData2(); break;
				case 34: ReadData3(); break;
				case 35: ProcessForeignData(); break;
				case 36: AddChildShape(); break;
				default: continue;
			}
		}
	}
	
	/// <summary>
	/// The call order fixes the order of sections in the output. Child shapes come last through
	/// WriteSection, after all of this shape's own sections.
	/// </summary>
	protected override void WriteFooter()
	{
		this.WriteMasterText(XMLNodeStrings.NODE_SHAPE_NAME_U);
		this.WriteXForm(XMLNodeStrings.NODE_SHAPE_NAME);
		this.WriteLine(XMLNodeStrings.NODE_SHAPE_TYPE);
		this.WriteFill(XMLNodeStrings.NODE_SHAPE_LINE);
		this.WriteXForm1D(XMLNodeStrings.NODE_SHAPE_ID);
		this.WriteEvent(XMLNodeStrings.NODE_SHAPE_UNIQUE_ID);
		this.WriteLayerMem(XMLNodeStrings.NODE_SHAPE_LAYER_MEM);
		this.WriteForeign(XMLNodeStrings.NODE_SHAPE_MASTER);
		this.WriteTextBlock(XMLNodeStrings.NODE_SHAPE_DEL);
		this.WriteTextXForm(XMLNodeStrings.NODE_HYPERLINK);
		this.WriteAlign(XMLNodeStrings.NODE_HELP);
		this.WriteProtection(XMLNodeStrings.NODE_CONNECTION_TYPE);
		this.WriteHelp(XMLNodeStrings.NODE_GEOM);
		this.WriteMisc(XMLNodeStrings.NODE_TAB);
		this.WriteImage(XMLNodeStrings.NODE_USER);
		this.WriteGroup(XMLNodeStrings.NODE_PROP);
		this.WriteLayout(XMLNodeStrings.NODE_SMART_TAG_DEF);
		this.WriteChars(XMLNodeStrings.NODE_FIELD);
		this.WriteParas(XMLNodeStrings.NODE_ACT);
		this.WriteTabCollections(XMLNodeStrings.NODE_TAB_COLLECTION);
		this.WriteScratchs(XMLNodeStrings.NODE_ACT_COLLECTION);
		this.WriteConnections(XMLNodeStrings.NODE_TAB_COLLECTION_DEL);
		this.WriteConnectionABCDs(XMLNodeStrings.NODE_TAB_COLLECTION_IX);
		this.WriteFields(XMLNodeStrings.NODE_FOREIGN_DATA);
		this.WriteControls(XMLNodeStrings.NODE_FOREIGN_DATA_DATA1);
		this.WriteGeoms(XMLNodeStrings.NODE_FOREIGN_DATATYPE);
		this.WriteActs(XMLNodeStrings.NODE_FOREIGN_DATA_DATA2);
		this.WriteUsers(XMLNodeStrings.NODE_FOREIGN_DATA_DATA3);
		this.WriteProps(XMLNodeStrings.NODE_CONTROL);
		this.WriteHyperlinks(XMLNodeStrings.NODE_CONNECTION);
		this.WriteSmartTagDefs(XMLNodeStrings.NODE_USER_COLLECTION);
		this.WriteData1(XMLNodeStrings.NODE_TEXT);
		this.WriteData2(XMLNodeStrings.NODE_XFORM);
		this.WriteData3(XMLNodeStrings.NODE_XFORM1D);
		this.WriteForeignData(XMLNodeStrings.NODE_FILL);
		this.WriteSection(XMLNodeStrings.NODE_SHAPES);
	}

	protected override void OnLoad()
	{
		// Each attribute read passes the shape's current value as the default, so attributes that
		// are absent leave the existing values in place.
		this.m_Shape.ID = this.GetSheet().GetLongAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_ID, this.m_Shape.ID);
		this.m_Shape.Del = this.GetSheet().GetAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_DEL, this.m_Shape.Del);
		// Runs during this load, so m_Diagram.Masters must already hold any master this shape
		// references.
		this.ResolveMaster();
		this.m_Shape.UniqueID = this.GetSheet().GetAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_UNIQUE_ID, this.m_Shape.UniqueID);
		this.m_Shape.Name = this.GetSheet().GetAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_NAME, this.m_Shape.Name);
		this.m_Shape.NameU = this.GetSheet().GetAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_NAME_U, this.m_Shape.NameU);

		// Type changes only when the attribute is present and non-empty. Otherwise the shape keeps
		// its existing Type.
		string type = this.GetSheet().GetAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_TYPE, string.Empty);
		if (type != string.Empty)
		{
			this.m_Shape.Type = DiagramValueConverter.ParseTypeValue(type);
		}

		// An absent style attribute gives -1. Each id, found or not, is then passed to
		// GetStyleSheet.
		int fillStyleId = this.GetSheet().GetIntAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_FILL_STYLE, -1);
		int lineStyleId = this.GetSheet().GetIntAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_LINE_STYLE, -1);
		int textStyleId = this.GetSheet().GetIntAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_TEXT_STYLE, -1);
		this.m_Shape.FillStyle = this.m_Diagram.StyleSheets.GetStyleSheet(fillStyleId);
		this.m_Shape.LineStyle = this.m_Diagram.StyleSheets.GetStyleSheet(lineStyleId);
		this.m_Shape.TextStyle = this.m_Diagram.StyleSheets.GetStyleSheet(textStyleId);

		// Runs last, after Name and NameU have been read, so it works on the loaded values.
		ShapeFormulaUpdater.SetDefaultNames(this.m_Shape);
	}

	protected override void WriteHeader()
	{
		// Attributes are written in the same order that OnLoad reads them: ID, Del, master ids,
		// UniqueID, names, then Type.
		this.GetList().WriteAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_ID, this.m_Shape.ID);
		this.GetList().WriteAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_DEL, this.m_Shape.Del);
		this.WriteMasterIds();
		// UniqueID is written with WriteAttribute, like the fields around it.
		this.GetList().WriteAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_UNIQUE_ID, this.m_Shape.UniqueID);
		this.GetList().WriteAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_NAME, this.m_Shape.Name);
		this.GetList().WriteAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_NAME_U, this.m_Shape.NameU);
		this.GetList().WriteAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_TYPE, DiagramValueConverter.FormatTypeValue(this.m_Shape.Type));

		// A style reference is written only when that style is set. An unset style produces no
		// attribute, and OnLoad then reads it back as -1.
		if (this.m_Shape.FillStyle != null)
		{
			this.GetList().WriteAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_FILL_STYLE, this.m_Shape.FillStyle.ID);
		}
		if (this.m_Shape.LineStyle != null)
		{
			this.GetList().WriteAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_LINE_STYLE, this.m_Shape.LineStyle.ID);
		}
		if (this.m_Shape.TextStyle != null)
		{
			this.GetList().WriteAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_TEXT_STYLE, this.m_Shape.TextStyle.ID);
		}
	}

	private void postProceesOfScanData()
	{
		// Only shapes that have a Group section are changed. On write this runs before the Group
		// section is serialized, so these two values are the ones written. On read, ProcessGroup
		// runs later on the same Group object.
		if (m_Shape.Group != null)
		{
			m_Shape.Group.SelectMode.Value = SelectModeValue.GroupShapeFirst;
			m_Shape.Group.DisplayMode.Value = DisplayModeValue.DisplaysShapeFrontMemberShapes;
		}
	}

	// The method is a XML node analysis function
	public void ResolveMaster()
	{
		// Both ids default to -1 when their attribute is absent.
		int masterId = this.GetSheet().GetIntAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_MASTER, -1);
		long masterShapeId = this.GetSheet().GetLongAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_MASTER_SHAPE, -1L);

		// When the master attribute is absent, any Master already on the shape is kept. An example
		// is the parent's master that AddChildShape assigns to a child before running its mapper.
		if (masterId != -1)
		{
			this.m_Shape.Master = this.m_Diagram.Masters.GetMaster(masterId);
		}

		if (this.m_Shape.Master != null)
		{
			// Example: Master="3" with no MasterShape attribute gives master 3's Shapes[0].
			// WriteMasterIds omits MasterShape for a top-level shape whose MasterShape is that
			// first shape, so this default restores it on read.
			if (masterShapeId != -1)
			{
				this.m_Shape.MasterShape = this.m_Shape.Master.Shapes.GetShape(masterShapeId);
			}
			else
			{
				// default Master Shape is Shapes[0]
				this.m_Shape.MasterShape = this.m_Shape.Master.Shapes[0];
			}
		}
	}

	public void WriteMasterIds()
	{
		if (this.m_Shape.Master != null)
		{
			// The master id is written whenever the shape has no parent or its parent is not a
			// group. Under a group parent, it is written only if that parent has no master and
			// MasterShape's ID equals Master.Shapes[0].ID.
			if ((this.m_Shape.Type == TypeValue.Group && this.m_Shape.ParentShape == null)
					|| (this.m_Shape.ParentShape == null
					|| this.m_Shape.ParentShape.Type != TypeValue.Group
					|| (this.m_Shape.ParentShape.Type == TypeValue.Group && this.m_Shape.ParentShape.Master == null
					&& this.m_Shape.MasterShape != null && this.m_Shape.MasterShape.ID == this.m_Shape.Master.Shapes[0].ID)))
			{
				this.GetList().WriteAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_MASTER, m_Shape.Master.ID);
			}
		}

		if (this.m_Shape.MasterShape != null)
		{
			// A top-level shape of type Group or Foreign never gets a MasterShape attribute. Child
			// shapes and other top-level types go on to the test below.
			if (this.m_Shape.ParentShape != null || (this.m_Shape.Type != TypeValue.Group && this.m_Shape.Type != TypeValue.Foreign))
			{
				// The MasterShape id is written if there is no Master, or the parent is a group
				// that has its own master, or MasterShape is not the master's first shape. A
				// top-level shape using Shapes[0] therefore omits it.
				if ((this.m_Shape.Master == null) || this.m_Shape.ParentShape != null && (this.m_Shape.ParentShape.Type == TypeValue.Group && this.m_Shape.ParentShape.Master != null) || this.m_Shape.MasterShape.ID != this.m_Shape.Master.Shapes[0].ID)
				{
					this.GetList().WriteAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_MASTER_SHAPE, m_Shape.MasterShape.ID);
				}
			}
		}
	}

	public void ProcessNothing()
	{
	}

	public void AddChildShape()
	{
		// The child's id comes from this shape's collection before the child node is read.
		Shape childShape = new Shape(this.m_Shape.Shapes.GenerateShapeId());
		if (this.m_Shape.Master != null)
		{
			// The child inherits this shape's master only when that master actually holds the
			// referenced master shape. A missing attribute gives -1 and leaves the child without a
			// master here.
			long childMasterShapeId = this.GetSheet().GetIntAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_MASTER_SHAPE, -1);
			if (childMasterShapeId != -1 && this.m_Shape.Master.Shapes.GetShape(childMasterShapeId) != null)
			{
				childShape.Master = this.m_Shape.Master;
			}
		}

		ShapeMapper shapeMapper = new ShapeMapper(this.m_Diagram, childShape, this.m_XmlNodeManager, this.m_Factory);
		// Execute loads the child node, and its own OnFinish can add grandchildren the same way.
		// The child joins the collection only after it is fully loaded.
		shapeMapper.Execute();
		this.m_Shape.Shapes.Add(childShape);
	}

	public void WriteSection(string no)
	{
		// A null or default collection writes nothing, so no empty container node is emitted.
		if (m_Shape.Shapes != null && !m_Shape.Shapes.IsDefault)
		{
			this.GetList().WriteNode(no);
			this.ProcessChildShapes();
			// Closes the node opened by WriteNode above. The two calls must stay paired around the
			// children.
			this.GetList().End();
		}
	}

	public void ProcessChildShapes()
	{
		foreach (Shape innerShape in this.m_Shape.Shapes)
		{
			// Each child gets its own mapper that shares this diagram, node manager and factory,
			// so the child's sections and grandchildren are written into the same stream.
			ShapeMapper shapeMapper = new ShapeMapper(this.m_Diagram, innerShape, this.m_XmlNodeManager, this.m_Factory);
			shapeMapper.Validate();
		}
	}

	public void ProcessText()
	{
		new TextContentLoader(m_Shape, m_XmlNodeManager).Execute();
		// The text-initialised flag is set only after the loader has finished.
		m_Shape.SetTextInited(true);
	}

	public void ProcessXForm()
	{
		new XFormXMLMapper(m_Shape.XForm, m_XmlNodeManager).Execute();
	}

	public void ProcessLine()
	{	  
		new LineFormatHandler(m_Shape.Line, m_XmlNodeManager).Execute();
	}

	public void ProcessFill()
	{
		new FillPropertyBinder(m_Shape.Fill, m_XmlNodeManager).Execute();
	}

	public void ProcessXForm1D()
	{
		new XForm1DXMLMapper(m_Shape.XForm1D, m_XmlNodeManager).Execute();
	}

	public void ProcessEvent()
	{
		this.m_Factory.CreateEventMapperXML(m_Shape.Event, m_XmlNodeManager).Execute();
	}

	public void ProcessLayerMem()
	{
		new LayerMemberBinding(m_Shape.LayerMem, m_XmlNodeManager).Execute();
	}

	public void ProcessForeign()
	{
		new ForeignImageRow(m_Shape.Foreign, m_XmlNodeManager).Execute();
	}

	public void ProcessTextBlock()
	{
		new BlockWriter(m_Shape.TextBlock, m_XmlNodeManager).Execute();
	}

	public void ProcessTextXForm()
	{
		new TextXFormFieldMap(m_Shape.TextXForm, m_XmlNodeManager).Execute();
	}

	public void ProcessAlign()
	{
		new AlignMapper(m_Shape.Align, m_XmlNodeManager).Execute();
	}

	public void ProcessProtection()
	{
		this.m_Factory.CreateProtectionMapperXML(m_Shape.Protection, m_XmlNodeManager).Execute();
	}

	public void ProcessHelp()
	{
		new HelpContentWriter(m_Shape.Help, m_XmlNodeManager).Execute();
	}

	public void ProcessMisc()
	{
		new MiscPropertiesWriter(m_Shape.Misc, m_XmlNodeManager).Execute();
	}

	public void ProcessImage()
	{
		new ImageEffectsHandler(m_Shape.Image, m_XmlNodeManager).Execute();
	}

	public void ProcessGroup()
	{
		new GroupShapeWriter(m_Shape.Group, m_XmlNodeManager).Execute();
	}

	public void ProcessLayout()
	{
		this.m_Factory.CreateLayoutMapperXML(m_Shape.Layout, m_XmlNodeManager).Execute();
	}

	public void ProcessChar()
	{
		// The row's IX selects an existing Char to fill in place. When IsValidIndex rejects it,
		// including the int.MinValue default used for a missing IX, a new Char is appended.
		int cIX = this.GetSheet().GetIntAttribute(XMLNodeStrings.ATTRIBUTE_CHAR_IX, int.MinValue);
		
		Char charit;
		if (this.m_Shape.Chars.IsValidIndex(cIX))
		{
			charit = this.m_Shape.Chars[cIX];
		}
		else
		{
			charit = new Char(this.m_Shape.GetParentContext());
			this.m_Shape.Chars.Add(charit);
		}
		// Set before CharacterWriter runs, so a FontScale read from the node replaces this 1.0.
		charit.FontScale.Value = 1.0;
		
		new CharacterWriter(charit, this.m_Diagram, this.m_XmlNodeManager).Execute();
		// Font names are updated after loading, because they depend on the values just read.
		new ShapeFormulaUpdater(this.m_Shape).UpdateCharFontNames(this.m_Diagram, charit);
	}

	public void ProcessPara()
	{
		// Unlike Char rows, each Para row always creates a new entry and never reuses one by
		// index.
		Para para = new Para(this.m_Shape.GetParentContext());
		new ParagraphMapperXML(para, this.m_XmlNodeManager).Execute();
		this.m_Shape.Paras.Add(para);
	}

	public void ProcessTabCollection()
	{
		TabCollection tabCollection = new TabCollection(this.m_Shape.GetParentContext());

		// Del and IX default to the new collection's own values when the attributes are absent.
		tabCollection.Del = this.GetSheet().GetIntAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_DEL, tabCollection.Del);
		tabCollection.IX = this.GetSheet().GetIntAttribute(XMLNodeStrings.ATTRIBUTE_CHAR_IX, tabCollection.IX);

		// The collection appended here becomes the target for the Tab rows that follow it.
		this.m_Shape.TabsCollection.Add(tabCollection);
	}

	public void ProcessTab()
	{
		Tab tab = new Tab(this.m_Shape.GetParentContext());
		new TabMapper(tab, this.m_XmlNodeManager).Execute();

		// Tabs attach to the most recently added TabCollection. ProcessTabCollection must
		// therefore have run before any Tab row.
		TabCollection tabCollection = this.m_Shape.TabsCollection[this.m_Shape.TabsCollection.Count - 1];
		tabCollection.Add(tab);
	}

	public void ProcessScratch()
	{
		// Same pattern as ProcessChar: a valid IX reuses the existing Scratch, and any other IX
		// appends a new one.
		int id = this.GetSheet().GetIntAttribute(XMLNodeStrings.ATTRIBUTE_CHAR_IX, int.MinValue);
		Scratch scratch;
		if (this.m_Shape.Scratchs.IsValidIndex(id))
		{
			scratch = this.m_Shape.Scratchs[id];
		}
		else
		{
			scratch = new Scratch(this.m_Shape.GetParentContext());
			this.m_Shape.Scratchs.Add(scratch);
		}
		new ChildShapeReader(scratch, this.m_XmlNodeManager).Execute();
	}

	public void ProcessConnection()
	{
		// Connection, ConnectionABCD, Field, Control, Hyperlink and SmartTagDef rows each create a
		// fresh object. The object is appended after its mapper has loaded it.
		Connection conn = new Connection(this.m_Shape.GetParentContext());
		new ConnectionBinding(conn, this.m_XmlNodeManager).Execute();
		this.m_Shape.Connections.Add(conn);
	}

	public void ProcessConnectionABCD()
	{
		ConnectionABCD cABCD = new ConnectionABCD(this.m_Shape.GetParentContext());
		new ConnectionReader(cABCD, this.m_XmlNodeManager).Execute();
		this.m_Shape.ConnectionABCDs.Add(cABCD);
	}

	public void ProcessField()
	{
		Field field = new Field(this.m_Shape.GetParentContext());
		new FieldSyncHandler(field, this.m_XmlNodeManager).Execute();
		this.m_Shape.Fields.Add(field);
	}

	public void ProcessControl()
	{
		Control control = new Control(this.m_Shape.GetParentContext());
		new ControlSheetSection(control, this.m_XmlNodeManager).Execute();
		this.m_Shape.Controls.Add(control);
	}

	public void ProcessGeom()
	{
		int id = this.GetSheet().GetIntAttribute(XMLNodeStrings.ATTRIBUTE_CHAR_IX, int.MinValue);

		Geom geom;
		// Geometry sections are matched by IX like Char rows. The factory chooses the mapper that
		// fills them.
		if (this.m_Shape.Geoms.IsValidIndex(id))
		{
			geom = this.m_Shape.Geoms[id];
		}
		else
		{
			geom = new Geom(this.m_Shape.GetParentContext());
			this.m_Shape.Geoms.Add(geom);
		}

		this.m_Factory.CreateGeomMapperXML(geom, this.m_XmlNodeManager).Execute();
	}

	public void ProcessAct()
	{
		// Act, User and Prop rows are matched by ID through a lookup rather than by index. A later
		// node with the same ID updates the same row instead of adding a second one.
		int id = this.GetSheet().GetIntAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_ID, int.MinValue);
		Act act = this.m_Shape.Acts.GetAct(id);
		if (act == null)
		{
			act = new Act(m_Shape.GetParentContext());
			this.m_Shape.Acts.Add(act);
		}

		this.m_Factory.CreateActMapperXML(act, this.m_XmlNodeManager).Execute();
	}

	public void ProcessUser()
	{
		int id = this.GetSheet().GetIntAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_ID, int.MinValue);
		User user = this.m_Shape.Users.GetUser(id);
		if (user == null)
		{
			user = new User(m_Shape.GetParentContext());
			this.m_Shape.Users.Add(user);
		}

		new UserXMLMapper(user, this.m_XmlNodeManager).Execute();
	}

	public void ProcessProp()
	{
		int id = this.GetSheet().GetIntAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_ID, int.MinValue);
		Prop prop = this.m_Shape.Props.GetProp(id);
		if (prop == null)
		{
			prop = new Prop(this.m_Shape.GetParentContext());
			this.m_Shape.Props.Add(prop);
		}

		new PropRowBinding(prop, this.m_XmlNodeManager).Execute();
	}

	public void ProcessHyperlink()
	{
		Hyperlink link = new Hyperlink(this.m_Shape.GetParentContext());
		new HyperlinkSerializer(link, this.m_XmlNodeManager).Execute();
		this.m_Shape.Hyperlinks.Add(link);
	}

	public void ProcessSmartTagDef()
	{
		SmartTagDef stDef = new SmartTagDef(this.m_Shape.GetParentContext());
		new SmartTagDefSerializer(stDef, this.m_XmlNodeManager).Execute();
		this.m_Shape.SmartTagDefs.Add(stDef);
	}

	public void ReadData1()
	{
		// The node's whole text content replaces the previous Data1. Data2 and Data3 below work
		// the same way.
		this.m_Shape.Data1 = this.GetSheet().GetTextContents();
	}

	public void ReadData2()
	{
		this.m_Shape.Data2 = this.GetSheet().GetTextContents();
	}

	public void ReadData3()
	{
		this.m_Shape.Data3 = this.GetSheet().GetTextContents();
	}

	public void ProcessForeignData()
	{
		new ForeignDataSection(m_Shape.ForeignData, m_XmlNodeManager).Execute();

		// Tests the Control bit of the ObjectType flags. For a control, the foreign object data
		// just loaded is wrapped as an ActiveX control on the shape.
		if ((m_Shape.ForeignData.ObjectType & ObjectType.Control) != 0)
		{
			ActiveXControlContext control = new ActiveXControlContext(m_Shape, false);
			// The control is built from the raw ObjectData with StreamInit persistence, so
			// ForeignData must be loaded before this point.
			control.control = new UnknownControl(m_Shape, m_Shape.ForeignData.ObjectData,
					ActiveXPersistenceType.StreamInit);
			control.FontName = m_Shape.Name;
			m_Shape.ctrl = control;
		}
	}

	public void WriteMasterText(string no)
	{
		// Every section writer below returns without output when its section is null.
		if (this.m_Shape.Text == null)
		{
			return;
		}
		new TextContentLoader(this.m_Shape, this.m_XmlNodeManager).Validate();
	}

	public void WriteXForm(string no)
	{
		if (this.m_Shape.XForm == null)
		{
			return;
		}
		new XFormXMLMapper(this.m_Shape.XForm, this.m_XmlNodeManager).Validate();
	}

	public void WriteLine(string no)
	{
		if (this.m_Shape.Line == null)
		{
			return;
		}

		// A non-default gradient is applied to the line before writing, so the serialized line
		// reflects the gradient settings.
		if (!this.m_Shape.Line.GradientLine.IsDefault())
		{
			DiagramTemplate.ApplyGradientLine(m_Shape.Line, m_Shape.Line.GradientLine);
		}

		new LineFormatHandler(this.m_Shape.Line, this.m_XmlNodeManager).Validate();
	}

	public void WriteFill(string no)
	{
		if (this.m_Shape.Fill == null)
		{				
			return;
		}

		// Same as WriteLine: a non-default gradient fill is applied to Fill before it is written.
		if (!this.m_Shape.Fill.GradientFill.IsDefault())
		{
			DiagramTemplate.ApplyGradientFill(m_Shape.Fill, m_Shape.Fill.GradientFill);
		}

		new FillPropertyBinder(this.m_Shape.Fill, this.m_XmlNodeManager).Process();
	}

	public void WriteXForm1D(string no)
	{
		if (this.m_Shape.XForm1D == null)
		{
			return;
		}
		new XForm1DXMLMapper(this.m_Shape.XForm1D, this.m_XmlNodeManager).Validate();
	}

	public void WriteEvent(string no)
	{
		if (this.m_Shape.Event == null)
		{
			return;
		}
		this.m_Factory.CreateEventMapperXML(this.m_Shape.Event, this.m_XmlNodeManager).Validate();
	}

	public void WriteLayerMem(string no)
	{
		if (this.m_Shape.LayerMem == null)
		{
			return;
		}
		new LayerMemberBinding(this.m_Shape.LayerMem, this.m_XmlNodeManager).Validate();
	}

	public void WriteForeign(string no)
	{
		if (this.m_Shape.Foreign == null)
		{
			return;
		}
		new ForeignImageRow(this.m_Shape.Foreign, this.m_XmlNodeManager).Validate();
	}

	public void WriteTextBlock(string no)
	{
		if (this.m_Shape.TextBlock == null)
		{
			return;
		}
		new BlockWriter(this.m_Shape.TextBlock, this.m_XmlNodeManager).Validate();
	}

	public void WriteTextXForm(string no)
	{
		// TextXForm is written only when it is non-null and non-default, unlike most sections,
		// which are written whenever they are non-null.
		if (this.m_Shape.TextXForm != null && !this.m_Shape.TextXForm.IsDefault())
		{
			new TextXFormFieldMap(this.m_Shape.TextXForm, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteAlign(string no)
	{
		if (this.m_Shape.Align == null)
		{
			return;
		}
		new AlignMapper(this.m_Shape.Align, this.m_XmlNodeManager).Validate();
	}

	public void WriteProtection(string no)
	{
		if (this.m_Shape.Protection == null)
		{
			return;
		}
		this.m_Factory.CreateProtectionMapperXML(this.m_Shape.Protection, this.m_XmlNodeManager).Validate();
	}

	public void WriteHelp(string no)
	{
		if (this.m_Shape.Help == null)
		{
			return;
		}
		new HelpContentWriter(this.m_Shape.Help, this.m_XmlNodeManager).Validate();
	}

	public void WriteMisc(string no)
	{
		if (this.m_Shape.Misc == null)
		{
			return;
		}
		new MiscPropertiesWriter(this.m_Shape.Misc, this.m_XmlNodeManager).Validate();
	}

	public void WriteImage(string no)
	{
		if (this.m_Shape.Image == null)
		{
			return;
		}
		new ImageEffectsHandler(this.m_Shape.Image, this.m_XmlNodeManager).Validate();
	}

	public void WriteGroup(string no)
	{
		if (this.m_Shape.Group == null)
		{
			return;
		}
		new GroupShapeWriter(this.m_Shape.Group, this.m_XmlNodeManager).Validate();
	}

	public void WriteLayout(string no)
	{
		if (this.m_Shape.Layout == null)
		{
			return;
		}
		this.m_Factory.CreateLayoutMapperXML(this.m_Shape.Layout, this.m_XmlNodeManager).Validate();
	}

	public void WriteChars(string no)
	{
		if (this.m_Shape.Chars == null)
		{
			return;
		}

		// Rows are written one mapper per Char, in collection order. Paras, Scratchs and the other
		// row writers below follow the same pattern.
		foreach (Char charit in this.m_Shape.Chars)
		{
			new CharacterWriter(charit, this.m_Diagram, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteParas(string no)
	{
		if (this.m_Shape.Paras == null)
		{
			return;
		}
		foreach (Para para in this.m_Shape.Paras)
		{
			new ParagraphMapperXML(para, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteTabCollections(string no)
	{
		// A default TabsCollection is skipped as well as a null one.
		if (this.m_Shape.TabsCollection == null || this.m_Shape.TabsCollection.IsDefault)
		{
			return;
		}

		foreach (TabCollection tabCollection in this.m_Shape.TabsCollection)
		{
			// Each collection becomes one node carrying Del and IX, with its tabs nested inside
			// and closed by End. This mirrors ProcessTabCollection followed by ProcessTab on read.
			this.GetList().WriteNode(no);
			this.GetList().WriteAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_DEL, tabCollection.Del);
			this.GetList().WriteAttribute(XMLNodeStrings.ATTRIBUTE_CHAR_IX, tabCollection.IX);

			this.WriteTabs(tabCollection);

			this.GetList().End();
		}
	}

	public void WriteTabs(TabCollection tabCollection)
	{
		// Called only from WriteTabCollections while that collection's node is open, so the tabs
		// land inside it.
		foreach (Tab tab in tabCollection)
		{
			new TabMapper(tab, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteScratchs(string no)
	{
		if (this.m_Shape.Scratchs == null)
		{
			return;
		}
		foreach (Scratch scratch in this.m_Shape.Scratchs)
		{
			new ChildShapeReader(scratch, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteConnections(string no)
	{
		if (this.m_Shape.Connections == null)
		{
			return;
		}
		foreach (Connection conn in this.m_Shape.Connections)
		{
			new ConnectionBinding(conn, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteConnectionABCDs(string no)
	{
		if (this.m_Shape.ConnectionABCDs == null)
		{
			return;
		}
		foreach (ConnectionABCD cABCD in this.m_Shape.ConnectionABCDs)
		{
			new ConnectionReader(cABCD, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteFields(string no)
	{
		if (this.m_Shape.Fields == null)
		{
			return;
		}
		foreach (Field field in this.m_Shape.Fields)
		{
			new FieldSyncHandler(field, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteControls(string no)
	{
		if (this.m_Shape.Controls == null)
		{
			return;
		}
		foreach (Control control in this.m_Shape.Controls)
		{
			new ControlSheetSection(control, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteGeoms(string no)
	{
		if (this.m_Shape.Geoms == null)
		{
			return;
		}
		// Geometry sections use the factory-made mapper, matching ProcessGeom on read.
		foreach (Geom geom in this.m_Shape.Geoms)
		{
			this.m_Factory.CreateGeomMapperXML(geom, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteActs(string no)
	{
		if (this.m_Shape.Acts == null)
		{
			return;
		}
		foreach (Act act in this.m_Shape.Acts)
		{
			this.m_Factory.CreateActMapperXML(act, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteUsers(string no)
	{
		if (this.m_Shape.Users == null)
		{
			return;
		}
		foreach (User user in this.m_Shape.Users)
		{
			new UserXMLMapper(user, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteProps(string no)
	{
		if (this.m_Shape.Props == null)
		{
			return;
		}
		foreach (Prop prop in this.m_Shape.Props)
		{
			new PropRowBinding(prop, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteHyperlinks(string no)
	{
		if (this.m_Shape.Hyperlinks == null)
		{
			return;
		}
		foreach (Hyperlink link in this.m_Shape.Hyperlinks)
		{
			new HyperlinkSerializer(link, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteSmartTagDefs(string no)
	{
		if (this.m_Shape.SmartTagDefs == null)
		{
			return;
		}
		foreach (SmartTagDef stDef in this.m_Shape.SmartTagDefs)
		{
			new SmartTagDefSerializer(stDef, this.m_XmlNodeManager).Validate();
		}
	}

	public void WriteData1(string no)
	{
		// The data nodes are written without a null check. Their content is the string ReadData1
		// through ReadData3 captured on read.
		this.GetList().WriteNode(no, this.m_Shape.Data1);
	}

	public void WriteData2(string no)
	{
		this.GetList().WriteNode(no, this.m_Shape.Data2);
	}

	public void WriteData3(string no)
	{
		this.GetList().WriteNode(no, m_Shape.Data3);
	}

	public void WriteForeignData(string no)
	{
		if (this.m_Shape.ForeignData == null)
		{
			return;
		}
		// ForeignData is written by the same section class that ProcessForeignData uses to read
		// it.
		new ForeignDataSection(m_Shape.ForeignData, m_XmlNodeManager).Validate();
	}
}
