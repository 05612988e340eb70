/*
 * Reads and writes one Window's settings on the window's sheet. OnLoad reads the attributes,
 * keeping the current values as defaults, and OnFinish walks the child elements, sending each name
 * through a shared lookup table to a Read method. WriteHeader writes the attributes, and
 * WriteFooter writes the child elements through the Write methods using the same name strings.
 * Master and Page are stored as IDs and found again through the diagram's collections.
 */
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class WindowSettingsSerializer : DocumentProcessorBase
{
	private Window window;
	private Diagram diagram;

	/// <summary>
	/// The base class works on the window's own sheet; the diagram is kept so master and page IDs
	/// can be resolved.
	/// </summary>
	public WindowSettingsSerializer(Diagram diagram, Window window, DisposableBase2 s) : base(window.GetWindowSheet(), s)
	{
		this.diagram = diagram;
		this.window = window;
	}

	protected override void OnFinish()
	{
		TokenReader reader = new TokenReader();
		// Keeps reading child elements until ReadChild returns false.
		while (GetSheet().ReadChild(reader, StringTable.GetString2(-231436849)))
		{
			string s;
			if ((s = reader.GetName()) != null)
			{
				// The name table is built once on first use and kept in static LookupTables, so
				// every instance shares it. Case 10 uses the same name WriteSnapAngle gives each
				// angle, not the wrapper name that WriteFooter writes.
				if (LookupTables.LookupTable033 == null)
				{
					Dictionary<string, int> dictionary = new Dictionary<string, int>(13);
					dictionary.Add(StringTable.GetString2(-231375400), 0);
					dictionary.Add(StringTable.GetString2(-231375445), 1);
					dictionary.Add(StringTable.GetString2(-231375439), 2);
					dictionary.Add(StringTable.GetString2(-231375486), 3);
					dictionary.Add(StringTable.GetString2(-231375471), 4);
					dictionary.Add(StringTable.GetString2(-231375746), 5);
					dictionary.Add(StringTable.GetString2(-231375793), 6);
					dictionary.Add(StringTable.GetString2(-231424074), 7);
					dictionary.Add(StringTable.GetString2(-231424127), 8);
					dictionary.Add(StringTable.GetString2(-231424404), 9);
					dictionary.Add(StringTable.GetString2(-231424391), 10);
					dictionary.Add(StringTable.GetString2(-231424439), 11);
					dictionary.Add(StringTable.GetString2(-231375790), 12);
					LookupTables.LookupTable033 = dictionary;
				}
				int i;
				// Names not in the table, and null names, are skipped.
				if (LookupTables.LookupTable033.TryGetValue(s, out i))
				{
					switch (i)
					{
					case 0:
						ReadStencilGroup();
						continue;
					case 1:
						ReadStencilGroupPos();
						continue;
					case 2:
						ReadShowRulers();
						continue;
					case 3:
						ReadShowGrid();
						continue;
					case 4:
						ReadShowPageBreaks();
						continue;
					case 5:
						ReadShowGuides();
						continue;
					case 6:
						ReadShowConnectionPoints();
						continue;
					case 7:
						ReadGlueSettings();
						continue;
					case 8:
						ReadSnapSettings();
						continue;
					case 9:
						ReadSnapExtensions();
						continue;
					case 10:
						ReadSnapAngle();
						continue;
					case 11:
						ReadDynamicGridEnabled();
						continue;
					case 12:
						ReadTabSplitterPos();
						continue;
					}
				}
				continue;
			}
			continue;
		}
	}

	protected override void WriteFooter()
	{
		WriteStencilGroup(StringTable.GetString2(-231375400));
		WriteStencilGroupPos(StringTable.GetString2(-231375445));
		WriteShowRulers(StringTable.GetString2(-231375439));
		WriteShowGrid(StringTable.GetString2(-231375486));
		WriteShowPageBreaks(StringTable.GetString2(-231375471));
		WriteShowGuides(StringTable.GetString2(-231375746));
		WriteShowConnectionPoints(StringTable.GetString2(-231375793));
		WriteGlueSettings(StringTable.GetString2(-231424074));
		WriteSnapSettings(StringTable.GetString2(-231424127));
		WriteSnapExtensions(StringTable.GetString2(-231424404));
		WriteSnapAngles(StringTable.GetString2(-231424656));
		WriteDynamicGridEnabled(StringTable.GetString2(-231424439));
		WriteTabSplitterPos(StringTable.GetString2(-231375790));
	}

	/// <summary>
	/// Each attribute is read with the window's current value as the default, so absent attributes
	/// leave it unchanged. Master and Page are read as IDs defaulting to -1 and looked up in the
	/// diagram.
	/// </summary>
	protected override void OnLoad()
	{
		window.ID = GetSheet().ReadAttribute(StringTable.GetString2(-231419230), window.ID);
		// The window type is read as text and parsed, the same way WriteHeader formats it.
		string windowType = GetSheet().ReadAttribute(StringTable.GetString2(-231375809), DiagramValueConverter.FormatWindowType(window.WindowType));
		window.WindowType = DiagramValueConverter.ParseWindowType(windowType);
		window.WindowState = (WindowStateValue)GetSheet().ReadAttribute(StringTable.GetString2(-231375864), (int)window.WindowState);
		window.Document = GetSheet().ReadAttribute(StringTable.GetString2(-231385290), window.Document);
		window.WindowLeft = GetSheet().ReadAttribute(StringTable.GetString2(-231375846), window.WindowLeft);
		window.WindowTop = GetSheet().ReadAttribute(StringTable.GetString2(-231375637), window.WindowTop);
		window.WindowWidth = GetSheet().ReadAttribute(StringTable.GetString2(-231375621), window.WindowWidth);
		window.WindowHeight = GetSheet().ReadAttribute(StringTable.GetString2(-231375675), window.WindowHeight);
		window.Master = diagram.Masters.GetMaster(GetSheet().ReadAttribute(StringTable.GetString2(-231437025), -1));
		string containerType = GetSheet().ReadAttribute(StringTable.GetString2(-231375664), DiagramValueConverter.FormatContainerType(window.ContainerType));
		window.ContainerType = DiagramValueConverter.ParseContainerType(containerType);
		window.Container = GetSheet().ReadAttribute(StringTable.GetString2(-231414201), window.Container);
		window.Sheet = GetSheet().ReadAttribute(StringTable.GetString2(-231364745), window.Sheet);
		window.ReadOnly = GetSheet().ReadAttribute(StringTable.GetString2(-231419079), window.ReadOnly);
		window.ParentWindow = GetSheet().ReadAttribute(StringTable.GetString2(-231375684), window.ParentWindow);
		window.Page = diagram.Pages.GetPage(GetSheet().ReadAttribute(StringTable.GetString2(-231434739), -1));
		window.ViewScale = GetSheet().ReadAttribute(StringTable.GetString2(-231388752), window.ViewScale);
		window.ViewCenterX = GetSheet().ReadAttribute(StringTable.GetString2(-231388800), window.ViewCenterX);
		window.ViewCenterY = GetSheet().ReadAttribute(StringTable.GetString2(-231388782), window.ViewCenterY);
	}

	protected override void WriteHeader()
	{
		GetList().WriteAttribute(StringTable.GetString2(-231419230), window.ID);
		GetList().WriteAttribute(StringTable.GetString2(-231375809), DiagramValueConverter.FormatWindowType(window.WindowType));
		GetList().WriteAttribute(StringTable.GetString2(-231375864), (int)window.WindowState);
		GetList().WriteAttribute(StringTable.GetString2(-231385290), window.Document);
		GetList().WriteAttribute(StringTable.GetString2(-231375846), window.WindowLeft);
		GetList().WriteAttribute(StringTable.GetString2(-231375637), window.WindowTop);
		GetList().WriteAttribute(StringTable.GetString2(-231375621), window.WindowWidth);
		GetList().WriteAttribute(StringTable.GetString2(-231375675), window.WindowHeight);
		// Master and Page are written as IDs only when set; OnLoad reads them back through the
		// diagram's collections.
		if (window.Master != null)
		{
			GetList().WriteAttribute(StringTable.GetString2(-231437025), window.Master.ID);
		}
		GetList().WriteAttribute(StringTable.GetString2(-231375664), DiagramValueConverter.FormatContainerType(window.ContainerType));
		GetList().WriteAttribute(StringTable.GetString2(-231414201), window.Container);
		GetList().WriteAttribute(StringTable.GetString2(-231364745), window.Sheet);
		GetList().WriteAttribute(StringTable.GetString2(-231419079), window.ReadOnly);
		GetList().WriteAttribute(StringTable.GetString2(-231375684), window.ParentWindow, -1);
		if (window.Page != null)
		{
			GetList().WriteAttribute(StringTable.GetString2(-231434739), window.Page.ID);
		}
		GetList().WriteAttribute(StringTable.GetString2(-231388752), window.ViewScale, 0.0);
		GetList().WriteAttribute(StringTable.GetString2(-231388800), window.ViewCenterX, 0.0);
		GetList().WriteAttribute(StringTable.GetString2(-231388782), window.ViewCenterY, 0.0);
	}

	public void ReadStencilGroup()
	{
		window.StencilGroup = GetSheet().ReadString();
	}

	public void ReadStencilGroupPos()
	{
		window.StencilGroupPos = GetSheet().ReadInt();
	}

	public void ReadShowRulers()
	{
		window.ShowRulers = GetSheet().ReadBool();
	}

	public void ReadShowGrid()
	{
		window.ShowGrid = GetSheet().ReadBool();
	}

	public void ReadShowPageBreaks()
	{
		window.ShowPageBreaks = GetSheet().ReadBool();
	}

	public void ReadShowGuides()
	{
		window.ShowGuides = GetSheet().ReadBool();
	}

	public void ReadShowConnectionPoints()
	{
		window.ShowConnectionPoints = GetSheet().ReadBool();
	}

	/// <summary>
	/// The int is cast straight to the enum with no range check, as are the snap settings and
	/// extensions below.
	/// </summary>
	public void ReadGlueSettings()
	{
		window.GlueSettings = (GlueSettingsValue)GetSheet().ReadInt();
	}

	public void ReadSnapSettings()
	{
		window.SnapSettings = (SnapSettingsValue)GetSheet().ReadInt();
	}

	public void ReadSnapExtensions()
	{
		window.SnapExtensions = (SnapExtensionsValue)GetSheet().ReadInt();
	}

	public void SkipSnapAngles()
	{
	}

	/// <summary>
	/// Each angle element adds one value, so the angles gather in the window's SnapAngles list next
	/// to any already there.
	/// </summary>
	public void ReadSnapAngle()
	{
		double angle = GetSheet().ReadDouble();
		window.SnapAngles.Add(angle);
	}

	public void ReadDynamicGridEnabled()
	{
		window.DynamicGridEnabled = GetSheet().ReadBool();
	}

	public void ReadTabSplitterPos()
	{
		window.TabSplitterPos = GetSheet().ReadDouble();
	}

	/// <summary>
	/// Each Write method passes the window value along with a second value: a table string here, 0
	/// for ints, BOOL.False for flags and 0.0 for doubles.
	/// </summary>
	public void WriteStencilGroup(string name)
	{
		GetList().WriteElement(name, window.StencilGroup, StringTable.GetString2(-231417702));
	}

	public void WriteStencilGroupPos(string name)
	{
		GetList().WriteElement(name, window.StencilGroupPos, 0);
	}

	public void WriteShowRulers(string name)
	{
		GetList().WriteElement(name, window.ShowRulers, BOOL.False);
	}

	public void WriteShowGrid(string name)
	{
		GetList().WriteElement(name, window.ShowGrid, BOOL.False);
	}

	public void WriteShowPageBreaks(string name)
	{
		GetList().WriteElement(name, window.ShowPageBreaks, BOOL.False);
	}

	public void WriteShowGuides(string name)
	{
		GetList().WriteElement(name, window.ShowGuides, BOOL.False);
	}

	public void WriteShowConnectionPoints(string name)
	{
		GetList().WriteElement(name, window.ShowConnectionPoints, BOOL.False);
	}

	public void WriteGlueSettings(string name)
	{
		GetList().WriteElement(name, (int)window.GlueSettings, 0);
	}

	public void WriteSnapSettings(string name)
	{
		GetList().WriteElement(name, (int)window.SnapSettings, 0);
	}

	public void WriteSnapExtensions(string name)
	{
		GetList().WriteElement(name, (int)window.SnapExtensions, 0);
	}

	public void WriteSnapAngles(string name)
	{
		// The wrapper element is written only when SnapAngles is not at its default, and it holds
		// one child per angle.
		if (!window.SnapAngles.IsDefault)
		{
			GetList().WriteStartElement(name);
			WriteSnapAngle(StringTable.GetString2(-231424391));
			GetList().WriteEndElement();
		}
	}

	public void WriteSnapAngle(string name)
	{
		double value;
		// Every angle is written as its own element under the same name.
		foreach (double angle in window.SnapAngles)
		{
			value = angle;
			GetList().WriteElement(name, value);
		}
	}

	public void WriteDynamicGridEnabled(string name)
	{
		GetList().WriteElement(name, window.DynamicGridEnabled, BOOL.False);
	}

	public void WriteTabSplitterPos(string name)
	{
		GetList().WriteElement(name, window.TabSplitterPos, 0.0);
	}
}
