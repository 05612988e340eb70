/// <summary>
/// Mutable holder for per-style state: document, layout, theme, rendering, selection and cursor
/// objects plus several flags, each exposed as a Get/Set pair. Only SetScale checks its input.
/// Options, context and resources are created lazily on first read, cache starts as a new Angle and
/// mode as Baseline, and the other references stay null until set. Setters only store values, so no
/// flag changes any other field.
/// </summary>
internal sealed class StyleSet2
{
	private DocumentModel2 document;

	private bool isVisible;

	private bool isLocked;

	private ContextBase2 context;

	/// <summary>
	/// Starts at 1 and is kept at 1 or more by SetScale.
	/// </summary>
	private int scale = 1;

	private ThemeModel theme;

	private LayoutModel layout;

	private bool isDirty;

	private bool isEnabled;

	private ResourceSet2 resources;

	private bool isReadOnly;

	private OptionSet5 options;

	/// <summary>
	/// Created eagerly, but SetCache can replace it with null, and GetCache returns whatever is
	/// stored.
	/// </summary>
	private Angle cache = new Angle();

	private RenderSurface renderer;

	private CanvasModel canvas;

	private int depth;

	private PaletteModel palette;

	private CursorModel cursor;

	private ModeKind2 mode = ModeKind2.Baseline;

	private SelectionModel selection;

	private bool isSealed;

	public LayoutModel GetLayout()
	{
		return layout;
	}

	public void SetLayout(LayoutModel value)
	{
		layout = value;
	}

	public OptionSet5 GetOptions()
	{
		// After SetOptions(null), the next read creates a fresh empty set.
		if (options == null)
		{
			options = new OptionSet5();
		}
		return options;
	}

	public void SetOptions(OptionSet5 value)
	{
		options = value;
	}

	public ContextBase2 GetContext()
	{
		if (context == null)
		{
			// With no context assigned, reads get a DefaultContext, which is kept for later reads.
			context = new DefaultContext();
		}
		return context;
	}

	public void SetContext(ContextBase2 value)
	{
		context = value;
	}

	public RenderSurface GetRenderer()
	{
		return renderer;
	}

	public void SetRenderer(RenderSurface value)
	{
		renderer = value;
	}

	public CanvasModel GetCanvas()
	{
		return canvas;
	}

	public void SetCanvas(CanvasModel value)
	{
		canvas = value;
	}

	public DocumentModel2 GetDocument()
	{
		return document;
	}

	public void SetDocument(DocumentModel2 value)
	{
		document = value;
	}

	public bool GetIsVisible()
	{
		return isVisible;
	}

	public void SetIsVisible(bool value)
	{
		isVisible = value;
	}

	public ResourceSet2 GetResources()
	{
		if (resources == null)
		{
			resources = new ResourceSet2();
		}
		return resources;
	}

	public void SetResources(ResourceSet2 value)
	{
		resources = value;
	}

	public bool GetIsSealed()
	{
		return isSealed;
	}

	public void SetIsSealed(bool value)
	{
		isSealed = value;
	}

	public bool GetIsDirty()
	{
		return isDirty;
	}

	public void SetIsDirty(bool value)
	{
		isDirty = value;
	}

	public bool GetIsEnabled()
	{
		return isEnabled;
	}

	public void SetIsEnabled(bool value)
	{
		isEnabled = value;
	}

	public PaletteModel GetPalette()
	{
		return palette;
	}

	public void SetPalette(PaletteModel value)
	{
		palette = value;
	}

	public int GetScale()
	{
		return scale;
	}

	public void SetScale(int value)
	{
		// Values below 1 are clamped: 0 or -5 become 1, while 3 is kept.
		if (value < 1)
		{
			scale = 1;
		}
		else
		{
			scale = value;
		}
	}

	public Angle GetCache()
	{
		return cache;
	}

	public void SetCache(Angle value)
	{
		cache = value;
	}

	public ThemeModel GetTheme()
	{
		return theme;
	}

	public void SetTheme(ThemeModel value)
	{
		theme = value;
	}

	public int GetDepth()
	{
		return depth;
	}

	public void SetDepth(int value)
	{
		depth = value;
	}

	public bool GetIsLocked()
	{
		return isLocked;
	}

	public void SetIsLocked(bool value)
	{
		isLocked = value;
	}

	public bool GetIsReadOnly()
	{
		return isReadOnly;
	}

	public void SetIsReadOnly(bool value)
	{
		isReadOnly = value;
	}

	public SelectionModel GetSelection()
	{
		return selection;
	}

	public void SetSelection(SelectionModel value)
	{
		selection = value;
	}

	public CursorModel GetCursor()
	{
		return cursor;
	}

	public void SetCursor(CursorModel value)
	{
		cursor = value;
	}

	public ModeKind2 GetMode()
	{
		return mode;
	}

	public void SetMode(ModeKind2 value)
	{
		mode = value;
	}
}
