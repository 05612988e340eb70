/// <summary>
/// Assembles a page-based package archive, and holds a set of independent helper types used
/// alongside it: a chart series node with per-chart-type defaults, ASN.1 sequence wrappers, a
/// bearer-token web transport, a binary record builder, a disposable holder, an immutable set of
/// protection settings, a pivot-cache record writer and an element of a binary field of degree 571.
/// The package writer has a fixed call order: the constructor writes the root part, then each page
/// runs StartPage, any AddResource calls, and EndPage, and Save writes the summary parts and closes
/// the archive. The token transport keeps its token and refresh times in static fields behind one
/// lock, so every instance shares the same token.
/// </summary>
internal sealed class PackageWriter
{
	/// <summary>
	/// Zero-based number of the next page; passed to the builder and renderer by StartPage and
	/// advanced only by EndPage.
	/// </summary>
	private int pageIndex;

	private readonly ColorNameResolver colorResolver;

	private readonly ArchiveSource archive;

	private readonly PackageBuilder package;

	private ContentWriter pageWriter;

	private PageRenderer renderer;

	/// <summary>
	/// Resource names gathered for the current page only; created on the first AddResource and
	/// emptied by EndPage once they have been written.
	/// </summary>
	private System.Collections.ArrayList pendingResources;

	/// <summary>
	/// Texts already added anywhere in the document; because it is never cleared, a text added on
	/// one page is neither registered nor drawn again on a later page.
	/// </summary>
	private readonly System.Collections.ArrayList addedResources = new System.Collections.ArrayList();

	private System.Drawing.SizeF pageSize;

	/// <summary>
	/// Writes the root part straight away, so it is in the archive's part list before any page part
	/// the builder adds.
	/// </summary>
	public PackageWriter(System.IO.Stream stream, ColorNameResolver resolver, HolderContainer settings)
	{
		colorResolver = resolver;
		archive = new ArchiveSource(stream);
		package = new PackageBuilder(archive, settings);
		WriteRootPart();
	}

	/// <summary>
	/// Finish runs first so the builder's extensions, text entries and filtered texts are complete
	/// before the three summary parts read them; the archive is closed last, after every part has
	/// been added.
	/// </summary>
	public void Save()
	{
		package.Finish();
		WriteTypeMap();
		WriteTextTable();
		WriteEntryTable();
		archive.Close();
	}

	/// <summary>
	/// Opens the builder's page for the current index and points a new content writer and renderer
	/// at that page's part buffer; AddResource and EndPage use these, so StartPage must come before
	/// them.
	/// </summary>
	public void StartPage(float width, float height)
	{
		package.BeginPage(pageIndex, width, height);
		PackagePart2 part = package.GetCurrentPart();
		pageWriter = new ContentWriter(part.GetBuffer(), false);
		renderer = new PageRenderer(package, pageWriter, colorResolver);
		renderer.BeginPage(pageIndex, width, height);
	}

	/// <summary>
	/// The resource list is written into the page content before the renderer and builder close the
	/// page; when no resource was added, no wrapper element is written.
	/// </summary>
	public void EndPage()
	{
		if (pendingResources != null && pendingResources.Count > 0)
		{
			pageWriter.StartElement(StringTable.Get(-301248570));
			foreach (string resource in pendingResources)
			{
				pageWriter.StartElement(StringTable.Get(-301248714));
				pageWriter.WriteAttribute(StringTable.Get(-301357869), resource);
				pageWriter.EndElement();
			}
			// Cleared here so the names are not repeated on the next page.
			pendingResources.Clear();
			pageWriter.EndElement();
		}
		renderer.EndPage();
		package.EndPage();
		// Moves on only after the page is closed, so the next StartPage gets the next index.
		pageIndex++;
	}

	/// <summary>
	/// Registers a text with the builder, draws it and queues the returned name for this page's
	/// resource list, but only the first time a given text is seen; repeat calls with the same text
	/// do nothing at all.
	/// </summary>
	public void AddResource(TextAtPoint text)
	{
		// Membership is tested on the text itself, not on the name the builder returns.
		if (!addedResources.Contains(text.GetText()))
		{
			string value = package.AddResource(text.GetText());
			renderer.DrawText(text);
			if (pendingResources == null)
			{
				pendingResources = new System.Collections.ArrayList();
			}
			pendingResources.Add(value);
			addedResources.Add(text.GetText());
		}
	}

	/// <summary>
	/// Builds the root part in memory (header, three attributes, a properties block and one fixed
	/// element), then adds it to the archive's part list.
	/// </summary>
	private void WriteRootPart()
	{
		PackagePart2 part = new PackagePart2(StringTable.Get(-301248729), StringTable.Get(-301248752));
		ContentWriter writer = new ContentWriter(part.GetBuffer(), false);
		writer.WriteHeader(StringTable.Get(-301248646));
		writer.WriteAttribute(StringTable.Get(-301248652), StringTable.Get(-301248668));
		writer.WriteAttribute(StringTable.Get(-301253215), StringTable.Get(-301424760));
		writer.WriteAttribute(StringTable.Get(-301249350), StringTable.Get(-301249356));
		writer.StartElement(StringTable.Get(-301249374));
		WriteDocumentProperties(writer);
		writer.WriteElement(StringTable.Get(-301249392), StringTable.Get(-301249402));
		writer.EndElement();
		writer.Close();
		archive.GetPartList().AddPart(part);
	}

