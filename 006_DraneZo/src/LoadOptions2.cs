/*
 * Load settings and a set of shared caches and registries for loading documents. Each cache or
 * registry is built once in the constructor and handed out through getters. Every Load overload
 * funnels into the three-argument form, which builds a ResourceLoader2. Resolver and
 * stream-opening calls go to one PathResolver7, while the provider URI, flag and buffering calls
 * go to a NullUriProvider. Dispose releases only the image cache.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class LoadOptions2 : IScalarSource, IDisposable
{
    private ResourceCache4 resourceCache;
    private PathCollection pathCollection;
    private ItemRegistry referenceTable;
    private ComponentRegistry5 resourceHandler;
    private ImageCache3 resourceStore;
    private ResourceLoader5 baseUriProvider;
    private TextResourceCache streamCache;
    private Uri baseUri;
    private bool isProcessing;
    private string resourceName;
    private Dictionary<string, string> customHeaders;
    private bool dirty;
    private IModuleBuilder credentials;
    private PathResolver7 resourceLoader;
    private bool allowExternal = true;
    private bool useDefaultResolver = true;
    /// <summary>
    /// Both resolutions default to 96 dots per inch, which gives about 0.2646 mm per pixel in the
    /// conversions below.
    /// </summary>
    private float horizontalDpi = 96f;
    private float verticalDpi = 96f;
    private string defaultFolder = StringDecoder2.GetString(1580716189);
    private string defaultFileName = StringDecoder2.GetString(1579568566);
    private bool enabled = true;

    /// <summary>
    /// The constructor is protected, so instances come from Create. Field initializers run before
    /// this body, so GetUseDefaultResolver already reads true when the resolver is built. The
    /// registry and image cache receive this partly built instance.
    /// </summary>
    protected LoadOptions2()
    {
        resourceHandler = new ComponentRegistry5(this);
        resourceLoader = new PathResolver7(GetUseDefaultResolver());
        baseUriProvider = new NullUriProvider();
        resourceStore = new ImageCache3(this);
        resourceCache = new ResourceCache4();
        pathCollection = new PathCollection();
        referenceTable = new ItemRegistry();
        streamCache = new TextResourceCache();
    }

    public static LoadOptions2 Create()
    {
        return new LoadOptions2();
    }

    public DocumentContext2 CreateContext()
    {
        return new DocumentContext2(this);
    }

    internal bool IsProcessing()
    {
        return isProcessing;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    public ResourceLoader2 Load(string path)
    {
        return Load(path, CreateContext());
    }

    public ResourceLoader2 Load(string path, DocumentContext2 context)
    {
        return Load(path, context, (Stream)null);
    }

    public ResourceLoader2 Load(string path, Stream stream)
    {
        return Load(path, CreateContext(), stream);
    }

    /// <summary>
    /// All other Load overloads end here. Path and stream may be null, but a null context throws
    /// NullReferenceException with a decoded message.
    /// </summary>
    public ResourceLoader2 Load(string path, DocumentContext2 context, Stream stream)
    {
        if (context == null)
        {
            throw new NullReferenceException(StringDecoder2.GetString(1579568197));
        }
        return new ResourceLoader2(path, context, stream);
    }

    /// <summary>
    /// The context must carry at least one of render options, font manager or page settings. The
    /// context itself is dereferenced before any null check. The call continues with a null path
    /// and, through the next overload, a null stream.
    /// </summary>
    public ResourceLoader2 Load(DocumentContext2 context)
    {
        if (context.GetRenderOptions() == null && context.GetFontManager() == null && context.GetPageSettings() == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1579568245));
        }
        return Load((string)null, context);
    }

    public ResourceCache4 GetResourceCache()
    {
        return resourceCache;
    }

    public PathCollection GetPathCollection()
    {
        return pathCollection;
    }

    public ItemRegistry GetReferenceTable()
    {
        return referenceTable;
    }

    public ComponentRegistry5 GetResourceHandler()
    {
        return resourceHandler;
    }

    public ImageCache3 GetResourceStore()
    {
        return resourceStore;
    }

    public TextResourceCache GetStreamCache()
    {
        return streamCache;
    }

    public void RegisterCallback(ResourceCatalog3 catalog)
    {
        resourceHandler.Register(catalog);
    }

    public void SetCredentials(IModuleBuilder value)
    {
        credentials = value;
    }

    public IModuleBuilder GetCredentials()
    {
        return credentials;
    }

    public void SetBaseUri(Uri value)
    {
        baseUri = value;
    }

    public Uri GetBaseUri()
    {
        return baseUri;
    }

    public Aspose.Foundation.UriResolver.UriResolver GetUriResolver()
    {
        return resourceLoader.GetUriResolver();
    }

    public void SetUriResolver(Aspose.Foundation.UriResolver.UriResolver resolver)
    {
        resourceLoader.SetUriResolver(resolver);
    }

    /// <summary>
    /// The provider URI lives on the provider object and is separate from the baseUri field that
    /// SetBaseUri stores.
    /// </summary>
    public void SetProviderUri(Uri value)
    {
        GetBaseUriProvider().SetBaseUri(value);
    }

    public Uri GetProviderUri()
    {
        return GetBaseUriProvider().GetBaseUri();
    }

    public string GetResourceName()
    {
        return resourceName;
    }

    public Dictionary<string, string> GetCustomHeaders()
    {
        return customHeaders;
    }

    /// <summary>
    /// A null argument becomes an empty dictionary, so after any set the getter never returns null.
    /// Before the first set, it returns null.
    /// </summary>
    public void SetCustomHeaders(Dictionary<string, string> headers)
    {
        if (headers == null)
        {
            headers = new Dictionary<string, string>();
        }
        customHeaders = headers;
    }

    public IUriResolverHost GetLoaderInterface()
    {
        return resourceLoader;
    }

    public PathResolver7 GetResourceLoader()
    {
        return resourceLoader;
    }

    public void SetAllowExternal(bool value)
    {
        allowExternal = value;
    }

    public bool GetAllowExternal()
    {
        return allowExternal;
    }

    public bool IsDirty()
    {
        return dirty;
    }

    public void SetDirty(bool value)
    {
        dirty = value;
    }

    public bool GetProviderFlag()
    {
        return GetBaseUriProvider().IsEnabled();
    }

    public void SetProviderFlag(bool value)
    {
        GetBaseUriProvider().SetEnabled(value);
    }

    /// <summary>
    /// GetLength returns the horizontal resolution in dots per inch.
    /// </summary>
    public float GetLength()
    {
        return horizontalDpi;
    }

    public float GetMillimetresPerPixel()
    {
        // One inch is 25.4 mm, so 96 dpi gives 25.4 / 96 ≈ 0.2646. A resolution of 0 yields float
        // infinity rather than an exception.
        return 25.4f / GetLength();
    }

    public void SetHorizontalDpi(float value)
    {
        horizontalDpi = value;
    }

    public float GetVerticalDpi()
    {
        return verticalDpi;
    }

    public float GetVerticalMillimetresPerPixel()
    {
        return 25.4f / verticalDpi;
    }

    public void SetVerticalDpi(float value)
    {
        verticalDpi = value;
    }

    /// <summary>
    /// The int overload only widens to float and stores through the float setter.
    /// </summary>
    public void SetHorizontalDpi(int value)
    {
        SetHorizontalDpi((float)value);
    }

    public string GetDefaultFolder()
    {
        return defaultFolder;
    }

    public void SetDefaultFolder(string value)
    {
        defaultFolder = value;
    }

    public string GetDefaultFileName()
    {
        return defaultFileName;
    }

    public void SetDefaultFileName(string value)
    {
        defaultFileName = value;
    }

    public void ResetPath(string path)
    {
    }

    public bool IsResourceAvailable(string name)
    {
        return false;
    }

    public ResourceLocator GetResourceLocator()
    {
        return null;
    }

    public bool GetUseDefaultResolver()
    {
        return useDefaultResolver;
    }

    public void SetStreamCaching(bool value)
    {
        GetBaseUriProvider().SetBuffered(value);
    }

    public bool IsStreamCaching()
    {
        return GetBaseUriProvider().IsBuffered();
    }

    public ResourceLoader5 GetBaseUriProvider()
    {
        return baseUriProvider;
    }

    /// <summary>
    /// Any exception from the resolver is swallowed and a message naming the resource is written to
    /// the console. Callers then receive null and must check for it.
    /// </summary>
    public Stream OpenStream(string name, Uri uri)
    {
        Stream stream = null;
        try
        {
            stream = resourceLoader.OpenStream(name, uri);
        }
        catch (Exception)
        {
            Console.Out.WriteLine(StringDecoder2.GetString(1579568375) + name + StringDecoder2.GetString(1579568276));
        }
        return stream;
    }

    /// <summary>
    /// Only the image cache is disposed. Clearing the field makes a second Dispose a no-op, and
    /// GetResourceStore then returns null.
    /// </summary>
    public void Dispose()
    {
        if (resourceStore != null)
        {
            resourceStore.Dispose();
            resourceStore = null;
        }
    }

    /// <summary>
    /// Adds nothing to ResourceLoader5. The provider URI, provider flag and stream-caching calls
    /// all act on an instance of it.
    /// </summary>
    private sealed class NullUriProvider : ResourceLoader5
    {
    }
}
