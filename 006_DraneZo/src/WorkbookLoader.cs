/*
 * Holds loader-wide settings and the services used while loading documents: an event bus, an image
 * cache, registries, a resource resolver and a session. The Load overloads all end by constructing
 * a Document2 from a path, a ColorValue4 options object bound to this loader, and an optional
 * stream. Display values such as DPI, default font, sheet name and gridlines are plain fields with
 * getters and setters. Dispose releases the image cache.
 */
using Aspose.Foundation.UriResolver;
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class WorkbookLoader : IScalable, IDisposable
{
	private ProviderRegistry4 providerRegistry;

	private HandlerRegistry4 handlerRegistry;

	private HandlerRegistry2 scriptHandlers;

	private EventBus eventBus;

	private ImageCache imageCache;

	private StreamSourceBase session;

	private ExtensionSet extensions;

	private Uri baseUri;

	/// <summary>
	/// Changed only through the private SetDirty.
	/// </summary>
	private bool dirty;

	private string title;

	private Dictionary<string, string> properties;

	private bool cacheEnabled = true;

	/// <summary>
	/// Read once in the constructor to configure the resource resolver, and no setter is shown.
	/// </summary>
	private bool writable = true;

	/// <summary>
	/// Both DPI values start at 96 and feed the scale getters below.
	/// </summary>
	private float horizontalDpi = 96f;

	private float verticalDpi = 96f;

	private string defaultFontName = StringTable5.Lookup(-844729872);

	private string sheetName = StringTable5.Lookup(-843597247);

	private bool showGridlines = true;

	private bool refreshPending;

	private IIrBuilder progressListener;

	private ResourceResolver2 resourceResolver;

	/// <summary>
	/// Field initializers run before this body, so AllowsWrite() already returns true when the
	/// resolver is created. The event bus and image cache are given this loader when they are
	/// built.
	/// </summary>
	protected WorkbookLoader()
	{
		eventBus = new EventBus(this);
		resourceResolver = new ResourceResolver2(AllowsWrite());
		// Placeholder session with only the base-class behaviour, so session getters and setters
		// work before any real session exists.
		session = new NullSession();
		imageCache = new ImageCache(this);
		providerRegistry = new ProviderRegistry4();
		handlerRegistry = new HandlerRegistry4();
		scriptHandlers = new HandlerRegistry2();
		extensions = new ExtensionSet();
	}

	public static WorkbookLoader Create()
	{
		return new WorkbookLoader();
	}

	/// <summary>
	/// Each call returns new options bound to this loader.
	/// </summary>
	public ColorValue4 CreateLoadOptions()
	{
		ColorValue4 loadOptions = new ColorValue4(this);
		return loadOptions;
	}

	private void SetDirty(bool value)
	{
		dirty = value;
	}

	internal bool IsDirty()
	{
		return dirty;
	}

	internal void SetShowGridlines(bool value)
	{
		showGridlines = value;
	}

	internal bool ShowGridlines()
	{
		return showGridlines;
	}

	public Document2 Load(string str)
	{
		return Load(str, CreateLoadOptions());
	}

	public Document2 Load(string str, ColorValue4 param)
	{
		return Load(str, param, null);
	}

	public Document2 Load(string str, Stream stream)
	{
		return Load(str, CreateLoadOptions(), stream);
	}

	public Document2 Load(string path, ColorValue4 param, Stream baseStream)
	{
		if (param == null)
		{
			// The path and stream may be null, but the options may not.
			throw new NullReferenceException(StringTable5.Lookup(-843597228));
		}
		return new Document2(path, param, baseStream);
	}

	/// <summary>
	/// Needs at least one of input stream, content or source URI, and loads with a null path. A
	/// null param fails at the first getter call.
	/// </summary>
	public Document2 Load(ColorValue4 param)
	{
		if (param.GetInputStream() == null && param.GetContent() == null && param.GetSourceUri() == null)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-843597308));
		}
		return Load(null, param);
	}

	public ProviderRegistry4 GetLayoutData()
	{
		return providerRegistry;
	}

	public HandlerRegistry4 GetRenderData()
	{
		return handlerRegistry;
	}

	public HandlerRegistry2 GetScriptRunner()
	{
		return scriptHandlers;
	}

	public EventBus GetEventBus()
	{
		return eventBus;
	}

	public ImageCache GetLoader()
	{
		return imageCache;
	}

	public ExtensionSet GetExtensions()
	{
		return extensions;
	}

	public void NotifyChange(NotificationArgs value)
	{
		eventBus.Publish(value);
	}

	public void SetProgressListener(IIrBuilder value)
	{
		progressListener = value;
	}

	public IIrBuilder GetProgressListener()
	{
		return progressListener;
	}

	public void SetBaseUri(Uri value)
	{
		baseUri = value;
	}

	public Uri GetBaseUri()
	{
		return baseUri;
	}

	public UriResolver GetUriResolver()
	{
		return resourceResolver.GetUriResolver();
	}

	public void SetUriResolver(UriResolver value)
	{
		resourceResolver.SetUriResolver(value);
	}

	public void SetSessionUri(Uri basePath)
	{
		session.SetSourceUri(basePath);
	}

	public Uri GetSessionUri()
	{
		return session.GetSourceUri();
	}

	public string GetTitle()
	{
		return title;
	}

	public Dictionary<string, string> GetProperties()
	{
		return properties;
	}

	/// <summary>
	/// A null value is replaced by an empty dictionary, so GetProperties gives null only before any
	/// call to SetProperties.
	/// </summary>
	public void SetProperties(Dictionary<string, string> value)
	{
		if (value == null)
		{
			value = new Dictionary<string, string>();
		}
		properties = value;
	}

	public IUriResolverHost GetResolverHost()
	{
		return resourceResolver;
	}

	public ResourceResolver2 GetResourceResolver()
	{
		return resourceResolver;
	}

	public void SetCacheEnabled(bool value)
	{
		cacheEnabled = value;
	}

	public bool IsCacheEnabled()
	{
		return cacheEnabled;
	}

	public bool IsRefreshPending()
	{
		return refreshPending;
	}

	public void SetRefreshPending(bool value)
	{
		refreshPending = value;
	}

	public bool CheckSessionActive()
	{
		return session.IsEnabled();
	}

	public void SetSessionFlag(bool value)
	{
		session.SetEnabled(value);
	}

	public float GetScale()
	{
		return horizontalDpi;
	}

	/// <summary>
	/// 25.4 divided by the horizontal DPI, so the default of 96 gives about 0.2646.
	/// </summary>
	public float GetCentimeterScale()
	{
		return 25.4f / GetScale();
	}

	public void SetHorizontalDpi(float value)
	{
		horizontalDpi = value;
	}

	public float GetVerticalDpi()
	{
		return verticalDpi;
	}

	public float GetVerticalScale()
	{
		return 25.4f / verticalDpi;
	}

	public void SetVerticalDpi(float value)
	{
		verticalDpi = value;
	}

	public void SetHorizontalDpi(int value)
	{
		SetHorizontalDpi((float)value);
	}

	public string GetDefaultFontName()
	{
		return defaultFontName;
	}

	public void SetDefaultFontName(string value)
	{
		defaultFontName = value;
	}

	public string GetSheetName()
	{
		return sheetName;
	}

	public void SetSheetName(string value)
	{
		sheetName = value;
	}

	public void ClearCustomData(string value)
	{
	}

	/// <summary>
	/// Reports every name as unsupported.
	/// </summary>
	public bool IsSupported(string name)
	{
		return false;
	}

	public IConfigNode GetExportFormat()
	{
		return null;
	}

	public bool AllowsWrite()
	{
		return writable;
	}

	/// <summary>
	/// Passes the value straight to the session's closed flag, and IsSessionWritable reads that
	/// same flag back.
	/// </summary>
	public void SetSessionWritable(bool value)
	{
		session.SetClosed(value);
	}

	public bool IsSessionWritable()
	{
		return session.IsClosed();
	}

	public StreamSourceBase GetSession()
	{
		return session;
	}

	/// <summary>
	/// Any exception from opening is caught and written to the console, and null is returned, so
	/// callers must handle a null stream.
	/// </summary>
	public Stream TryOpenStream(string relativeUri, Uri path)
	{
		Stream result = null;
		try
		{
			result = resourceResolver.OpenStream(relativeUri, path);
		}
		catch (Exception)
		{
			Console.Out.WriteLine(StringTable5.Lookup(-843597182) + relativeUri + StringTable5.Lookup(-843597149));
		}
		return result;
	}

	/// <summary>
	/// Only the image cache is released. Setting it to null makes a second Dispose do nothing.
	/// </summary>
	public void Dispose()
	{
		if (imageCache != null)
		{
			imageCache.Dispose();
			imageCache = null;
		}
	}

	private sealed class NullSession : StreamSourceBase
	{
	}
}