	/// <summary>
	/// The summary element carries the builder's root value; then one child element per registered
	/// extension is written, each with the builder's item value and the extension string as
	/// attributes.
	/// </summary>
	private void WriteTypeMap()
	{
		PackagePart2 part = new PackagePart2(StringTable.Get(-301249299), StringTable.Get(-301249333));
		ContentWriter writer = new ContentWriter(part.GetBuffer(), false);
		writer.WriteHeader(StringTable.Get(-301249487));
		writer.WriteAttribute(StringTable.Get(-301248652), StringTable.Get(-301248668));
		writer.StartElement(StringTable.Get(-301249498));
		writer.WriteElement(StringTable.Get(-301249527), NumberFormatter.Format(package.GetRootValue()));
		writer.StartElement(StringTable.Get(-301249411));
		writer.StartElement(StringTable.Get(-301249438));
		writer.WriteText(StringTable.Get(-301249452));
		writer.EndElement();
		writer.EndElement();
		writer.WriteElement(StringTable.Get(-301249094), StringTable.Get(-301249106));
		writer.WriteElement(StringTable.Get(-301249134), StringTable.Get(-301249148));
		writer.EndElement();
		writer.StartElement(StringTable.Get(-301249042));
		// The extension list is fetched again on every pass, so the count is read afresh each time
		// round the loop.
		for (int i = 0; i < package.GetExtensions().Count; i++)
		{
			string value = package.GetExtensions()[i];
			writer.StartElement(StringTable.Get(-301249058));
			writer.WriteAttribute(StringTable.Get(-301405704), NumberFormatter.Format(package.GetItemValue()));
			writer.WriteAttribute(StringTable.Get(-301249073), value);
			writer.EndElement();
		}
		writer.EndElement();
		writer.Close();
		archive.GetPartList().AddPart(part);
	}

	/// <summary>
	/// Writes one element per text entry with its index, value and space; with no entries only the
	/// header and its two attributes are written.
	/// </summary>
	private void WriteEntryTable()
	{
		PackagePart2 part = new PackagePart2(StringTable.Get(-301249223), StringTable.Get(-301249244));
		ContentWriter writer = new ContentWriter(part.GetBuffer(), false);
		writer.WriteHeader(StringTable.Get(-301249160));
		writer.WriteAttribute(StringTable.Get(-301248652), StringTable.Get(-301248668));
		writer.WriteAttribute(StringTable.Get(-301249073), StringTable.Get(-301249174));
		if (package.GetTextEntries().Count > 0)
		{
			writer.StartElement(StringTable.Get(-301249184));
			// Entries are written in the enumeration order of the entry collection's keys, not
			// sorted by index.
			foreach (object key in package.GetTextEntries().Keys)
			{
				TextEntry entry = (TextEntry)package.GetTextEntries()[key];
				writer.StartElement(StringTable.Get(-301249206));
				writer.WriteAttribute(StringTable.Get(-301405704), NumberFormatter.Format(entry.GetIndex()));
				writer.WriteAttribute(StringTable.Get(-301381960), entry.GetValue());
				writer.WriteElement(StringTable.Get(-301251907), entry.GetSpace());
				writer.EndElement();
			}
			writer.EndElement();
		}
		writer.Close();
		archive.GetPartList().AddPart(part);
	}

	/// <summary>
	/// Same layout as the entry table, built from the filtered texts and using the same second
	/// part-constructor argument.
	/// </summary>
	private void WriteTextTable()
	{
		PackagePart2 part = new PackagePart2(StringTable.Get(-301251923), StringTable.Get(-301249244));
		ContentWriter writer = new ContentWriter(part.GetBuffer(), false);
		writer.WriteHeader(StringTable.Get(-301249160));
		writer.WriteAttribute(StringTable.Get(-301248652), StringTable.Get(-301248668));
		writer.WriteAttribute(StringTable.Get(-301249073), StringTable.Get(-301249174));
		if (package.GetFilteredTexts().Count > 0)
		{
			writer.StartElement(StringTable.Get(-301251958));
			foreach (object key in package.GetFilteredTexts().Keys)
			{
				FilteredText filteredText = (FilteredText)package.GetFilteredTexts()[key];
				writer.StartElement(StringTable.Get(-301251846));
				writer.WriteAttribute(StringTable.Get(-301405704), NumberFormatter.Format(filteredText.GetOrder()));
				writer.WriteAttribute(StringTable.Get(-301251861), filteredText.GetSourceText());
				writer.WriteElement(StringTable.Get(-301251868), filteredText.GetPrefix());
				writer.EndElement();
			}
			writer.EndElement();
		}
		writer.Close();
		archive.GetPartList().AddPart(part);
	}

	/// <summary>
	/// Title, subject, author, keywords and last-modified-by are written only when they have text,
	/// while the created and modified times are always written with the same format string.
	/// </summary>
	private void WriteDocumentProperties(ContentWriter writer)
	{
		PageSettings settings = package.GetSettingsHolder().GetHolder();
		writer.StartElement(StringTable.Get(-301251895));
		if (BinaryHelpers.HasText(settings.GetTitle()))
		{
			writer.WriteElement(StringTable.Get(-301252033), settings.GetTitle());
		}
		if (BinaryHelpers.HasText(settings.GetSubject()))
		{
			writer.WriteElement(StringTable.Get(-301252050), settings.GetSubject());
		}
		if (BinaryHelpers.HasText(settings.GetAuthor()))
		{
			writer.WriteElement(StringTable.Get(-301252066), settings.GetAuthor());
		}
		if (BinaryHelpers.HasText(settings.GetKeywords()))
		{
			writer.StartElement(StringTable.Get(-301252084));
			// Split with a char array keeps empty pieces, so "a, b" gives "a", "" and "b" and an
			// empty keyword element is written for the middle piece.
			char[] separator = new char[3] { ' ', ',', ';' };
			string[] keywords = settings.GetKeywords().Split(separator);
			foreach (string key in keywords)
			{
				writer.WriteElement(StringTable.Get(-301251983), key);
			}
			writer.EndElement();
		}
		if (BinaryHelpers.HasText(settings.GetLastModifiedBy()))
		{
			writer.WriteElement(StringTable.Get(-301251993), settings.GetLastModifiedBy());
		}
		writer.WriteElement(StringTable.Get(-301252011), settings.GetCreated().ToString(StringTable.Get(-301427971)));
		writer.WriteElement(StringTable.Get(-301251650), settings.GetModified().ToString(StringTable.Get(-301427971)));
		writer.EndElement();
	}

