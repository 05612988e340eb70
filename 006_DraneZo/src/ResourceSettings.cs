/*
 * Stores resource-loading settings in private fields behind get/set pairs. The setters do no
 * validation and have no effect on one another. Every field starts at null or false, except
 * enabled, which starts true, and resolution, which starts at 96.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class ResourceSettings
{
    private Aspose.Foundation.UriResolver.UriResolver uriResolver;
    private System.Uri baseUri;
    private bool allowExternal;
    /// <summary>
    /// Stays null until SetRegions is called. The setter keeps the caller's dictionary reference,
    /// so later changes the caller makes to it show up through GetRegions.
    /// </summary>
    private Dictionary<string, RectangleF> regions;
    private bool ignoreErrors;
    private string basePath;
    /// <summary>
    /// Uses the ITextSink type but has no connection to the other fields. It is null until
    /// SetImageCache is called.
    /// </summary>
    private ITextSink imageCache;
    private bool enabled = true;
    /// <summary>
    /// Keeps 96 until SetResolution is called. The setter accepts any int, including zero or
    /// negative values.
    /// </summary>
    private int resolution = 96;

    public Aspose.Foundation.UriResolver.UriResolver GetUriResolver()
    {
        return uriResolver;
    }

    public void SetUriResolver(Aspose.Foundation.UriResolver.UriResolver registry)
    {
        uriResolver = registry;
    }

    public bool GetAllowExternal()
    {
        return allowExternal;
    }

    public void SetAllowExternal(bool value)
    {
        allowExternal = value;
    }

    public Dictionary<string, RectangleF> GetRegions()
    {
        return regions;
    }

    public void SetRegions(Dictionary<string, RectangleF> value)
    {
        regions = value;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public bool GetIgnoreErrors()
    {
        return ignoreErrors;
    }

    public void SetIgnoreErrors(bool value)
    {
        ignoreErrors = value;
    }

    public int GetResolution()
    {
        return resolution;
    }

    public void SetResolution(int value)
    {
        resolution = value;
    }

    public string GetBasePath()
    {
        return basePath;
    }

    public void SetBasePath(string value)
    {
        basePath = value;
    }

    public ITextSink GetImageCache()
    {
        return imageCache;
    }

    public void SetImageCache(ITextSink value)
    {
        imageCache = value;
    }

    public System.Uri GetBaseUri()
    {
        return baseUri;
    }

    public void SetBaseUri(System.Uri value)
    {
        baseUri = value;
    }
}
