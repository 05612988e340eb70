/*
 * Reads a shape element and its child sections into a Shape, filling gaps from a master shape. It
 * also converts between text tokens and several enums, writes a named cell, writes a LineTo row as
 * XML, and fans a string-table writer out to registered handlers. In ShapeImporter2 the
 * constructor resets group modes. OnProcess reads the shape's attributes and resolves its master.
 * OnEnd walks the child tokens, handing each name to every section handler and then to a name
 * switch. The master's XForm values are copied in during master resolution, and XForm formulas
 * whose flags stay unset are cleared after the children are read.
 */
using System.Collections;
using Aspose.Diagram;
using Aspose.Diagram.ActiveXControls;

/// <summary>
/// Maps text tokens to enum values and back; unknown input never throws but falls back to a fixed
/// default, which is also a valid member.
/// </summary>
internal sealed class FormulaConverters
{
	/// <summary>
	/// With ignoreCase, the first character is upper-cased and the rest lower-cased, so "XOR" and
	/// "xor" both become "Xor". An empty string stays empty and lands on NONE. Unknown text also
	/// returns NONE, so it cannot be told apart from "None".
	/// </summary>
	internal static LogicOperator ParseLogicOperator(string value, bool ignoreCase)
	{
		if (ignoreCase)
		{
			value = value.Length > 0 ? char.ToUpperInvariant(value[0]) + value.Substring(1).ToLowerInvariant() : value;
		}
		switch (value)
		{
		case "And":
			return LogicOperator.AND;
		case "None":
			return LogicOperator.NONE;
		case "Or":
			return LogicOperator.OR;
		case "Xor":
			return LogicOperator.XOR;
		default:
			return LogicOperator.NONE;
		}
	}

	/// <summary>
	/// Inverse of ParseLogicOperator for the four members; any other value formats as "None", so
	/// the output always parses back.
	/// </summary>
	internal static string FormatLogicOperator(LogicOperator value)
	{
		switch (value)
		{
		case LogicOperator.AND:
			return "And";
		case LogicOperator.NONE:
			return "None";
		case LogicOperator.OR:
			return "Or";
		case LogicOperator.XOR:
			return "Xor";
		default:
			return "None";
		}
	}

	/// <summary>
	/// Only Deflate selects the base64 transfer name; every other mode gets the text one.
	/// </summary>
	internal static string FormatCompression(CompressionMode3 value)
	{
		if (value == CompressionMode3.Deflate)
		{
			return "CBase64BufferTransfer";
		}
		return "CTextBufferTransfer";
	}

	/// <summary>
	/// ignoreCase lower-cases with the current culture, not invariantly. Unrecognised text,
	/// including empty, yields atime, the same as "atime".
	/// </summary>
	internal static FileTimeKind ParseTimeKind(string value, bool ignoreCase)
	{
		if (ignoreCase)
		{
			value = value.ToLower();
		}
		switch (value)
		{
		case "atime":
			return FileTimeKind.atime;
		case "ctime":
			return FileTimeKind.ctime;
		case "mtime":
			return FileTimeKind.mtime;
		default:
			return FileTimeKind.atime;
		}
	}

	internal static string FormatTimeKind(FileTimeKind value)
	{
		switch (value)
		{
		case FileTimeKind.atime:
			return "atime";
		case FileTimeKind.ctime:
			return "ctime";
		case FileTimeKind.mtime:
			return "mtime";
		default:
			return "atime";
		}
	}

	/// <summary>
	/// Case-sensitive match on whole phrases, so "greater than" does not match. Anything unmatched,
	/// including null, returns NotEqualTo.
	/// </summary>
	internal static ComparisonOperator ParseComparison(string value)
	{
		string text = value;
		switch (text)
		{
		case "Greater than":
			return ComparisonOperator.GreaterThan;
		case "Greater than or equal to":
			return ComparisonOperator.GreaterThanOrEqualTo;
		case "Less than":
			return ComparisonOperator.LesserThan;
		case "Less than or equal to":
			return ComparisonOperator.LesserThanOrEqualTo;
		case "Equal to":
			return ComparisonOperator.EqualTo;
		case "Not equal to":
			return ComparisonOperator.NotEqualTo;
		default:
			return ComparisonOperator.NotEqualTo;
		}
	}
}
/// <summary>
/// Holds a name and index fixed at construction and a value that SetValue can replace.
/// </summary>
internal sealed class NamedCell
{
	private readonly string name;