	public PageRenderer GetRenderer()
	{
		return renderer;
	}
}
/// <summary>
/// A chart series whose constructor creates every sub-object (labels, fills, markers, point data,
/// axes) and then applies per-chart-type defaults; most accessors cast the base-class fields to the
/// concrete types created here.
/// </summary>
internal sealed class ChartSeriesNode : DataPoint
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal System.Collections.ArrayList ExtraItems;

	/// <summary>
	/// The base constructor runs first, so GetChartType is already available when ApplyDefaults is
	/// called at the end.
	/// </summary>
	internal ChartSeriesNode(ChartTitle chart, FormatConditionList formatting, ChartType2 chartType)
		: base(chart, formatting, chartType)
	{
		base.dataPoints = new DataLabel3(chart, this, ElementKind2.DataLabel);
		base.primaryFill = new FillFormat3(chart, BrushKind.SeriesArea);
		base.secondaryFill = new FillFormat3(chart, BrushKind.SeriesArea);
		base.labelBrush = new BrushFactory3(chart, this, ElementKind2.Series);
		base.markerDrawer = new MarkerDrawer(chart, this);
		base.shadowFill = new FillFormat3(chart, BrushKind.Shadow);
		base.pointData = new PointDataSet(chart, this);
		base.pointList = new DataPointCollection(chart, this);
		base.upBarsFill = new FillFormat3(chart, BrushKind.UpBars);
		base.downBarsFill = new FillFormat3(chart, BrushKind.DownBars);
		base.dropLinesFill = new FillFormat3(chart, BrushKind.DropLines);
		base.categoryAxis = new ChartLabelElement(chart, this, ElementKind2.CategoryAxis, BrushKind.CategoryAxisLine);
		base.valueAxis = new ChartLabelElement(chart, this, ElementKind2.ValueAxis, BrushKind.ValueAxisLine);
		((ChartLabelElement)base.valueAxis).GetRenderer().SetColor(System.Drawing.Color.Black);
		// Must come after the sub-objects above exist, because the defaults write into
		// primaryFill, secondaryFill and the marker drawer.
		ApplyDefaults();
	}

	/// <summary>
	/// First sets defaults chosen by exact chart type, then widens the line of every line, radar
	/// and connected-scatter type by a range test; a type such as Line gets both its case and the
	/// range settings.
	/// </summary>
	private void ApplyDefaults()
	{
		switch (GetChartType())
		{
		case ChartType2.BarStacked:
		case ChartType2.Bar100PercentStacked:
		case ChartType2.Bar3DStacked:
		case ChartType2.Bar3D100PercentStacked:
		case ChartType2.ColumnStacked:
		case ChartType2.Column100PercentStacked:
		case ChartType2.Column3DStacked:
		case ChartType2.Column3D100PercentStacked:
			SetDefaultPercent(100);
			break;
		case ChartType2.Scatter:
			primaryFill.SetLayoutOption(ChartLayoutOption.None);
			break;
		case ChartType2.ScatterConnectedByCurvesWithDataMarker:
			SetSmoothing(true);
			break;
		case ChartType2.PiePie:
		case ChartType2.PieBar:
			// The trend-line object is created here only for PiePie and PieBar, bound to this
			// series' point list, which GetChart later returns.
			trendLine = new ChartElement3((ChartTitle)chartGroup);
			((ChartElement3)trendLine).SetSource((DataPointCollection)pointList);
			SetTrendlineEnabled(true);
			break;
		case ChartType2.Line:
		case ChartType2.LineStacked:
		case ChartType2.Line100PercentStacked:
		case ChartType2.Radar:
		case ChartType2.ScatterConnectedByLinesWithoutDataMarker:
			GetErrorBars().SetShape(MarkerShape.None);
			break;
		case ChartType2.ScatterConnectedByCurvesWithoutDataMarker:
			GetErrorBars().SetShape(MarkerShape.None);
			SetSmoothing(true);
			break;
		case ChartType2.Treemap:
		case ChartType2.Sunburst:
			primaryFill.SetColor(System.Drawing.Color.White);
			primaryFill.GetBorderStyle().SetCap(LineCapCode.Round);
			primaryFill.GetBorderStyle().SetJoin(LineJoinCode.Round);
			secondaryFill.GetBorder().SetWidth(3.0);
			secondaryFill.GetBorderStyle().SetCap(LineCapCode.Round);
			secondaryFill.GetBorderStyle().SetJoin(LineJoinCode.Round);
			break;
		}
		ChartType2 chartType = GetChartType();
		// The range tests rely on the numeric order of the chart-type enum values, so reordering
		// that enum changes which types get the 3.0 width and round caps and joins.
		if ((chartType >= ChartType2.Line && chartType <= ChartType2.Line100PercentStackedWithDataMarkers) || (chartType >= ChartType2.Radar && chartType <= ChartType2.RadarWithDataMarkers) || (chartType >= ChartType2.ScatterConnectedByCurvesWithDataMarker && chartType <= ChartType2.ScatterConnectedByLinesWithoutDataMarker))
		{
			primaryFill.GetBorder().SetWidth(3.0);
			primaryFill.GetBorderStyle().SetCap(LineCapCode.Round);
			primaryFill.GetBorderStyle().SetJoin(LineJoinCode.Round);
		}
	}

	internal ChartElement3 GetChart()
	{
		return (ChartElement3)trendLine;
	}

	internal ChartTitle GetHost()
	{
		return (ChartTitle)chartGroup;
	}

	internal void SetHost(ChartTitle host)
	{
		chartGroup = host;
	}

	/// <summary>
	/// Created lazily on first use and cached in the base field, so later calls return the same
	/// object.
	/// </summary>
	internal DataLabel GetFillFormat()
	{
		if (fillFormat == null)
		{
			fillFormat = new DataLabel(chartGroup, this);
		}
		return (DataLabel)fillFormat;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ChartFormat GetFillFormatCore()
	{
		if (fillFormat == null)
		{
			fillFormat = new DataLabel(chartGroup, this);
		}
		return fillFormat;
	}

	/// <summary>
	/// Created lazily like the fill format, but every call also sets automatic off, so merely
	/// reading the line format switches it to manual.
	/// </summary>
	internal DataLabel GetLineFormat()
	{
		if (lineFormat == null)
		{
			lineFormat = new DataLabel(chartGroup, this);
		}
		lineFormat.SetAutomatic(false);
		return (DataLabel)lineFormat;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ChartFormat GetLineFormatCore()
	{
		if (lineFormat == null)
		{
			lineFormat = new DataLabel(chartGroup, this);
		}
		lineFormat.SetAutomatic(false);
		return lineFormat;
	}

	internal BrushFactory3 GetDataLabels()
	{
		return (BrushFactory3)labelBrush;
	}

	internal void SetDataLabels(BrushFactory3 labels)
	{
		labelBrush = labels;
	}

	internal MarkerDrawer GetErrorBars()
	{
		return (MarkerDrawer)markerDrawer;
	}

	internal override string GetTitleText()
	{
		return GetSeriesName();
	}

	internal DataPointCollection GetSeriesCollection()
	{
		return (DataPointCollection)pointList;
	}

	internal PointDataSet GetDataPoints()
	{
		return (PointDataSet)pointData;
	}

	internal ChartLabelElement GetCategoryAxis()
	{
		return (ChartLabelElement)categoryAxis;
	}

	internal ChartLabelElement GetValueAxis()
	{
		return (ChartLabelElement)valueAxis;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetRotation()
	{
		return rotation;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetRotation(int value)
	{
		// Values above 90 are clamped and lower ones kept: 120 becomes 90, while -30 stays -30.
		rotation = ((value <= 90) ? value : 90);
	}

	internal FormatConditionList GetDisplayOptions()
	{
		return (FormatConditionList)owner;
	}

	internal void SetFormatting(FormatConditionList formatting)
	{
		owner = formatting;
	}

	/// <summary>
	/// True only for the listed 100-percent-stacked types; Line100PercentStacked, for example, is
	/// not in the list and returns false.
	/// </summary>
	internal bool IsLinearChartType()
	{
		switch (GetChartType())
		{
		case ChartType2.Area100PercentStacked:
		case ChartType2.Bar100PercentStacked:
		case ChartType2.Bar3D100PercentStacked:
		case ChartType2.Column100PercentStacked:
		case ChartType2.Column3D100PercentStacked:
		case ChartType2.Cone100PercentStacked:
		case ChartType2.Cone100PercentStackedBar:
		case ChartType2.Cylinder100PercentStacked:
		case ChartType2.Cylinder100PercentStackedBar:
		case ChartType2.Pyramid100PercentStacked:
		case ChartType2.PyramidBar100PercentStacked:
			return true;
		default:
			return false;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override int GetDefaultSeriesCount()
	{
		switch (GetChartType())
		{
		case ChartType2.Doughnut:
		case ChartType2.DoughnutExploded:
		case ChartType2.Pie:
		case ChartType2.Pie3D:
		case ChartType2.PiePie:
		case ChartType2.PieExploded:
		case ChartType2.Pie3DExploded:
		case ChartType2.PieBar:
			return 2;
		case ChartType2.Area:
		case ChartType2.AreaStacked:
		case ChartType2.Area100PercentStacked:
		case ChartType2.Area3D:
		case ChartType2.Area3DStacked:
		case ChartType2.Area3D100PercentStacked:
			return 3;
		case ChartType2.RadarFilled:
			return 4;
		case ChartType2.Bar:
		case ChartType2.BarStacked:
		case ChartType2.Bar100PercentStacked:
		case ChartType2.Bar3DClustered:
		case ChartType2.Bar3DStacked:
		case ChartType2.Bar3D100PercentStacked:
		case ChartType2.Column:
		case ChartType2.ColumnStacked:
		case ChartType2.Column100PercentStacked:
		case ChartType2.Column3DClustered:
		case ChartType2.Column3D:
		case ChartType2.Column3DStacked:
		case ChartType2.Column3D100PercentStacked:
			return 6;
		case ChartType2.Line:
		case ChartType2.LineStacked:
		case ChartType2.Line100PercentStacked:
		case ChartType2.LineWithDataMarkers:
		case ChartType2.LineStackedWithDataMarkers:
		case ChartType2.Line100PercentStackedWithDataMarkers:
		case ChartType2.Line3D:
			return 7;
		case ChartType2.Scatter:
		case ChartType2.ScatterConnectedByCurvesWithDataMarker:
		case ChartType2.ScatterConnectedByCurvesWithoutDataMarker:
		case ChartType2.ScatterConnectedByLinesWithDataMarker:
		case ChartType2.ScatterConnectedByLinesWithoutDataMarker:
			return 8;
		case ChartType2.Radar:
		case ChartType2.RadarWithDataMarkers:
			return 9;
		case ChartType2.Bubble:
		case ChartType2.Bubble3D:
			return 10;
		case ChartType2.Cone:
		case ChartType2.ConeStacked:
		case ChartType2.Cone100PercentStacked:
		case ChartType2.ConeClusteredBar:
		case ChartType2.ConeStackedBar:
		case ChartType2.Cone100PercentStackedBar:
		case ChartType2.ConeColumn3D:
		case ChartType2.Cylinder:
		case ChartType2.CylinderStacked:
		case ChartType2.Cylinder100PercentStacked:
		case ChartType2.CylinderClusteredBar:
		case ChartType2.CylinderStackedBar:
		case ChartType2.Cylinder100PercentStackedBar:
		case ChartType2.CylinderColumn3D:
		case ChartType2.Pyramid:
		case ChartType2.PyramidStacked:
		case ChartType2.Pyramid100PercentStacked:
		case ChartType2.PyramidBar:
		case ChartType2.PyramidBarStacked:
		case ChartType2.PyramidBar100PercentStacked:
		case ChartType2.PyramidColumn3D:
		case ChartType2.StockHighLowClose:
		case ChartType2.StockOpenHighLowClose:
		case ChartType2.StockVolumeHighLowClose:
		case ChartType2.StockVolumeOpenHighLowClose:
		case ChartType2.Surface3D:
		case ChartType2.SurfaceWireframe3D:
		case ChartType2.SurfaceContour:
		case ChartType2.SurfaceContourWireframe:
			return 11;
		default:
			return 100;
		}
	}

	/// <summary>
	/// Stops at the first series in the collection whose fill format reports visible; an empty
	/// collection gives false.
	/// </summary>
	internal bool HasSeriesWithMarkers()
	{
		for (int i = 0; i < GetSeriesCollection().Count; i++)
		{
			if (GetSeriesCollection().GetItem(i).GetFillFormat().IsVisible())
			{
				return true;
			}
		}
		return false;
	}
}
/// <summary>
/// Pairs a required first component with optional second parameters and encodes them as a two-slot
/// DER sequence.
/// </summary>
internal sealed class PairSequence2 : WritableContent
{
	private readonly KeyComponent first;

	private readonly KeyParameters second;

	public PairSequence2(KeyComponent firstItem)
		: this(firstItem, null)
	{
	}

	/// <summary>
	/// A null first item throws at once, so every instance has a non-null first component; the
	/// second may be null.
	/// </summary>
	public PairSequence2(KeyComponent firstItem, KeyParameters secondItem)
	{
		first = firstItem ?? throw new System.ArgumentNullException(StringTable.Get(-301957872));
		second = secondItem;
	}

	/// <summary>
	/// Null maps to null and an existing instance is returned unchanged; anything else is read as a
	/// collection and its result passed as the first item only.
	/// </summary>
	public static PairSequence2 FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is PairSequence2 result)
		{
			return result;
		}
		return new PairSequence2(Asn1Collection.FromObject(value));
	}

	public static PairSequence2 FromTagged(CellRangeExpression expression, bool explicitly)
	{
		return new PairSequence2(Asn1Collection.FromStream(expression, explicitly));
	}

	public static PairSequence2 FromTaggedOptional(CellRangeExpression expression, bool explicitly)
	{
		return new PairSequence2(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public KeyComponent GetFirst()
	{
		return first;
	}

	public KeyParameters GetSecond()
	{
		return second;
	}

	/// <summary>
	/// The second value goes through AddOptional because it may be null, while the first is always
	/// added.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(2);
		vector.Add(first);
		vector.AddOptional(second);
		return new DerSequence(vector);
	}
}
internal sealed partial class TokenAuthenticator : IWebTransport
{
	private sealed class TokenHolder
	{
		private string accessToken;

		public string AccessToken
		{
			get
			{
				return accessToken;
			}
			set
			{
				accessToken = value;
			}
		}
	}

	/// <summary>
	/// Carries a response handler into every request made by this transport.
	/// </summary>
	private readonly RestClient restClient;

	/// <summary>
	/// Static, like the time fields below, so all instances share one token and refresh state
	/// guarded by syncRoot.
	/// </summary>
	private static string accessToken;

	private static System.DateTime tokenExpiresAt;

	/// <summary>
	/// Time after which the token should be refreshed even though it has not yet expired.
	/// </summary>
	private static System.DateTime refreshAt;

	private readonly TokenValidator tokenValidator;

	/// <summary>
	/// Start of the next allowed refresh attempt after a failure; MinValue means no waiting is
	/// imposed.
	/// </summary>
	private static System.DateTime retryNotBefore = System.DateTime.MinValue;

	private static readonly object syncRoot = new object();

	public TokenAuthenticator()
	{
		System.Collections.Generic.List<IWebTransport> list = new System.Collections.Generic.List<IWebTransport>();
		list.Add(new RestResponseHandler());
		restClient = new RestClient(list);
		System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
		dictionary[StringTable.Get(-301237466)] = StringTable.Get(-301637622);
		tokenValidator = new TokenValidator(StringTable.Get(-301934191), StringTable.Get(-301635860), dictionary);
	}

	/// <summary>
	/// Returns the URL unchanged; its only effect is to make sure a token is present before the
	/// request is built.
	/// </summary>
	public string Fetch(string url)
	{
		EnsureToken();
		return url;
	}

	/// <summary>
	/// Attaches the shared token with a fixed prefix as a request header and takes the timeout from
	/// the current transport configuration.
	/// </summary>
	public void Send(System.Net.WebRequest request, System.IO.Stream body)
	{
		EnsureToken();
		// Reads the static token after EnsureToken, so the value sent is whatever the last refresh
		// stored.
		request.Headers.Add(StringTable.Get(-301635886), StringTable.Get(-301635898) + accessToken);
		request.Timeout = TransportConfig.GetCurrent().GetTimeout();
	}

	/// <summary>
	/// On a 401 the token is refreshed for the next request and the current one fails with
	/// RenderException; other status codes pass through untouched.
	/// </summary>
	public void Receive(System.Net.HttpWebResponse response, System.IO.Stream body)
	{
		if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
		{
			RefreshToken();
			throw new RenderException();
		}
	}

	/// <summary>
	/// Copies the shared token state under the lock, then decides outside it; a token that is
	/// present, before its expiry and accepted by the validator is reused, and refreshing happens
	/// only when the refresh time has passed or the token is not usable.
	/// </summary>
	private void EnsureToken()
	{
		System.DateTime utcNow = System.DateTime.UtcNow;
		object lockObject = syncRoot;
		bool lockTaken = false;
		string token;
		System.DateTime expiresAt;
		System.DateTime refreshAfter;
		System.DateTime retryAfter;
		try
		{
			System.Threading.Monitor.Enter(lockObject, ref lockTaken);
			token = accessToken;
			expiresAt = tokenExpiresAt;
			refreshAfter = refreshAt;
			retryAfter = retryNotBefore;
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(lockObject);
			}
		}
		// Past the refresh time but still before expiry: the refresh is tried under the lock, and
		// the time is checked again there so a refresh done meanwhile by another thread is not
		// repeated.
		if (!string.IsNullOrEmpty(token) && utcNow < expiresAt && IsTokenUsable(token))
		{
			if (utcNow < refreshAfter)
			{
				return;
			}
			try
			{
				lockObject = syncRoot;
				lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(lockObject, ref lockTaken);
					if (System.DateTime.UtcNow >= refreshAt)
					{
						RefreshToken();
						retryNotBefore = System.DateTime.MinValue;
					}
				}
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(lockObject);
					}
				}
			}
			catch
			{
				lockObject = syncRoot;
				lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(lockObject, ref lockTaken);
					// A failed refresh blocks further attempts for two minutes from now.
					retryNotBefore = System.DateTime.UtcNow.AddMinutes(2.0);
				}
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(lockObject);
					}
				}
				// The failure is rethrown only when the time taken at entry was at or past the
				// expiry copied under the lock; otherwise the call returns and the current token
				// is used.
				if (utcNow >= expiresAt)
				{
					throw;
				}
			}
		}
		else
		{
			if (utcNow < retryAfter && !string.IsNullOrEmpty(token) && IsTokenUsable(token) && utcNow < expiresAt)
			{
				return;
			}
			// No usable token: the shared fields are checked again under the lock so a token
			// stored by another thread is reused; if still none, the refresh runs and any failure
			// propagates to the caller.
			lockObject = syncRoot;
			lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(lockObject, ref lockTaken);
				utcNow = System.DateTime.UtcNow;
				if (!string.IsNullOrEmpty(accessToken) && utcNow < tokenExpiresAt && IsTokenUsable(accessToken))
				{
					return;
				}
				RefreshToken();
				retryNotBefore = System.DateTime.MinValue;
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(lockObject);
				}
			}
		}
	}

	/// <summary>
	/// Asks the validator with a five-minute time span; any exception from validation counts as not
	/// usable instead of propagating.
	/// </summary>
	private bool IsTokenUsable(string token)
	{
		try
		{
			return tokenValidator.IsValid(token, System.TimeSpan.FromMinutes(5.0));
		}
		catch
		{
			return false;
		}
	}
}
/// <summary>
/// Plain data holder with three public fields and no logic.
/// </summary>
internal sealed class LayoutOptions
{
	internal FillKind Section;

