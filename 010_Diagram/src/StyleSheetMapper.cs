/*
 * Reads and writes one style sheet element and its sections. On load, OnLoad reads the sheet's own
 * attributes, and OnFinish walks the child elements and hands each to a section mapper that fills
 * the matching part of css. On save, WriteHeader writes the sheet's attributes and WriteFooter
 * calls the string-taking overloads, which pass each section to its mapper's Validate or Process
 * call. The same twenty-one element names tie OnInitialize, OnFinish's lookup table and
 * WriteFooter together, in the same order, so a section added or renamed in one place has to be
 * matched in the others.
 */
using System;
using System.Drawing;

internal sealed class StyleSheetMapper : DocumentProcessorBase
{
	/// <summary>
	/// The base receives the sheet's parent and the helper. The helper is also kept here because
	/// every section mapper is built with it.
	/// </summary>
	public StyleSheetMapper(Aspose.Diagram.StyleSheet css, Aspose.Diagram.Diagram dgm, DisposableBase2 helper, Aspose.Diagram.MapperXMLFactory factory) : base(css.GetParent(), helper)
	{
		diag = dgm;
		this.css = css;
		m_helper = helper;
		factory_ = factory;
	}

	/// <summary>
	/// For each section element name, registers MethodInvoker entries built from this object and a
	/// second StringTable string. Most names get two invokers; the name dispatched to MapTab gets
	/// only one.
	/// </summary>
	protected override void OnInitialize()
	{
		GetProperties().Register(StringTable.GetString2(-231360536), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231279651)),
															new MethodInvoker(this, StringTable.GetString2(-231279700))
														});
		GetProperties().Register(StringTable.GetString2(-231445308), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231279709)),
															new MethodInvoker(this, StringTable.GetString2(-231279694))
														});
		GetProperties().Register(StringTable.GetString2(-231450968), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231279743)),
															new MethodInvoker(this, StringTable.GetString2(-231279727))
														});
		GetProperties().Register(StringTable.GetString2(-231279442), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231280031)),
															new MethodInvoker(this, StringTable.GetString2(-231280051))
														});
		GetProperties().Register(StringTable.GetString2(-231277532), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231280039)),
															new MethodInvoker(this, StringTable.GetString2(-231280091))
														});
		GetProperties().Register(StringTable.GetString2(-231396681), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231280079)),
															new MethodInvoker(this, StringTable.GetString2(-231280098))
														});
		GetProperties().Register(StringTable.GetString2(-231457067), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231279893)),
															new MethodInvoker(this, StringTable.GetString2(-231279878))
														});
		GetProperties().Register(StringTable.GetString2(-231384213), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231279927)),
															new MethodInvoker(this, StringTable.GetString2(-231279912))
														});
		GetProperties().Register(StringTable.GetString2(-231394416), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231279953)),
															new MethodInvoker(this, StringTable.GetString2(-231279941))
														});
		GetProperties().Register(StringTable.GetString2(-231457769), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231446640)),
															new MethodInvoker(this, StringTable.GetString2(-231279993))
														});
		GetProperties().Register(StringTable.GetString2(-231467019), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231279977)),
															new MethodInvoker(this, StringTable.GetString2(-231280281))
														});
		GetProperties().Register(StringTable.GetString2(-231373428), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231280265)),
															new MethodInvoker(this, StringTable.GetString2(-231280320))
														});
		GetProperties().Register(StringTable.GetString2(-231392766), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231280303)),
															new MethodInvoker(this, StringTable.GetString2(-231280322))
														});
		GetProperties().Register(StringTable.GetString2(-231394720), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231279632)),
															new MethodInvoker(this, StringTable.GetString2(-231280373))
														});
		GetProperties().Register(StringTable.GetString2(-231422001), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231280368)),
															new MethodInvoker(this, StringTable.GetString2(-231280153))
														});
		GetProperties().Register(StringTable.GetString2(-231412851), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231280138)),
															new MethodInvoker(this, StringTable.GetString2(-231280187))
														});
		GetProperties().Register(StringTable.GetString2(-231412864), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231276923)),
															new MethodInvoker(this, StringTable.GetString2(-231280172))
														});
		GetProperties().Register(StringTable.GetString2(-231277564), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(-231280213))});
		GetProperties().Register(StringTable.GetString2(-231413361), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231277210)),
															new MethodInvoker(this, StringTable.GetString2(-231280199))
														});
		GetProperties().Register(StringTable.GetString2(-231413352), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231280250)),
															new MethodInvoker(this, StringTable.GetString2(-231280529))
														});
		GetProperties().Register(StringTable.GetString2(-231424884), new MethodInvoker[]{
															new MethodInvoker(this, StringTable.GetString2(-231277146)),
															new MethodInvoker(this, StringTable.GetString2(-231280528))
														});
	}

	protected override void OnFinish()
	{
		TokenReader record = new TokenReader();
		// Loops over the child elements for as long as ReadNextElement returns true, reading each
		// into one reused TokenReader. The element name picks the reader method to call.
		while (GetSheet().ReadNextElement(record, StringTable.GetString2(-231390975)))
		{
			string elName;
			// The name-to-index table is static and built only once, on the first named element,
			// then shared by every instance. Its indexes 0 to 20 match the case labels below.
			if((elName=record.GetName())!=null){if(LookupTables.LookupTable078==null){System.Collections.Generic.Dictionary<string,int>dictionary=new System.Collections.Generic.Dictionary<string, int>(21);
			dictionary.Add(StringTable.GetString2(-231360536),0);
			dictionary.Add(StringTable.GetString2(-231445308),1);
			dictionary.Add(StringTable.GetString2(-231450968),2);
			dictionary.Add(StringTable.GetString2(-231279442),3);
			dictionary.Add(StringTable.GetString2(-231277532),4);
			dictionary.Add(StringTable.GetString2(-231396681),5);
			dictionary.Add(StringTable.GetString2(-231457067),6);
			dictionary.Add(StringTable.GetString2(-231384213),7);
			dictionary.Add(StringTable.GetString2(-231394416),8);
			dictionary.Add(StringTable.GetString2(-231457769),9);
			dictionary.Add(StringTable.GetString2(-231467019),10);
			dictionary.Add(StringTable.GetString2(-231373428),11);
			dictionary.Add(StringTable.GetString2(-231392766),12);
			dictionary.Add(StringTable.GetString2(-231394720),13);
			dictionary.Add(StringTable.GetString2(-231422001),14);
			dictionary.Add(StringTable.GetString2(-231412851),15);
			dictionary.Add(StringTable.GetString2(-231412864),16);
			dictionary.Add(StringTable.GetString2(-231277564),17);
			dictionary.Add(StringTable.GetString2(-231413361),18);
			dictionary.Add(StringTable.GetString2(-231413352),19);
			dictionary.Add(StringTable.GetString2(-231424884),20);
			LookupTables.LookupTable078=dictionary;
			}int num;
			// Names not in the table match no case and are passed over; each matched case
			// continues with the next element.
			if(LookupTables.LookupTable078.TryGetValue(elName,out num)){switch(num){
			case 0:
				MapLine();
				continue;
			case 1:
				MapFill();
				continue;
			case 2:
				MapEvent();
				continue;
			case 3:
				MapStyleProp();
				continue;
			case 4:
				MapTextBlock();
				continue;
			case 5:
				MapProtection();
				continue;
			case 6:
				MapHelp();
				continue;
			case 7:
				MapMisc();
				continue;
			case 8:
				MapRulerGrid();
				continue;
			case 9:
				MapImage();
				continue;
			case 10:
				MapGroup();
				continue;
			case 11:
				MapLayout();
				continue;
			case 12:
				MapPageLayout();
				continue;
			case 13:
				MapFaceNames();
				continue;
			case 14:
				MapChars();
				continue;
			case 15:
				MapParas();
				continue;
			case 16:
				MapTabCollections();
				continue;
			case 17:
				MapTab();
				continue;
			case 18:
				MapConnections();
				continue;
			case 19:
				MapConnectionsAbcd();
				continue;
			case 20:
				MapForeignData();
				continue;
			}}}
		}
	}

	protected override void WriteFooter()
	{
		// Sections are written in a fixed order. The tab element has no separate call here,
		// because tabs are written inside WriteTabCollections through MapTabList.
		MapLine(StringTable.GetString2(-231360536));
		MapFill(StringTable.GetString2(-231445308));
		MapEvent(StringTable.GetString2(-231450968));
		MapStyleProp(StringTable.GetString2(-231279442));
		MapTextBlock(StringTable.GetString2(-231277532));
		MapProtection(StringTable.GetString2(-231396681));
		MapHelp(StringTable.GetString2(-231457067));
		MapMisc(StringTable.GetString2(-231384213));
		MapRulerGrid(StringTable.GetString2(-231394416));
		MapImage(StringTable.GetString2(-231457769));
		MapGroup(StringTable.GetString2(-231467019));
		MapLayout(StringTable.GetString2(-231373428));
		MapPageLayout(StringTable.GetString2(-231392766));
		MapFaceNames(StringTable.GetString2(-231394720));
		MapChars(StringTable.GetString2(-231422001));
		MapParas(StringTable.GetString2(-231412851));
		WriteTabCollections(StringTable.GetString2(-231412864));
		WriteConnections(StringTable.GetString2(-231413361));
		WriteConnectionsAbcd(StringTable.GetString2(-231413352));
		WriteForeignData(StringTable.GetString2(-231424884));
	}

	protected override void WriteHeader()
	{
	    // ID, Name and NameU are always written. Each style reference is written as the referenced
	    // style's ID, and only when that style object is set.
	    GetList().WriteAttribute(StringTable.GetString2(-231419230), css.ID);
	    GetList().WriteAttribute(StringTable.GetString2(-231419173), css.Name);
	    GetList().WriteAttribute(StringTable.GetString2(-231419218), css.NameU);
	    if (css.LineStyle != null)
	        GetList().WriteAttribute(StringTable.GetString2(-231424852), css.LineStyle.ID, -1);
	    if (css.FillStyle != null)
	        GetList().WriteAttribute(StringTable.GetString2(-231424804), css.FillStyle.ID, -1);
	    if (css.TextStyle != null)
	        GetList().WriteAttribute(StringTable.GetString2(-231424836), css.TextStyle.ID, -1);
	}

	protected override void OnLoad()
	{
		// Style references are read back as plain IDs through the Set...StyleId methods, whereas
		// WriteHeader takes them from the style objects.
		css.ID = GetSheet().ReadAttribute(StringTable.GetString2(-231419230), css.ID);
		css.Name = GetSheet().ReadAttribute(StringTable.GetString2(-231419173), css.Name);
		css.NameU = GetSheet().ReadAttribute(StringTable.GetString2(-231419218), css.NameU);
		css.SetFillStyleId(GetSheet().ReadAttribute(StringTable.GetString2(-231424804), css.GetFillStyleId()));
		css.SetLineStyleId(GetSheet().ReadAttribute(StringTable.GetString2(-231424852), css.GetLineStyleId()));
		css.SetTextStyleId(GetSheet().ReadAttribute(StringTable.GetString2(-231424836), css.GetTextStyleId()));
	}

	/// <summary>
	/// The no-argument Map methods are the read-side handlers dispatched from OnFinish. Each builds
	/// a mapper over the matching css section and runs Execute on it.
	/// </summary>
	public void MapLine()
	{
		LineFormatHandler writer = new LineFormatHandler(css.Line, m_helper);
		writer.Execute();
	}

	public void MapFill()
	{
		FillPropertyBinder writer = new FillPropertyBinder(css.Fill, m_helper);
		writer.Execute();
	}

	/// <summary>
	/// Event, protection, layout and page-layout mappers come from the factory rather than being
	/// built here.
	/// </summary>
	public void MapEvent()
	{
		factory_.CreateEventMapperXML(css.Event, m_helper).Execute();
	}

	public void MapStyleProp()
	{
		ShapeStyleProcessor writer = new ShapeStyleProcessor(css.StyleProp, m_helper);
		writer.Execute();
	}

	public void MapTextBlock()
	{
		BlockWriter writer = new BlockWriter(css.TextBlock, m_helper);
		writer.Execute();
	}

	public void MapProtection()
	{
		factory_.CreateProtectionMapperXML(css.Protection, m_helper).Execute();
	}

	public void MapHelp()
	{
		HelpContentWriter writer = new HelpContentWriter(css.Help, m_helper);
		writer.Execute();
	}

	public void MapMisc()
	{
		MiscPropertiesWriter writer = new MiscPropertiesWriter(css.Misc, m_helper);
		writer.Execute();
	}

	public void MapRulerGrid()
	{
		RulerGridSerializer writer = new RulerGridSerializer(css.RulerGrid, m_helper);
		writer.Execute();
	}

	public void MapImage()
	{
		ImageEffectsHandler writer = new ImageEffectsHandler(css.Image, m_helper);
		writer.Execute();
	}

	public void MapGroup()
	{
		GroupShapeWriter writer = new GroupShapeWriter(css.Group, m_helper);
		writer.Execute();
	}

	public void MapLayout()
	{
		factory_.CreateLayoutMapperXML(css.Layout, m_helper).Execute();
	}

	public void MapPageLayout()
	{
		factory_.CreatePageLayoutMapperXML(css.PageLayout, m_helper).Execute();
	}

	public void MapFaceNames()
	{
		ColorTableMapper writer = new ColorTableMapper(css.GetFaceNames(), m_helper);
		writer.Execute();
	}

	public void MapChars()
	{
		// The index attribute is read with int.MinValue as its fallback argument. If css.Chars
		// already holds that index, that Char is filled again; otherwise a new Char is appended.
		// Two elements with the same index therefore update one object.
		int idx=GetSheet().ReadAttribute(StringTable.GetString2(-231419198),int.MinValue);
		Aspose.Diagram.Char chr;
		if(css.Chars.ContainsIndex(idx))
			chr=css.Chars[idx];
		else
		{
			chr=new Aspose.Diagram.Char(css.GetParent());
			css.Chars.Add(chr);
		}
		CharacterWriter mapper = new CharacterWriter(chr, diag, m_helper);
		mapper.Execute();
	}

	public void MapParas()
	{
		// Each paragraph element makes a new Para, which is filled first and appended after.
		// Unlike MapChars there is no lookup by index, so every element adds one.
		Aspose.Diagram.Para par = new  Aspose.Diagram.Para(css.GetParent());
		ParagraphMapperXML mapper = new ParagraphMapperXML(par, m_helper);
		mapper.Execute();
		css.Paras.Add(par);
	}

	public void MapTabCollections()
	{
		Aspose.Diagram.TabCollection tabs = new Aspose.Diagram.TabCollection(css.GetParent());
		// Only the Del and IX attributes are read here; the tabs of the collection arrive as
		// separate elements handled by MapTab.
		tabs.Del = GetSheet().ReadAttribute(StringTable.GetString2(-231419205), tabs.Del);
		tabs.IX = GetSheet().ReadAttribute(StringTable.GetString2(-231419198), tabs.IX);
		css.TabsCollection.Add(tabs);

	}

	public void MapTab()
	{
		Aspose.Diagram.Tab tab = new Aspose.Diagram.Tab(css.GetParent());
		TabMapper mapper = new TabMapper(tab, m_helper);
		mapper.Execute();

		// A tab joins the most recently added collection, so a tab-collection element must have
		// been read before any tab element.
		Aspose.Diagram.TabCollection tabs = css.TabsCollection[css.TabsCollection.Count-1];
           tabs.Add(tab);
	}

	public void MapConnections()
	{
		// Like paragraphs, connections and ABCD connections are always appended as new objects
		// after their mapper runs.
		Aspose.Diagram.Connection conn = new  Aspose.Diagram.Connection(css.GetParent());
		ConnectionBinding mapper = new ConnectionBinding(conn, m_helper);
		mapper.Execute();
		css.Connections.Add(conn);
	}
	public void MapConnectionsAbcd()
	{
		Aspose.Diagram.ConnectionABCD conn = new Aspose.Diagram.ConnectionABCD(css.GetParent());
		ConnectionReader mapper = new ConnectionReader(conn, m_helper);
		mapper.Execute();
		css.ConnectionABCDs.Add(conn);
	}

	public void MapForeignData()
	{
		// Foreign data is a single section object, so it is mapped in place rather than created
		// and appended.
		ForeignDataSection mapper = new ForeignDataSection(css.ForeignData, m_helper);
		mapper.Execute();
	}

	#region "For Write"		

	public void MapLine(string nodeName)
	{
		// If the line's gradient is not enabled but has more than one stop,
		// DiagramTemplate.ApplyGradientLine is applied to the line before it is written. A single
		// stop or an enabled gradient skips this step.
		if (!css.Line.GradientLine.IsEnabled() && css.Line.GradientLine.GradientStops.Count > 1)
		{
			DiagramTemplate.ApplyGradientLine(css.Line, css.Line.GradientLine);
		}
		LineFormatHandler writer = new LineFormatHandler(css.Line, m_helper);
		writer.Validate();
	}

	public void MapFill(string nodeName)
	{
		// Same gradient rule as MapLine: a disabled gradient fill with two or more stops goes
		// through DiagramTemplate.ApplyGradientFill first.
		if (!css.Fill.GradientFill.IsEnabled() && css.Fill.GradientFill.GradientStops.Count > 1)
		{
			DiagramTemplate.ApplyGradientFill(css.Fill, css.Fill.GradientFill);
		}
		FillPropertyBinder writer = new FillPropertyBinder(css.Fill, m_helper);
		// Fill uses Process where the other sections call Validate.
		writer.Process();
	}

	public void MapEvent(string nodeName)
	{
		factory_.CreateEventMapperXML(css.Event, m_helper).Validate();
	}

	public void MapStyleProp(string nodeName)
	{
		ShapeStyleProcessor writer = new ShapeStyleProcessor(css.StyleProp, m_helper);
		writer.Validate();
	}

	public void MapTextBlock(string nodeName)
	{
		BlockWriter writer = new BlockWriter(css.TextBlock, m_helper);
		writer.Validate();
	}

	public void MapProtection(string nodeName)
	{
		factory_.CreateProtectionMapperXML(css.Protection, m_helper).Validate();
	}

	public void MapHelp(string nodeName)
	{
		HelpContentWriter writer = new HelpContentWriter(css.Help, m_helper);
		writer.Validate();
	}

	public void MapMisc(string nodeName)
	{
		MiscPropertiesWriter writer = new MiscPropertiesWriter(css.Misc, m_helper);
		writer.Validate();
	}

	public void MapRulerGrid(string nodeName)
	{
		RulerGridSerializer writer = new RulerGridSerializer(css.RulerGrid, m_helper);
		writer.Validate();
	}

	public void MapImage(string nodeName)
	{
		ImageEffectsHandler writer = new ImageEffectsHandler(css.Image, m_helper);
		writer.Validate();

	}

	public void MapGroup(string nodeName)
	{
		GroupShapeWriter writer = new GroupShapeWriter(css.Group, m_helper);
		writer.Validate();
	}

	public void MapLayout(string nodeName)
	{
		factory_.CreateLayoutMapperXML(css.Layout, m_helper).Validate();
	}

	public void MapPageLayout(string nodeName)
	{
		factory_.CreatePageLayoutMapperXML(css.PageLayout, m_helper).Validate();
	}

	public void MapFaceNames(string nodeName)
	{
		ColorTableMapper writer = new ColorTableMapper(css.GetFaceNames(), m_helper);
		writer.Validate();
	}

	public void MapChars(string nodeName)
	{
		// Every Char is written in collection order, each through its own mapper; MapParas below
		// does the same for paragraphs.
		foreach (Aspose.Diagram.Char chr in css.Chars)
		{
			CharacterWriter mapper = new CharacterWriter(chr, diag, m_helper);
			mapper.Validate();
		}
	}

	public void MapParas(string nodeName)
	{	
		foreach (Aspose.Diagram.Para par in css.Paras)
		{
			ParagraphMapperXML mapper = new ParagraphMapperXML(par, m_helper);
			mapper.Validate();
		}
	}

	public void WriteTabCollections(string nodeName)
	{	
		// A default tab collection list writes nothing. Otherwise each collection gets its own
		// element with Del and IX attributes, wrapped here rather than by a mapper. Its tabs are
		// written inside that element before it is closed.
		if (!css.TabsCollection.IsDefault)
		{
			foreach (Aspose.Diagram.TabCollection tabs in css.TabsCollection)
			{
				GetList().WriteStartElement(nodeName);

				GetList().WriteAttribute(StringTable.GetString2(-231419205), tabs.Del);
				GetList().WriteAttribute(StringTable.GetString2(-231419198), tabs.IX);

				MapTabList(tabs);

				GetList().WriteEndElement();
			}
		}

	}

	/// <summary>
	/// WriteTabCollections calls this between a collection's start and end element, so each tab
	/// lands inside its collection.
	/// </summary>
	public void MapTabList(Aspose.Diagram.TabCollection tabsCol)
	{	
		foreach (Aspose.Diagram.Tab tab in tabsCol)
		{
			TabMapper mapper = new TabMapper(tab, m_helper);
			mapper.Validate();
		}
	}

	public void WriteConnections(string nodeName)
	{	
		foreach (Aspose.Diagram.Connection conn in css.Connections)
		{
			ConnectionBinding mapper = new ConnectionBinding(conn, m_helper);
			mapper.Validate();
		}
	}

	public void WriteConnectionsAbcd(string nodeName)
	{	
		foreach (Aspose.Diagram.ConnectionABCD conn in css.ConnectionABCDs)
		{
			ConnectionReader mapper = new ConnectionReader(conn, m_helper);
			mapper.Validate();
		}
	}

	public void WriteForeignData(string nodeName)
	{
		ForeignDataSection mapper = new ForeignDataSection(css.ForeignData, m_helper);
		mapper.Validate();
	}

	#endregion

	#region Data Memebers

	/// <summary>
	/// The style sheet being read into or written from.
	/// </summary>
	Aspose.Diagram.StyleSheet css;

	/// <summary>
	/// Shared helper handed to every section mapper.
	/// </summary>
	DisposableBase2 m_helper;

	/// <summary>
	/// Creates the event, protection, layout and page-layout mappers.
	/// </summary>
	Aspose.Diagram.MapperXMLFactory factory_;

	/// <summary>
	/// Used only when building CharacterWriter for character sections.
	/// </summary>
	Aspose.Diagram.Diagram diag;

	#endregion
}
