/*
 * Holds the state of one document load: metadata strings, status flags, the DPI, a base URI and a
 * table of feature flags. Many getters pass straight through to the LoadOptions2 given to the
 * constructor, which also seeds the base URI, the DPI and the shared flag. Streams are opened
 * through an optional resolver first and then through those options. Two nested helpers give other
 * components access back to this context: ContextServices exposes its options, DPI and stream
 * opening, and DefaultResolver hands out its document model and builds its dispatch handler on
 * first use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class DocumentContext2
{
	private LoadOptions2 loadOptions;

	private bool isBusy = false;

	private ITextSetter documentModel = null;

	private Uri baseUri = null;

	private IUriResolverHost uriResolver = null;

	private Stream contentStream = null;

	private IDocumentContext pageSettings;

	private IDocumentWriter2 renderOptions;

	private RenderHostBase fontManager;

	private float dpi = 72f;

	private Dictionary<string, bool> featureFlags = new Dictionary<string, bool>();

	private bool autoLoad = true;

	private bool isFinished = false;

	private ServiceProvider stateHolder;

	private ILocalizer dataSource;

	private string sessionId;

	private bool isLoaded = false;

	private bool isPaginated = true;

	private ContextServices services;

	public static float DefaultDpi = 72f;

	protected string locale = StringDecoder2.GetString(1580717323);

	protected string title = null;

	protected DateTime createdAt = DateTime.Now;

	protected string author = null;

	protected string subject = null;

	protected string keywords = null;

	protected string creator = null;

	internal List<SizedItem> pageList;

	private bool isInitialized = false;

	internal Dictionary<string, RectangleF> pageBounds = null;

	/// <summary>
	/// The two helper objects are created before the null check, so they exist even when the
	/// constructor throws. SetDpi runs after loadOptions is assigned because it writes into those
	/// options.
	/// </summary>
	public DocumentContext2(LoadOptions2 data)
	{
		stateHolder = new DefaultResolver(this);
		services = new ContextServices(this);
		if (data == null)
		{
			throw new NullReferenceException(StringDecoder2.GetString(1579568583));
		}
		loadOptions = data;
		SetBaseUri(data.GetBaseUri());
		SetDpi(data.GetVerticalDpi());
		SetSharedFlag(data.IsProcessing());
	}

	public bool GetIsBusy()
	{
		return isBusy;
	}

	public void SetIsBusy(bool value)
	{
		isBusy = value;
	}

	public ITextSetter GetDocumentModel()
	{
		return documentModel;
	}

	public void SetDocumentModel(ITextSetter value)
	{
		documentModel = value;
	}

	public bool GetIsPaginated()
	{
		return isPaginated;
	}

	public void SetIsPaginated(bool value)
	{
		isPaginated = value;
	}

	public bool GetIsLoaded()
	{
		return isLoaded;
	}

	public void SetIsLoaded(bool value)
	{
		isLoaded = value;
	}

	public bool GetIsInitialized()
	{
		return isInitialized;
	}

	public void SetIsInitialized(bool value)
	{
		isInitialized = value;
	}

	public LoadOptions2 GetEngine()
	{
		return loadOptions;
	}

	/// <summary>
	/// When the shared flag is on, the localizer is read from value, so value must not be null in
	/// that case.
	/// </summary>
	public void SetPageSettings(IDocumentContext value)
	{
		if (HasSharedFlag())
		{
			SetDataSource(value.GetLocalizer());
		}
		pageSettings = value;
	}

	public IDocumentContext GetPageSettings()
	{
		return pageSettings;
	}

	public void SetRenderOptions(IDocumentWriter2 value)
	{
		renderOptions = value;
	}

	public IDocumentWriter2 GetRenderOptions()
	{
		return renderOptions;
	}

	public void SetFontManager(RenderHostBase value)
	{
		fontManager = value;
	}

	public RenderHostBase GetFontManager()
	{
		return fontManager;
	}

	public void SetLocale(string value)
	{
		locale = value;
	}

	public string GetLocale()
	{
		return locale;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public string GetTitle()
	{
		return title;
	}

	public void SetCreatedAt(DateTime value)
	{
		createdAt = value;
	}

	public DateTime GetCreatedAt()
	{
		return createdAt;
	}

	public void SetAuthor(string value)
	{
		author = value;
	}

	public string GetAuthor()
	{
		return author;
	}

	public void SetSubject(string value)
	{
		subject = value;
	}

	public string GetSubject()
	{
		return subject;
	}

	public void SetKeywords(string value)
	{
		keywords = value;
	}

	public string GetKeywords()
	{
		return keywords;
	}

	public void SetCreator(string value)
	{
		creator = value;
	}

	public string GetCreator()
	{
		return creator;
	}

	public Dictionary<string, bool> GetFeatureFlags()
	{
		return featureFlags;
	}

	public void SetBaseUri(Uri value)
	{
		baseUri = value;
	}

	/// <summary>
	/// Writes to the options' base URI provider, not to the local baseUri field. GetResolvedBaseUri
	/// reads that provider first.
	/// </summary>
	public void ApplyBaseUri(Uri value)
	{
		GetEngine().GetBaseUriProvider().SetBaseUri(value);
	}

	public Uri GetBaseUri()
	{
		return baseUri;
	}

	public IUriResolverHost GetEngineLoader()
	{
		return GetEngine().GetLoaderInterface();
	}

	public Stream OpenStream(string fileName)
	{
		return OpenStream(fileName, GetBaseUri());
	}

	/// <summary>
	/// Unless fileName starts with the decoded prefix, a resolver that is set gets the first try.
	/// The options open the stream whenever no stream has been obtained, including when the
	/// resolver returns null.
	/// </summary>
	public Stream OpenStream(string fileName, Uri baseUri)
	{
		Stream stream = null;
		if (!fileName.StartsWith(StringDecoder2.GetString(1580484351)))
		{
			if (uriResolver != null)
			{
				stream = uriResolver.OpenStream(fileName, baseUri);
			}
		}
		if (stream == null)
		{
			stream = GetEngine().OpenStream(fileName, baseUri);
		}
		return stream;
	}

	public void SetStream(Stream value)
	{
		contentStream = value;
	}

	public Stream GetStream()
	{
		return contentStream;
	}

	/// <summary>
	/// Millimetres per pixel: 25.4 mm per inch divided by dots per inch. At 72 DPI this is about
	/// 0.3528, and at 96 DPI about 0.2646. A DPI of zero gives infinity.
	/// </summary>
	public float GetUnitScale()
	{
		return 25.4f / dpi;
	}

	public float GetDpi()
	{
		return dpi;
	}

	/// <summary>
	/// Pushes the value into the options' horizontal DPI before keeping it locally, so both stay in
	/// step.
	/// </summary>
	public void SetDpi(float value)
	{
		GetEngine().SetHorizontalDpi(value);
		dpi = value;
	}

	public void SetDpi(int dpi)
	{
		SetDpi((float)dpi);
	}

	public IFontSource GetServices()
	{
		return services;
	}

	/// <summary>
	/// Prefers the URI held by the options' provider and falls back to the local baseUri only when
	/// the provider returns null.
	/// </summary>
	public Uri GetResolvedBaseUri()
	{
		Uri uri = GetEngine().GetBaseUriProvider().GetBaseUri();
		if (uri != null)
		{
			return uri;
		}
		return GetBaseUri();
	}

	public float GetEngineScale()
	{
		return GetEngine().GetMillimetresPerPixel();
	}

	public float GetEngineMeasure()
	{
		return GetEngine().GetLength();
	}

	/// <summary>
	/// Only the options' horizontal DPI changes here. The local dpi field, and so GetDpi and
	/// GetUnitScale, keep their old value.
	/// </summary>
	public void SetEngineScale(float value)
	{
		GetEngine().SetHorizontalDpi(value);
	}

	public string GetEngineTitle()
	{
		return GetEngine().GetDefaultFolder();
	}

	public string GetEngineLabel()
	{
		return GetEngine().GetDefaultFileName();
	}

	public bool IsEngineReady()
	{
		return GetEngine().GetAllowExternal();
	}

	public bool IsEngineBusy()
	{
		return GetEngine().IsDirty();
	}

	public ResourceCache4 GetEngineCatalog()
	{
		return GetEngine().GetResourceCache();
	}

	public PathCollection GetEngineCanvas()
	{
		return GetEngine().GetPathCollection();
	}

	public void SetAutoLoad(bool value)
	{
		autoLoad = value;
	}

	public bool GetAutoLoad()
	{
		return autoLoad;
	}

	public ServiceProvider GetStateHolder()
	{
		return stateHolder;
	}

	public bool GetIsFinished()
	{
		return isFinished;
	}

	public void SetIsFinished(bool value)
	{
		isFinished = value;
	}

	public bool IsEngineLocked()
	{
		return loadOptions.IsEnabled();
	}

	public void SetEngineFlag(bool value)
	{
		loadOptions.SetEnabled(value);
	}

	/// <summary>
	/// Dictionary.Add throws when the key is already present, so a second call with true throws. A
	/// false argument leaves the table untouched.
	/// </summary>
	public void SetSharedFlag(bool backwardLargeFileSize)
	{
		if (backwardLargeFileSize)
		{
			GetFeatureFlags().Add(ConstantsHolder2.placeholder, value: true);
		}
	}

	/// <summary>
	/// Returns the stored value, not mere presence, and false when the key was never added.
	/// </summary>
	public bool HasSharedFlag()
	{
		if (GetFeatureFlags().ContainsKey(ConstantsHolder2.placeholder))
		{
			return GetFeatureFlags()[ConstantsHolder2.placeholder];
		}
		return false;
	}

	public void SetDataSource(ILocalizer value)
	{
		dataSource = value;
	}

	public ILocalizer GetDataSource()
	{
		return dataSource;
	}

	public string GetSessionId()
	{
		return sessionId;
	}

	public void SetSessionId(string value)
	{
		sessionId = value;
	}

	/// <summary>
	/// Adapter that serves IFontSource calls from the owning context. GetSize reports the owner's
	/// DPI.
	/// </summary>
	private sealed class ContextServices : IFontSource
	{
		private DocumentContext2 owner;

		internal ContextServices(DocumentContext2 owner)
		{
			this.owner = owner;
		}

		public IScalarSource GetScalarSource()
		{
			return owner.GetEngine();
		}

		public float GetSize()
		{
			return owner.GetDpi();
		}

		public Stream OpenStream(string fileName)
		{
			return owner.OpenStream(fileName);
		}
	}

	internal sealed class DefaultResolver : ComponentRegistry2
	{
		private IRenderable2 handler;

		private DocumentContext2 owner;

		public DefaultResolver(DocumentContext2 owner)
		{
			handler = new DeferredHandler(this);
			this.owner = owner;
		}

		/// <summary>
		/// Reads the owner's model at call time, so it is null until SetDocumentModel has been
		/// called.
		/// </summary>
		protected override ITextSetter CreateFactory()
		{
			return owner.documentModel;
		}

		public override void Dispatch(QualifiedReference coordinates)
		{
			handler.Render(coordinates);
		}

		/// <summary>
		/// Placeholder handler that replaces itself on the first Render with a SecurityFilter and
		/// forwards that call. Later Dispatch calls go straight to the filter. Creation is deferred
		/// because the resolver's constructor makes this handler before owner is assigned.
		/// </summary>
		internal sealed class DeferredHandler : IRenderable2
		{
			private DefaultResolver resolver;

			internal DeferredHandler(DefaultResolver resolver)
			{
				this.resolver = resolver;
			}

			public void Render(QualifiedReference coordinates)
			{
				resolver.handler = new SecurityFilter(resolver.Dispatcher, resolver.owner);
				resolver.handler.Render(coordinates);
			}
		}
	}
}