	internal double Scale;

	internal CellColor2 Color;
}
/// <summary>
/// Builds a 12-byte record of type 297 from four integers; values must have at least four elements.
/// </summary>
internal sealed class RangeRecord : RecordBase
{
	internal RangeRecord(int[] values)
	{
		recordType = 297;
		data = new byte[12];
		System.Array.Copy(System.BitConverter.GetBytes(values[0]), 0, data, 0, 2);
		data[2] = (byte)values[1];
		// The second field stores the difference, not values[2] itself: for {10, 3, 25, 6} bytes 4
		// to 7 hold 15 and byte 8 holds 3, with bytes 0 to 1 taken from the first two bytes of
		// BitConverter's output for 10.
		System.Array.Copy(System.BitConverter.GetBytes(values[2] - values[0]), 0, data, 4, 4);
		// Byte 3 and bytes 9 to 11 are left at zero.
		data[8] = (byte)(values[3] >> 1);
	}
}
/// <summary>
/// Adapts an algorithm object to the byte-reader interface by passing each call through to it.
/// </summary>
internal sealed class ByteSourceAdapter : IByteReader
{
	private readonly AlgorithmSpec transform;

	public ByteSourceAdapter(AlgorithmSpec algorithm)
	{
		transform = algorithm;
	}

	public byte[] Read()
	{
		return CipherFactory3.ReadTransformOutput(transform);
	}

