using System;

/// <summary>
/// Holds the window, base text and request context for one document, and resolves links against a
/// base address fetched lazily.
/// </summary>
internal sealed class DocumentResource
{
	private Lazy<IKeyedStore> store;

	private Lazy<RefreshRequestData> resourceUrl;

	private BrowserWindow window;

	private RequestContext context;

	private string baseLocation;

	///
	/// Initializes a new instance of the DocumentResource class.
	///
	/// <param name="application">The browser window.</param>
	/// <param name="baseUrlText">The current base URL string.</param>
	/// <param name="network">The request context.</param>
	public DocumentResource(BrowserWindow application, string baseUrlText, RequestContext network)
	{
		this.SetWindow(application);
		SetBaseLocation(baseUrlText);
		SetContext(network);
		// Both values are lazy, so the factory and the active document's BaseURI are read on first
		// use rather than at construction.
		store = new Lazy<IKeyedStore>(() => application.Current.Factory.RangeFactory());
		resourceUrl = new Lazy<RefreshRequestData>(() => new RefreshRequestData(application.ActiveDocument.BaseURI));
	}

	///
	/// Initializes a new instance of the DocumentResource class.
	///
	/// <param name="application">The browser window.</param>
	/// <param name="baseUrl">The current base URL.</param>
	/// <param name="baseUrlText">The current base URL string.</param>
	/// <param name="network">The request context.</param>
	private DocumentResource(BrowserWindow application, RefreshRequestData baseUrl, string baseUrlText, RequestContext network)
		: this(application, baseUrlText, network)
	{
		// Runs after the chained constructor and replaces its lazy base, so the given address is
		// used instead of the active document's.
		resourceUrl = new Lazy<RefreshRequestData>(() => baseUrl);
	}

	///
	/// Returns a copy of the resource with a new base URL.
	///
	/// <param name="baseUrlText">The new URL path to use as the base URL.</param>
	/// Returns a copy of the DocumentResource.
	public DocumentResource WithUrl(string baseUrlText)
	{
		// The new base is resolved against the current one, so relative text nests. The base text
		// keeps the old value.
		return new DocumentResource(this.GetWindow(), ResolveUrl(baseUrlText), GetBaseLocation(), GetContext());
	}

	///
	/// Gets the window in which the resource is used.
	///
	///
	public BrowserWindow GetWindow()
	{
		return window;
	}

	///
	/// Sets the window in which the resource is used.
	///
	private void SetWindow(BrowserWindow value)
	{
		window = value;
	}

	///
	/// Gets the request context.
	///
	/// A RequestContext.
	public RequestContext GetContext()
	{
		return context;
	}

	///
	/// Sets the request context.
	///
	private void SetContext(RequestContext value)
	{
		context = value;
	}

	///
	/// Gets the current base URL string.
	///
	///
	public string GetBaseLocation()
	{
		return baseLocation;
	}

	///
	/// Sets the current base URL string.
	///
	private void SetBaseLocation(string value)
	{
		baseLocation = value;
	}

	///
	/// Gets the base url of the document.
	///
	///
	public RefreshRequestData GetResourceUrl()
	{
		return resourceUrl.Value;
	}

	///
	/// Gets the device information.
	///
	///
	public IFontDescriptor GetDeviceInfo()
	{
		return GetWindow().DeviceInformation;
	}

	///
	/// Resolves a URL against the base url of the document.
	///
	/// <param name="href">The href to parse.</param>
	/// Returns the resolved URL.
	public RefreshRequestData ResolveUrl(string href)
	{
		return ResolveUrl(GetResourceUrl(), href);
	}

	public RefreshRequestData ResolveUrl(RefreshRequestData baseUrl, string href)
	{
		// The store is created once per instance, on the first resolve.
		var parser = GetStore().GetKey();
		return parser.__n5b77572d804f4f748f248c13(baseUrl.Href, href);
	}

	///
	/// Determines whether the active document is not in the ready state.
	///
	///
	public bool IsNotReady()
	{
		// Any state other than Ready counts as not ready.
		return !(DocumentState.btmn(this.GetWindow().ActiveDocument) == ReadyState.Ready);
	}

	///
	/// Gets the current URL parser store.
	///
	private IKeyedStore GetStore()
	{
		return store.Value;
	}
}