	private readonly short index;

	private object value;

	public NamedCell(string name, short index, object value)
	{
		this.name = name;
		this.index = index;
		this.value = value;
	}

	public string GetName()
	{
		return name;
	}

	public short GetIndex()
	{
		return index;
	}

	public object GetValue()
	{
		return value;
	}

	public void SetValue(object value)
	{
		this.value = value;
	}

	/// <summary>
	/// The name is always written under id 9 before the value is written under the cell's own
	/// index.
	/// </summary>
	public void WriteCell(CellStream stream)
	{
		stream.prh(9, name);
		stream.prh(index, value);
	}
}
internal sealed class LineWriter2
{
	private LineTo lineTo;

	private XmlStreamWriter writer;

	internal LineWriter2(LineTo lineTo, XmlStreamWriter writer)
	{
		this.lineTo = lineTo;
		this.writer = writer;
	}

	/// <summary>
	/// Attributes are written right after StartElement and before the X and Y child elements, and
	/// the element is closed only after both children.
	/// </summary>
	internal void SaveLine()
	{
		writer.StartElement("LineTo");
		writer.WriteNonEmptyAttribute("Del", "IX");
		writer.WriteAttribute("IX", lineTo.IX);
		writer.WriteRawOrEscaped("Del", lineTo.Del);
		WriteX();
		WriteY();
		writer.EndEmptyOrFullElement();
	}

	internal void WriteX()
	{
		writer.WriteDoubleValueElement("X", lineTo.X);
	}

	internal void WriteY()
	{
		writer.WriteDoubleValueElement("Y", lineTo.Y);
	}
}
/// <summary>
/// Collects attribute writers and named elements. Dispatch runs every writer against the shared
/// dictionary before it writes the elements themselves.
/// </summary>
internal sealed class EventBroadcaster
{
	/// <summary>
	/// IAttributeWriter instances in the order they were added; Dispatch calls them in that order.
	/// </summary>
	internal readonly ArrayList handlers;

	/// <summary>
	/// Keyed by name; AddNamedItem on an existing name replaces the earlier element.
	/// </summary>
	internal readonly IDictionary namedItems;

	internal EventBroadcaster()
	{
		handlers = new ArrayList();
		namedItems = DictionaryFactory.ftc();
	}

	internal void AddHandler(IAttributeWriter handler)
	{
		handlers.Add(handler);
	}

	internal void AddNamedItem(string name, LabeledElement item)
	{
		namedItems[name] = item;
	}

	/// <summary>
	/// Each handler receives the writer and the same namedItems dictionary before any element is
	/// written. Only entries that are LabeledElement instances are written, so null values are
	/// skipped.
	/// </summary>
	internal void Dispatch(StringTableWriter writer)
	{
		for (int i = 0; i < handlers.Count; i++)
		{
			((IAttributeWriter)handlers[i]).WriteAttributes(writer, namedItems);
		}
		foreach (object key in namedItems.Keys)
		{
			if (namedItems[key] is LabeledElement element)
			{
				element.Write(writer);
			}
		}
	}
}
/// <summary>
/// Populates one Shape from its source element, linking it to a master shape when the attributes or
/// the parent's master allow.
/// </summary>
internal sealed class ShapeImporter2 : SectionElement
{
	private Diagram diagram;

	private Shape shape;

	/// <summary>
	/// Parent shape whose master is checked first when resolving this shape's master.
	/// </summary>
	private Shape parentShape;

	/// <summary>
	/// Position of this shape among its siblings; it selects the matching child of the parent
	/// master's first shape.
	/// </summary>
	private int shapeIndex;

	public ShapeImporter2(Shape parentShape, int shapeIndex, Diagram diagram, Shape shape, DisposableBase parent)
		: base(shape.afny(), parent)
	{
		this.parentShape = parentShape;
		this.diagram = diagram;
		this.shape = shape;
		this.shapeIndex = shapeIndex;
		// Runs before any attribute or child is read, so group select and display modes start
		// Undefined.
		ResetGroupModes();
	}

