/*
 * Holds the loading settings, each kept in its own field. Getters return the field and setters
 * replace it with no checks or copying, so a reference-type value stays shared with the caller.
 * Fields with no initializer start as null or false until they are set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Foundation.UriResolver;

internal sealed class LoadOptions2
{
    private UriResolver _uriResolver;
    private Uri _baseUri;
    private bool _enableExternalLinks;
    private Dictionary<string, RectangleF> _regionBounds;
    private bool _skipValidation;
    private string _cultureName;
    private IStringConsumer _resourceSettings;
    /// <summary>
    /// Starts as true, unlike the other flags, which start as false.
    /// </summary>
    private bool _isEnabled = true;
    /// <summary>
    /// Defaults to 96; the setter accepts any value, including zero or a negative one.
    /// </summary>
    private int _resolutionDpi = 96;

    public LoadOptions2()
    {
    }

    /// <summary>
    /// The object used to do redirections
    /// </summary>
    public UriResolver GetUriResolver()
    {
        // Null until SetUriResolver is called.
        return _uriResolver;
    }

    public void SetUriResolver(UriResolver value)
    {
        _uriResolver = value;
    }

    public bool GetEnableExternalLinks()
    {
        return _enableExternalLinks;
    }

    public void SetEnableExternalLinks(bool value)
    {
        _enableExternalLinks = value;
    }

    public Dictionary<string, RectangleF> GetRegionBounds()
    {
        return _regionBounds;
    }

    /// <summary>
    /// Stores the caller's dictionary itself, so later changes the caller makes to it are seen
    /// through GetRegionBounds.
    /// </summary>
    public void SetRegionBounds(Dictionary<string, RectangleF> value)
    {
        _regionBounds = value;
    }

    public bool GetIsEnabled()
    {
        return _isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        _isEnabled = value;
    }

    public bool GetSkipValidation()
    {
        return _skipValidation;
    }

    public void SetSkipValidation(bool value)
    {
        _skipValidation = value;
    }

    public int GetResolutionDpi()
    {
        return _resolutionDpi;
    }

    public void SetResolutionDpi(int value)
    {
        _resolutionDpi = value;
    }

    public string GetCultureName()
    {
        return _cultureName;
    }

    public void SetCultureName(string value)
    {
        _cultureName = value;
    }

    public IStringConsumer GetResourceSettings()
    {
        return _resourceSettings;
    }

    public void SetResourceSettings(IStringConsumer value)
    {
        _resourceSettings = value;
    }

    public Uri GetBaseUri()
    {
        return _baseUri;
    }

    public void SetBaseUri(Uri value)
    {
        _baseUri = value;
    }
}