	public int ReadInto(byte[] buffer, int offset)
	{
		return transform.DoFinal(buffer, offset);
	}

	public int Available()
	{
		return transform.Length();
	}
}
/// <summary>
/// Disposal pattern: Dispose and the finalizer both route through Dispose4, which runs its body at
/// most once.
/// </summary>
internal abstract class ManagedResource : System.IDisposable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected LineFormatBase resource;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected LineStyle header;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool disposed;

	internal LineStyle GetHeader()
	{
		return header;
	}

	public LineFormatBase GetResource()
	{
		return resource;
	}

	/// <summary>
	/// Passes false so the held resource is not touched from the finalizer thread.
	/// </summary>
	~ManagedResource()
	{
		Dispose4(false);
	}

	public void Dispose()
	{
		Dispose4(true);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Only the resource field is disposed, and only on an explicit Dispose; the header is never
	/// disposed here.
	/// </summary>
	protected virtual void Dispose4(bool disposing)
	{
		if (!disposed)
		{
			if (disposing && resource != null)
			{
				resource.Dispose();
			}
			disposed = true;
		}
	}
}
/// <summary>
/// Wraps an existing collection and returns it unchanged from Open.
/// </summary>
internal class SequenceWrapper2 : WritableContent
{
	private Asn1Collection sequence;