	/// <summary>
	/// One handler per shape section is built up front, all bound to the same source, and reused
	/// for every child token.
	/// </summary>
	protected override void OnEnd()
	{
		TokenReader reader = new TokenReader();
		XFormPropertyMap xform = new XFormPropertyMap(shape.XForm, GetSource());
		LineEndpointHandler xform1D = new LineEndpointHandler(shape.XForm1D, GetSource());
		ProtectionWriter protection = new ProtectionWriter(shape.Protection, GetSource());
		LinePropertySync line = new LinePropertySync(shape.Line, GetSource());
		FillSection fill = new FillSection(shape.Fill, GetSource());
		ChildRecordHandler character = new ChildRecordHandler(shape.afpw(), GetSource());
		ThreeDFormatBinder threeD = new ThreeDFormatBinder(shape.ThreeDFormat, GetSource());
		LineGradientBinder lineGradient = new LineGradientBinder(shape.Line, GetSource());
		GradientFillHandler fillGradient = new GradientFillHandler(shape.Fill, GetSource());
		GroupSection group = new GroupSection(shape.Group, GetSource());
		EventBinding eventBinding = new EventBinding(shape.Event, GetSource());
		HelpCommandHandler help = new HelpCommandHandler(shape.Help, GetSource());
		LayoutCellWriter layout = new LayoutCellWriter(shape.Layout, GetSource());
		TextXFormSection textXForm = new TextXFormSection(shape.TextXForm, GetSource());
		TextBlockWriter3 textBlock = new TextBlockWriter3(shape.TextBlock, GetSource());
		ThemePropsWriter theme = new ThemePropsWriter(shape.afoo(), GetSource());
		MiscPropertyMap misc = new MiscPropertyMap(shape.Misc, GetSource());
		ForeignDataNode foreign = new ForeignDataNode(shape.Foreign, GetSource());
		ImageEffectsHandler2 image = new ImageEffectsHandler2(shape.Image, GetSource());
		reader.ooh(string.Empty);
		// On each pass the same token name goes to every section handler and then to the switch;
		// no handler stops the others from seeing it.
		while (ReaderHelper.dss(reader, GetOwner().wom()))
		{
			xform.ApplyPropertyName(reader.ooh());
			xform1D.HandleCommand(reader.ooh());
			protection.ApplyProtectionSetting(reader.ooh());
			theme.DispatchName(reader.ooh());
			line.SetLineProperty(reader.ooh());
			fill.iea(reader.ooh());
			character.HandleKeyword(reader.ooh());
			threeD.Bind(reader.ooh());
			lineGradient.ApplyGradientProperty(reader.ooh());
			fillGradient.SetGradientProperty(reader.ooh());
			group.ryo(reader.ooh());
			eventBinding.DispatchEvent(reader.ooh());
			help.HandleCommand(reader.ooh());
			layout.ApplyCell(reader.ooh());
			textXForm.abep(reader.ooh());
			textBlock.ApplyProperty(reader.ooh());
			misc.SetProperty(reader.ooh());
			foreign.HandleAttribute(reader.ooh());
			image.ApplyEffectByName(reader.ooh());
			// Names without a case are ignored here. "Action" and "Hdr" both go to ReadSmartTags.
			switch (reader.ooh())
			{
			case "Action":
				ReadSmartTags();
				break;
			case "AssociatedCharacters":
				ReadTabs();
				break;
			case "Char":
				ReadScratches();
				break;
			case "Connect":
				ReadConnections();
				break;
			case "Control":
				ReadControls();
				break;
			case "DataExtension":
				ReadUsers();
				break;
			case "DocProps":
				ReadActions();
				break;
			case "Field":
				ReadProperties();
				break;
			case "Fld":
				SkipRows();
				break;
			case "Geom":
				ReadCharacters();
				break;
			case "Geom2":
				ReadGeometry();
				break;
			case "Hyperlink":
				ReadHyperlinks();
				break;
			case "Para":
				ReadShapes();
				break;
			case "Prop":
				ReadTextBody();
				break;
			case "ForeignData":
				ReadParagraphs();
				break;
			case "Scratch":
				ReadFields();
				break;
			case "SmartTagData":
				ReadForeignData();
				break;
			case "Tabs":
				ReadLayerMembers();
				break;
			case "Text":
				ReadData1();
				break;
			case "User":
				ReadData2();
				break;
			case "Value":
				ReadData3();
				break;
			case "Hdr":
				ReadSmartTags();
				break;
			case "ClippingPath":
				ReadClippingPath();
				break;
			}
		}
		// Runs only after all children are read, so flags set by child sections decide which
		// formulas survive.
		if (shape.MasterShape != null)
		{
			ClearUnsetXFormFormulas();
		}
	}

