/*
 * Holds rendering settings as plain fields behind properties and internal get/set methods, with no
 * validation or side effects. The class declares no constructor or field initializers, so every
 * setting starts at its type default: false, 0 or null. Callers set what they need before
 * rendering and read the values back later.
 */
using System;

namespace DraneZo;

public sealed class RenderingOptions
{
    /// <summary>
    /// Backs both BarcodeOptimization and OptimizeDimensions.
    /// </summary>
    private bool   barcodeOptimization;

    private bool   systemFontsNativeRendering;

    private bool   useNewImagingEngine;

    private float  widthExtraUnits;

    private bool   convertFontsToUnicodeTTF;
    
    private bool   _useFontHinting;

    private bool   interpolationHighQuality;

    private int    maxFontsCacheSize;

    private int    maxSymbolsCacheSize;

    private string defaultFontName;

    private bool   ignoreResourceFontErrors;

    private bool   analyzeFonts;
    
    private         float  _heightExtraUnits;

    private bool   _pendingFlag;

    private bool   _shouldScaleImages;

    private bool   _extraFlag;

    private float  _extraFloat;

    /// <summary>
    /// Null until SetFontCache is called; keyed by string and holding System.Drawing fonts.
    /// </summary>
    private FontCacheMap<string, global::System.Drawing.Font> _substituteFonts;

    internal bool GetPendingFlag()
    {
        return _pendingFlag;
    }

    internal void SetPendingFlag(bool value)
    {
        _pendingFlag = value;
    }

    public bool BarcodeOptimization
    {
        get => barcodeOptimization;
        set => barcodeOptimization = value;
    }

    /// <summary>
    /// Shares its field with BarcodeOptimization, so setting either one changes both.
    /// </summary>
    public bool OptimizeDimensions
    {
        get => barcodeOptimization;
        set => barcodeOptimization = value;
    }

    public bool SystemFontsNativeRendering
    {
        get => systemFontsNativeRendering;
        set => systemFontsNativeRendering = value;
    }

    /// <summary>
    /// Marked obsolete, which makes the compiler warn at call sites, but it still stores and
    /// returns its value.
    /// </summary>
    [Obsolete("UseNewImagingEngine is deprecated")]
    public bool UseNewImagingEngine
    {
        get => useNewImagingEngine;
        set => useNewImagingEngine = value;
    }

    public float WidthExtraUnits
    {
        get => widthExtraUnits;
        set => widthExtraUnits = value;
    }

    public float HeightExtraUnits
    {
        get => _heightExtraUnits;
        set => _heightExtraUnits = value;
    }

    public bool ConvertFontsToUnicodeTTF
    {
        get => convertFontsToUnicodeTTF;
        set => convertFontsToUnicodeTTF = value;
    }

    public bool UseFontHinting
    {
        get => _useFontHinting;
        set => _useFontHinting = value;
    }

    [Obsolete("ScaleImagesToFitPageWidth is deprecated.")]
    public bool ScaleImagesToFitPageWidth
    {
        get => _shouldScaleImages;
        set => _shouldScaleImages = value;
    }

    public bool InterpolationHighQuality
    {
        get => interpolationHighQuality;
        set => interpolationHighQuality = value;
    }

    /// <summary>
    /// Accepts any int, including zero or negative values, since nothing here checks the range.
    /// </summary>
    public int MaxFontsCacheSize
    {
        get => maxFontsCacheSize;
        set => maxFontsCacheSize = value;
    }

    public int MaxSymbolsCacheSize
    {
        get => maxSymbolsCacheSize;
        set => maxSymbolsCacheSize = value;
    }

    public string DefaultFontName
    {
        get => defaultFontName;
        set => defaultFontName = value;
    }

    public bool IgnoreResourceFontErrors
    {
        get => ignoreResourceFontErrors;
        set => ignoreResourceFontErrors = value;
    }

    public bool AnalyzeFonts
    {
        get => analyzeFonts;
        set => analyzeFonts = value;
    }

    internal bool GetExtraFlag()
    {
        return _extraFlag;
    }

    internal void SetExtraFlag(bool value)
    {
        _extraFlag = value;
    }

    internal float GetExtraFloat()
    {
        return _extraFloat;
    }

    internal void SetExtraFloat(float value)
    {
        _extraFloat = value;
    }

    internal FontCacheMap<string, global::System.Drawing.Font> GetFontCache()
    {
        return _substituteFonts;
    }

    internal void SetFontCache(FontCacheMap<string, global::System.Drawing.Font> value)
    {
        _substituteFonts = value;
    }
}