	internal SequenceWrapper2(Asn1Collection collection)
	{
		if (collection == null)
		{
			throw new System.ArgumentNullException(StringTable.Get(-301986972));
		}
		sequence = collection;
	}

	/// <summary>
	/// Shares the other wrapper's collection reference instead of making a copy.
	/// </summary>
	internal SequenceWrapper2(SequenceWrapper2 other)
	{
		sequence = other.sequence;
	}

	/// <summary>
	/// The items become a DER sequence; the array is assigned to the base-type array without
	/// copying.
	/// </summary>
	public SequenceWrapper2(params ResultPacket[] items)
	{
		WritableContent[] contents = items;
		sequence = new DerSequence(contents);
	}

	public static SequenceWrapper2 FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is SequenceWrapper2 result)
		{
			return result;
		}
		return new SequenceWrapper2(Asn1Collection.FromObject(value));
	}

	public static SequenceWrapper2 FromTagged(CellRangeExpression expression, bool explicitly)
	{
		return new SequenceWrapper2(Asn1Collection.FromStream(expression, explicitly));
	}

	public static SequenceWrapper2 FromTaggedExplicit(CellRangeExpression expression, bool explicitly)
	{
		return new SequenceWrapper2(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public override BinaryObject Open()
	{
		return sequence;
	}
}
/// <summary>
/// Immutable set of key-derivation and encryption settings, built only by the private constructor,
/// which Clone also uses.
/// </summary>
internal sealed class ProtectionInfo
{
	/// <summary>
	/// Builder with fields only; the index starts at -1.
	/// </summary>
	public sealed class Builder
	{
		private EncryptionOptions algorithm;

		private Decoder parameters;

		private CellFill key;

		private EncryptionOptions hash;

		private byte[] salt;

		private byte[] iv;

		private byte[] extraEntries;

		private bool flagged;

		private int index = -1;
	}

	private readonly int index;

	private readonly EncryptionOptions algorithm;

	private readonly Decoder parameters;

	private readonly CellFill key;

	private readonly EncryptionOptions hash;

	private readonly byte[] salt;

	private readonly byte[] iv;

	private readonly byte[] extraEntries;

	private readonly bool flagged;

	/// <summary>
	/// Salt and IV are copied on the way in, while the extra-entries array and the other objects
	/// are stored as passed.
	/// </summary>
	private ProtectionInfo(int index, EncryptionOptions algorithm, Decoder parameters, CellFill key, EncryptionOptions hash, byte[] salt, byte[] iv, byte[] extraEntries, bool flagged)
	{
		this.index = index;
		this.algorithm = algorithm;
		this.parameters = parameters;
		this.key = key;
		this.hash = hash;
		this.salt = ArrayCopier.CloneArray(salt);
		this.iv = ArrayCopier.CloneArray(iv);
		this.extraEntries = extraEntries;
		this.flagged = flagged;
	}

	public int GetIndex()
	{
		return index;
	}

	public void ReleaseParameters()
	{
		if (parameters != null)
		{
			parameters.Release();
		}
	}

	/// <summary>
	/// The copy gets its own salt and IV arrays through the constructor but shares the parameters
	/// object, so ReleaseParameters on either instance acts on the same object.
	/// </summary>
	public ProtectionInfo Clone()
	{
		return new ProtectionInfo(index, algorithm, parameters, key, hash, salt, iv, extraEntries, flagged);
	}

	public bool IsFlagged()
	{
		return flagged;
	}

	public EncryptionOptions GetAlgorithm()
	{
		return algorithm;
	}

	public Decoder GetParameters()
	{
		return parameters;
	}

	public CellFill GetKey()
	{
		return key;
	}

	public EncryptionOptions GetHash()
	{
		return hash;
	}

	/// <summary>
	/// Returns the stored array itself, so changes by the caller affect this instance.
	/// </summary>
	public byte[] GetSalt()
	{
		return salt;
	}

	/// <summary>
	/// Parses the stored bytes again on every call through a read-only stream; returns null when no
	/// extra entries were given.
	/// </summary>
	public System.Collections.Generic.IDictionary<int, byte[]> GetExtraEntries()
	{
		if (extraEntries == null)
		{
			return null;
		}
		return StreamUtil2.ReadEntries(new System.IO.MemoryStream(extraEntries, writable: false));
	}

	public byte[] GetIv()
	{
		return iv;
	}
}
/// <summary>
/// Writes the records of a pivot cache as XML, one element per record and one child per value.
/// </summary>
internal sealed class PivotCacheWriter : PartWriterBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[FieldFlagAttribute]
	private Aspose.Cells.Pivot.PivotCache pivotCache;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[FieldFlagAttribute]
	private ExportContext7 context;

	internal PivotCacheWriter(ExportContext7 exportContext, Aspose.Cells.Pivot.PivotCache cache)
	{
		context = exportContext;
		pivotCache = cache;
	}

	internal override void WriteContent(XmlStreamWriter writer)
	{
		// When the workbook's save settings skip records, nothing is written, not even the root
		// element.
		if (pivotCache.Definition.Worksheets.GetWorkbook().SaveSettings.SkipRecords())
		{
			return;
		}
		writer.WriteStandalone(true);
		writer.WriteSimpleElement(StringTable.Get(-301117474));
		writer.WriteEscapedAttribute(StringTable.Get(-301380479), context.Namespaces.GetRelationshipsUri());
		writer.WriteQualifiedAttribute(StringTable.Get(-301380479), StringTable.Get(-301432573), null, context.Namespaces.GetMainUri());
		// The count attribute and record elements appear only when records exist; an empty or null
		// list gives a root element with its two namespace attributes only.
		if (pivotCache.Records != null && pivotCache.Records.Count > 0)
		{
			int recordCount = pivotCache.Records.Count;
			writer.WriteEscapedAttribute(StringTable.Get(-301096491), EnumStringConverter.ToText(recordCount));
			for (int i = 0; i < recordCount; i++)
			{
				writer.WriteSimpleElement(StringTable.Get(-301432573));
				Operand2[] values = pivotCache.Records[i];
				int valueCount = values.Length;
				for (int j = 0; j < valueCount; j++)
				{
					Operand2 operand = values[j];
					// A null value and a Missing value produce the same empty element, so both
					// keep their place in the record.
					if (operand == null)
					{
						writer.WriteElement(StringTable.Get(-301457268), null);
						continue;
					}
					switch (operand.GetKind())
					{
					case ValueKind7.Missing:
						writer.WriteElement(StringTable.Get(-301457268), null);
						break;
					case ValueKind7.Number:
						WriteValue(writer, StringTable.Get(-301110655), EnumStringConverter.ToText(operand.GetNumber()));
						break;
					case ValueKind7.String:
						WriteValue(writer, StringTable.Get(-301457276), operand.GetStringValue());
						break;
					case ValueKind7.Boolean:
						WriteValue(writer, StringTable.Get(-301371544), operand.IsEmpty() ? StringTable.Get(-301362082) : StringTable.Get(-301355666));
						break;
					case ValueKind7.Error:
						WriteValue(writer, StringTable.Get(-301208323), EnumStringConverter.ToText(operand.GetErrorCode()));
						break;
					case ValueKind7.Text:
						WriteValue(writer, StringTable.Get(-301416139), operand.GetText());
						break;
					// The serial number is converted to a date string using the workbook's 1904
					// date-system setting, so the same number gives a different date in each
					// system.
					case ValueKind7.DateTime:
					{
						string text = PivotCacheDefinitionWriter.ToDateString(operand.GetNumber(), pivotCache.Definition.Worksheets.GetWorkbook().Settings.Date1904);
						WriteValue(writer, StringTable.Get(-301457252), text);
						break;
					}
					}
				}
				writer.WriteFullEndElement();
			}
		}
		// Closes the root element, adds a newline only when indenting, and flushes so the content
		// reaches the underlying writer.
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
		writer.Flush();
	}

	/// <summary>
	/// Each typed value is a child element whose single attribute holds the text form of the value.
	/// </summary>
	private void WriteValue(XmlStreamWriter writer, string name, string value)
	{
		writer.WriteSimpleElement(name);
		writer.WriteEscapedAttribute(StringTable.Get(-301452720), value);
		writer.WriteFullEndElement();
	}
}
/// <summary>
/// An element of the binary field of degree 571, stored in a nine-limb ulong array; each operation
/// writes into a freshly created array, so existing elements are never modified.
/// </summary>
internal sealed class SecT571FieldElement : ElementValue
{
	protected internal readonly ulong[] Limbs;