	/// <summary>
	/// Each of the ten XForm cells is guarded by its own flag getter; a false flag sets that cell's
	/// formula to "None". Height is guarded by agjy(), the same member ResolveMaster calls as
	/// agjy(true).
	/// </summary>
	private void ClearUnsetXFormFormulas()
	{
		if (!shape.XForm.agkb())
		{
			shape.XForm.Angle.Ufe.F = "None";
		}
		if (!shape.XForm.agke())
		{
			shape.XForm.FlipX.Ufe.F = "None";
		}
		if (!shape.XForm.agkf())
		{
			shape.XForm.FlipY.Ufe.F = "None";
		}
		if (!shape.XForm.agjx())
		{
			shape.XForm.Width.Ufe.F = "None";
		}
		if (!shape.XForm.agjy())
		{
			shape.XForm.Height.Ufe.F = "None";
		}
		if (!shape.XForm.agjz())
		{
			shape.XForm.LocPinX.Ufe.F = "None";
		}
		if (!shape.XForm.agka())
		{
			shape.XForm.LocPinY.Ufe.F = "None";
		}
		if (!shape.XForm.agjv())
		{
			shape.XForm.PinX.Ufe.F = "None";
		}
		if (!shape.XForm.agjw())
		{
			shape.XForm.PinY.Ufe.F = "None";
		}
		if (!shape.XForm.agkc())
		{
			shape.XForm.ResizeMode.Ufe.F = "None";
		}
	}

