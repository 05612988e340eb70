/// <summary>
/// Holds twelve display and interaction switches and a RenderSettings4 theme. The switches cover
/// headers, footers, borders, grid lines, labels, legend, tooltips, axes, zoom, pan, selection and
/// resize. Each sits behind a plain getter and setter with no checks or side effects.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Options)]
internal sealed class RenderOptions3
{
	private bool showHeaders;

	private bool showFooters;

	private bool showBorders;

	private bool showGridLines;

	private bool showLabels;

	private bool showLegend;

	private bool showTooltips;

	private bool showAxes;

	private bool allowZoom;

	private bool allowPan;

	private bool allowSelection;

	private bool allowResize;

	private RenderSettings4 theme;

	/// <summary>
	/// Every switch starts on and the theme starts as a fresh RenderSettings4, so an untouched
	/// instance enables all features. Callers turn features off by calling the setters after
	/// construction.
	/// </summary>
	public RenderOptions3()
	{
		SetShowHeaders(true);
		SetShowFooters(true);
		SetShowBorders(true);
		SetShowGridLines(true);
		SetShowLabels(true);
		SetShowLegend(true);
		SetShowTooltips(true);
		SetShowAxes(true);
		SetAllowZoom(true);
		SetAllowPan(true);
		SetAllowSelection(true);
		SetAllowResize(true);
		SetTheme(new RenderSettings4());
	}

	public bool GetShowHeaders()
	{
		return showHeaders;
	}

	public void SetShowHeaders(bool value)
	{
		showHeaders = value;
	}

	public bool GetShowFooters()
	{
		return showFooters;
	}

	public void SetShowFooters(bool value)
	{
		showFooters = value;
	}

	public bool GetShowBorders()
	{
		return showBorders;
	}

	public void SetShowBorders(bool value)
	{
		showBorders = value;
	}

	public bool GetShowGridLines()
	{
		return showGridLines;
	}

	public void SetShowGridLines(bool value)
	{
		showGridLines = value;
	}

	public bool GetShowLabels()
	{
		return showLabels;
	}

	public void SetShowLabels(bool value)
	{
		showLabels = value;
	}

	public bool GetShowLegend()
	{
		return showLegend;
	}

	public void SetShowLegend(bool value)
	{
		showLegend = value;
	}

	public bool GetShowTooltips()
	{
		return showTooltips;
	}

	public void SetShowTooltips(bool value)
	{
		showTooltips = value;
	}

	public bool GetShowAxes()
	{
		return showAxes;
	}

	public void SetShowAxes(bool value)
	{
		showAxes = value;
	}

	public bool GetAllowZoom()
	{
		return allowZoom;
	}

	public void SetAllowZoom(bool value)
	{
		allowZoom = value;
	}

	public bool GetAllowPan()
	{
		return allowPan;
	}

	public void SetAllowPan(bool value)
	{
		allowPan = value;
	}

	public bool GetAllowSelection()
	{
		return allowSelection;
	}

	public void SetAllowSelection(bool value)
	{
		allowSelection = value;
	}

	public bool GetAllowResize()
	{
		return allowResize;
	}

	public void SetAllowResize(bool value)
	{
		allowResize = value;
	}

	public RenderSettings4 GetTheme()
	{
		return theme;
	}

	/// <summary>
	/// Any value, null included, is stored as given and returned unchanged by GetTheme.
	/// </summary>
	public void SetTheme(RenderSettings4 value)
	{
		theme = value;
	}
}