	/// <summary>
	/// Accepts only non-negative integers of at most 571 bits; null, negative or longer values
	/// throw ArgumentException.
	/// </summary>
	public SecT571FieldElement(Org.BouncyCastle.Math.BigInteger x)
	{
		if (x == null || x.GetSignValue() < 0 || x.GetBitLength() > 571)
		{
			throw new System.ArgumentException(StringTable.Get(-301853451), StringTable.Get(-301853503));
		}
		Limbs = SecT571Field.FromBigInteger(x);
	}

	/// <summary>
	/// The parameterless constructor starts from a fresh array from NineLimbField.Create.
	/// </summary>
	public SecT571FieldElement()
	{
		Limbs = NineLimbField.Create();
	}

	/// <summary>
	/// Stores the array reference as given, without copying.
	/// </summary>
	protected internal SecT571FieldElement(ulong[] limbs)
	{
		Limbs = limbs;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsZero()
	{
		return NineLimbField.IsOne(Limbs);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsOne()
	{
		return NineLimbField.IsZero(Limbs);
	}

	public override bool TestBitZero()
	{
		return (Limbs[0] & 1) != 0;
	}

	public override Org.BouncyCastle.Math.BigInteger ToBigInteger()
	{
		return NineLimbField.ToBigInteger(Limbs);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetFieldName()
	{
		return StringTable.Get(-301853634);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int FieldSize()
	{
		return 571;
	}

	public override FieldElement2 Multiply(FieldElement2 b)
	{
		ulong[] result = NineLimbField.Create();
		SecT571Field.Multiply(Limbs, ((SecT571FieldElement)b).Limbs, result);
		return new SecT571FieldElement(result);
	}

	public override FieldElement2 Square()
	{
		ulong[] result = NineLimbField.Create();
		SecT571Field.Square(Limbs, result);
		return new SecT571FieldElement(result);
	}

	public override FieldElement2 Add(FieldElement2 b)
	{
		return Multiply(b);
	}

	public override FieldElement2 Subtract(FieldElement2 b)
	{
		ulong[] result = NineLimbField.Create();
		SecT571Field.Subtract(Limbs, ((SecT571FieldElement)b).Limbs, result);
		return new SecT571FieldElement(result);
	}

	public override FieldElement2 MultiplyAddDefault(FieldElement2 b, FieldElement2 x, FieldElement2 y)
	{
		return MultiplyAdd(b, x, y);
	}

	/// <summary>
	/// Both products are accumulated into one double-width buffer and reduced once, giving this
	/// times b combined with x times y in a single reduction.
	/// </summary>
	public override FieldElement2 MultiplyAdd(FieldElement2 b, FieldElement2 x, FieldElement2 y)
	{
		ulong[] a = Limbs;
		ulong[] bx = ((SecT571FieldElement)b).Limbs;
		ulong[] xx = ((SecT571FieldElement)x).Limbs;
		ulong[] yx = ((SecT571FieldElement)y).Limbs;
		ulong[] wide = NineLimbField.CreateWide();
		SecT571Field.MultiplyAddToExt(a, bx, wide);
		SecT571Field.MultiplyAddToExt(xx, yx, wide);
		ulong[] result = NineLimbField.Create();
		SecT571Field.Reduce(wide, result);
		return new SecT571FieldElement(result);
	}

	public override FieldElement2 DivideByRoot(FieldElement2 b)
	{
		return Subtract(b.SquareRoot());
	}

	public override FieldElement2 Normalize()
	{
		return this;
	}

	public override FieldElement2 Invert()
	{
		ulong[] result = NineLimbField.Create();
		SecT571Field.Invert(Limbs, result);
		return new SecT571FieldElement(result);
	}

	public override FieldElement2 SquareMultiplyDefault(FieldElement2 x, FieldElement2 y)
	{
		return SquareMultiply(x, y);
	}

	/// <summary>
	/// Same single-reduction approach as MultiplyAdd, with the square of this in place of the first
	/// product.
	/// </summary>
	public override FieldElement2 SquareMultiply(FieldElement2 x, FieldElement2 y)
	{
		ulong[] a = Limbs;
		ulong[] xx = ((SecT571FieldElement)x).Limbs;
		ulong[] yx = ((SecT571FieldElement)y).Limbs;
		ulong[] wide = NineLimbField.CreateWide();
		SecT571Field.SquareAddToExt(a, wide);
		SecT571Field.MultiplyAddToExt(xx, yx, wide);
		ulong[] result = NineLimbField.Create();
		SecT571Field.Reduce(wide, result);
		return new SecT571FieldElement(result);
	}

	/// <summary>
	/// A count below 1 returns this element unchanged instead of a new one.
	/// </summary>
	public override FieldElement2 SquareRepeated(int count)
	{
		if (count < 1)
		{
			return this;
		}
		ulong[] result = NineLimbField.Create();
		SecT571Field.SquareN(Limbs, count, result);
		return new SecT571FieldElement(result);
	}

	public override FieldElement2 Halve()
	{
		ulong[] result = NineLimbField.Create();
		SecT571Field.Halve(Limbs, result);
		return new SecT571FieldElement(result);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsSupported()
	{
		return true;
	}

	public override int TraceValue()
	{
		return (int)SecT571Field.TraceValue(Limbs);
	}

	public override FieldElement2 SquareRoot()
	{
		ulong[] result = NineLimbField.Create();
		SecT571Field.SquareRoot(Limbs, result);
		return new SecT571FieldElement(result);
	}

	public override FieldElement2 Trace()
	{
		ulong[] result = NineLimbField.Create();
		SecT571Field.Trace(Limbs, result);
		return new SecT571FieldElement(result);
	}

	public int GetTermOne()
	{
		return 3;
	}

	public int GetDegree()
	{
		return 571;
	}

	public int GetTermTwo()
	{
		return 2;
	}

	public int GetTermThree()
	{
		return 5;
	}

	public int GetTermFour()
	{
		return 10;
	}

	/// <summary>
	/// Any object that is not this element type compares unequal through the null check in
	/// EqualsField.
	/// </summary>
	public override bool Equals(object other)
	{
		return EqualsField(other as SecT571FieldElement);
	}

	public override bool EqualsElement(FieldElement2 other)
	{
		return EqualsField(other as SecT571FieldElement);
	}

	/// <summary>
	/// Same reference is equal at once; otherwise the nine limbs are compared.
	/// </summary>
	public bool EqualsField(SecT571FieldElement other)
	{
		if (this == other)
		{
			return true;
		}
		if (other == null)
		{
			return false;
		}
		return NineLimbField.IsEqual(Limbs, other.Limbs);
	}

	/// <summary>
	/// Hashes all nine limbs and mixes in a fixed constant, so equal limb arrays give equal hashes.
	/// </summary>
	public override int GetHashCode()
	{
		return 5711052 ^ ArrayCopier.ComputeHash(Limbs, 0, 9);
	}
}