	/// <summary>
	/// Registers every section's options in the same order OnEnd builds its handlers, then maps
	/// element names to collection names. "Field" and "Fld" share FieldCollection, and
	/// "ForeignData" and "ClippingPath" share ShapeSectionFormatMap.
	/// </summary>
	protected void WriteSections()
	{
		GetOptions().RegisterAll(new XFormPropertyMap(shape.XForm, GetSource()).GetOptions());
		GetOptions().RegisterAll(new LineEndpointHandler(shape.XForm1D, GetSource()).GetOptions());
		GetOptions().RegisterAll(new ProtectionWriter(shape.Protection, GetSource()).GetOptions());
		GetOptions().RegisterAll(new LinePropertySync(shape.Line, GetSource()).GetOptions());
		GetOptions().RegisterAll(new FillSection(shape.Fill, GetSource()).GetOptions());
		GetOptions().RegisterAll(new ChildRecordHandler(shape.afpw(), GetSource()).GetOptions());
		GetOptions().RegisterAll(new ThreeDFormatBinder(shape.ThreeDFormat, GetSource()).GetOptions());
		GetOptions().RegisterAll(new LineGradientBinder(shape.Line, GetSource()).GetOptions());
		GetOptions().RegisterAll(new GradientFillHandler(shape.Fill, GetSource()).GetOptions());
		GetOptions().RegisterAll(new GroupSection(shape.Group, GetSource()).GetOptions());
		GetOptions().RegisterAll(new EventBinding(shape.Event, GetSource()).GetOptions());
		GetOptions().RegisterAll(new HelpCommandHandler(shape.Help, GetSource()).GetOptions());
		GetOptions().RegisterAll(new LayoutCellWriter(shape.Layout, GetSource()).GetOptions());
		GetOptions().RegisterAll(new TextXFormSection(shape.TextXForm, GetSource()).GetOptions());
		GetOptions().RegisterAll(new TextBlockWriter3(shape.TextBlock, GetSource()).GetOptions());
		GetOptions().RegisterAll(new MiscPropertyMap(shape.Misc, GetSource()).GetOptions());
		GetOptions().RegisterAll(new ForeignDataNode(shape.Foreign, GetSource()).GetOptions());
		GetOptions().RegisterAll(new ImageEffectsHandler2(shape.Image, GetSource()).GetOptions());
		GetOptions().Register("AssociatedCharacters", new MethodInvoker[] { new MethodInvoker(this, "CharacterCollection") });
		GetOptions().Register("Char", new MethodInvoker[] { new MethodInvoker(this, "CharacterCollection") });
		GetOptions().Register("Connect", new MethodInvoker[] { new MethodInvoker(this, "ConnectionCollection") });
		GetOptions().Register("Control", new MethodInvoker[] { new MethodInvoker(this, "ControlCollection") });
		GetOptions().Register("DataExtension", new MethodInvoker[] { new MethodInvoker(this, "UserCollection") });
		GetOptions().Register("DocProps", new MethodInvoker[] { new MethodInvoker(this, "ActionCollection") });
		GetOptions().Register("Field", new MethodInvoker[] { new MethodInvoker(this, "FieldCollection") });
		GetOptions().Register("Fld", new MethodInvoker[] { new MethodInvoker(this, "FieldCollection") });
		GetOptions().Register("Geom", new MethodInvoker[] { new MethodInvoker(this, "GeometryCollection") });
		GetOptions().Register("Geom2", new MethodInvoker[] { new MethodInvoker(this, "GeometryCollection") });
		GetOptions().Register("Hyperlink", new MethodInvoker[] { new MethodInvoker(this, "HyperlinkCollection") });
		GetOptions().Register("Para", new MethodInvoker[] { new MethodInvoker(this, "ParagraphCollection") });
		GetOptions().Register("Prop", new MethodInvoker[] { new MethodInvoker(this, "PropertyCollection") });
		GetOptions().Register("ForeignData", new MethodInvoker[] { new MethodInvoker(this, "ShapeSectionFormatMap") });
		GetOptions().Register("Scratch", new MethodInvoker[] { new MethodInvoker(this, "ScratchCollection") });
		GetOptions().Register("SmartTagData", new MethodInvoker[] { new MethodInvoker(this, "SmartTagDefCollection") });
		GetOptions().Register("Tabs", new MethodInvoker[] { new MethodInvoker(this, "TabsCollection") });
		GetOptions().Register("Text", new MethodInvoker[] { new MethodInvoker(this, "TextBlockCollection") });
		GetOptions().Register("User", new MethodInvoker[] { new MethodInvoker(this, "UsersCollection") });
		GetOptions().Register("Value", new MethodInvoker[] { new MethodInvoker(this, "UserValueCollection") });
		GetOptions().Register("ClippingPath", new MethodInvoker[] { new MethodInvoker(this, "ShapeSectionFormatMap") });
	}

	/// <summary>
	/// Each dsr call is given the current property as its default, so an absent attribute leaves
	/// the existing value in place.
	/// </summary>
	protected override void OnProcess()
	{
		shape.ID = GetSource().dsr("ID", shape.ID);
		shape.Del = GetSource().dsr("Del", shape.Del);
		// Runs before Name and NameU are read, so the fallback-name check below already sees the
		// resolved Master.
		ResolveMaster();
		shape.UniqueID = GetSource().dsr("UniqueID", shape.UniqueID);
		shape.Name = GetSource().dsr("Name", shape.Name);
		shape.NameU = GetSource().dsr("NameU", shape.NameU);
		// A fallback name is used only when both names are empty and no master is set; for
		// example, ID 12 gives "Sheet.12".
		if (shape.Name == string.Empty && shape.NameU == string.Empty && shape.Master == null)
		{
			shape.Name = "Sheet." + DataConversionHelper.Int32ToInvariantString(shape.ID);
		}
		// Type is changed only when the attribute is present and non-empty.
		string flag = GetSource().dsr("Type", string.Empty);
		if (flag != string.Empty)
		{
			shape.Type = DiagramValueConverter.ParseTypeValue(flag);
		}
		// A missing style id arrives as -1. The three style assignments below happen regardless,
		// so existing styles are replaced even when the attributes are absent.
		int val = GetSource().dsr("FillStyle", -1);
		int val2 = GetSource().dsr("LineStyle", -1);
		int val3 = GetSource().dsr("TextStyle", -1);
		shape.FillStyle = diagram.StyleSheets.GetStyleSheet(val);
		shape.LineStyle = diagram.StyleSheets.GetStyleSheet(val2);
		shape.TextStyle = diagram.StyleSheets.GetStyleSheet(val3);
	}

	private void ResetGroupModes()
	{
		if (shape.Group != null)
		{
			shape.Group.SelectMode.Value = SelectModeValue.Undefined;
			shape.Group.DisplayMode.Value = DisplayModeValue.Undefined;
		}
	}

	/// <summary>
	/// MasterID and MasterShapeID default to -1 when absent.
	/// </summary>
	public void ResolveMaster()
	{
		int val = GetSource().dsr("MasterID", -1);
		long val2 = GetSource().dsr("MasterShapeID", -1L);
		if (val != -1)
		{
			// Inherit from the parent's master only when its ID matches, no MasterShapeID is given
			// and shapeIndex is in range. For example, with parent master ID 5, MasterID 5 and
			// shapeIndex 2, the master shape is child 2 of that master's first shape when it has
			// at least 3 children.
			if (parentShape != null && parentShape.Master != null && parentShape.Master.ID == val && val2 == -1 && shapeIndex < parentShape.Master.Shapes[0].Shapes.Count)
			{
				shape.Master = parentShape.Master;
				shape.MasterShape = parentShape.Master.Shapes[0].Shapes[shapeIndex];
			}
			else
			{
				shape.Master = diagram.Masters.GetMaster(val);
				// A master looked up by id supplies a MasterShape only when it has exactly one
				// shape.
				if (shape.Master != null && shape.Master.Shapes.Count == 1)
				{
					shape.MasterShape = shape.Master.Shapes[0];
				}
			}
		}
		// An explicit MasterShapeID overrides anything chosen above and pins Master to the
		// parent's master.
		if (parentShape != null && parentShape.Master != null && val2 != -1)
		{
			shape.MasterShape = parentShape.Master.Shapes.afqe(val2);
			shape.Master = parentShape.Master;
		}
		// Copies the master's nine XForm values, not their formulas. ResizeMode is not copied.
		if (shape.MasterShape != null)
		{
			shape.XForm.agjy(true);
			shape.XForm.Angle.Value = shape.MasterShape.XForm.Angle.Value;
			shape.XForm.FlipX.Value = shape.MasterShape.XForm.FlipX.Value;
			shape.XForm.FlipY.Value = shape.MasterShape.XForm.FlipY.Value;
			shape.XForm.LocPinX.Value = shape.MasterShape.XForm.LocPinX.Value;
			shape.XForm.LocPinY.Value = shape.MasterShape.XForm.LocPinY.Value;
			shape.XForm.PinX.Value = shape.MasterShape.XForm.PinX.Value;
			shape.XForm.PinY.Value = shape.MasterShape.XForm.PinY.Value;
			shape.XForm.Width.Value = shape.MasterShape.XForm.Width.Value;
			shape.XForm.Height.Value = shape.MasterShape.XForm.Height.Value;
		}
	}

	public void ReadConnections()
	{
		new ConnectionSerializer(shape.afny(), shape.Connections, GetSource()).Run();
	}

	public void ReadLayerMembers()
	{
		ApplyValue(shape.LayerMem.LayerMember);
	}

	/// <summary>
	/// Data1, Data2 and Data3 are each filled by the same dsu call on the current source.
	/// </summary>
	public void ReadData1()
	{
		shape.Data1 = GetSource().dsu();
	}

	public void ReadData2()
	{
		shape.Data2 = GetSource().dsu();
	}

	public void ReadData3()
	{
		shape.Data3 = GetSource().dsu();
	}

	public void ReadClippingPath()
	{
		shape.ClippingPath = GetSource().dsr("ClippingPath", string.Empty);
	}

	public void ReadControls()
	{
		new ControlSectionReader(shape.afny(), shape.Controls, GetSource()).Run();
	}

	public void ReadUsers()
	{
		new UserSectionReader(shape.afny(), shape.Users, GetSource()).Run();
	}

	public void ReadActions()
	{
		new ActionSectionWriter(shape.afny(), shape.Acts, GetSource()).Run();
	}

	public void ReadCharacters()
	{
		new CharRecordReader(shape.afny(), diagram, shape.Chars, GetSource()).Run();
	}

	/// <summary>
	/// IX defaults to int.MinValue when absent. The master merge must follow the serializer so
	/// IsDefault reflects what was read.
	/// </summary>
	public void ReadGeometry()
	{
		Geom geom = new Geom(GetOwner());
		geom.IX = GetSource().dsr("IX", int.MinValue);
		new GeomSerializer(geom, GetSource()).Run();
		ApplyMasterGeom(geom);
		shape.Geoms.Add(geom);
	}

	/// <summary>
	/// Finds the master geometry with the same IX. For each of the five flags, the shape keeps its
	/// own value unless it is still default; for example, a default NoFill takes the master's true.
	/// </summary>
	public void ApplyMasterGeom(Geom target)
	{
		if (shape.MasterShape != null)
		{
			Geom geom = shape.MasterShape.Geoms.adwn(target.IX);
			if (geom != null)
			{
				target.NoFill.Value = ((!target.NoFill.IsDefault) ? target.NoFill.Value : geom.NoFill.Value);
				target.NoLine.Value = ((!target.NoLine.IsDefault) ? target.NoLine.Value : geom.NoLine.Value);
				target.NoQuickDrag.Value = ((!target.NoQuickDrag.IsDefault) ? target.NoQuickDrag.Value : geom.NoQuickDrag.Value);
				target.NoShow.Value = ((!target.NoShow.IsDefault) ? target.NoShow.Value : geom.NoShow.Value);
				target.NoSnap.Value = ((!target.NoSnap.IsDefault) ? target.NoSnap.Value : geom.NoSnap.Value);
			}
		}
	}

	public void ReadShapes()
	{
		new ShapeImporter(shape, diagram, shape.Shapes, GetSource()).Run();
	}

	public void ReadHyperlinks()
	{
		new HyperlinkRecord(shape.afny(), shape.Hyperlinks, GetSource()).Run();
	}

	public void ReadTabs()
	{
		new TabsReader(shape.afny(), shape.TabsCollection, GetSource()).Run();
	}

	public void ReadScratches()
	{
		new ScratchReader2(shape.afny(), shape.Scratchs, GetSource()).Run();
	}

	/// <summary>
	/// afob(true) is called only after the text handler has finished.
	/// </summary>
	public void ReadTextBody()
	{
		new ShapeTextHandler2(shape, GetSource()).Run();
		shape.afob(true);
	}

	public void ReadParagraphs()
	{
		new ParagraphsReader(shape.afny(), shape.Paras, diagram, GetSource()).Run();
	}

	public void ReadFields()
	{
		new ShapeFieldVisitor(shape.afny(), shape.Fields, GetSource()).Run();
	}

	/// <summary>
	/// When ObjectType has the Control bit, the raw foreign data becomes an UnknownControl with
	/// StreamInit persistence. The context stores the shape name in qsd and is assigned to
	/// shape.afmr.
	/// </summary>
	public void ReadForeignData()
	{
		new ForeignDataElement(shape.ForeignData, GetSource()).Run();
		if ((shape.ForeignData.ObjectType & ObjectType.Control) != 0)
		{
			ActiveXControlContext context = new ActiveXControlContext(shape, false);
			context.control = new UnknownControl(shape, shape.ForeignData.Value, ActiveXPersistenceType.StreamInit);
			context.qsd = shape.Name;
			shape.afmr = context;
		}
	}

	/// <summary>
	/// Passes the owner rather than shape.afny() to the reader, unlike the other section readers.
	/// </summary>
	public void ReadSmartTags()
	{
		new SmartTagDefReader(GetOwner(), shape.SmartTagDefs, GetSource()).Run();
	}

	/// <summary>
	/// Repeatedly consumes "Field" rows and discards them, reusing one flag and one reader until
	/// dsr returns false.
	/// </summary>
	public void SkipRows()
	{
		OptionalFlag flag = new OptionalFlag();
		TokenReader reader = new TokenReader();
		do
		{
		}
		while (GetSource().dsr(flag, reader, "Field"));
	}

	public void ReadProperties()
	{
		new PropReader2(shape.afny(), shape.Props, GetSource()).Run();
	}
}
